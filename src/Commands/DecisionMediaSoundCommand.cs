/*
 * The "Sound" ribbon button. Its OnExecute does nothing: its actions are the items of the
 * DecisionSoundRibbonPopup it exposes. OnUpdate only swaps the icon, showing the soundtrack image
 * while the question has a sound and the mute speaker image otherwise.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Windows.Forms;

using RibbonPopup = Zaldaren.Design.UI.Ribbon.RibbonPopup;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionMediaSoundCommand : BaseMediaCommand, IRibbonPopupCommand
	{
		public DecisionMediaSoundCommand()
		{
			Text = "Sound" + "\r\n";
			QuickAccessKey = "SO";
			ShowF1 = true;
			Tooltip = "Sound |Add audio to this question.";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Soundtrack);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange|ProjectEvent.ProjectUpdate;
		}

		#region Update

		protected override void OnUpdate()
		{
			if (HasSound)
			{
                Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Soundtrack);
			}
			else
			{
                Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.MuteSpeaker);
			}
		}

		#endregion

		protected override void OnExecute(params object[] values)
		{
		}

		#region IRibbonPopupCommand Members

		/// <summary>
		/// Built on the first read of Popup and reused, so each command instance creates its popup
		/// menu once.
		/// </summary>
		DecisionSoundRibbonPopup popup;
		public RibbonPopup Popup
		{
			get
			{
				if (popup == null)
				{
					popup = new DecisionSoundRibbonPopup();
				}
				return popup;
			}
		}

		#endregion
	}
}
