// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// The menu under the ribbon's application button: a column of menu items, a display area
    /// beside it, and a bottom row of special items (the Options button, and the Exit button once
    /// it has a text).
    /// </summary>
    public class ApplicationMenu : Popup
    {
        private readonly Menu menu = new Menu();
        private readonly FlowLayoutPanel displayArea = new FlowLayoutPanel();
        private readonly FlowLayoutPanel specialItems = new FlowLayoutPanel();
        private readonly Button optionsButton = new Button(), exitButton = new Button();
        private bool optionsVisible = true, displayAreaVisible = true;

        public ApplicationMenu()
        {
            FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            displayArea.FlowDirection = FlowDirection.TopDown;
            displayArea.Size = new Size(250, 200);
            row.Controls.Add(menu);
            row.Controls.Add(displayArea);
            specialItems.FlowDirection = FlowDirection.RightToLeft;
            specialItems.AutoSize = true;
            specialItems.Dock = DockStyle.Bottom;
            optionsButton.Text = "Options";
            exitButton.Visible = false;
            optionsButton.Click += delegate { if (OptionsButtonClick != null) OptionsButtonClick(this, EventArgs.Empty); };
            exitButton.Click += delegate { if (ExitButtonClick != null) ExitButtonClick(this, EventArgs.Empty); };
            specialItems.Controls.Add(exitButton);
            specialItems.Controls.Add(optionsButton);
            base.Items.Add(row);
            base.Items.Add(specialItems);
        }

        public event EventHandler OptionsButtonClick;

        public event EventHandler ExitButtonClick;

        /// <summary>The menu items of the left column.</summary>
        public new Control.ControlCollection Items
        {
            get { return menu.Items; }
        }

        /// <summary>The items along the bottom; the Exit and Options buttons are there first.</summary>
        public Control.ControlCollection SpecialItems
        {
            get { return specialItems.Controls; }
        }

        public void RemoveSpecialItem(Control item)
        {
            specialItems.Controls.Remove(item);
        }

        public string ExitButtonText
        {
            get { return exitButton.Text; }
            set { exitButton.Text = value; exitButton.Visible = !string.IsNullOrEmpty(value); }
        }

        public bool OptionsButtonVisible
        {
            get { return optionsVisible; }
            set { optionsVisible = optionsButton.Visible = value; }
        }

        public bool DisplayAreaVisible
        {
            get { return displayAreaVisible; }
            set { displayAreaVisible = displayArea.Visible = value; }
        }
    }
}
