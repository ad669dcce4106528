using System;
using System.Collections;
using System.IO;
using System.Text;
using Zaldaren.Chico.Xml;
using Zaldaren.Design;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Text;
using Zaldaren.Reflection;

namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// The server side of automation: another program asks this one to make, edit, check or
    /// publish a project. The program derives its host from this class; the state (who drives us
    /// and what the finished project should do) travels between processes as a string.
    /// </summary>
    [Serializable]
    public abstract class Automation : MarshalByRefObject, IServer, IDisposable
    {
        private static Product product;
        private static bool automated;
        private static Automation current;

        private int handle;
        private int contextID;
        private string passAction = string.Empty;
        private string urlPass = string.Empty;
        private string failAction = string.Empty;
        private string urlFail = string.Empty;

        /// <summary>Raised when the program is started to be driven (the "/a:" argument).</summary>
        public static event AutomateEventHandler Automate;

        public static Product Product
        {
            get { return product; }
            set { product = value; }
        }

        /// <summary>True when another program drives this one.</summary>
        public static bool Automated
        {
            get { return automated; }
            set { automated = value; }
        }

        /// <summary>The automation whose state was last set, or null.</summary>
        public static Automation Current
        {
            get { return current; }
        }

        /// <summary>The window of the driving program.</summary>
        public int Handle
        {
            get { return handle; }
        }

        /// <summary>The driving program's own id for this request.</summary>
        public int ContextID
        {
            get { return contextID; }
        }

        /// <summary>What the published project does when passed: "close" or "openurl".</summary>
        public string PassAction
        {
            get { return passAction; }
            set { passAction = value; }
        }

        public string UrlPass
        {
            get { return urlPass; }
            set { urlPass = value; }
        }

        /// <summary>What the published project does when failed: "close" or "openurl".</summary>
        public string FailAction
        {
            get { return failAction; }
            set { failAction = value; }
        }

        public string UrlFail
        {
            get { return urlFail; }
            set { urlFail = value; }
        }

        /// <summary>The state passed on the command line after "/a:", or null.</summary>
        public static string StateFromCommandLine()
        {
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.StartsWith("/a:", StringComparison.OrdinalIgnoreCase))
                    return arg.Substring(3).Trim('"');
            }
            return null;
        }

        /// <summary>Raises Automate with a state received from the driving program.</summary>
        public static void OnAutomate(string state)
        {
            if (Automate != null)
                Automate(null, new AutomateEventArgs(state));
        }

        /// <summary>The state as one line per value: handle, context and finish actions.</summary>
        public virtual string GetState()
        {
            StringBuilder s = new StringBuilder();
            s.Append("handle=").Append(handle).Append('\n');
            s.Append("context=").Append(contextID).Append('\n');
            s.Append("passaction=").Append(Uri.EscapeDataString(passAction)).Append('\n');
            s.Append("urlpass=").Append(Uri.EscapeDataString(urlPass)).Append('\n');
            s.Append("failaction=").Append(Uri.EscapeDataString(failAction)).Append('\n');
            s.Append("urlfail=").Append(Uri.EscapeDataString(urlFail));
            return s.ToString();
        }

        /// <summary>Takes the state made by GetState and makes this the current automation.</summary>
        public virtual void SetState(string state)
        {
            foreach (string line in (state ?? string.Empty).Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i < 0)
                    continue;
                string value = Uri.UnescapeDataString(line.Substring(i + 1));
                switch (line.Substring(0, i))
                {
                    case "handle": int.TryParse(value, out handle); break;
                    case "context": int.TryParse(value, out contextID); break;
                    case "passaction": passAction = value; break;
                    case "urlpass": urlPass = value; break;
                    case "failaction": failAction = value; break;
                    case "urlfail": urlFail = value; break;
                }
            }
            current = this;
            automated = true;
        }

        /// <summary>Records who asks; the derived program makes the project.</summary>
        public virtual bool NewProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            Begin(hWnd, contextID);
            return true;
        }

        /// <summary>Records who asks; the derived program opens the project.</summary>
        public virtual bool EditProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            Begin(hWnd, contextID);
            return true;
        }

        private void Begin(int hWnd, int contextID)
        {
            this.handle = hWnd;
            this.contextID = contextID;
            current = this;
            automated = true;
        }

        /// <summary>True for this product with the same major version.</summary>
        public virtual bool IsCompatible(int product, int major, int minor, int revision, int build)
        {
            int p, ma, mi, r, b;
            GetVersion(out p, out ma, out mi, out r, out b);
            return product == p && major == ma;
        }

        /// <summary>True when the file exists and is a project file.</summary>
        public virtual bool IsValid(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && File.Exists(fileName)
                && string.Equals(Path.GetExtension(fileName), Workspace.DefaultExt, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Publishes the project for the driving program: the player and content into the output's
        /// folder and the content to the output file itself; props get the project's properties, one
        /// "name=value" line each (values escaped), in Base64.
        /// </summary>
        public virtual bool Generate(Project project, ref string outputFileName, ref string props)
        {
            if (project == null || string.IsNullOrEmpty(outputFileName))
                return false;
            outputFileName = Path.GetFullPath(outputFileName);
            PublishService service = new PublishService(project, Path.GetDirectoryName(outputFileName), PublishType.Publish, PublishParts.All);
            ContentXml.Save(service.Run(project.Title), outputFileName);
            Hashtable table = new Hashtable();
            project.SetAutomationProperties(table);
            StringBuilder s = new StringBuilder();
            foreach (DictionaryEntry entry in table)
                s.Append(entry.Key).Append('=').Append(Uri.EscapeDataString(Convert.ToString(entry.Value))).Append('\n');
            props = Base64.Encode(s.ToString());
            return true;
        }

        public abstract bool Generate(ref string fileName, ref string outputFileName, ref string props);

        /// <summary>The product and the version of the program's entry assembly.</summary>
        public virtual void GetVersion(out int product, out int major, out int minor, out int revision, out int build)
        {
            Version version = AssemblyEx.GetEntryAssembly().GetName().Version;
            product = (int)Automation.product;
            major = version.Major;
            minor = version.Minor;
            revision = version.Revision;
            build = version.Build;
        }

        /// <summary>Lives as long as its domain, since the driving program holds it.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Dispose()
        {
            if (current == this)
                current = null;
            GC.SuppressFinalize(this);
        }
    }
}
