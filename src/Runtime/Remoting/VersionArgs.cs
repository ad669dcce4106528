/*
 * Plain value struct holding five integer version parts, each zero by default.
 */
namespace Zaldaren.Quizmaker.Runtime.Remoting
{
    public struct VersionArgs
    {
        public int Product;
        public int Major;
        public int Minor;
        public int Revision;
        public int Build;
    }
}
