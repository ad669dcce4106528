/*
 * Drop-down that edits a question group's include count. Update rebuilds the list from the current
 * group: one item per allowed count, with the item equal to IncludeCount selected and the
 * drop-down sized to its items. When an item is picked, OnSelectedItemChanged writes its number to
 * the group's IncludeCount and re-marks the check. Unless a rebuild is already running, it then
 * rebuilds and refreshes the main question list. The updating flag tells selection changes made by
 * Update apart from picks made in the list.
 */
using System;
using Zaldaren.Design.UI.Ribbon;
using Divelements.SandRibbon;
using System.Drawing;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonIncludeCountComboItem : GalleryButton
    {
        /// <summary>
        /// The count this item stands for; a negative value means all questions.
        /// </summary>
        private int num;
        
        public RibbonIncludeCountComboItem(int num)
            : base()
        {
            this.MinimumSize = new Size(61, 22);
            this.Padding = new WidgetEdges(2, 2, 2, 2);
            this.num = num;
        }

        public int Num
        {
            get { return num; }
            set { num = value; }
        }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        /// <returns>
        /// The text associated with this control.
        /// </returns>
        public override string Text
        {
            get
            {
                // Any negative count displays as "All": -1 shows "All" and 3 shows "3". The setter
                // stores its value in the base, but this getter never reads it.
                if (num < 0)
                {
                    return "All";
                }
                else
                {
                    return num.ToString();
                }
            }
            set
            {
                base.Text = value;
            }
        }
    }

    public class RibbonIncludeCountCombo : RibbonComboBox
    {
        /// <summary>
        /// True while Update rebuilds the items, so the selection changes it causes do not start
        /// another Update.
        /// </summary>
        bool updating = false;

        public RibbonIncludeCountCombo()
            : base()
        {
            this.DisplaySize = new Size(65, 22);
            this.DropDownSize = new Size(65, 300);

            this.Stretch = true;
        }

        public void Update()
        {
            if (Quizmaker.CurrentQuestionGroup == null) { return; }

            updating = true;
            this.Items.Clear();

            int height = 2;

            // Items run from -1 to Count-1 with 0 skipped. For a group of 4 questions the list is
            // All, 1, 2, 3.
            for (int i = -1; i < Quizmaker.CurrentQuestionGroup.Questions.Count; i++)
            {
                if (i != 0)
                {

                    RibbonIncludeCountComboItem item = new RibbonIncludeCountComboItem(i);
                    this.Items.Add(item);
                    // Each item adds its 22-pixel minimum height plus 4 to a start of 2, so four
                    // items give 2 + 4 × 26 = 106.
                    height += (item.MinimumSize.Height + 4);

                    // If no item matches IncludeCount, this loop selects nothing.
                    if (i == Quizmaker.CurrentQuestionGroup.IncludeCount)
                    {
                        this.SelectedItem = item;
                    }
                }
            }

            // The drop-down fits the items, at most 300 pixels high.
            if (height > 300)
            {
                this.DropDownSize = new Size(this.DropDownSize.Width , 300);
            }
            else
            {
                this.DropDownSize = new Size(this.DropDownSize.Width, height);
            }
            
            SetCheckedItem();

            updating = false;
        }

        private void SetCheckedItem()
        {
            // Only the selected item is checked, so the list shows a single check mark.
            if (Quizmaker.CurrentQuestionGroup == null) { return; }

            foreach (RibbonIncludeCountComboItem item in this.Items)
            {
                item.Checked = (item == this.SelectedItem);
            }
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            base.OnSelectedItemChanged(e);

            // Without a current group the base handler still runs, but nothing is stored.
            if (Quizmaker.CurrentQuestionGroup == null) { return; }

            if (this.SelectedItem is RibbonIncludeCountComboItem)
            {
                RibbonIncludeCountComboItem item = (RibbonIncludeCountComboItem)this.SelectedItem;
                // The pick is written straight to the group; choosing "All" stores -1.
                Quizmaker.CurrentQuestionGroup.IncludeCount = item.Num;
            }

            SetCheckedItem();
           
            if (!updating)
            {
                // Setting the count updated the commands before it was stored; show it again.
                Update();
                Quizmaker.MainForm.UpdateQuestionList();
            }
        }
    }
}
