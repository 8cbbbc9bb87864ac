// Stand-in for the engine's side of native callbacks (UnitySendMessage): registered with the Game
// Center natives (lib__Internal.so), it sends a native's message to the named object, as Unity does.
using System.Runtime.InteropServices;

namespace UnityEngine
{
    static class UnitySendMessage
    {
        delegate void Callback(string objectName, string methodName, string message);

        // Kept in a field so that the native side's pointer stays valid.
        static readonly Callback callback = Send;

        [DllImport("__Internal")]
        static extern void RegisterUnitySendMessage(Callback send);

        internal static void Register() { RegisterUnitySendMessage(callback); }

        static void Send(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogError("SendMessage: object " + objectName + " not found!");
            else go.SendMessage(methodName, message);
        }
    }
}
