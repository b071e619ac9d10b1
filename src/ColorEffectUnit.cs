/*
 * Serializable, read-only settings for a color fade: a color faded in and out with HOTween ease
 * types, an optional hold between the fades, and looping controls. Unlike the other effect units,
 * it does not derive from AEffectUnit and has no playback code, only getters over inspector-set
 * fields.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

[Serializable]
public class ColorEffectUnit
{
	public string Name 
	{
		get
		{
			return _name;
		}
	}

	public Color Color
	{
		get
		{
			return _color;
		}
	}

	public float FadeInColorDuration
	{
		get
		{
			return _fadeInColorDuration;
		}
	}

	public EaseType FadeInColorEaseType
	{
		get
		{
			return _fadeInColorEaseType;
		}
	}

	public float DelayBetweenFadeInOut
	{
		get
		{
			return _delayBetweenFadeInOut;
		}
	}

	public float FadeOutColorDuration
	{
		get
		{
			return _fadeOutColorDuration;
		}
	}

	public EaseType FadeOutColorEaseType
	{
		get
		{
			return _fadeOutColorEaseType;
		}
	}

	public int Loop
	{
		get {
			return _loop;
		}
	}
    
    public float LoopDelay
    {
        get
        {
            return _loopDelay;
        }
    }

	[SerializeField]
	private string _name;

	[SerializeField]
	private Color _color;

	/// <summary>
	/// None of these values is validated here, so negative durations, delays or loop counts pass
	/// through unchanged.
	/// </summary>
	[SerializeField]
	private float _fadeInColorDuration;

	[SerializeField]
	private EaseType _fadeInColorEaseType;

	[SerializeField]
	private float _delayBetweenFadeInOut;

	[SerializeField]
	private float _fadeOutColorDuration;

	[SerializeField]
	private EaseType _fadeOutColorEaseType;

	[SerializeField]
	private int _loop;
    
    [SerializeField]
    private float _loopDelay;
}
