/*
 * Handles one debugger message string and returns the reply as raw bytes.
 */
using System;
namespace BDFramework.Core.Debugger
{
    public interface IDebuggerServerProcess
    {
        Byte[] OnReceiveMsg(string content);
    }
}
