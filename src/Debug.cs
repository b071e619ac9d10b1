/*
 * Static wrapper that mirrors the UnityEngine.Debug calls and drops each one while MyApplication
 * reports debug output hidden. This class is in the global namespace, so an unqualified Debug in a
 * file that imports UnityEngine binds to it rather than to UnityEngine.Debug. That is why every
 * body here names UnityEngine.Debug in full.
 */
using UnityEngine;
using System;


public static class Debug
{
    public static void Break()
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Break();
        }
    }

    public static void Log(object message)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void LogWarning(object message)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void LogError(object message)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.DrawLine(start, end, color);
        }
    }

    public static void LogException(Exception exception)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.LogException(exception);
        }
    }

    public static void LogException(Exception exception, UnityEngine.Object context)
    {
        if (IsEnable())
        {
            UnityEngine.Debug.LogException(exception, context);
        }
    }

    /// <summary>
    /// Reads MyApplication.Instance, so the first log call can clone the MyApplication prefab if
    /// none exists yet. With _hideDebug at its serialized default of true, every wrapper call is
    /// skipped.
    /// </summary>
    static bool IsEnable()
    {
        bool result = true;

        if (MyApplication.Instance.GetHideDebug) result = false;

        return result;
    }
}
