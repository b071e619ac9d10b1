using UnityEngine;

/// <summary>
/// Maps an animation type to a clip name per character type and plays it through one animation
/// library.
/// </summary>
public abstract class AnimationController : AController
{
    [SerializeField]
    GameObject _AnimationObject;

    //----------------------------------------------------//
    // 공용
    protected DefaultDelegate _AnimationCompleteDelegate;
    // 애니메이션 모델 데이터
    protected string _CurrAnimationType;
    // Animation이 끝이 나고 설정 된 AnimationType으로 변경하는 Animation이 항상 Idle인 상황이 존재하여 On/Off가 아닌 이전 Type으로 설정
    protected string _LastAnimationType;
    // 특정 Animation을 Play 했을 경우 다른 Play 들이 Call이 됨으로서 캐릭터가 Animation의 끝을 볼수 없는 현상,제약을 걸기 위해 사용
    protected bool _isInterrupted = false;



    //------------------------------------------------//
    public GameObject AnimationObject { get { return _AnimationObject; } }
    /// <summary>
    /// Setter only. Every play call clears it, so assign it after PlayAnimation.
    /// </summary>
    public DefaultDelegate AnimationCompleteDelegate { set { _AnimationCompleteDelegate = value; } }
    // 공용변수
    public string CurrAnimationType { get { return _CurrAnimationType; } }

	//--------------------------------------------------------//

	protected AnimationController()
    {
    }

	//--------------------------------------------------------//

	public abstract bool IsPlaying();
    public abstract void StopAnimation();
    public abstract bool IsPlayingName(string aniamationName);
    /// <summary>
    /// isStopAndPlay stops the current clip first. isInterrupted locks the clip against later plays
    /// until it completes.
    /// </summary>
    public abstract void PlayAnimationByName(string animationName, bool isStopAndPlay = false, bool isInterrupted = false);
    public abstract void PlayAnimation(string animationType, bool isStopAndPlay = false, bool isInterrupted = false);

    //------------------------------------------------//
    protected abstract string GetAnimationName(string animationType);
    //------------------------------------------------//
}
