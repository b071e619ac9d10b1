/*
 * Sizes an orthographic camera so an 800x480 design area fits the screen, choosing one of three
 * formulas by the window's shape at Start. If a ScreenSizeWatcher is assigned, it subscribes to
 * SizeChanged and then calls OnScreenSizeChange. Each SizeChanged event sets the size to half the
 * reported height. OnDestroy removes the handler.
 */
using UnityEngine;

public class CameraScaleController : MonoBehaviour
{
    [SerializeField] private Camera _camera;
    [SerializeField] private int targetWidth = 800;
    [SerializeField] private int targetHeight = 480;
    public ScreenSizeWatcher _screenSizeWatcher;

    private float targetAspect;
    private float reverseAspect;

    void Awake()
    {
        targetAspect = (float)targetWidth / (float)targetHeight;
    }
    
    void Start()
    {
        //레터박스 만들기
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float reversewindowaspect = (float)Screen.height / (float)Screen.width;    //반대 비율

        int targetPixelHeight = 0;

        // Window wider than the design ratio keeps the design height; e.g. 1920x1080: 1080*1.667
        // rounds to 1800 < 1920, so height 480.
        if (Screen.width > Mathf.RoundToInt(Screen.height * targetAspect))
        {
            targetPixelHeight = targetHeight;
        }
        else if (Screen.width > Screen.height)
        {
            // Landscape but narrower than the design ratio grows the height by the aspect
            // shortfall; e.g. 1024x768: 480*(1+(1.667-1.333)) = 640.
            targetPixelHeight = Mathf.RoundToInt(targetHeight * (1 + (targetAspect - windowaspect)));
        }
        else
        {
            // Portrait or square windows scale from the design width; e.g. 480x800 gives
            // 800*(800/480) = 1333.
            targetPixelHeight = Mathf.RoundToInt(targetWidth * reversewindowaspect);
        }

        // The division is integer and runs before the cast, so 1333 gives 666, not 666.5.
        _camera.orthographicSize = (float)(targetPixelHeight / 2);

        if (_screenSizeWatcher != null)
        {
            _screenSizeWatcher.SizeChanged += OnResize;
            _screenSizeWatcher.OnScreenSizeChange();
        }
    }

    void Update()
    {

    }

    void OnResize(object sender, SizeChangedEventArgs args)
    {
        _camera.orthographicSize = (float)(args.Height / 2);
    }

    void OnDestroy()
    {
        if (_screenSizeWatcher != null)
        {
            _screenSizeWatcher.SizeChanged -= OnResize;
        }
    }
}
