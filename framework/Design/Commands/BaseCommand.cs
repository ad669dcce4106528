using System;
using Zaldaren.Design.UI;
using Zaldaren.Runtime.Remoting;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// A command of the design program: it sees the current project, view and history, runs as one
    /// undo step (unless TrackChanges is off) and is updated on the project events it listens to.
    /// </summary>
    public abstract class BaseCommand : CommandBase
    {
        private ProjectEvent events = ProjectEvent.Projects;
        private bool trackChanges = true;
        private string transactionName;

        protected BaseCommand()
        {
        }

        /// <summary>The project events on which this command is updated.</summary>
        public ProjectEvent Events
        {
            get { return events; }
            set { events = value; }
        }

        /// <summary>Whether running the command is recorded in the history as one step.</summary>
        public bool TrackChanges
        {
            get { return trackChanges; }
            set { trackChanges = value; }
        }

        /// <summary>Whether F1 on the command's ribbon item opens the command's help page.</summary>
        public bool ShowF1 { get; set; }

        /// <summary>The name of the undo step; the command's text when not set.</summary>
        public string TransactionName
        {
            get { return string.IsNullOrEmpty(transactionName) ? Text.Replace("&", string.Empty).Replace("\r\n", " ").Trim() : transactionName; }
            set { transactionName = value; }
        }

        /// <summary>The current form's view; setting it switches the current form.</summary>
        public static Views View
        {
            get { return MainFormBase.Current != null ? MainFormBase.Current.View : Views.Start; }
            set
            {
                if (MainFormBase.Current != null)
                    MainFormBase.Current.View = value;
            }
        }

        /// <summary>The application's main form (not the question editor).</summary>
        public static MainFormBase MainForm
        {
            get
            {
                if (ApplicationContextEx.Current != null && ApplicationContextEx.Current.MainForm is MainFormBase)
                    return (MainFormBase)ApplicationContextEx.Current.MainForm;
                return MainFormBase.Current;
            }
        }

        public static SlideView SlideView
        {
            get { return MainFormBase.Current != null ? MainFormBase.Current.SlideView : null; }
        }

        /// <summary>True when the slide view holds the keyboard focus.</summary>
        public static bool SlideFocused
        {
            get { return SlideView != null && SlideView.ContainsFocus; }
        }

        public static Project Project
        {
            get { return ProjectFile.Current != null ? ProjectFile.Current.Project : null; }
        }

        public static bool HasProject
        {
            get { return Project != null; }
        }

        public static History History
        {
            get { return ProjectFile.Current != null ? ProjectFile.Current.History : null; }
        }

        /// <summary>True when another program drives this one through automation.</summary>
        public static bool Automated
        {
            get { return Automation.Automated; }
        }

        /// <summary>Called after a step of the history was undone; the command updates itself.</summary>
        protected virtual void OnUndo()
        {
            Update();
        }

        /// <summary>Called after a step of the history was redone; the command updates itself.</summary>
        protected virtual void OnRedo()
        {
            Update();
        }

        internal void Undone(bool redo)
        {
            if (redo)
                OnRedo();
            else
                OnUndo();
        }

        /// <summary>
        /// Runs the command, when it is enabled as things are now, inside one history transaction
        /// when TrackChanges is on.
        /// </summary>
        public override void Execute(params object[] values)
        {
            Update();
            if (!Enabled)
                return;
            History history = TrackChanges ? History : null;
            if (history == null)
            {
                OnExecute(values);
                return;
            }
            history.BeginTransaction(TransactionName);
            try
            {
                OnExecute(values);
            }
            catch
            {
                history.Rollback();
                throw;
            }
            history.Commit();
        }
    }
}
