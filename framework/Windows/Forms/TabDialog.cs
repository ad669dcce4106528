/*
 * Shows the pages of an ITabs in a modal dialog. The private constructor lists the Tab objects in
 * an owner-drawn list on the left and puts every page's user control, hidden, into a scrolling
 * panel. Every static ShowDialog overload goes through ShowTabs, which sets the texts, selects the
 * stored active page, sizes the dialog and shows it. Choosing a list entry shows that page alone
 * and, for a SampleTab, ties the OK button to its IsValid. After the dialog closes, ShowTabs
 * stores the chosen index, saves the state and takes every page back out of the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Dialog that lists the pages of an ITabs on the left and shows the chosen page on the
    /// right, under an information band, with OK and Cancel at the bottom.
    /// </summary>
    public class TabDialog : BaseForm
    {
        private ITabs tabs;
        private ListBox list;
        private PanelEx pagePanel;
        private InformationPanel info;
        private LinkLabelEx helpLink;
        private ZaldarenButton okButton;
        private ZaldarenButton cancelButton;

        private TabDialog(ITabs tabs)
        {
            this.tabs = tabs;
            info = new InformationPanel();
            list = new ListBox();
            pagePanel = new PanelEx();
            helpLink = new LinkLabelEx();
            okButton = new ZaldarenButton();
            cancelButton = new ZaldarenButton();
            SuspendLayout();

            list.Dock = DockStyle.Left;
            list.Width = 170;
            list.IntegralHeight = false;
            list.BorderStyle = BorderStyle.None;
            // The items are Tab objects drawn by list_DrawItem, so the list shows each tab's icon
            // and Name rather than its ToString.
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.ItemHeight = 24;
            list.DrawItem += new DrawItemEventHandler(list_DrawItem);
            list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
            foreach (Tab tab in tabs.Tabs)
                list.Items.Add(tab);

            pagePanel.Dock = DockStyle.Fill;
            pagePanel.AutoScroll = true;

            okButton.Text = "OK";
            okButton.Size = new Size(75, 24);
            okButton.BackColor = Color.White;
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.Text = "Cancel";
            cancelButton.Size = new Size(75, 24);
            cancelButton.BackColor = Color.White;
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            helpLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            helpLink.AutoSize = true;
            helpLink.Click += new EventHandler(helpLink_Click);

            // The 44-pixel bottom padding keeps docked controls off the strip where PlaceButtons
            // puts OK, Cancel and the help link.
            Padding = new Padding(0, 0, 0, 44);
            // pagePanel is added first, so in the docking order it fills the space that the list
            // and the other docked controls leave.
            Controls.Add(pagePanel);
            Controls.Add(list);
            Controls.Add(info);
            Controls.Add(helpLink);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            // Enter and Esc go to these buttons, but OK still closes the dialog only through
            // okButton_Click and its CanClose check.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Every page is in the dialog from the start, hidden until chosen.
            foreach (Tab tab in tabs.Tabs)
            {
                // Tabs without a user control are still listed but have no page.
                if (tab.UserControl != null)
                {
                    tab.UserControl.Visible = false;
                    tab.UserControl.Location = Point.Empty;
                    pagePanel.Controls.Add(tab.UserControl);
                }
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows the pages of tabs, sized to hold the largest page. Returns true when the user
        /// accepts; tab is then the active page.
        /// </summary>
        public static bool ShowDialog(ITabs tabs, Icon icon, string caption, string helpTopic, string helpLinkText, string title, string content, ref ITab tab, bool sizeToTabs)
        {
            return ShowDialog(tabs, icon, caption, helpTopic, helpLinkText, title, content, ref tab, sizeToTabs, -1);
        }

        public static bool ShowDialog(ITabs tabs, Icon icon, string caption, string helpTopic, string helpLinkText, string title, string content, ref ITab tab, bool sizeToTabs, int helpIndex)
        {
            // Size.Empty makes ShowTabs size the dialog with LargestPageSize.
            return ShowTabs(tabs, icon, caption, helpLinkText, title, content, ref tab, Size.Empty);
        }

        /// <summary>Shows the pages of tabs in a dialog of the given size.</summary>
        public static bool ShowDialog(ITabs tabs, Icon icon, string caption, string helpTopic, string helpLinkText, string title, string content, ref ITab tab, Size size, int helpIndex)
        {
            return ShowTabs(tabs, icon, caption, helpLinkText, title, content, ref tab, size);
        }

        private static bool ShowTabs(ITabs tabs, Icon icon, string caption, string helpLinkText, string title, string content, ref ITab tab, Size size)
        {
            using (TabDialog dialog = new TabDialog(tabs))
            {
                if (icon != null)
                    dialog.Icon = icon;
                dialog.Text = caption;
                dialog.info.Title = title;
                dialog.info.Content = content;
                dialog.helpLink.Text = helpLinkText;
                dialog.helpLink.Visible = !string.IsNullOrEmpty(helpLinkText);
                // The page is chosen first, so it sees the dialog take its size.
                if (tabs.Tabs.Count > 0)
                    dialog.list.SelectedIndex = Math.Max(0, Math.Min(tabs.ActiveTabIndex, tabs.Tabs.Count - 1));
                // Setting ClientSize raises OnSizeChanged, which moves the buttons to the new
                // bottom edge. The index above was clamped, so with three tabs a stored 7 selects
                // 2 and a stored -1 selects 0.
                dialog.ClientSize = size.IsEmpty ? dialog.LargestPageSize() : size;
                bool ok = dialog.ShowDialog(Form.ActiveForm) == DialogResult.OK;
                // The index and state are saved whether the user accepted or cancelled. With no
                // tabs SelectedIndex is -1 and tab comes back null.
                tabs.ActiveTabIndex = dialog.list.SelectedIndex;
                tabs.SaveState();
                tab = dialog.list.SelectedItem as ITab;
                foreach (Tab t in tabs.Tabs)
                {
                    // Pages are taken out of the panel before the using block disposes the dialog,
                    // because disposing a form disposes its child controls; this way the pages
                    // outlive the dialog.
                    if (t.UserControl != null && t.UserControl.Parent == dialog.pagePanel)
                        dialog.pagePanel.Controls.Remove(t.UserControl);
                }
                return ok;
            }
        }

        private Size LargestPageSize()
        {
            // Each side is the larger of the 380x300 minimum and the largest page. For example,
            // pages of 400x250 and 300x320 give 400x320, so the client size is 570 wide and
            // info.Height + 364 high.
            Size page = new Size(380, 300);
            foreach (Tab tab in tabs.Tabs)
            {
                if (tab.UserControl != null)
                    page = new Size(Math.Max(page.Width, tab.UserControl.Width), Math.Max(page.Height, tab.UserControl.Height));
            }
            return new Size(list.Width + page.Width, info.Height + page.Height + Padding.Bottom);
        }

        private void PlaceButtons()
        {
            // The buttons are 24 high, so placing them 34 from the bottom leaves a 10-pixel margin
            // inside the padding. OK starts 80 pixels left of Cancel, leaving a 5-pixel gap after
            // its 75-pixel width.
            int y = ClientSize.Height - 34;
            cancelButton.Location = new Point(ClientSize.Width - 86, y);
            okButton.Location = new Point(ClientSize.Width - 166, y);
            helpLink.Location = new Point(12, y + 4);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // OnSizeChanged can run while the form is still being built, before the buttons exist,
            // so PlaceButtons is skipped until okButton is set.
            if (okButton != null)
                PlaceButtons();
            base.OnSizeChanged(e);
        }

        private void ShowPage(Tab tab)
        {
            SampleTab sample = tab.UserControl as SampleTab;
            // Every control in the panel is hidden except the chosen page, so a tab with no user
            // control leaves nothing shown.
            foreach (Control page in pagePanel.Controls)
                page.Visible = page == tab.UserControl;
            // OK is enabled for any page that is not a SampleTab.
            okButton.Enabled = sample == null || sample.IsValid;
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            Tab tab = list.SelectedItem as Tab;
            if (tab != null)
            {
                SampleTab sample = tab.UserControl as SampleTab;
                if (sample != null)
                {
                    // Removing the handler first keeps it attached only once, however often the
                    // page is chosen again.
                    sample.IsValidChanged -= new EventHandler(sample_IsValidChanged);
                    sample.IsValidChanged += new EventHandler(sample_IsValidChanged);
                }
                ShowPage(tab);
            }
        }

        private void sample_IsValidChanged(object sender, EventArgs e)
        {
            SampleTab sample = sender as SampleTab;
            // Pages leave pagePanel when the dialog closes, so a page's later IsValid changes no
            // longer touch this dialog's button.
            if (sample != null && sample.Parent == pagePanel)
                okButton.Enabled = sample.IsValid;
        }

        private void list_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when there is no item to draw; only the background is drawn then.
            if (e.Index < 0)
                return;
            Tab tab = (Tab)list.Items[e.Index];
            Rectangle r = e.Bounds;
            if (tab.Icon != null)
            {
                // With the item height of 24, the 16-pixel icon sits 4 pixels in from the left and
                // 4 pixels down from the top.
                e.Graphics.DrawImage(tab.Icon, r.Left + 4, r.Top + (r.Height - 16) / 2, 16, 16);
            }
            // The text shifts 24 pixels right even when a tab has no icon, so all names line up.
            r.X += 24;
            r.Width -= 24;
            TextRenderer.DrawText(e.Graphics, tab.Name, Font, r, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // When CanClose is false, the dialog stays open on the current page.
            if (tabs.CanClose)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void helpLink_Click(object sender, EventArgs e)
        {
            // Raises HelpRequested at the current mouse position.
            OnHelpRequested(new HelpEventArgs(MousePosition));
        }
    }
}
