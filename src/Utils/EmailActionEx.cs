/*
 * Email action that sends subject, body and files through Email.Send, optionally zipped under
 * ZipFileName.
 */
namespace Zaldaren.Quizmaker.Utils
{
    using Zaldaren.Web.Mail;
    using Zaldaren.Windows.Forms;

    public class EmailActionEx : EmailAction
    {
        public override void Execute(string[] files)
        {
            Email.Send(Subject, Body, files, Zip, ZipFileName);
        }
    }
}
