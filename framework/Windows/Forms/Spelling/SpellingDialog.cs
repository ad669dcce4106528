using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Lists the mistakes of the blocks, each with Ignore, its suggestions and the block's link;
    /// after a correction, or a followed link that edited the text, the blocks are checked again.
    /// </summary>
    public class SpellingDialog : BaseDialogForm
    {
        private readonly SpellChecker checker;
        private readonly Panel list = new Panel();

        private List<SpellingMistake> mistakes = new List<SpellingMistake>();
        private readonly List<string> ignored = new List<string>();
        private Func<BlockCollection> blocks;

        public SpellingDialog(SpellChecker checker)
        {
            this.checker = checker;
            Text = "Spelling";
            Title = "Spelling";
            Content = "Choose the word to write in place of a mistake, or follow its link to correct it there.";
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

        /// <summary>
        /// Checks the blocks that blocks gathers (reading the dictionary on first use) and lists
        /// their mistakes, but for the ignored words; it gathers them again for each check.
        /// </summary>
        public void Check(Func<BlockCollection> blocks)
        {
            this.blocks = blocks;
            mistakes = checker.Check(blocks()).FindAll(delegate(SpellingMistake m) { return !ignored.Contains(m.Word); });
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
                word.Location = new Point(12, y + 5);
                word.Text = "\"" + m.Word + "\"";
                list.Controls.Add(word);
                SpellingMistake mistake = m;
                // Ignore (null), then the suggestions, as buttons after the word.
                List<string> choices = checker.Suggest(m.Word);
                choices.Insert(0, null);
                int x = word.Right + 8;
                foreach (string choice in choices)
                {
                    Button button = new Button();
                    button.AutoSize = true;
                    button.Location = new Point(x, y);
                    button.Text = choice ?? "Ignore";
                    string chosen = choice;
                    button.Click += delegate { Correct(mistake, chosen); };
                    list.Controls.Add(button);
                    x = button.Right + 4;
                }
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Location = new Point(28, y + 30);
                link.Text = m.Block.Link;
                link.LinkClicked += delegate { Follow(mistake); };
                list.Controls.Add(link);
                y += 56;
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

        /// <summary>Follows the mistake's link and, when its text was edited, checks again.</summary>
        public void Follow(SpellingMistake mistake)
        {
            if (mistake.Follow())
                Check(blocks);
        }

        /// <summary>Writes word in place of the mistake, or ignores the mistake's word when word is null; then checks again.</summary>
        public void Correct(SpellingMistake mistake, string word)
        {
            if (word == null)
                ignored.Add(mistake.Word);
            else
                mistake.Correct(word);
            Check(blocks);
        }
    }
}
