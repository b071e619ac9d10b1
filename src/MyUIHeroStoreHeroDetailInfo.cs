/*
 * Moves a detail panel between two inspector-set local positions as the MyUI enable and disable
 * hooks run.
 */
using UnityEngine;

public class MyUIHeroStoreHeroDetailInfo : MyUI {
    [SerializeField]
    private Vector3 _enabledPos;
    [SerializeField]
    private Vector3 _disabledPos;

    protected override void OnMyEnable() {
        transform.localPosition = _enabledPos;
    }

    protected override void OnMyDisable() {
        transform.localPosition = _disabledPos;
    }
}
