using System;

namespace Zaldaren.IO.Storage
{
    /// <summary>
    /// The ids that mark which product a project file belongs to.
    /// </summary>
    public sealed class Products
    {
        public static readonly Guid IID_IQuizMaker = new Guid("6F3A2C1E-4B7D-4E2A-9C51-2D8E0B7A4F13");

        private Products()
        {
        }
    }
}
