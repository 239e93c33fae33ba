namespace Acme.Utils
{
    /// <summary>
    /// The game's log, written to Unity's.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
