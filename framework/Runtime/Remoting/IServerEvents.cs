using System.Runtime.InteropServices;

namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// The events an automation server raises to the driving program; results reach it through
    /// Ipc, so there are none yet.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IServerEvents
    {
    }
}
