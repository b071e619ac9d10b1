/*
 * Multiplies the tk2d animated sprite's scale by _ScaleSize once, at Start; a factor of 2 doubles
 * each axis, and Update does nothing.
 */
using UnityEngine;

public class SetScaletk2dSprite : MonoBehaviour {
    [SerializeField]
    private tk2dAnimatedSprite tk2dAnim;
    [SerializeField]
    private float _ScaleSize;

    void Start()
    {
        tk2dAnim.scale = tk2dAnim.scale * _ScaleSize;
    }

    void Update()
    {
    }
}
