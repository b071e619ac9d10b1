/*
 * Gates Unity's Debug logging behind static switches. Log prints only when its level shares bits
 * with a level mask, while warnings, errors and exceptions each have their own on/off flag. The
 * static constructor turns everything on and Init replaces all four settings, so calls made before
 * Init log everything.
 */
using UnityEngine;
using System;

public class LogManager 
{
    private static int           _levelMask;
    private static bool          _warningEnabled;
    private static bool          _exceptionEnabled;
    private static bool          _errorEnabled;

/// <summary>
/// Every flag starts true and the mask is the sum of all LogLevel values, so every defined level
/// passes until Init is called.
/// </summary>
static LogManager()
{
    //먼저 모두 체크~!!
    //전체 로그 레벨 값을 Mask에 기록해 두는 부분이다~!!
    _warningEnabled           = true;
    _exceptionEnabled         = true;
    _errorEnabled             = true;
    
    foreach( LogLevel toNo in System.Enum.GetValues(typeof(LogLevel)) )
    {
        _levelMask += (int)toNo;
    }
}

    public static void Init(int levelMask, bool warningEnabled, bool errorEnabled, bool exceptionEnabled)
    {
        // A negative mask is rebuilt rather than used: for example, -1 becomes 0 and then the sum
        // of all LogLevel values, the same as the default.
        _levelMask = levelMask;
        //여기서 가장 작은 마스크 값이 Minus 고 사용자가 전부 체크를 하면 충돌나니까
        if( 0 > _levelMask)
        {
            _levelMask++;
            foreach( LogLevel toNo in System.Enum.GetValues(typeof(LogLevel)) )
            {
                _levelMask += (int)toNo;
            }
        }
        _warningEnabled     = warningEnabled;
        _errorEnabled       = errorEnabled;
        _exceptionEnabled   = exceptionEnabled;
    }

    public static int LevelMask
    {
        get { return _levelMask; }
    }

    public static bool WarningEnabled
    {
        get { return _warningEnabled; }
    }

    public static bool ExceptionEnabled
    {
        get { return _exceptionEnabled; }
    }

    public static bool ErrorEnabled
    {
        get { return _errorEnabled; }
    }

    //---------------------------------------------------------------------------//
    public static void Log(LogLevel level, object message, UnityEngine.Object context = null)
    {
        //비트 연산 설명
        //먼저, Mask가 확인하는 부분은 유닛별로 Mask 체크를 할수 있도록 한다~!!

        if( (_levelMask & (int)level) > 0)
        {
            // Reached only when the bitwise AND of the mask and the level is positive, so a level
            // whose bits are all cleared from the mask is silently dropped.
            Debug.Log(message, context);
        }
    }

    public static void LogWarning(object message, UnityEngine.Object context = null)
    {
        if (_warningEnabled)
        {
            Debug.LogWarning(message, context);
        }
    }

    public static void LogError(object message, UnityEngine.Object context = null)
    {
        if (_errorEnabled)
        {
            Debug.LogError(message, context);
        }
    }

    public static void LogException(Exception exception, UnityEngine.Object context = null)
    {
        if (_exceptionEnabled)
        {
            Debug.LogException(exception, context);
        }
    }
}
