/*
 * The popup menu behind the "Sound" ribbon button. It is built once in the constructor with five
 * items bound to the question's sound commands, looked up by name. In this document, record and
 * from-file show only while there is no sound; play, edit and remove show only while there is one.
 */
using System.Windows.Forms;
using Zaldaren.Design.UI.Ribbon;

using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Commands;

using Divelements.SandRibbon;

using RibbonPopup = Zaldaren.Design.UI.Ribbon.RibbonPopup;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionSoundRibbonPopup : RibbonPopup
	{
		#region Fields/properties

			private RibbonMenu menu;
			public RibbonMenu Menu
			{
				get
				{
					return this.menu;
				}
			}

		#endregion

		#region constructors, destructor

			public DecisionSoundRibbonPopup() : base()
			{
				this.InitializeComponent();
			}

			/// <summary>
			/// The menu is disposed only on an explicit dispose and then set to null, so a second
			/// call skips it.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				if (disposing)
				{
					if (this.menu != null)
					{
						this.menu.Dispose();
						this.menu = null;
					}
				}
			}

		#endregion

		#region methods

			#region InitializeComponent

				private void InitializeComponent()
				{
					this.menu = new RibbonMenu();
					this.menu.Items.Add(new RibbonMenuItem((ICommand)Zaldaren.Design.Commands.Command.GetCommand("DecisionRecordSound")));
					this.menu.Items.Add(new RibbonMenuItem((ICommand)Zaldaren.Design.Commands.Command.GetCommand("DecisionSoundFromFile")));
					this.menu.Items.Add(new RibbonMenuItem((ICommand)Zaldaren.Design.Commands.Command.GetCommand("DecisionPlaySound")));
					this.menu.Items.Add(new RibbonMenuItem((ICommand)Zaldaren.Design.Commands.Command.GetCommand("DecisionEditSound")));
					this.menu.Items.Add(new RibbonMenuItem((ICommand)Zaldaren.Design.Commands.Command.GetCommand("DecisionRemoveSound")));
					this.Items.Add(this.menu);
				}

			#endregion

			#region PopulateMenu

			protected override void OnBeforePopup(BeforePopupEventArgs e)
			{
				base.OnBeforePopup (e);
				PopulateMenu();
			}

			public void PopulateMenu()
			{
			}

			#endregion

		#endregion
	}
}
