namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// What a driving program asks of this program: make or edit a project, check a file, publish
    /// it, and tell the version.
    /// </summary>
    public interface IServer
    {
        bool NewProject(int hWnd, int contextID, ref string fileName, ref string props);
        bool EditProject(int hWnd, int contextID, ref string fileName, ref string props);
        bool IsCompatible(int product, int major, int minor, int revision, int build);
        bool IsValid(string fileName);
        bool Generate(ref string fileName, ref string outputFileName, ref string props);
        void GetVersion(out int product, out int major, out int minor, out int revision, out int build);
    }
}
