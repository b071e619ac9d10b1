/*
 * Fills a popup with a title, body text and one, two or three labelled buttons, then sizes its
 * background around the body label and shows only the button panel for that count. Each Init
 * overload writes its callbacks into the shared three-slot delegate array and passes the button
 * count minus one to UpdateTransform. The OnBtn handlers call those slots later, so an Init must
 * run before any button is pressed.
 */
using System;
using UnityEngine;

public class CommonPopup : MyUIRoot
{
  [SerializeField]
  private Vector2 _contentsMargin;
  [SerializeField]
  private Vector2[] _minSizes;
  [SerializeField]
  private UIPanel[] _buttonsPanels;
  [SerializeField]
  private UILabel _oneButtonLabel;
  [SerializeField]
  private UILabel[] _twoButtonLabels;
  [SerializeField]
  private UILabel[] _threeButtonLabels;
  [SerializeField]
  private UISprite _bgSprite;
  [SerializeField]
  private UILabel _contentsLabel;
  [SerializeField]
  private UILabel _titleLabel;
  /// <summary>
  /// Slot n holds the callback for button n+1. An Init overwrites only the slots its layout uses,
  /// so unused slots keep whatever an earlier Init stored.
  /// </summary>
  private DefaultDelegate[] _onBtnDelegates = new DefaultDelegate[3];

  public void Init(object param)
  {
    Popup_Common_param popupCommonParam = param as Popup_Common_param;
  }

  public void Init(string title, string contents, string buttonName, DefaultDelegate onBtn)
  {
    this._titleLabel.text = title;
    this._contentsLabel.text = contents;
    this._oneButtonLabel.text = buttonName;
    this._onBtnDelegates[0] = onBtn;
    this.UpdateTransform(0);
  }

  public void Init(string title, string contents, string button1Name, DefaultDelegate onBtn1, string button2Name, DefaultDelegate onBtn2)
  {
    this._titleLabel.text = title;
    this._contentsLabel.text = contents;
    this._twoButtonLabels[0].text = button1Name;
    this._twoButtonLabels[1].text = button2Name;
    this._onBtnDelegates[0] = onBtn1;
    this._onBtnDelegates[1] = onBtn2;
    this.UpdateTransform(1);
  }

  public void Init(string title, string contents, string button1Name, DefaultDelegate onBtn1, string button2Name, DefaultDelegate onBtn2, string button3Name, DefaultDelegate onBtn3)
  {
    this._titleLabel.text = title;
    this._contentsLabel.text = contents;
    this._threeButtonLabels[0].text = button1Name;
    this._threeButtonLabels[1].text = button2Name;
    this._threeButtonLabels[2].text = button3Name;
    this._onBtnDelegates[0] = onBtn1;
    this._onBtnDelegates[1] = onBtn2;
    this._onBtnDelegates[2] = onBtn3;
    this.UpdateTransform(2);
  }

  /// <summary>
  /// index picks both the minimum size and the button panel: 0 for one button, 1 for two, 2 for
  /// three.
  /// </summary>
  private void UpdateTransform(int index)
  {
    Vector2 minSize = this._minSizes[index];
    Vector3 localScale = this._bgSprite.transform.localScale;
    // Each axis is the body label's scale times its relative size plus the margin. For example,
    // scale 20 × relative size 10 + margin 40 gives 240, which the clamp below raises to 300 if
    // the minimum is 300.
    localScale.x = this._contentsLabel.transform.localScale.x * this._contentsLabel.relativeSize.x + this._contentsMargin.x;
    localScale.y = this._contentsLabel.transform.localScale.y * this._contentsLabel.relativeSize.y + this._contentsMargin.y;
    if ((double) localScale.x < (double) minSize.x)
      localScale.x = minSize.x;
    if ((double) localScale.y < (double) minSize.y)
      localScale.y = minSize.y;
    this._bgSprite.transform.localScale = localScale;
    for (int index1 = 0; index1 < this._buttonsPanels.Length; ++index1)
    {
      if (index1 == index)
        this._buttonsPanels[index1].gameObject.SetActive(true);
      else if (null != this._buttonsPanels[index1])
        this._buttonsPanels[index1].gameObject.SetActive(false);
    }
  }

  private void OnBtn1(GameObject buttonObj)
  {
    this._onBtnDelegates[0]();
  }

  private void OnBtn2(GameObject buttonObj)
  {
    this._onBtnDelegates[1]();
  }

  private void OnBtn3(GameObject buttonObj)
  {
    this._onBtnDelegates[2]();
  }
}
