namespace Zaldaren.Web.Mail
{
    /// <summary>
    /// Sends files by e-mail with a subject and body, optionally zipped into one file.
    /// </summary>
    public class EmailAction
    {
        private string subject = string.Empty;
        private string body = string.Empty;
        private bool zip;
        private string zipFileName = string.Empty;

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Body
        {
            get { return body; }
            set { body = value; }
        }

        /// <summary>Send the files zipped into ZipFileName.</summary>
        public bool Zip
        {
            get { return zip; }
            set { zip = value; }
        }

        public string ZipFileName
        {
            get { return zipFileName; }
            set { zipFileName = value; }
        }

        /// <summary>Sends the files as they are.</summary>
        public virtual void Execute(string[] files)
        {
            Email.Send(subject, body, files, false, null);
        }
    }
}
