/*
 * Copies its texture's material on wake, so changes to this unit's material leave other users of
 * the shared one untouched.
 */
using UnityEngine;

public class MyUIHeroStoreGatchaUnit : MonoBehaviour {

    [SerializeField]
    private UITexture _GachaItemTexture;

    void Awake() {
        _GachaItemTexture.material = new Material(_GachaItemTexture.material);
    }

    void Start() {

    }

    void Update() {

    }

    public void SetTitleLabel(string _title) {

    }

}
