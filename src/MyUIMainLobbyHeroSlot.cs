/*
 * A hero slot that shows either a lock panel or a face drawn live by a camera. Awake creates the
 * render texture and starts the slot locked. Unlock hands a camera over to draw into that texture,
 * and Lock turns the camera off and detaches it.
 */
using UnityEngine;

public class MyUIMainLobbyHeroSlot : MyUI
{
    [SerializeField]
    private GameObject _lockObject;

    [SerializeField]
    private UIPanel _lockPanel;

    [SerializeField]
    private UIPanel _facePanel;

    [SerializeField]
    private UITexture _faceTexture;

    [SerializeField]
    private Vector2 _faceTextureSize;

    private Camera _connectedCamera;

    private bool _isLocked;

    private void Awake()
    {
        InitFaceTexture();
        Lock();
    }

    private void InitFaceTexture()
    {
        // The sizes are truncated to whole pixels, and 24 is the depth buffer's bit count.
        var renderTexture = new RenderTexture((int)_faceTextureSize.x, (int)_faceTextureSize.y, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        _faceTexture.mainTexture = renderTexture;
    }

    private void SetCamera(Camera camera)
    {
        camera.enabled = true;
        camera.targetTexture = (RenderTexture)_faceTexture.mainTexture;
        // This is half the texture's vertical scale, so the camera's view height equals that
        // scale; for example, a scale of 200 gives size 100.
        camera.orthographicSize = _faceTexture.transform.localScale.y / 2;
        camera.ResetAspect();
        _connectedCamera = camera;
    }

    public void Lock() 
    {
        _isLocked = true;
        _lockPanel.enabled = true;
        _facePanel.enabled = false;
        // No camera is connected until the first Unlock, so the call from Awake skips this block.
        if (null != _connectedCamera) {
            _connectedCamera.enabled = false;
            _connectedCamera.targetTexture = null;
        }
    }

    public void Unlock(Camera camera)
    {
        _isLocked = false;
        _lockPanel.enabled = false;
        _facePanel.enabled = true;
        SetCamera(camera);
    }

    public bool IsLocked
    {
        get { return _isLocked; }
    }

    private void OnBtnHeroSlot(GameObject btnObj)
    {
        MessageTarget.SendMessage("OnBtnHeroSlot", this);
    }
}
