using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// The undo history of a project file; its items tell what kind of change they record.
    /// </summary>
    public class ProjectHistory : History
    {
        /// <summary>Kinds of change a history item records.</summary>
        [Flags]
        public enum ChangeTypes
        {
            None = 0,
            Change = 1,
            Add = 2,
            Delete = 4,
            Move = 8
        }
    }
}
