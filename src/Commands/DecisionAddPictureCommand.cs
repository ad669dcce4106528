/*
 * Either changes the question's existing picture or inserts a picture from a file and fits it into
 * the question's media placeholder. OnExecute moves focus out of the rich text editor, commits the
 * grid list and records the pictures already on the current slide. Inside a "Change Media"
 * transaction it then runs "DecisionChangePicture" on the current picture, or runs
 * "DecisionPictureFromFile" and treats the first picture missing from that list as the new one.
 * "DecisionMediaImage" is refreshed afterwards. RibbonPictureCommand and
 * DecisionMediaPropertiesCommand in this document both route here.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;


namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionAddPictureCommand : BaseMediaCommand
	{
		public DecisionAddPictureCommand()
		{
			Events |= ProjectEvent.DecisionChange|ProjectEvent.ProjectUpdate;
			QuickAccessKey = "P";
			Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Bitmap);
			this.TrackChanges = false;
		}

		protected override void OnExecute(params object[] values)
		{
			// A null editor, or one that is not a RichTextBox, skips the focus change.
			RichTextBox editor = FormatterContext.RtfEditor as RichTextBox;
			if (editor != null)
			{
				editor.Parent.Focus();
			}

			CommitGridList();

			// This list is taken before the insert so that the new picture can be told apart by
			// reference.
			ArrayList existingPictures = new ArrayList();
			foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
			{
				if (shape is Picture)
				{
					existingPictures.Add(shape);
				}
			}

            Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction("Change Media");
            try
            {
				Picture picture = BaseMediaCommand.GetCurrentPicture();
				
				if (picture != null)
				{
					// Registers the existing picture with the open transaction before
					// "DecisionChangePicture" alters it.
					Zaldaren.Design.Commands.BaseCommand.History.Add(picture);

					picture.Select(true);
					Zaldaren.Design.Commands.Command.GetCommand("DecisionChangePicture").Execute();
				}
				else
				{
					Zaldaren.Design.Commands.Command.GetCommand("DecisionPictureFromFile").Execute();

					// The fitting is done while the question is edited (Form or Slide view). In
					// preview the new picture is left as inserted.
					if (Zaldaren.Design.Commands.BaseCommand.View != Views.Preview)
					{
						Picture newPicture = null;
						foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
						{
							if (shape is Picture && !existingPictures.Contains(shape))
							{
								newPicture = shape as Picture;
								break;
							}
						}

						if (newPicture != null)
						{							
							Placeholder placeholder = BaseMediaCommand.GetPlaceHolder();
							// With no placeholder the new picture keeps its inserted position and
							// zoom.
							if (placeholder != null)
							{
								newPicture.Placeholder = placeholder.Placeholder;
								newPicture.Center(placeholder.Location);
								newPicture.UserDefinedLocation = false;

								// Zoom is on when either side is larger than the placeholder. A
								// 500x100 image in a 400x300 placeholder zooms because 500 > 400,
								// while a 300x200 image does not.
								if (newPicture.Image.Width > newPicture.Placeholder.Width || newPicture.Image.Height > newPicture.Placeholder.Height)
								{
									newPicture.Zoom = true;
								}
								else
								{
									newPicture.Zoom = false;
								}

								newPicture.BringToFront();
								newPicture.Select();
								placeholder.Owner = null;
							}
						}
					}
				}
            }
            finally
            {
                Zaldaren.Design.Commands.BaseCommand.History.Commit();
            }
            Command.GetCommand("DecisionMediaImage").Update();
		}

		protected override void OnUpdate()
		{
			Text = "&Picture...";
			if (BaseMediaCommand.GetCurrentPicture() == null)
				Tooltip = "Insert Picture from File|Insert a picture from a file.";
            else
                Tooltip = "Picture Properties|Set the properties of this picture.";
			Visible = true;
			Enabled = true;
		}
	}
}
