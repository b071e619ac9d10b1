/*
 * This polls the screen size every frame, and on a change it raises SizeChanged with the UIRoot
 * height that fits the target design size. OnScreenSizeChange is public, so it can also be called
 * to force a notification.
 */
using UnityEngine;
using System;

public class SizeChangedEventArgs : EventArgs
{
    public int Height { get; set; }
}

public class ScreenSizeWatcher : MonoBehaviour {
    public event EventHandler<SizeChangedEventArgs> SizeChanged;
	public int targetWidth = 800;
	public int targetHeight = 480;
	float targetAspect;
	
	int prevWidth;
	int prevHeight;

	void Start () 
	{
		prevWidth = Screen.width;
		prevHeight = Screen.height;

		 targetAspect = (float)targetWidth / (float)targetHeight;
	}

	// Update is called once per frame
	void Update () 
	{
		if( prevWidth != Screen.width || prevHeight != Screen.height)
		{
			OnScreenSizeChange();
		}	
    }

    public void OnScreenSizeChange()
    {
		// The new size is stored even when nothing is subscribed, so each change is reported once
		// rather than every frame.
		prevWidth = Screen.width;
		prevHeight = Screen.height;
	
		if (SizeChanged != null)
		{
            SizeChangedEventArgs evtArgs = new SizeChangedEventArgs();

			float currentAspect = (float)Screen.width / (float)Screen.height;
			float reverseAspect = (float)Screen.height / (float)Screen.width;


			// height based
			if(Screen.width > Mathf.RoundToInt( Screen.height * targetAspect))
			{
				evtArgs.Height = targetHeight;
			}
			else
			{				
				evtArgs.Height = Mathf.RoundToInt (targetWidth * reverseAspect);
			}
            EventHandler<SizeChangedEventArgs> changed = SizeChanged;
            if ( changed != null )
            {
                changed(this, evtArgs);
            }
        }
    }
}
