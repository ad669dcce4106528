using System;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Registers a command class under the given name instead of its class name less "Command".
    /// Not inherited: each class names itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CommandAttribute : Attribute
    {
        private readonly string name;

        public CommandAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }
}
