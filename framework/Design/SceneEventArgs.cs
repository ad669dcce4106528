using System;

namespace Zaldaren.Design
{
    public delegate void SceneEventHandler(object sender, SceneEventArgs e);

    /// <summary>Tells which scene an event is about.</summary>
    public class SceneEventArgs : EventArgs
    {
        public SceneEventArgs(Scene scene)
        {
        }
    }
}
