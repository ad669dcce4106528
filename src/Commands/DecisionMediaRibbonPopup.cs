/*
 * Builds a ribbon popup holding one menu of decision media commands, each looked up by name from
 * the shared command registry. The menu is built once in the constructor and released when the
 * popup is disposed.
 */
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Quizmaker.Commands
{
    public class DecisionMediaRibbonPopup : RibbonPopup
    {
        private RibbonMenu menu;

        private void InitializeComponent()
        {
            menu = new RibbonMenu();
            menu.Items.Add(new RibbonMenuItem(Design.Commands.Command.GetCommand("DecisionAddPicture")));
            menu.Items.Add(new RibbonMenuItem(Design.Commands.Command.GetCommand("DecisionAddFLV")));
            menu.Items.Add(new RibbonMenuItem(Design.Commands.Command.GetCommand("DecisionAddFlash")));

            var item = new RibbonMenuItem(Design.Commands.Command.GetCommand("DecisionRemoveMedia"));
            item.GroupName = " ";
            menu.Items.Add(item);

            this.Items.Add(menu);
        }

        public RibbonMenu Menu => menu;

        protected override void OnBeforePopup(Divelements.SandRibbon.BeforePopupEventArgs e)
        {
            base.OnBeforePopup(e);
            PopulateMenu();
        }

        public void PopulateMenu()
        {
        }

        public DecisionMediaRibbonPopup()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && menu != null)
            {
                menu.Dispose();
                // Cleared so a second Dispose call does not dispose the menu again.
                menu = null;
            }
        }

    }
}
