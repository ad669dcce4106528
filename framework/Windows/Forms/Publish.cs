/*
 * A modal dialog with one tab page per publish target; each page hosts the target's own UI
 * control. The private constructor builds the pages and buttons. Show runs the dialog, then takes
 * the target controls off the pages, optionally saves the targets' state and disposes the image
 * list. The Publish button publishes the target of the selected page and records it in
 * lastPublished, which Show hands to SaveState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Publish;
using Zaldaren.Resources;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The publish dialog: a page for each destination of the targets and a Publish button that
    /// publishes to the destination shown.
    /// </summary>
    public class Publish : Form
    {
        private readonly PublishTargets targets;
        private readonly TabControl tabs = new TabControl();
        private readonly Button buttonPublish = new Button();
        private readonly Button buttonClose = new Button();
        /// <summary>
        /// The last target whose Publish returned true; it stays null if nothing was published.
        /// </summary>
        private IPublishTarget lastPublished;

        private Publish(PublishTargets targets, Type startPage, Size size)
        {
            this.targets = targets;
            Text = "Publish";
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // An empty size selects the default of 660 by 480.
            ClientSize = size.IsEmpty ? new Size(660, 480) : size;
            tabs.Dock = DockStyle.Fill;
            tabs.ImageList = new ImageList();
            for (int i = 0; i < targets.Count; i++)
            {
                IPublishTarget target = targets[i];
                // One image and one page are added per target, so image index i always belongs to
                // page i.
                tabs.ImageList.Images.Add(StockResources.GetImage(targets.GetTabImage(i)));
                TabPage page = new TabPage(target.Name);
                page.ImageIndex = i;
                page.Tag = target;
                // A target without a UI gets an empty page.
                if (target.UI != null)
                {
                    target.UI.Dock = DockStyle.Fill;
                    page.Controls.Add(target.UI);
                }
                tabs.TabPages.Add(page);
                // The page whose UI is an instance of startPage is selected; a later match
                // overrides an earlier one, and with no match the first page stays selected.
                if (startPage != null && target.UI != null && startPage.IsInstanceOfType(target.UI))
                    tabs.SelectedTab = page;
            }
            // The handler is attached only after the pages are built, so the initial selection
            // does not trigger Reload.
            tabs.SelectedIndexChanged += new EventHandler(tabs_SelectedIndexChanged);
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Size = new Size(ClientSize.Width, 44);
            buttonPublish.Text = "&Publish";
            buttonPublish.Size = new Size(90, 26);
            buttonPublish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The buttons are placed from the right edge: at the default width of 660, Publish
            // sits at 464 and Close at 560. The right anchor keeps them there when the dialog is
            // resized.
            buttonPublish.Location = new Point(ClientSize.Width - 196, 9);
            buttonPublish.Click += new EventHandler(buttonPublish_Click);
            buttonClose.Text = "Close";
            buttonClose.Size = new Size(90, 26);
            buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonClose.Location = new Point(ClientSize.Width - 100, 9);
            buttonClose.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(buttonPublish);
            buttons.Controls.Add(buttonClose);
            Controls.Add(tabs);
            // The Fill control is added before the Bottom panel, so the panel takes its band first
            // and the tabs fill the rest.
            Controls.Add(buttons);
            AcceptButton = buttonPublish;
            // Enter presses Publish. Escape or Close ends the dialog with Cancel, because Close
            // carries that DialogResult.
            CancelButton = buttonClose;
        }

        /// <summary>
        /// Shows the destinations of targets, starting on the page of type startPage (or the first);
        /// with saveState the pages' settings are kept in the project when the dialog closes.
        /// </summary>
        public static void Show(PublishTargets targets, Type startPage, bool saveState, Size size)
        {
            using (Publish dialog = new Publish(targets, startPage, size))
            {
                dialog.ShowDialog(Form.ActiveForm);
                // The targets' UI controls are removed from the pages before the dialog is
                // disposed, so disposing the form does not dispose controls that belong to the
                // targets.
                foreach (TabPage page in dialog.tabs.TabPages)
                    page.Controls.Clear();
                if (saveState)
                    targets.SaveState(dialog.lastPublished);
                dialog.tabs.ImageList.Dispose();
            }
        }

        private IPublishTarget SelectedTarget
        {
            get { return tabs.SelectedTab != null ? (IPublishTarget)tabs.SelectedTab.Tag : null; }
        }

        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            IPublishTarget target = SelectedTarget;
            // Switching to a page reloads its properties, so the page shows current settings.
            if (target != null && target.UI != null && target.UI.Properties != null)
                target.UI.Properties.Reload();
        }

        private void buttonPublish_Click(object sender, EventArgs e)
        {
            IPublishTarget target = SelectedTarget;
            // With no pages there is nothing to publish.
            if (target == null)
                return;
            Cursor = Cursors.WaitCursor;
            // The finally block restores the cursor even when Publish throws.
            try
            {
                // A false result shows no message and leaves lastPublished unchanged.
                if (target.Publish())
                {
                    lastPublished = target;
                    MessageBoxEx.ShowInformation(target.Name + ": publishing is done.");
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
