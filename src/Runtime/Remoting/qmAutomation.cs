/*
 * Exposes Quizmaker as a COM automation server. qmAutomation is the registered COM class, and it
 * creates a Host in a private AppDomain. Each IServer method packs its arguments into one of the
 * argument structs, copies it to unmanaged memory and passes the pointer to Host.Invoke.
 * Host.Invoke picks the operation by dispatch ID, reads the struct, runs the matching Automation
 * override and writes the results into the same memory, which qmAutomation then unpacks into its
 * ref and out parameters. Host prepares settings, resources, registration and commands once per
 * domain before serving calls, and its project operations start Quizmaker.exe on the resulting
 * file.
 */
namespace Zaldaren.Quizmaker.Runtime.Remoting
{
	using Zaldaren.Design;
	using Zaldaren.Design.Commands;
    using Zaldaren.Diagnostics;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren.Quizmaker.Shared;
	using Zaldaren.Quizmaker.Utils;
	using Zaldaren.Reflection;
	using Zaldaren.Resources;
	using Zaldaren.Runtime.Remoting;
	using Zaldaren.Text;
	using Zaldaren.Windows.Forms;
	using Microsoft.Win32;
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using Zaldaren.Quizmaker.Forms;

	/// <summary>
	/// COM entry point with no generated class interface; events are declared through
	/// IServerEvents. All real work happens in a Host object inside a private AppDomain, reached
	/// only through the _MethodRental proxy.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), Guid("AAA18FEE-9FF3-44f2-982C-BABF099E721C"), ComSourceInterfaces(typeof(IServerEvents))]
	[ProgId("Zaldaren.Quizmaker.3")]
    [Serializable]
    public class qmAutomation : DisposableBase, IServer
    {
        /// <summary>
        /// Private domain holding the Host; created by the constructor and unloaded in
        /// DisposeUnmanagedResources.
        /// </summary>
        private AppDomain _appDomain;
        /// <summary>
        /// Proxy to the Host created in _appDomain; only its Invoke is used, because Host throws
        /// NotSupportedException for the other _MethodRental members.
        /// </summary>
        private _MethodRental _auto;

        /// <summary>
        /// Copies the arguments into an unmanaged block, lets Host.NewProject fill in the result,
        /// then reads the block back. The IntPtr crosses into the other AppDomain as a plain
        /// number, and both domains share the process's memory, so Host reads and writes the same
        /// block. fileName goes in as the folder for the new quiz and comes back as the saved
        /// project path, or empty on failure.
        /// </summary>
        public bool NewProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            ProjectArgs args = new ProjectArgs(hWnd, contextID, fileName, props);
            
            // Sized for the marshaled layout of ProjectArgs, not its managed size.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, ptr, false);
                // Host.Invoke ignores riid, lcid and flags; the dispatch ID alone picks the
                // operation, and the last three pointers are unused.
                _auto.Invoke(Host.DispIDNewProject, ref g, 0, 0, ptr, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                // Reads back the fields Host wrote, including Success and the updated strings.
                args = (ProjectArgs)Marshal.PtrToStructure(ptr, typeof(ProjectArgs));
            }
            finally
            {
                // Frees the block even when Invoke throws across the domain boundary.
                Marshal.FreeHGlobal(ptr);
            }

            fileName = args.FileName;
            props = args.Props;

            return args.Success;
        }

        /// <summary>
        /// Same marshaling round trip as NewProject, dispatched to Host.EditProject, which returns
        /// true only when fileName names an existing file and Quizmaker.exe was started on it.
        /// </summary>
        public bool EditProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            ProjectArgs args = new ProjectArgs(hWnd, contextID, fileName, props);

