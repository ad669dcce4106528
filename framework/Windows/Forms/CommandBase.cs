using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A named action with a caption, tooltip, image, shortcut and state, shown by menus and the
    /// ribbon. Subclasses supply OnExecute and OnUpdate.
    /// </summary>
    public abstract class CommandBase : ICommand, IDisposable
    {
        private string name = string.Empty;
        private string text = string.Empty;
        private string tooltip = string.Empty;
        private string quickAccessKey = string.Empty;
        private Image image;
        private bool enabled = true;
        private bool visible = true;
        private bool isChecked;
        private Shortcut shortcut = Shortcut.None;
        private bool updating;

        public event EventHandler Changed;

        /// <summary>The name the command is registered under.</summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual string Text
        {
            get { return text; }
            set { if (text != value) { text = value; OnChanged(); } }
        }

        /// <summary>"Title|Description"; the part before the bar is the tooltip's title.</summary>
        public virtual string Tooltip
        {
            get { return tooltip; }
            set { if (tooltip != value) { tooltip = value; OnChanged(); } }
        }

        public virtual Image Image
        {
            get { return image; }
            set { if (image != value) { image = value; OnChanged(); } }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { if (enabled != value) { enabled = value; OnChanged(); } }
        }

        public virtual bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; OnChanged(); } }
        }

        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                OnCheckChanged(EventArgs.Empty);
                OnChanged();
            }
        }

        public virtual Shortcut Shortcut
        {
            get { return shortcut; }
            set { if (shortcut != value) { shortcut = value; OnChanged(); } }
        }

        /// <summary>The key tip shown on the ribbon when Alt is pressed.</summary>
        public string QuickAccessKey
        {
            get { return quickAccessKey; }
            set { quickAccessKey = value; }
        }

        /// <summary>Whether the command shows for the given context (a menu or ribbon item).</summary>
        public virtual bool GetVisible(object context)
        {
            return Visible;
        }

        /// <summary>Runs the command when it is enabled.</summary>
        public virtual void Execute(params object[] values)
        {
            if (Enabled)
                OnExecute(values);
        }

        /// <summary>Recomputes Enabled, Visible and the other state.</summary>
        public virtual void Update()
        {
            bool was = updating;
            updating = true;
            try
            {
                OnUpdate();
            }
            finally
            {
                updating = was;
            }
        }

        /// <summary>True while Update runs.</summary>
        public bool IsUpdating
        {
            get { return updating; }
        }

        protected abstract void OnExecute(params object[] values);

        protected virtual void OnUpdate()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Lets go of the listeners; images are shared and stay.</summary>
        protected virtual void Dispose(bool disposing)
        {
            Changed = null;
        }

        /// <summary>Called when Checked changes, also when OnUpdate sets it; a toggle command acts here.</summary>
        protected virtual void OnCheckChanged(EventArgs e)
        {
        }

        /// <summary>Tells the listeners that the command's look or state has changed.</summary>
        public void NotifyUpdated()
        {
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
