// Stand-in for Unity's engine (UnityEngine): Debug, printed through EngineHost.Print.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
        public static void LogError(object message) => EngineHost.Print("[error] " + (message?.ToString() ?? "Null"));

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }
}
