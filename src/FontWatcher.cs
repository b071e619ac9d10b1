/*
 * Object kept across scene loads that marks every dynamic UIFont dirty after the app resumes from
 * pause. The font list is gathered once in Start and includes loaded fonts outside the scene. The
 * resume event only raises a flag, and the next Update does the rebuild.
 */
using UnityEngine;
using System.Diagnostics;

public class FontWatcher : MonoBehaviour
{
    Object[] _fonts;

    bool _rebuild;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        var timer = Stopwatch.StartNew();
        _fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
        timer.Stop();
        Debug.Log(string.Format("FontWatcher found {0} fonts in {1}ms", _fonts.Length, timer.ElapsedMilliseconds));
    }

    void Update()
    {
        if (_rebuild)
        {
            _rebuild = false;
            RebuildFonts();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // _fonts is still null before Start runs, so a resume at that point requests nothing.
        if (!pauseStatus && _fonts != null)
        {
            _rebuild = true;
        }
    }

    void RebuildFonts()
    {
        Debug.Log(string.Format("Checking {0} fonts for freshness.", _fonts.Length));

        foreach (var f in _fonts)
        {
            var uiFont = (UIFont)f;
            var name = uiFont.gameObject.name;

            if (uiFont.isDynamic)
            {
                // Static fonts are only logged; marking dirty is applied to dynamic fonts alone.
                uiFont.MarkAsDirty();
                Debug.Log(string.Format("Marked dynamic font '{0}' for rebuilding.", name));
            }
            else
            {
                Debug.Log(string.Format("Not dirtying non-dynamic font '{0}'.", name));
            }
        }
    }
}
