using UnityEngine;
using Rotorz.Tile;

public class RenderTextureTest : MonoBehaviour {
    [SerializeField] private Camera[] _cameras = null;
    [SerializeField] private Renderer[] _renderers = null;

    private void Start() {
        for (int i = 0; i < _cameras.Length; i++) {
            // One 256 by 256 texture per camera, shown on the renderer at the same index;
            // _renderers needs at least as many entries as _cameras or indexing throws.
            RenderTexture renderTexture = new RenderTexture(256, 256, 1);
            // Reading material makes a per-renderer material instance, so the texture does not
            // change the shared material.
            _renderers[i].material.mainTexture = renderTexture;
            _cameras[i].targetTexture = renderTexture;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
