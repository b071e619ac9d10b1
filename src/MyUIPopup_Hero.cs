/*
 * Shows the hero named by the parameter's character type, with its name from DataManager and a
 * thumbnail sprite whose name is built from the enum value. Each Show also saves a string keyed by
 * that type. Close advances MyUIInGamePopupManager's queue.
 */
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIPopup_Hero_param
{
  public string _title;
  public string _contents;
  public object ValueDeck_param;
  public CharacterType _CharacterType;
  public Delegate_PopUp_OK Value1_del;

  public MyUIPopup_Hero_param()
  {
    this._title = string.Empty;
    this._contents = string.Empty;
    this.ValueDeck_param = null;
    this._CharacterType = CharacterType.none;
    this.Value1_del = (Delegate_PopUp_OK) null;
  }
}

public class MyUIPopup_Hero : APopup
{
  [SerializeField]
  private UISprite _HeroSprite;
  [SerializeField]
  private UILabel _HeroName;
  public MyUIPopup_Hero_param popup_param;
  private StringBuilder _sb = new StringBuilder();

  private void Awake()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_Hero_param;
    this._HeroName.text = DataManager.GetCharacterData(this.popup_param._CharacterType).GetName();
    this._sb.Remove(0, this._sb.Length);
    // A type whose name is X gives the sprite "thum_X_s"; MakePixelPerfect then sizes the sprite
    // to it.
    this._sb.Append("thum_");
    this._sb.Append(this.popup_param._CharacterType.ToString());
    this._sb.Append("_s");
    this._HeroSprite.spriteName = this._sb.ToString();
    this._HeroSprite.MakePixelPerfect();
    // Key and value both come from the type's name, e.g. "OpenHeroMission_X" holding "X", and the
    // value is written on every Show.
    SaveManager.SetString("OpenHeroMission_" + this.popup_param._CharacterType.ToString(), this.popup_param._CharacterType.ToString());
  }

  public void Close()
  {
    Debug.Log("MyUIPopup_Hero close");
    MyUIInGamePopupManager.Instance.ShowPopupNext();
    MyUIInGamePopupManager.Instance.PopUpDestroyCount();
    UnityEngine.Object.Destroy(this.gameObject);
  }

  private void Update()
  {
    if (!Input.GetKeyDown(KeyCode.Escape))
      return;
    this.Close();
  }

  protected override void OverridedCancelBtn()
  {
    this.Close();
  }
}
