/*
 * Shows the special attack gauge and the current hero's icon, name and time limit. SAProgressValue
 * clamps to 0..1 and drives the _Progress slider, whose change event shows the ready icon only at
 * 1. A coroutine started in Start polls every DelayTime seconds. When the gauge is full, it flips
 * the label for a shield hero, or otherwise resets the label and refreshes the hero name and
 * sprite through CurrentCharacterType. Update copies the tracked character's remaining-time rate
 * onto the time-limit slider once SetCharacterInfo has supplied a character.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIInGameSpecialAttackInfo : MyUI
{
	[SerializeField]
	private UISprite _CurrentPlayerIcon;

	[SerializeField]
	private UISprite _SpecialAttackIcon;

	[SerializeField]
	private UISprite _SpecialHero;

	[SerializeField]
	private UISlider _Progress;

	[SerializeField]
	private UISlider _timeLimitSlider;

	[SerializeField]
	private float _timeLimitResetDuration;

	[SerializeField]
	private EaseType _timeLimitResetEaseType;

	[SerializeField]
	private float _ProgressValue;

	[SerializeField]
	private UILabel _SpecialAttackLabel;

	[SerializeField]
	private string[] _TextOfProgressSprite;

	[SerializeField]
	private string _TextOfProgressSpriteShield;

	[SerializeField]
	private string TextOfSpriteFormatHero;

	[SerializeField]
	private string TextOfSpriteFormatShield;

	[SerializeField]
	private string[] _heroTypeText;

	[SerializeField]
	private CharacterType[] _Type;

	[SerializeField]
	private UILabel _titleName;

	[SerializeField]
	private string _heroIconSpriteNameTextFormat;

	[SerializeField]
	private string _shieldIconSpriteNameTextFormat;

	[SerializeField]
	private UITweener _timeLimitSliderBGEnableTweener;

	[SerializeField]
	private UITweener _timeLimitSliderBGDisableTweener;

	private HeroType _HeroType;

	private CharacterType _CharacterType;

	private StringBuilder sb;

	private Character _character;

	[SerializeField]
	private float DelayTime;

	private float deltaTimeValue;

	private int _TogglFlag;

	private Dictionary<CharacterType, string> _heroName = new Dictionary<CharacterType, string>();

	public CharacterType CurrentCharacterType
	{
		get
		{
			return _CharacterType;
		}
		set
		{
			_CharacterType = value;
			SetHeroNameText(_CharacterType);
		}
	}

	public HeroType CurrentHeroType
	{
		get
		{
			return _HeroType;
		}
		set
		{
			_HeroType = value;
		}
	}

	public float SAProgressValue
	{
		get
		{
			return _ProgressValue;
		}
		set
		{
			// Out-of-range values are clamped before reaching the slider: 1.3 becomes 1 and -0.2
			// becomes 0.
			_ProgressValue = value;
			if (1f < _ProgressValue)
			{
				_ProgressValue = 1f;
			}
			if (0f > _ProgressValue)
			{
				_ProgressValue = 0f;
			}
			_Progress.sliderValue = _ProgressValue;
		}
	}

	private void Awake()
	{
		// sb must exist before SetHeroNameText runs, which happens whenever CurrentCharacterType
		// is assigned.
		sb = new StringBuilder();
		_SpecialAttackIcon.enabled = false;
		_SpecialAttackLabel.text = Localization.Localize(_TextOfProgressSprite[0]);
	}

	private void OnEnable()
	{
		// Paired with OnDisable so the handler is attached only while the component is enabled.
		_Progress.onValueChange += OnValueChange;
	}

	private void OnDisable()
	{
		_Progress.onValueChange -= OnValueChange;
	}

	private void OnValueChange(float val)
	{
		if (1f <= val && !_SpecialAttackIcon.enabled)
		{
			_SpecialAttackIcon.enabled = true;
		}
		else if (1f > val && _SpecialAttackIcon.enabled)
		{
			_SpecialAttackIcon.enabled = false;
		}
	}

	private void Start()
	{
		StartCoroutine("CheckSPATimer");
	}

	private IEnumerator CheckSPATimer()
	{
		// Loops until the coroutine is stopped or the object is destroyed. Each pass reads the
		// current character from Play.Instance. WaitForSeconds uses scaled time, so polling pauses
		// while timeScale is 0.
		while (true)
		{
			if (1f <= SAProgressValue)
			{
				if (Play.Instance.PlayCharacterManager.CurrCharacter.InfoController.HeroType == HeroType.shield)
				{
					ToggleSPAGauge();
				}
				else
				{
					CurrentCharacterType = Play.Instance.PlayCharacterManager.CurrCharacter.InfoController.CharacterType;
					InitToggleSPAGauge();
				}
			}
			yield return new WaitForSeconds(DelayTime);
		}
	}

	private void Update()
	{
		// Nothing updates until SetCharacterInfo sets _character. A character without a
		// TimeLimitController leaves the slider where the reset tween put it.
		if (null == _character)
		{
			return;
		}
		if (null != _character.TimeLimitController)
		{
			_timeLimitSlider.sliderValue = _character.TimeLimitController.GetRemainTimeRate();
		}
	}

	public void ToggleSPAGauge()
	{
		// Alternates the label between the first two texts each time the full gauge is polled, so
		// _TextOfProgressSprite needs at least two entries.
		if (_TogglFlag == 0)
		{
			_TogglFlag = 1;
		}
		else
		{
			_TogglFlag = 0;
		}
		_SpecialAttackLabel.text = Localization.Localize(_TextOfProgressSprite[_TogglFlag]);
	}

	public void SetCharacterInfo(Character character)
	{
		_character = character;
		ChangeHero(character.InfoController.CharacterType);
		// With no time limit, the slider tweens to 0 and the background disable tweener replays.
		// Otherwise the enable tweener replays. Reset comes before enabled so each tweener
		// restarts from its beginning.
		if (null == character.TimeLimitController)
		{
			HOTween.To(_timeLimitSlider, _timeLimitResetDuration, new TweenParms().Prop("sliderValue", 0).Ease(_timeLimitResetEaseType));
			_timeLimitSliderBGDisableTweener.Reset();
			_timeLimitSliderBGDisableTweener.enabled = true;
		}
		else
		{
			_timeLimitSliderBGEnableTweener.Reset();
			_timeLimitSliderBGEnableTweener.enabled = true;
		}
	}

	public void ChangeHero(CharacterType characterType)
	{
		CharacterData characterData = DataManager.GetCharacterData(characterType);
		string text = null;
		// The sprite name is the shield or hero format filled with the character type's enum name.
		text = ((characterData.HeroType != HeroType.shield) ? string.Format(_heroIconSpriteNameTextFormat, characterType.ToString()) : string.Format(_shieldIconSpriteNameTextFormat, characterType.ToString()));
		_CurrentPlayerIcon.spriteName = text;
		_titleName.text = characterData.GetName();
	}

	private void InitToggleSPAGauge()
	{
		_SpecialAttackLabel.text = Localization.Localize(_TextOfProgressSprite[0]);
	}

	public void InitProgress()
	{
		SAProgressValue = 0f;
		_Progress.sliderValue = 0f;
	}

	private void SetHeroNameText(CharacterType _TypeParam)
	{
		// The builder is reused across calls, so it is emptied first. The sprite name becomes the
		// format text followed by the enum name.
		sb.Remove(0, sb.Length);
		CharacterData characterData = DataManager.GetCharacterData(_TypeParam);
		_titleName.text = characterData.GetName();
		CurrentHeroType = characterData.HeroType;
		if (characterData.HeroType != HeroType.shield)
		{
			sb.Append(TextOfSpriteFormatHero);
			InitToggleSPAGauge();
		}
		else
		{
			sb.Append(TextOfSpriteFormatShield);
		}
		sb.Append(_TypeParam);
		_SpecialHero.spriteName = sb.ToString();
	}
}
