/*
 * Lets the user pick a picture file and places it as a Picture on the current question's content
 * placeholder, all inside one "Insert Media" history transaction. If the question's layout has no
 * content placeholder, the first layout of its master slide that has one becomes the question's
 * layout. If no layout has one, the transaction is committed with nothing added. Stage updates are
 * suspended around the insert, and both the stage update and the transaction are closed in finally
 * blocks, so they end even if placing the picture throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Collections;
using Zaldaren.Drawing;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
	public class MediaFromFormCommand : BaseCommand
	{
		internal MediaFromFormCommand()
		{
			this.Text = "&Media";
			this.Tooltip = "Insert media";
			this.Shortcut = Shortcut.None;
			this.Events = Zaldaren.Design.Commands.ProjectEvent.CurrentSlideChanged;
			this.TrackChanges = false;
		}

		/// <summary>
		/// Returns true and sets fileName only when the dialog is confirmed, and remembers that
		/// file's folder as the next starting directory; on cancel fileName is untouched.
		/// </summary>
		private static bool Browse(ref string fileName)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = Workspace.PictureOpenFilter;
				dialog.DefaultExt = ".bmp";
				dialog.InitialDirectory = Workspace.PictureDirectory;

				if (Zaldaren.Windows.Forms.VisualStyles.Dialog.ShowDialog(dialog) == DialogResult.OK)
				{
					fileName = dialog.FileName;
					Workspace.PictureDirectory = Path.GetDirectoryName(fileName);
					return true;
				}
			}

			return false;
		}
		
		private static Placeholder GetPlaceholder()
		{
			Placeholder shapePlaceholder = ((Slide)Quizmaker.CurrentQuestion.Layout).GetPlaceholder(PlaceholderType.Content);

			if (shapePlaceholder == null)
			{
				Layouts layouts = Quizmaker.CurrentQuestion.MasterSlide.Layouts;
				// Switching the question's layout is a side effect; OnExecute calls this after
				// beginning the transaction, so the switch happens inside it.
				foreach (Layout layout in layouts)
				{
					shapePlaceholder = layout.GetPlaceholder(PlaceholderType.Content);

					if (shapePlaceholder != null)
					{
						Quizmaker.CurrentQuestion.Layout = layout;
						break;
					}
				}
			}

			// Null only when neither the current layout nor any master layout offers a content
			// placeholder.
			return shapePlaceholder;
		}
		
		protected override void OnExecute(params object[] values)
		{
			string imageFilePath = string.Empty;

			if (Browse(ref imageFilePath))
			{
				History history = Quizmaker.History;
				history.BeginTransaction("Insert Media");

				Placeholder shapePlaceholder = GetPlaceholder();

				// This return closes the transaction begun above with a commit first.
				if (shapePlaceholder == null)
				{
					history.Commit();
					return;
				}

				//Add image file as picture in a placeholder
				try
				{
					((Zaldaren.Windows.Forms.LayeredImage)Quizmaker.MainForm.EditQuestionForm.Stage).BeginUpdate();

					// The inner finally resumes stage updates even when asset creation or
					// placement fails; the outer finally then commits.
					try
					{
						Picture picture = new Picture(Quizmaker.CurrentQuestion);
						picture.Asset = Quizmaker.Quiz.Quizproject.Assets.CreateAsset(imageFilePath);
						picture.PlaceholderGuid = shapePlaceholder.Guid;

						// Centred on the placeholder layer's location, not at a fixed point.
						picture.Center(shapePlaceholder.Layer.Location);

						picture.Select();

						shapePlaceholder.Owner = null;
					}
					finally
					{
						((Zaldaren.Windows.Forms.LayeredImage)Quizmaker.MainForm.EditQuestionForm.Stage).EndUpdate();
					}
				}
				finally
				{
					history.Commit();
				}
			}
		}		
		
		protected override void OnUpdate()
		{
			// Enabled whenever a quiz is open, regardless of the current slide.
			this.Enabled = (Quizmaker.Quiz != null);
			this.Visible = true;
		}
	}
}
