using System.Windows.Forms;

namespace Zaldaren.Windows.Forms.VisualStyles
{
    /// <summary>
    /// Shows the common dialogs owned by the active form, with the current visual style.
    /// </summary>
    public static class Dialog
    {
        public static DialogResult ShowDialog(CommonDialog dialog)
        {
            Form owner = Form.ActiveForm;
            return owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
        }
    }
}
