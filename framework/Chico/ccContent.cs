using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// Root of the content the player reads: the scenes with their slides, the frame, the variables,
    /// the named action groups and the result settings.
    /// </summary>
    public class ccContent
    {
        private string title = string.Empty;
        private ArrayList scenes = new ArrayList();
        private ArrayList actionGroups = new ArrayList();
        private ArrayList variables = new ArrayList();
        private ccDisplay display = new ccDisplay();
        private ccResultInfo resultInfo;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>The ccScene objects in play order.</summary>
        public ArrayList Scenes
        {
            get { return scenes; }
            set { scenes = value; }
        }

        /// <summary>The ccActionGroup objects that actions run by name.</summary>
        public ArrayList ActionGroups
        {
            get { return actionGroups; }
            set { actionGroups = value; }
        }

        /// <summary>The ccVariable objects the player declares on start.</summary>
        public ArrayList Variables
        {
            get { return variables; }
            set { variables = value; }
        }

        public ccDisplay Display
        {
            get { return display; }
            set { display = value; }
        }

        public ccResultInfo ResultInfo
        {
            get { return resultInfo; }
            set { resultInfo = value; }
        }

        /// <summary>
        /// Declares a player variable with its initial value.
        /// </summary>
        public ccVariable AddVariable(string name, VarType type, string value)
        {
            if (variables == null)
                variables = new ArrayList();
            ccVariable variable = new ccVariable(name, type, value);
            variables.Add(variable);
            return variable;
        }

        /// <summary>
        /// Returns the scene of the given name, or null.
        /// </summary>
        public ccScene GetScene(string name)
        {
            foreach (ccScene scene in scenes)
            {
                if (scene.Name == name)
                    return scene;
            }
            return null;
        }
    }
}
