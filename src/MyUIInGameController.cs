/*
 * Runs the on-screen jump, attack and special-attack buttons. It shows and hides their panels with
 * configured fades and turns presses into messages sent to MessageTarget. A jump press sets a held
 * flag and enables the component, so Update resends the stay message every frame until a release
 * sends the up message and disables it again. A coroutine started in Awake checks every 0.2
 * seconds whether the special-attack button should be visible. The public Start/End methods let
 * other input sources use the same paths as the touch buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MyUIInGameController : MyUI
{
    [SerializeField] MyUIPanelController _jumpButtonPanelController;
    [SerializeField] MyUIPanelController _attackButtonPanelController;
    [SerializeField] MyUIPanelController _specialAttackButtonPanelController;
    [SerializeField] float _fadeInDuration;
    [SerializeField] float _fadeOutDuration;
    [SerializeField] EaseType _fadeInEaseType;
    [SerializeField] EaseType _fadeOutEaseType;
    [SerializeField] string _jumpButtonMessage;
    [SerializeField] string _jumpButtonDownMessage;
    [SerializeField] string _jumpButtonStayMessage;
    [SerializeField] string _jumpButtonUpMessage;
    [SerializeField] string _attackButtonMessage;
    [SerializeField] string _specialAttackButtonMessage;

    /// <summary>
    /// True between a jump press and its release; Update and OnBtnJumpUp both depend on it.
    /// </summary>
    bool _isBtnJumpDown;

    void Awake()
    {
        // Disabling stops Update until a jump press; the coroutine started next keeps running,
        // because coroutines are not paused by disabling the behaviour.
        enabled = false;
        StartCoroutine("UpdateSpecialAttackButton");
    }

    IEnumerator UpdateSpecialAttackButton()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            // The polling loop ends for good once there is no Play, and nothing shown here starts
            // it again.
            if (Play.Instance == null)
            {
                break;
            }
            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            if (_specialAttackButtonPanelController.IsEnabled())
            {
                // The button is hidden for a missing or Baby character, or when the gauge is below
                // 1; for example, a gauge of 0.99 hides it.
                if (null == character || character.InfoController.CharacterType == CharacterType.Baby || Play.Instance.PlayInfo.SpecialAttackGauge < 1f)
                {
                    HideSpecialAttackButton();
                }
            }
			else if (null != character && character.InfoController.CharacterType != CharacterType.Baby && Play.Instance.PlayInfo.SpecialAttackGauge == 1f)
            {
                ShowSpecialAttackButton();
            }
        }
    }

    #region Member function

    public void ShowJumpButton()
    {
        _jumpButtonPanelController.Show(_fadeInDuration, _fadeInEaseType);
    }

    public void HideJumpButton()
    {
        _jumpButtonPanelController.Hide(_fadeOutDuration, _fadeOutEaseType);
    }

    public void ShowAttackButton()
    {
        _attackButtonPanelController.Show(_fadeInDuration, _fadeInEaseType);
    }

    public void HideAttackButton()
    {
        _attackButtonPanelController.Hide(_fadeOutDuration, _fadeOutEaseType);
    }

    public void ShowSpecialAttackButton()
    {
        _specialAttackButtonPanelController.Show(_fadeInDuration, _fadeInEaseType);
    }

    public void HideSpecialAttackButton()
    {
        _specialAttackButtonPanelController.Hide(_fadeOutDuration, _fadeOutEaseType);
    }

    public void ShowAllButtons()
    {
        ShowJumpButton();
        ShowAttackButton();
        ShowSpecialAttackButton();
    }

    public void HideAllButtons()
    {
        HideJumpButton();
        HideAttackButton();
        HideSpecialAttackButton();
    }

    /// <summary>
    /// Exchanges the world positions of the two panels, so a second call puts them back.
    /// </summary>
    public void SwapJumpAndAttackButtons()
    {
        Vector3 t = _jumpButtonPanelController.transform.position;
        _jumpButtonPanelController.transform.position = _attackButtonPanelController.transform.position;
        _attackButtonPanelController.transform.position = t;
    }

    #endregion

    #region Event function, OnPress etc...

    public void StartJump()
    {
        OnBtnJumpDown(null);
    }

    public void EndJump()
    {
        OnBtnJumpUp(null);
    }

    public void StartAttackBasic()
    {
        OnBtnAttack(null);
    }

    public void StartAttackSpecial()
    {
        OnBtnSpecialAttack(null);
    }

    /// <summary>
    /// Sends the down message without checking the held flag, so a repeated press sends it again.
    /// </summary>
    void OnBtnJumpDown(GameObject button)
    {
        MessageTarget.SendMessage(_jumpButtonDownMessage);
        _isBtnJumpDown = true;
        enabled = true;
    }

    void OnBtnJumpUp(GameObject button)
    {
        // A release with no recorded press sends nothing, which keeps up messages paired with down
        // messages.
        if (false == _isBtnJumpDown)
        {
            return;
        }

        if (null == MessageTarget)
        {
            return;
        }

        MessageTarget.SendMessage(_jumpButtonUpMessage);
        _isBtnJumpDown = false;
        enabled = false;
    }

    void OnBtnAttack(GameObject button)
    {
        MessageTarget.SendMessage(_attackButtonMessage);
    }

    void OnBtnSpecialAttack(GameObject button)
    {
        MessageTarget.SendMessage(_specialAttackButtonMessage);
    }

    #endregion

    /// <summary>
    /// Runs only while enabled, that is, between a jump press and its release, sending the stay
    /// message once per frame.
    /// </summary>
    void Update()
    {
        if (_isBtnJumpDown == false)
        {
            return;
        }

       MessageTarget.SendMessage(_jumpButtonStayMessage);
    }
}
