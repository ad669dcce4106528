using System;

namespace Zaldaren.Runtime.Remoting
{
    public delegate void AutomateEventHandler(object sender, AutomateEventArgs e);

    /// <summary>
    /// A request to automate: the state string handed over by the driving program.
    /// </summary>
    public class AutomateEventArgs : EventArgs
    {
        private readonly string state;

        public AutomateEventArgs(string state)
        {
            this.state = state;
        }

        public string State
        {
            get { return state; }
        }
    }
}
