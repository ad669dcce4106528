using System;
using System.Reflection;
using Zaldaren.Design.Commands;
using Template = Zaldaren.Design.Publish.Player.PlayerTemplate;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Edits the project's player template in the properties dialog; a program's own dialog (a class
    /// derived from PlayerTemplateProperties) is used when there is one. The change can be undone.
    /// </summary>
    public class PlayerTemplateManagerCommand : BaseCommand
    {
        public PlayerTemplateManagerCommand()
        {
            Text = "Player &Template...";
            Tooltip = "Player Template|Change how the player looks and behaves.";
            TransactionName = "Player Template";
        }

        protected override void OnExecute(params object[] values)
        {
            Template template = Project.PlayerTemplate;
            if (History != null)
                History.Add(template, TransactionName);
            using (PlayerTemplateProperties properties = (PlayerTemplateProperties)Activator.CreateInstance(PropertiesType))
            {
                if (properties.ShowDialog(template, null))
                    Project.MakeDirty();
                else if (History != null)
                    History.Rollback(); // cancelled: the template is as it was, so no undo step is left
            }
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }

        /// <summary>The most derived properties dialog of the loaded assemblies.</summary>
        private static Type PropertiesType
        {
            get
            {
                Type found = typeof(PlayerTemplateProperties);
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type type in types)
                    {
                        if (type != null && !type.IsAbstract && type.IsSubclassOf(found))
                            found = type;
                    }
                }
                return found;
            }
        }
    }
}
