using Zaldaren.Design.UI.Decision;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The spelling check in the question editor: the slide being edited. Following a link
    /// closes the list and selects the mistake in the editor's form view.
    /// </summary>
    public class RibbonEditFormSpellingCommand : SpellingCommand
    {
        public RibbonEditFormSpellingCommand()
        {
            Text = "Spelling\r\n";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.SpellingLarge);
        }

        protected override void OnExecute(params object[] values)
        {
            DecisionFormBase form = DecisionFormBase.Instance;
            Slide slide = Project.CurrentSlide;
            if (form == null || form.EditControl == null || slide == null)
                return;
            form.NotifyViewChanging();
            using (SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker))
            {
                Check(dialog, delegate
                {
                    BlockCollection blocks = new BlockCollection();
                    Project.AddBlocksToSpellCheck(blocks, slide, delegate(object context, SpellingLinkClickedEventArgs e)
                    {
                        dialog.Close();
                        form.View = Views.FormView;
                        form.EditControl.ShowSpellingMistake(context, e.Block);
                    });
                    // The editor shows a correction made in the list.
                    foreach (StringTextBlock block in blocks)
                        block.OnChanged += delegate { form.UpdateDecision(); };
                    return blocks;
                });
            }
        }
    }
}
