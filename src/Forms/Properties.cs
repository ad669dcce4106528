/*
 * Opens a PropertiesDialog for the quiz and disposes it afterwards, returning the dialog's result,
 * or false if showing it throws.
 */
using System;

namespace Zaldaren.Quizmaker.Forms
{
  using Zaldaren.Quizmaker.Project;

	public sealed class Properties
	{
		private Properties()
		{
		}

    public static bool ShowPropertiesDialog( Quiz quiz, ref int tabIndex)
    {
      bool dialogResult = false;

      using (PropertiesDialog dialog = new PropertiesDialog() )
      {
        try
        {
          dialogResult = dialog.ShowPropertiesDialog(quiz, ref tabIndex);
        }
        catch ( Exception )
        {
        }
      }

      return dialogResult;
    }
	}
}
