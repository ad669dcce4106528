using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// What menus, buttons and ribbon items need from a command: its look, its state, and running it.
    /// </summary>
    public interface ICommand
    {
        string Text { get; }
        string Tooltip { get; }
        Image Image { get; }
        bool Enabled { get; }
        bool Visible { get; }
        bool Checked { get; }
        Shortcut Shortcut { get; }

        /// <summary>Raised when the look or state of the command changes.</summary>
        event EventHandler Changed;

        void Execute(params object[] values);
        void Update();
    }
}
