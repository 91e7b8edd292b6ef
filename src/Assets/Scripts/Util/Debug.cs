/*
 * Declares a Debug class in the global namespace with the same method shapes as UnityEngine.Debug,
 * all with empty bodies. C# looks up names from the current namespace before using directives, so
 * global-namespace scripts that write Debug.Log bind here and log nothing.
 */
using UnityEngine;

public sealed class Debug {
    /// <summary>
    /// With using UnityEngine, Object here means UnityEngine.Object, matching Unity's context
    /// parameter.
    /// </summary>
    public static void Log(object message, Object context) { }

    public static void Log(object message) { }

    public static void LogError(object message, Object context) { }

    public static void LogError(object message) { }

    /// <summary>
    /// Callers still evaluate their arguments, such as building the format args array or
    /// concatenating a message, even though nothing is printed.
    /// </summary>
    public static void LogErrorFormat(Object context, string format, params object[] args) { }

    public static void LogErrorFormat(string format, params object[] args) { }

    public static void LogException(System.Exception exception, Object context) { }

    public static void LogException(System.Exception exception) { }
    public static void LogFormat(Object context, string format, params object[] args) { }

    public static void LogFormat(string format, params object[] args) { }
    public static void LogWarning(object message, Object context) { }

    public static void LogWarning(object message) { }

    public static void LogWarningFormat(Object context, string format, params object[] args) { }

    public static void LogWarningFormat(string format, params object[] args) { }
    public static void DrawLine(Vector3 start, Vector3 end) { }

	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }

    public static void DrawRay(Vector3 start, Vector3 dir) { }

	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }

    public static void Break() { }
    public static void DebugBreak() { }

	/// <summary>
	//////Debug Consolde
	/// </summary>
	public static void ClearDeveloperConsole()
	{
	}

	/// <summary>
	/// Unlike the empty methods, this auto-property really stores a value; it starts false and
	/// keeps whatever is set.
	/// </summary>
	public static bool developerConsoleVisible
	{
	    get;
	    set;
	}

    /// <summary>
    /// The setter is private and nothing in this class assigns it, so it always reads false.
    /// </summary>
    public static bool isDebugBuild { get; private set; }
}