            IntPtr pArguments = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, pArguments, false);
                _auto.Invoke(Host.DispIDEditProject, ref g, 0, 0, pArguments, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                args = (ProjectArgs)Marshal.PtrToStructure(pArguments, typeof(ProjectArgs));
            }
            finally
            {
                Marshal.FreeHGlobal(pArguments);
            }

            fileName = args.FileName;
            props = args.Props;

            return args.Success;
        }

        /// <summary>
        /// Round trip to Host.IsCompatible. Compatible starts false in the struct, so it stays
        /// false unless Host sets it.
        /// </summary>
        public bool IsCompatible(int product, int major, int minor, int revision, int build)
        {
            CompatibleArgs args = new CompatibleArgs(product, major, minor, revision, build);

            IntPtr pArguments = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, pArguments, false);
                _auto.Invoke(Host.DispIDIsCompatible, ref g, 0, 0, pArguments, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                args = (CompatibleArgs)Marshal.PtrToStructure(pArguments, typeof(CompatibleArgs));
            }
            finally
            {
                Marshal.FreeHGlobal(pArguments);
            }

            return args.Compatible;
        }

        /// <summary>
        /// Round trip to Host.IsValid, which accepts the file only if the base check passes and a
        /// Quiz can load it.
        /// </summary>
        public bool IsValid(string fileName)
        {
            IsValidArgs args = new IsValidArgs(fileName);

            IntPtr pArguments = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, pArguments, false);
                _auto.Invoke(Host.DispIDIsValid, ref g, 0, 0, pArguments, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                args = (IsValidArgs)Marshal.PtrToStructure(pArguments, typeof(IsValidArgs));
            }
            finally
            {
                Marshal.FreeHGlobal(pArguments);
            }

            return args.Valid;
        }

        /// <summary>
        /// Round trip to Host.Generate, which loads fileName into a temporary Quiz and builds its
        /// output. Any failure there, including a missing file, comes back as false.
        /// </summary>
        public bool Generate(ref string fileName, ref string outputFileName, ref string props)
        {
            GenerateArgs args = new GenerateArgs(fileName, outputFileName, props);

            IntPtr pArguments = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, pArguments, false);
                _auto.Invoke(Host.DispIDGenerate, ref g, 0, 0, pArguments, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                args = (GenerateArgs)Marshal.PtrToStructure(pArguments, typeof(GenerateArgs));
            }
            finally
            {
                Marshal.FreeHGlobal(pArguments);
            }

            fileName = args.FileName;
            outputFileName = args.OutputFileName;
            props = args.Props;

            return args.Success; 
        }

        /// <summary>
        /// Sends an empty VersionArgs. Host fills all five numbers, with product forced to the
        /// Quizmaker product value.
        /// </summary>
        public void GetVersion(out int product, out int major, out int minor, out int revision, out int build)
        {
            VersionArgs args = new VersionArgs();

            IntPtr pArguments = Marshal.AllocHGlobal(Marshal.SizeOf(args));
            try
            {
                Marshal.StructureToPtr(args, pArguments, false);
                _auto.Invoke(Host.DispIDGetVersion, ref g, 0, 0, pArguments, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                args = (VersionArgs)Marshal.PtrToStructure(pArguments, typeof(VersionArgs));
            }
            finally
            {
                Marshal.FreeHGlobal(pArguments);
            }

            product = args.Product;
            major = args.Major;
            minor = args.Minor;
            revision = args.Revision;
            build = args.Build;
        }

        /// <summary>
        /// Passed by ref as riid to every Invoke call; Host.Invoke never reads it.
        /// </summary>
        private Guid g = Guid.Empty;

        /// <summary>
        /// Creates the Host in a new domain whose base directory is this assembly's folder, so its
        /// dependencies resolve from there. CreateInstanceFromAndUnwrap loads this same assembly
        /// file into that domain and runs Host's constructor there. That constructor prepares the
        /// program and throws UnauthorizedAccessException if the registration check refuses.
        /// </summary>
        public qmAutomation()
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _appDomain = AppDomain.CreateDomain("Quizmaker", null, setup);
			_auto = (_MethodRental)_appDomain.CreateInstanceFromAndUnwrap(GetType().Assembly.Location, typeof(Host).FullName);
		}

		/// <summary>
		/// Clearing the field makes DisposeUnmanagedResources skip AppDomain.Unload, because it
		/// checks for null first.
		/// </summary>
		private void _appDomain_DomainUnload(object sender, EventArgs e)
		{
			_appDomain = null;
		}

		#region COM Registration

		/// <summary>
		/// Called when the type is registered for COM. It points the version-independent ProgID at
		/// this class, unless the version already named in CurVer sorts higher.
		/// </summary>
		[ComRegisterFunction()]
		private static void ComRegister(Type t)
		{
			// Format "B" gives the braced CLSID form used as a registry key name.
			string regTypeId = t.GUID.ToString("B");
			object[] attribs = t.GetCustomAttributes(typeof(ProgIdAttribute), false);
			if (attribs.Length > 0)
			{
				string progId = (attribs[0] as ProgIdAttribute).Value;
				string versionIndependentProgId = progId;
				if (versionIndependentProgId.Length > 0)
				{
					// For "Zaldaren.Quizmaker.3" the last dot is at index 18, giving
					// "Zaldaren.Quizmaker".
					int index = versionIndependentProgId.LastIndexOf('.');
					if (index > 0) versionIndependentProgId = versionIndependentProgId.Substring(0, index);
				}
				if (versionIndependentProgId.Length != 0)
				{
					RegistryKey classesRoot = Registry.ClassesRoot;
					// CreateSubKey opens the key or creates it, so the version-independent and
					// CurVer keys exist afterwards even when the check below changes nothing.
					RegistryKey viip = classesRoot.CreateSubKey(versionIndependentProgId);
					RegistryKey curver = viip.CreateSubKey("CurVer");
					// Compares CurVer's default value, or empty when absent, with this ProgID.
					// Empty sorts before any non-empty ProgID, so a first install always takes
					// over. For example, a CurVer of "Zaldaren.Quizmaker.2" sorts below
					// "Zaldaren.Quizmaker.3" and is replaced, while "Zaldaren.Quizmaker.4" is
					// kept.
					int curVerOrder = curver.GetValue(string.Empty, string.Empty).ToString().CompareTo(progId);
					RegistryKey child = viip.CreateSubKey("CLSID");
					string registeredClsid = child.GetValue(string.Empty, string.Empty).ToString();
					child.Close();
					// Takes over when this version sorts higher. It also takes over when CurVer
					// already names this ProgID but the CLSID key holds another class; CLSIDs
					// compare case-insensitively.
					if ((curVerOrder < 0) || ((curVerOrder == 0) && !regTypeId.ToUpper().Equals(registeredClsid.ToUpper())))
					{
						// Clears the version-independent key's default value, then points its
						// CLSID and CurVer at this class and ProgID.
						viip.SetValue(string.Empty, string.Empty);
						child = viip.CreateSubKey("CLSID");
						child.SetValue(string.Empty, regTypeId);
						child.Close();
						curver.SetValue(string.Empty, progId);
						viip.Close();
						// Adds the reverse link under HKCR\CLSID\{clsid}. From here viip refers to
						// the CLSID root and is closed after the block.
						viip = classesRoot.CreateSubKey("CLSID");
						child = viip.CreateSubKey(regTypeId);
						RegistryKey versionIndependentKey = child.CreateSubKey("VersionIndependentProgID");
                        versionIndependentKey.SetValue(string.Empty, versionIndependentProgId);
						versionIndependentKey.Close();
						child.Close();
					}
					curver.Close();
					viip.Close();
					classesRoot.Close();
				}
			}
		}

		/// <summary>
		/// Called when the type is unregistered for COM. If the version-independent ProgID points
		/// at this ProgID, it is moved to the highest-sorting remaining version, or deleted when
		/// none remains. This ProgID's own key is then deleted.
		/// </summary>
		[ComUnregisterFunction()]
		private static void ComUnregister(Type t)
		{
			object[] attribs = t.GetCustomAttributes(typeof(ProgIdAttribute), false);
            string progId = (attribs[0] as ProgIdAttribute).Value;
			string versionIndependentProgId = progId;
			if (versionIndependentProgId.Length > 0)
			{
				int index = versionIndependentProgId.LastIndexOf('.');
				if (index > 0) versionIndependentProgId = versionIndependentProgId.Substring(0, index);
			}
			if (versionIndependentProgId.Length != 0)
			{
				RegistryKey classesRoot = Registry.ClassesRoot;
				RegistryKey viip = classesRoot.CreateSubKey(versionIndependentProgId);
				bool deleteVersionIndependent = false;
				RegistryKey curVer = viip.CreateSubKey("CurVer");
				// Re-points the version-independent entry only when CurVer names the ProgID being
				// removed; otherwise another version owns it and it is left alone.
				if (curVer.GetValue(string.Empty, string.Empty).ToString().Equals(progId))
				{
					string newProgId = versionIndependentProgId;
					string[] names = classesRoot.GetSubKeyNames();
					foreach (string name in names)
					{
						// Any HKCR key starting with the version-independent name is a candidate,
						// including the key itself but not the ProgID being removed.
						if (name.StartsWith(versionIndependentProgId) && !name.Equals(progId))
						{
							// Keeps the highest-sorting candidate other than the ProgID being
							// removed; the version-independent name sorts lowest, so it is kept
							// only when no other version remains.
							if (name.CompareTo(newProgId) > 0)
								newProgId = name;
						}
					}
					// Only the version-independent name itself was found, so no other version is
					// left. Example: removing "Zaldaren.Quizmaker.3" while "Zaldaren.Quizmaker.2"
					// is present picks .2. With nothing else present, newProgId stays
					// "Zaldaren.Quizmaker" and becomes empty.
					if (newProgId.Equals(versionIndependentProgId))
						newProgId = string.Empty;
					{
						{
							{
								// Copies the CLSID stored under the chosen version's key into the
								// version-independent key and makes CurVer name that version.
								if (newProgId.Length > 0)
								{
                                    RegistryKey child = classesRoot.CreateSubKey(newProgId);
                                    RegistryKey clsidKey = child.CreateSubKey("CLSID");
                                    string clsid = clsidKey.GetValue(string.Empty, string.Empty).ToString();
                                    clsidKey.Close();
                                    child.Close();
									clsidKey = viip.CreateSubKey("CLSID");
                                    clsidKey.SetValue(string.Empty, clsid);
									clsidKey.Close();
                                    curVer.SetValue(string.Empty, newProgId);
								}
                                else
                                    deleteVersionIndependent = true;
							}
						}
					}
				}
				// Also deletes when CurVer has no default value at all, as when CreateSubKey above
				// has just created the key.
				deleteVersionIndependent = deleteVersionIndependent || (curVer.GetValue(string.Empty) == null);
				curVer.Close();
				viip.Close();
				// DeleteSubKeyTree throws when a key does not exist. The exception is swallowed so
				// unregistering completes.
				try
				{
					if (deleteVersionIndependent)
						classesRoot.DeleteSubKeyTree(versionIndependentProgId);
					classesRoot.DeleteSubKeyTree(progId);
				}
				catch (Exception)
				{
				}
				classesRoot.Close();
			}
		}

		#endregion

        /// <summary>
        /// Nothing managed is held directly; the proxy and the domain are released in
        /// DisposeUnmanagedResources.
        /// </summary>
        protected override void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Disposes the Host through its proxy before unloading the domain, because calls through
        /// the proxy fail once the domain is gone. Each field is set to null, so a second call does
        /// nothing.
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
            if (_auto != null)
            {
                (_auto as IDisposable).Dispose();
                _auto = null;
            }
            if (_appDomain != null)
            {
                AppDomain.Unload(_appDomain);
                _appDomain = null;
            }
        }
    }

    /// <summary>
    /// Arguments and result for NewProject and EditProject. Both sides of the domain boundary copy
    /// this struct through unmanaged memory with StructureToPtr and PtrToStructure, so every field
    /// must be marshalable and both sides must use this same type. Success starts false and only
    /// Host sets it.
    /// </summary>
    public struct ProjectArgs
    {
        public int hWnd;
        public int ContextID;
        public string FileName;
        public string Props;

        public bool Success;

        public ProjectArgs(int hWnd, int contextid, string fileName, string props)
        {
            this.hWnd = hWnd;
            this.ContextID = contextid;
            this.FileName = fileName;
            this.Props = props;
            this.Success = false;
        }
    }

    /// <summary>
    /// Arguments and result of Generate, marshaled like ProjectArgs. The three strings go in and
    /// may come back changed, and Success starts false.
    /// </summary>
    public struct GenerateArgs
    {
        public string FileName;
        public string OutputFileName;
        public string Props;
        
        public bool Success;

        public GenerateArgs(string fileName, string outputFileName, string props)
        {
            this.FileName = fileName;
            this.OutputFileName = outputFileName;
            this.Props = props;
            this.Success = false;
        }
    }

    /// <summary>
    /// Arguments and result of IsValid. The field is spelled Filename, and Host.IsValid(ref
    /// IsValidArgs) reads it by that name.
    /// </summary>
    public struct IsValidArgs
    {
        public string Filename;
        public bool Valid;

        public IsValidArgs(string fileName)
        {
            this.Filename = fileName;
            this.Valid = false;
        }
    }

    /// <summary>
    /// Version numbers sent to IsCompatible, with the answer in Compatible, which stays false
    /// unless Host sets it.
    /// </summary>
    public struct CompatibleArgs
    {
        public int Product;
        public int Major;
        public int Minor;
        public int Revision;
        public int Build;

        public bool Compatible;

        public CompatibleArgs(int product, int major, int minor, int revision, int build)
        {
            this.Product = product;
            this.Major = major;
            this.Minor = minor;
            this.Revision = revision;
            this.Build = build;

            this.Compatible = false;
        }
    }

    /// <summary>
    /// Server side of the automation bridge, created inside qmAutomation's AppDomain. Invoke
    /// unpacks each argument struct and calls the matching override, and each override adds
    /// Quizmaker-specific steps around the Automation base call.
    /// </summary>
    [Serializable]
    public class Host : Automation, _MethodRental
    {
        #region Constants

        /// <summary>
        /// Dispatch IDs shared by qmAutomation's calls and the switch in Invoke; they only have to
        /// be distinct and match on both sides.
        /// </summary>
        internal const int DispIDNewProject = 1000;
        internal const int DispIDEditProject = 1001;
        internal const int DispIDIsCompatible = 1002;
        internal const int DispIDIsValid = 1003;
        internal const int DispIDGenerate = 1004;
        internal const int DispIDGetVersion = 1005;

        #endregion

        #region Load

        /// <summary>
        /// Prepares the program for non-automated use.
        /// </summary>
        public static bool Load()
        {
            return Load(false);
        }

        /// <summary>
        /// Per domain, because static fields are not shared between AppDomains.
        /// </summary>
        private static bool loaded = false;
        /// <summary>
        /// Prepares the program in the current domain, in order. Assembly resolution comes first so
        /// later types can load. Temporary settings are in place while stock strings, images and
        /// SWF resources are added. Then come Domain.Load, the saved settings, the registration
        /// check, UI settings, commands and theme resolution. Returns false when Domain.Load or the
        /// registration check refuses; exceptions are logged and rethrown.
        /// </summary>
        public static bool Load(bool automated)
        {
            Log.WriteLineCond("Host.Load");
            // The flag is set before any step runs, so later calls return true without repeating
            // the steps, whatever the first call's outcome.
            if (loaded)
                return true;
            else
                loaded = true;

            try
            {
                Log.WriteLineCond("Calling AssemblyResolve");
                Domain.AssemblyResolve();

                Log.WriteLineCond("Creating QMSettings");
                // Temporary settings used while resources load; replaced by the settings the last
                // run kept after Domain.Load succeeds.
                Workspace.Settings = new QMSettings();

                Log.WriteLineCond("Adding String Resources");
                Zaldaren.Quizmaker.Shared.Resources.AddStockStringResources();

                Log.WriteLineCond("Adding Image Resources");
                Zaldaren.Quizmaker.Shared.Resources.AddStockImageResources();

                Log.WriteLineCond("Adding SWF Resources");
                Zaldaren.Quizmaker.Shared.Resources.AddSwfResources();

                Log.WriteLineCond("Calling Domain.Load");
                if (!Domain.Load(automated))
                    return false;

                Log.WriteLineCond("Setting Settings");
                // Replaces the temporary settings with those loaded for QMSettings.
                Workspace.Settings = WorkspaceSettings.Load(typeof(QMSettings));
                
                Automation.Product = Product.Quizmaker;

                Log.WriteLineCond("Checking Registration");
                // Registration is checked against the COM class, not against Host.
                if (!Registration.Check(typeof(qmAutomation)))
                    return false;

                ZaldarenApplication.ShowBetaButton = false;
                Assembly asm = Assembly.GetExecutingAssembly();
                ZaldarenApplication.HeaderThemeColor = Color.FromArgb(186, 222, 249);

                Log.WriteLineCond("Loading Commands");
                // GetCallingAssembly is the assembly whose code called Load(bool); that is this
                // one when reached through Load() or the Host constructor.
                Command.LoadFromAssembly(Assembly.GetCallingAssembly());

                Log.WriteLineCond("Resolving Themes");
                Themes.ResolveThemes(new ThemeResolveEventHandler(Themes_ThemeResolve));

                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLineCond(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Runs inside the private domain when qmAutomation is constructed, and from
        /// Automation_Automate.
        /// </summary>
        public Host()
        {
            // Don't listen to any other Automation events
            Automation.Automate -= new AutomateEventHandler(Automation_Automate);
            // A refused registration check ends the server, as it ends the program's start.
            if (!Host.Load(true))
                throw new UnauthorizedAccessException("This copy of Quizmaker is not registered.");
        }

        /// <summary>
        /// Marks this assembly as the entry assembly, so NewProject and EditProject look for
        /// Quizmaker.exe in this assembly's folder. The Automate handler added here is removed by
        /// the first Host constructor, so it stays attached only until a Host is built.
        /// </summary>
        static Host()
        {
            AssemblyEx.SetEntryAssembly(Assembly.GetExecutingAssembly());

            Automation.Product = Product.Quizmaker;
            Automation.Automate += new AutomateEventHandler(Automation_Automate);
        }

        /// <summary>
        /// Builds a Host for an Automate request and applies the state carried in the event.
        /// </summary>
        private static void Automation_Automate(object sender, AutomateEventArgs e)
        {
            Automation automation = new Host();
            automation.SetState(e.State);
        }

        /// <summary>
        /// Accepts only themes whose application full name starts with "Quizmaker, Version=3.", so
        /// any major-version-3 assembly named Quizmaker matches and other major versions do not.
        /// </summary>
        private static void Themes_ThemeResolve(object sender, ThemeResolveEventArgs e)
        {
            e.Resolved = e.Theme.AppFullName.StartsWith("Quizmaker, Version=3.");
        }

        #endregion

        #region Automation

        public override string GetState()
        {
            return base.GetState();
        }

        public override void SetState(string state)
        {
            base.SetState(state);
        }

        /// <summary>
        /// Adapter called from Invoke: unpacks the struct into the override and stores its result
        /// in Success.
        /// </summary>
        public void NewProject(ref ProjectArgs e)
        {
            e.Success = NewProject(e.hWnd, e.ContextID, ref e.FileName, ref e.Props);
        }

        /// <summary>
        /// fileName comes in as the target folder. After the base call, this suggests a unique
        /// title from the stock new-quiz string and shows the new-quiz dialog. On OK it creates the
        /// quiz blank at the chosen size or from the chosen template, saves it under a unique legal
        /// name in that folder and generates its output. On success fileName becomes the saved path
        /// and Quizmaker.exe is started on it.
        /// </summary>
        public override bool NewProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            base.NewProject(hWnd, contextID, ref fileName, ref props);

            string projectFileName = String.Empty;
            // Combines the folder with the stock name plus the default extension and makes it
            // unique; only the title part is kept for the dialog.
            string fileTitle = Zaldaren.IO.FileHelper.GetUniqueFileName(Path.Combine(fileName, Path.ChangeExtension(StockResources.GetString(StockStrings.NewQuiz), Workspace.DefaultExt)), true);
            fileTitle = Path.GetFileNameWithoutExtension(fileTitle);
            Size size = Workspace.Settings.DefaultProjectSize;
            int initialTab = QMSettings.DefaultNewQuizTabIndex;
            // The dialog may change all four values. An empty projectFileName means a blank quiz
            // at the chosen size; otherwise it names a template to load.
            bool result = NewQuizDialog.ShowNewQuizDialog(ref projectFileName, ref size, ref initialTab, ref fileTitle);
            if (result)
            {
                QMSettings.DefaultNewQuizTabIndex = initialTab;
                ProjectFile.Current = new Quiz();
                result = ProjectFile.Current.Create();
                if (result)
                {
                    if (projectFileName.Length == 0)
                        ProjectFile.Current.Project.Size = size;
                    else
                        ProjectFile.Current.LoadFromFile(projectFileName);
                    // Tab index 1 of the dialog marks the quiz as a survey.
                    Quizmaker.Quiz.Quizproject.Properties.IsSurvey = (initialTab == 1);
                    // Illegal characters in the title become "_", and backslashes are replaced
                    // too, so the title cannot add a subfolder to the path.
                    string legalFileName = string.Concat(Zaldaren.IO.FileHelper.MakeLegalFileName(fileTitle, "_"), Workspace.DefaultExt);
                    legalFileName = legalFileName.Replace(@"\", "_");
                    string fullFileName = Path.Combine(fileName, legalFileName);
                    // A unique name keeps an existing quiz in the folder from being overwritten.
                    projectFileName = Zaldaren.IO.FileHelper.GetUniqueFileName(fullFileName);
                    Quizmaker.Quiz.Quizproject.Properties.Title = fileTitle;
                    Quizmaker.Quiz.SaveToFile(projectFileName);
                    try //Automatically generate the quiz upon save
                    {
                        string outputFileName = Quizmaker.Quiz.Quizproject.FullOutputPath;
                        // If generation throws, the exception is dropped and result keeps the true
                        // from Create, so the saved project is still returned and opened.
                        result = this.Generate(Quizmaker.Quiz.Quizproject, ref outputFileName, ref props);
                        if (result)
                        {
                            fileName = projectFileName;
                            // Generate returns props Base64-encoded; the decoded form is sent with
                            // the saved notice and returned to the caller.
                            props = Base64.Decode(props);
                            Ipc.NotifySaved(Automation.Product, this.Handle, ContextID, props);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // A cancelled dialog or a failed step yields an empty file name.
            if (!result)
                projectFileName = string.Empty;
            fileName = projectFileName;
            // Disposed on every path, so ProjectFile.Current is null again when this returns.
            if (ProjectFile.Current != null)
            {
                ProjectFile.Current.Dispose();
                ProjectFile.Current = null;
            }
            // Starts the editor as a separate process, with the file path and the Base64-encoded
            // automation state quoted on its command line, as "\"<path>\" /a:\"<state>\"".
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string quizmakerFileName = Path.GetDirectoryName(AssemblyEx.GetEntryAssembly().Location);
                quizmakerFileName = Path.Combine(quizmakerFileName, @"Quizmaker.exe");
                string state = Base64.Encode(this.GetState());
                Process.Start(quizmakerFileName, string.Format("\"{0}\" /a:\"{1}\"", fileName, state));
            }
            return !string.IsNullOrEmpty(fileName);
        }

        /// <summary>
        /// Private, unlike the other adapters; only Invoke calls it.
        /// </summary>
        private void IsCompatible(ref CompatibleArgs e)
        {
            e.Compatible = IsCompatible(e.Product, e.Major, e.Minor, e.Revision, e.Build);
        }

        public override bool IsCompatible(int product, int major, int minor, int revision, int build)
        {
            return base.IsCompatible(product, major, minor, revision, build);
        }

        public void EditProject(ref ProjectArgs e)
        {
            e.Success = EditProject(e.hWnd, e.ContextID, ref e.FileName, ref e.Props);
        }

        /// <summary>
        /// Opens an existing project in Quizmaker.exe with the same command line as NewProject.
        /// Returns false without starting anything when fileName is empty or the file does not
        /// exist.
        /// </summary>
        public override bool EditProject(int hWnd, int contextID, ref string fileName, ref string props)
        {
            base.EditProject(hWnd, contextID, ref fileName, ref props);
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string quizmakerFileName = Path.GetDirectoryName(AssemblyEx.GetEntryAssembly().Location);
                quizmakerFileName = Path.Combine(quizmakerFileName, @"Quizmaker.exe");
                string state = Base64.Encode(this.GetState());
                Process.Start(quizmakerFileName, string.Format("\"{0}\" /a:\"{1}\"", fileName, state));
                return true;
            }
            return false;
        }

        public void GetVersion(ref VersionArgs e)
        {
            GetVersion(out e.Product, out e.Major, out e.Minor, out e.Revision, out e.Build);
        }

        /// <summary>
        /// Keeps the base version numbers but replaces product with Quizmaker's product value.
        /// </summary>
        public override void GetVersion(out int product, out int major, out int minor, out int revision, out int build)
        {
            base.GetVersion(out product, out major, out minor, out revision, out build);
            product = (int)Zaldaren.Runtime.Remoting.Product.Quizmaker;
        }

        public void IsValid(ref IsValidArgs e)
        {
            e.Valid = IsValid(e.Filename);
        }

        /// <summary>
        /// The quiz load runs only when the base check passes; the Quiz is disposed either way.
        /// </summary>
        public override bool IsValid(string fileName)
        {
            using (Quiz quiz = new Quiz())
                return base.IsValid(fileName) && quiz.LoadFromFile(fileName, true);
        }

        public override bool Generate(Zaldaren.Design.Project project, ref string outputFileName, ref string props)
        {
            return base.Generate(project, ref outputFileName, ref props);
        }

        public void Generate(ref GenerateArgs e)
        {
            e.Success = this.Generate(ref e.FileName, ref e.OutputFileName, ref e.Props);
        }

        /// <summary>
        /// Loads the file into a fresh ProjectFile.Current and generates it. Any exception is
        /// swallowed and yields false. finally disposes and clears ProjectFile.Current, so no
        /// project stays loaded after the call.
        /// </summary>
        public override bool Generate(ref string fileName, ref string outputFileName, ref string props)
        {
            if (File.Exists(fileName))
            {
                ProjectFile.Current = new Quiz();
                try
                {
                    ProjectFile.Current.LoadFromFile(fileName, true);
                    return Generate(ProjectFile.Current.Project, ref outputFileName, ref props);
                }
                catch
                {
                }
                finally
                {
                    if (ProjectFile.Current != null)
                    {
                        ProjectFile.Current.Dispose();
                        ProjectFile.Current = null;
                    }
                }
            }
            return false;
        }

        #endregion

        #region _MethodRental Members

        /// <summary>
        /// Only Invoke is supported. Names and type information are never provided, so callers must
        /// use the DispID constants.
        /// </summary>
        public void GetIDsOfNames(ref Guid riid, IntPtr rgszNames, uint cNames, uint lcid, IntPtr rgDispId)
        {
            throw new NotSupportedException();
        }

        public void GetTypeInfo(uint iTInfo, uint lcid, IntPtr ppTInfo)
        {
            throw new NotSupportedException();
        }

        public void GetTypeInfoCount(out uint pcTInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// pDispParams here is not a DISPPARAMS but a pointer to the argument struct that matches
        /// dispIdMember; the other parameters are ignored. Each case reads the struct, runs the
        /// operation and writes the updated struct back over the same memory for qmAutomation to
        /// read. An unknown ID matches no case and leaves the block untouched, so the caller reads
        /// back its own inputs with the result still false.
        /// </summary>
        public void Invoke(uint dispIdMember, ref Guid riid, uint lcid, short wFlags, IntPtr pDispParams, IntPtr pVarResult, IntPtr pExcepInfo, IntPtr puArgErr)
        {
            ProjectArgs projectArgs;
            IsValidArgs isValidArgs;
            GenerateArgs generateArgs;
            CompatibleArgs compatibleArgs;
            VersionArgs versionArgs;
            switch (dispIdMember)
            {
                case DispIDNewProject:
                    projectArgs = (ProjectArgs)Marshal.PtrToStructure(pDispParams, typeof(ProjectArgs));
                    NewProject(ref projectArgs);
                    Marshal.StructureToPtr(projectArgs, pDispParams, false);
                    break;
                case DispIDEditProject:
                    projectArgs = (ProjectArgs)Marshal.PtrToStructure(pDispParams, typeof(ProjectArgs));
                    EditProject(ref projectArgs);
                    Marshal.StructureToPtr(projectArgs, pDispParams, false);
                    break;

                case DispIDIsValid:
                    isValidArgs = (IsValidArgs)Marshal.PtrToStructure(pDispParams, typeof(IsValidArgs));
                    IsValid(ref isValidArgs);
                    Marshal.StructureToPtr(isValidArgs, pDispParams, false);
                    break;

                case DispIDGenerate:
                    generateArgs = (GenerateArgs)Marshal.PtrToStructure(pDispParams, typeof(GenerateArgs));
                    Generate(ref generateArgs);
                    Marshal.StructureToPtr(generateArgs, pDispParams, false);
                    break;

                case DispIDIsCompatible:
                    compatibleArgs = (CompatibleArgs)Marshal.PtrToStructure(pDispParams, typeof(CompatibleArgs));
                    IsCompatible(ref compatibleArgs);
                    Marshal.StructureToPtr(compatibleArgs, pDispParams, false);
                    break;

                case DispIDGetVersion:
                    versionArgs = (VersionArgs)Marshal.PtrToStructure(pDispParams, typeof(VersionArgs));
                    GetVersion(ref versionArgs);
                    Marshal.StructureToPtr(versionArgs, pDispParams, false);
                    break;

            }
        }

        #endregion

    }
}
