using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Lists the mistakes of the blocks, each with its suggestions and the block's link; after a
    /// followed link that edited the text, that block is checked again.
    /// </summary>
    public class SpellingDialog : BaseDialogForm
    {
        private readonly SpellChecker checker;
        private readonly Panel list = new Panel();

        private List<SpellingMistake> mistakes = new List<SpellingMistake>();

        public SpellingDialog(SpellChecker checker)
        {
            this.checker = checker;
            Text = "Spelling";
            Title = "Spelling";
            Content = "Follow a link to go to the mistake and correct it there.";
            ClientSize = new Size(560, 380);
            okButton.Text = "Close";
            okButton.Location = cancelButton.Location;
            cancelButton.Visible = false;
            list.Dock = DockStyle.Fill;
            list.AutoScroll = true;
            list.BackColor = Color.White;
            Controls.Add(list);
            list.BringToFront();
        }

        /// <summary>Checks the blocks (reading the dictionary on first use) and lists their mistakes.</summary>
        public void Check(BlockCollection blocks)
        {
            mistakes = checker.Check(blocks);
            FillList();
        }

        /// <summary>The mistakes not yet corrected, in the order of the blocks.</summary>
        public List<SpellingMistake> Mistakes
        {
            get { return mistakes; }
        }

        private void FillList()
        {
            list.Controls.Clear();
            int y = 8;
            foreach (SpellingMistake m in mistakes)
            {
                Label word = new Label();
                word.AutoSize = true;
                word.Location = new Point(12, y);
                word.Text = "\"" + m.Word + "\"  " + string.Join(", ", checker.Suggest(m.Word).ToArray());
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Location = new Point(28, y + 18);
                link.Text = m.Block.Link;
                SpellingMistake mistake = m;
                link.LinkClicked += delegate { Follow(mistake); };
                list.Controls.Add(word);
                list.Controls.Add(link);
                y += 44;
            }
            if (mistakes.Count == 0)
            {
                Label done = new Label();
                done.AutoSize = true;
                done.Location = new Point(12, y);
                done.Text = "No spelling mistakes remain.";
                list.Controls.Add(done);
            }
        }

        /// <summary>Follows the mistake's link and, when its text was edited, checks it again.</summary>
        public void Follow(SpellingMistake mistake)
        {
            if (!mistake.Follow())
                return;
            int at = mistakes.FindIndex(delegate(SpellingMistake m) { return m.Block == mistake.Block; });
            mistakes.RemoveAll(delegate(SpellingMistake m) { return m.Block == mistake.Block; });
            mistakes.InsertRange(at, checker.Check(mistake.Block));
            FillList();
        }
    }
}
