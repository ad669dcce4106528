/*
 * Thin wrappers over MessageBox.Show that always use the application's product name as the caption
 * and the active form as the owner. The Warning, Error and Information variants fix the icon and
 * default to an OK button.
 */
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Message boxes captioned with the application's name and owned by the active form.
    /// </summary>
    public static class MessageBoxEx
    {
        private static string Caption
        {
            get { return Application.ProductName; }
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Form.ActiveForm is null when none of the application's forms is active; the box then
            // has no owner.
            return MessageBox.Show(Form.ActiveForm, text, Caption, buttons, icon);
        }

        public static DialogResult ShowWarning(string text)
        {
            // Defaults to a single OK button.
            return ShowWarning(text, MessageBoxButtons.OK);
        }

        public static DialogResult ShowWarning(string text, MessageBoxButtons buttons)
        {
            return Show(text, buttons, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowError(string text)
        {
            return Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowInformation(string text)
        {
            return Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
