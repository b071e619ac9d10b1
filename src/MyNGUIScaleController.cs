/*
 * This sets the UIRoot's manual height so a targetWidth by targetHeight design fits the screen. It
 * then takes later heights from a ScreenSizeWatcher whenever the screen size changes.
 */
using UnityEngine;

[RequireComponent (typeof (UIRoot))]
public class MyNGUIScaleController : MonoBehaviour 
{
    public ScreenSizeWatcher _screenSizeWatcher;
	public int targetWidth = 800;
	public int targetHeight = 480;
	private float targetAspect;
	private float reverseAspect;
	private UIRoot mRoot;
	
	void Awake ()
	{
		mRoot = GetComponent<UIRoot>();

		targetAspect = (float)targetWidth / (float)targetHeight;

	}
	
    void Start()
    {
        float currentAspect = (float)Screen.width / (float)Screen.height;
        float reverseAspect = (float)Screen.height / (float)Screen.width;

        
        // height based
        if (Screen.width > Mathf.RoundToInt(Screen.height * targetAspect))
        {
            mRoot.manualHeight = targetHeight;
        }
        else
        {
            mRoot.manualHeight = Mathf.RoundToInt(targetWidth * reverseAspect);

        }
        if (_screenSizeWatcher != null)
        {
            _screenSizeWatcher.SizeChanged += OnResize;
        }
    }

	void Update () 
	{
	}

    private void OnResize(object sender, SizeChangedEventArgs args )
    {
        // This height is computed from the watcher's own target size, not from this component's
        // fields.
        mRoot.manualHeight = args.Height;
    }
}
