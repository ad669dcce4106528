using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Zaldaren.Web.Mail
{
    /// <summary>
    /// Writes an e-mail in the user's mail program.
    /// </summary>
    public static class Email
    {
        /// <summary>
        /// Opens a new message with the subject and body; the files to attach are named in the body,
        /// or with zip packed into zipFileName, which is named instead.
        /// </summary>
        public static void Send(string subject, string body, string[] files, bool zip, string zipFileName)
        {
            StringBuilder text = new StringBuilder(body ?? string.Empty);
            if (files != null && files.Length > 0)
            {
                text.Append("\r\n\r\nAttach:");
                if (zip && !string.IsNullOrEmpty(zipFileName))
                {
                    File.Delete(zipFileName);
                    using (ZipArchive archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
                        foreach (string file in files)
                            archive.CreateEntryFromFile(file, Path.GetFileName(file));
                    files = new string[] { zipFileName };
                }
                foreach (string file in files)
                    text.Append("\r\n").Append(file);
            }
            Browser.OpenLink("mailto:?subject=" + Uri.EscapeDataString(subject ?? string.Empty) + "&body=" + Uri.EscapeDataString(text.ToString()));
        }
    }
}
