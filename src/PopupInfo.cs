/*
 * Pairs a POPUPTYPE with an untyped parameter for that popup.
 */
using UnityEngine;

public class PopupInfo
{
  public POPUPTYPE popupType;
  public object _param;

  public PopupInfo(POPUPTYPE _popupType, object __param)
  {
    this.popupType = _popupType;
    this._param = __param;
  }
}
