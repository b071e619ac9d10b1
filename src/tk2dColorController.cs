/*
 * Tints a tk2dAnimatedSprite either at once or as a HOTween sequence that eases to a color, holds
 * for delay seconds and eases back to the color captured in Awake.
 */
using UnityEngine;

public class tk2dColorController : MonoBehaviour {
	[SerializeField] tk2dAnimatedSprite _animationSprite;
	
	Color _originalColor;
	
	Holoville.HOTween.Tweener _tweener;
	Holoville.HOTween.Sequence _sequence;
	
	void Awake()
	{
		// Captured once, so ResetColor and every fade return here whatever tints come later.
		_originalColor = _animationSprite.color;
	}
	
	public void SetColor( Color color )
	{
		// Completing a running sequence first jumps it to its end, so its fade-back cannot
		// overwrite the new color.
		if( _sequence != null ) _sequence.Complete();
		
		_animationSprite.color = color;
	}
	
	public void ResetColor()
	{
		if( _sequence != null ) _sequence.Complete();
		
		_animationSprite.color = _originalColor;
	}
	
	public void SetColor( Color color , float inDuration , Holoville.HOTween.EaseType inEaseType , float delay , float outDuration , Holoville.HOTween.EaseType outEaseType )
	{
		if( _sequence != null ) _sequence.Complete();
		
		_sequence = new Holoville.HOTween.Sequence();
		
		Holoville.HOTween.Tweener select = Holoville.HOTween.HOTween.To( _animationSprite , inDuration , new Holoville.HOTween.TweenParms().Prop( "color" , color ).Ease( inEaseType ) );
		
		Holoville.HOTween.Tweener unselect = Holoville.HOTween.HOTween.To( _animationSprite , outDuration , new Holoville.HOTween.TweenParms().Prop( "color" , _originalColor  ).Ease( outEaseType ) );
		
		_sequence.Append( select );
		_sequence.AppendInterval( delay );
		_sequence.Append( unselect );
		
		_sequence.Play();
	}

}
