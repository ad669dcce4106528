using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// The registry of commands by name. Classes are registered by LoadFromAssembly and created on
    /// first use; a later registration of a name replaces an earlier one (the program's commands
    /// replace the framework's), unless the one already registered derives from the newcomer.
    /// </summary>
    public sealed class Command
    {
        private static readonly Hashtable types = new Hashtable(StringComparer.OrdinalIgnoreCase);
        private static readonly Hashtable instances = new Hashtable(StringComparer.OrdinalIgnoreCase);

        static Command()
        {
            LoadFromAssembly(typeof(Command).Assembly);
        }

        private Command()
        {
        }

        /// <summary>
        /// Registers every concrete command class of the assembly under its [Command] name or its
        /// class name less "Command". Constructors may be non-public.
        /// </summary>
        public static void LoadFromAssembly(Assembly assembly)
        {
            Type[] all;
            try
            {
                all = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                all = e.Types;
            }
            foreach (Type type in all)
            {
                if (type == null || type.IsAbstract || type.ContainsGenericParameters || !typeof(CommandBase).IsAssignableFrom(type))
                    continue;
                if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    continue;
                string name = GetName(type);
                Type existing = (Type)types[name];
                if (existing == type || (existing != null && existing.IsSubclassOf(type)))
                    continue;
                types[name] = type;
                instances.Remove(name);
            }
        }

        private static string GetName(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(CommandAttribute), false);
            if (attributes.Length > 0)
                return ((CommandAttribute)attributes[0]).Name;
            string name = type.Name;
            if (name.EndsWith("Command") && name.Length > "Command".Length)
                name = name.Substring(0, name.Length - "Command".Length);
            return name;
        }

        /// <summary>The command registered under the name (any case), or null if there is none.</summary>
        public static CommandBase GetCommand(string name)
        {
            CommandBase command = (CommandBase)instances[name];
            if (command == null)
            {
                Type type = (Type)types[name];
                if (type == null)
                    return null;
                command = (CommandBase)Activator.CreateInstance(type, true);
                command.Name = name;
                instances[name] = command;
            }
            return command;
        }

        /// <summary>Updates every created command that listens to one of the events.</summary>
        public static void Notify(ProjectEvent events)
        {
            foreach (CommandBase command in new ArrayList(instances.Values))
            {
                BaseCommand baseCommand = command as BaseCommand;
                if (baseCommand == null || (baseCommand.Events & events) != 0)
                    command.Update();
            }
        }

        public static void NotifyCurrentSlideChanged()
        {
            Notify(ProjectEvent.CurrentSlideChanged | ProjectEvent.SlideChange | ProjectEvent.ActiveSlideChanged | ProjectEvent.Slides
                | ProjectEvent.SlideSelected | ProjectEvent.CurrentQuestionChanged | ProjectEvent.QuestionSelected);
        }

        /// <summary>Runs the command whose shortcut the keys are when, updated now, it is enabled and visible; false when there is none.</summary>
        public static bool ExecuteShortcut(Keys keys)
        {
            foreach (CommandBase command in new ArrayList(instances.Values))
            {
                if (command.Shortcut == Shortcut.None || (Keys)command.Shortcut != keys)
                    continue;
                command.Update();
                if (command.Enabled && command.Visible)
                {
                    command.Execute();
                    return true;
                }
            }
            return false;
        }

        /// <summary>Tells every created command that a history step was undone (or redone).</summary>
        public static void NotifyUndone(bool redo)
        {
            foreach (CommandBase command in new ArrayList(instances.Values))
            {
                BaseCommand baseCommand = command as BaseCommand;
                if (baseCommand != null)
                    baseCommand.Undone(redo);
                else
                    command.Update();
            }
        }

        /// <summary>Undo, redo and every other command may change state with the history.</summary>
        public static void NotifyHistoryChanged()
        {
            UpdateAll();
        }

        /// <summary>Updates every created command.</summary>
        public static void UpdateAll()
        {
            foreach (CommandBase command in new ArrayList(instances.Values))
                command.Update();
        }

        /// <summary>
        /// Offers to save the current project when it has changes. False when the user cancels or
        /// the save did not happen; true when it is fine to go on.
        /// </summary>
        public static bool Save()
        {
            ProjectFile file = ProjectFile.Current;
            if (file == null || !file.IsDirty)
                return true;
            string name = string.IsNullOrEmpty(file.FileName) ? "the current project" : System.IO.Path.GetFileName(file.FileName);
            DialogResult answer = MessageBox.Show(string.Format("Do you want to save the changes to {0}?", name), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel)
                return false;
            if (answer == DialogResult.No)
                return true;
            GetCommand("Save").Execute();
            return ProjectFile.Current == null || !ProjectFile.Current.IsDirty;
        }
    }
}
