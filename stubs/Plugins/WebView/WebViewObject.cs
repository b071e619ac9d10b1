// Stand-in for the web view plug-in's WebViewObject: keeps the URL it was asked to load and its visibility; shows nothing and runs no script.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string url { get; private set; }
    public bool visibility { get; private set; }

    public void Init(Action<string> callback) { }
    public void LoadURL(string url) { this.url = url; }
    public void SetVisibility(bool visibility) { this.visibility = visibility; }
    public void SetMargins(int left, int top, int right, int bottom) { }
    public void EvaluateJS(string js) { }
}
