/*
 * This wraps a WebViewObject: it creates the object lazily, shows a URL inside margins scaled from
 * a design resolution, and passes page script messages to the callback given to Show. Init runs
 * once, from Start in play mode or from the first Show. Hide and the public SetRect use the web
 * view directly, so they need Init to have run.
 */
using UnityEngine;
using System;

public class MyWebView : MonoBehaviour 
{
	#region fields
    private WebViewObject webViewObject;
	private Action<string> callbackJS;
	private bool init = false;
	private bool visible;

	/// <summary>
	/// The web view area is in design units of ui_target_width by ui_target_height, not in screen
	/// pixels.
	/// </summary>
	[SerializeField] private Rect rect = new Rect(0,0,500,500);

	[SerializeField] private int ui_target_width = 800;
	[SerializeField] private int ui_target_height = 480;
	private string strLayout = string.Empty;
	#endregion

	#region accessor
	public bool IsVisible
	{
		get{
			return visible;
		}
	}
	#endregion

	#region methods
	void Start ()
	{
		if ( Application.isPlaying )
		{
			Init();
		}
	}

	public void Show(string url)
	{
		Show(url, null);
	}

	public void Show(string url, Action<string> _callbackJS)
	{
		Init();
		callbackJS = _callbackJS;
		visible = true;
		webViewObject.LoadURL(url);
        webViewObject.SetVisibility(true);
        // Margins are reapplied on every Show, so any screen size change since the last call is
        // picked up.
        SetRect(rect);
	} 

	public void Hide()
	{
		visible = false;
		webViewObject.SetVisibility(false);		
	}

	/// <summary>
	/// This also updates the stored rect, so later Show calls reuse it.
	/// </summary>
	public void SetRect(int x, int y, int w, int h)
	{
		rect.x = x;
		rect.y = y;
		rect.width = w;
		rect.height = h;
		SetRect(rect);
	}

	/// <summary>
	/// Converts the rect to screen-pixel margins. Example: 800x480 design on 1600x960 with rect
	/// (0,0,500,500): right = 300 * 2 = 600, bottom = max(0, 480 - 500) * 2 = 0. A rect past the
	/// edge gets a zero margin on that side.
	/// </summary>
	private void SetRect(Rect _rect)
    {
		int current_width = Screen.width;
		int current_height = Screen.height;
		float width_multiple = (float)current_width / (float)ui_target_width;
		float height_multiple = (float)current_height / (float)ui_target_height;

		int left = (int)_rect.x;
		int top = (int)_rect.y;
		int right = Mathf.Max(0, ui_target_width - (int)(_rect.width + _rect.x));
		int bottom = Mathf.Max(0, ui_target_height - (int)(_rect.height + _rect.y));

		left = (int)(left * width_multiple);
		right = (int)(right* width_multiple);
		top = (int)(top * height_multiple);
		bottom = (int)(bottom * height_multiple);

		int x = (int)(_rect.x * width_multiple);
		int y = (int)(_rect.y * height_multiple);
		int width = (int)(_rect.width * width_multiple);
		int height = (int)(_rect.height * height_multiple);

        webViewObject.SetMargins( left, top, right, bottom);
	}


	private void Init()
	{
		if (init)
		{
			return;
		}
         // This creates a new root GameObject named WebViewObject to host the plugin component.
         webViewObject = (new GameObject ("WebViewObject")).AddComponent<WebViewObject> ();
        
        webViewObject.Init((msg)=>
		{
			CallFromJS(msg);
		});
        
		// Only on macOS and iOS does this code define window.Unity.call. That function passes a
		// message by loading a 'unity:' URL in a temporary iframe.
		switch (Application.platform) {
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
        case RuntimePlatform.IPhonePlayer:
            webViewObject.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                        "\t\tcall:function(msg) {" +
                            "\t\t\tvar iframe = document.createElement('IFRAME');" +
                            "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                            "\t\t\tdocument.documentElement.appendChild(iframe);" +
                            "\t\t\tiframe.parentNode.removeChild(iframe);" +
                            "\t\t\tiframe = null;" +
                        "\t\t}"+
                    "\t}}, false);");
			break;
		}
        // On every platform, a click anywhere on a loaded page calls Unity.call('clicked').
        webViewObject.EvaluateJS(
            "window.addEventListener('load', function() {" +
			"\twindow.addEventListener('click', function() {" +
			"\t\tUnity.call('clicked');" +
			"\t}, false);}, false);");
        init = true;
	}

	/// <summary>
	/// Each page message is logged and passed to the callback from the latest Show; if no callback
	/// is set, the message is only logged.
	/// </summary>
	void CallFromJS(string msg)
	{
		Debug.Log (string.Format ("CallFromJS[{0}]", msg));
		if(callbackJS!=null)
		{
			callbackJS(msg);
		}
	}

	void OnGUI()
	{
	}
	#endregion
}
