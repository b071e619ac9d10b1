/*
 * Moving obstacle built from a center piece stretched between left and right end pieces; its hits
 * arrive through CollisionDetector children. Each frame, once it is within range of the camera, it
 * can rotate, pulse its width between two limits and move around a loop of local waypoints, each
 * under its own flag. Enabling restores the start angle, width and position and shows all sprites.
 * Exploding stops the per-frame motion, disables the detectors and plays explosion clips on the
 * end pieces while hiding the center.
 */
using UnityEngine;

public class ObstacleChitauri : Obstacle
{
	[SerializeField] bool _testEnable = false;

    [SerializeField] CollisionDetector[] _collisionDetectors = null;
    [SerializeField] float _moveStartRange = 900f;

    [SerializeField] Transform _moveRoot = null;
    [SerializeField] Transform _rotateRoot = null;
    [SerializeField] Transform _leftPart = null;
    [SerializeField] Transform _centerPart = null;
    [SerializeField] Transform _rightPart = null;

    [SerializeField] tk2dAnimatedSprite _leftAnimatedSprite = null;
    [SerializeField] tk2dAnimatedSprite _rightAnimatedSprite = null;
    [SerializeField] tk2dAnimatedSprite[] _centerAnimatedSprites = null;

    [SerializeField] string _leftNormalAnimName = null;
    [SerializeField] string _centerNormalAnimName = null;
    [SerializeField] string _rightNormalAnimName = null;
    [SerializeField] string _leftExplosionAnimName = null;
    [SerializeField] string _rightExplosionAnimName = null;

    [SerializeField] bool _isRotate = false;
    [SerializeField] bool _isScale = false;
    [SerializeField] bool _isMove = false;
    [SerializeField] float _startDegree = 0f;
    [SerializeField] float _rotateSpeed = 0f;
    [SerializeField] float _startScale = 0f;
    [SerializeField] float _minScale = 0f;
    [SerializeField] float _maxScale = 0f;
    [SerializeField] float _scaleSpeed = 0f;
    [SerializeField] Vector3 _startPosition = Vector3.zero;
    [SerializeField] Vector3[] _movePositions = null;
    [SerializeField] float _moveSpeed = 0f;

    bool _isScaleUp = false;
    float _currScale = 0f;
    int _movePositionIndex = 0;

    #region Initialize
	/// <summary>
	/// Each detector's trigger event goes to OnMyTriggerEnter, so Obstacle's layer handling and
	/// IsEnabled check apply to hits on any detector.
	/// </summary>
	protected override void OnInit ()
	{
		base.OnInit ();

        foreach(CollisionDetector detector in _collisionDetectors)
        {
            detector.OnTriggerEnterDel = OnMyTriggerEnter;
        }
	}
	#endregion Initialize

    #region UnityFunction
	void Start ()
	{
        if (_testEnable)
        {
            Enable();
        }
	}

	void Update ()
	{
        // Motion stays frozen while the obstacle lies more than _moveStartRange ahead of the
        // camera container on x. Example: at x 2000 with the camera at 1000 and a range of 900,
        // 1000 > 900, so it waits. With Play.Instance null the check is skipped.
        if (null != Play.Instance && _moveStartRange < transform.position.x - Play.Instance.MainCameraContainerTransform.position.x)
        {
            return;
        }

        if (_isRotate)
        {
            _rotateRoot.Rotate(0f, 0f, _rotateSpeed * Time.deltaTime);
        }
        if (_isScale)
        {
            // The width ping-pongs between the limits. Example: with _currScale 1.9, _scaleSpeed
            // 1, a 0.2 s frame and _maxScale 2, the value 2.1 clamps to 2 and the direction flips
            // to shrinking.
            if (_isScaleUp)
            {
                float scale = _currScale + _scaleSpeed * Time.deltaTime;
                if (scale >= _maxScale)
                {
                    _isScaleUp = false;
                    scale = _maxScale;
                }
                SetScale(scale);
            }
            else
            {
                float scale = _currScale - _scaleSpeed * Time.deltaTime;
                if (scale <= _minScale)
                {
                    _isScaleUp = true;
                    scale = _minScale;
                }
                SetScale(scale);
            }
        }
        if (_isMove)
        {
            // An exact match moves on from a waypoint the root already sits on, such as a
            // _startPosition equal to the first entry; otherwise the direction below would come
            // from a zero vector.
            if (_movePositions[_movePositionIndex] == _moveRoot.localPosition)
            {
                ++_movePositionIndex;
                if(_movePositionIndex >= _movePositions.Length)
                {
                    _movePositionIndex = 0;
                }
            }

            Vector3 diff = _movePositions[_movePositionIndex] - _moveRoot.localPosition;

            // Steps _moveSpeed units per second toward the target. If a step reaches or passes it,
            // the step is cut to land exactly on the target and the index moves to the next
            // waypoint, wrapping to 0.
            Vector3 move = diff / diff.magnitude * _moveSpeed * Time.deltaTime;
            if(move.magnitude >= diff.magnitude)
            {
                move = diff;
                ++_movePositionIndex;
                if (_movePositionIndex >= _movePositions.Length)
                {
                    _movePositionIndex = 0;
                }
            }

            _moveRoot.Translate(move);
        }
	}
    #endregion UnityFunction

    #region Optimize
    /// <summary>
    /// Does not call base, so Obstacle's _collider switching is not applied; the detectors'
    /// colliders are switched instead. _isScaleUp starts true, so the pulse grows first.
    /// </summary>
    protected override void OnMyEnable()
    {
        _rotateRoot.localEulerAngles = Vector3.forward * _startDegree;
        SetScale(_startScale);
        _moveRoot.localPosition = _startPosition;

        _isScaleUp = true;
        _movePositionIndex = 0;

        foreach(CollisionDetector detector in _collisionDetectors)
        {
            detector.collider.enabled = true;
        }


        _leftAnimatedSprite.renderer.enabled = true;
        _rightAnimatedSprite.renderer.enabled = true;
        _leftAnimatedSprite.Play(_leftNormalAnimName);
        _rightAnimatedSprite.Play(_rightNormalAnimName);

        foreach(tk2dAnimatedSprite sprite in _centerAnimatedSprites)
        {
            sprite.renderer.enabled = true;
            sprite.Play(_centerNormalAnimName);
        }
    }

    protected override void OnMyDisable()
    {
        foreach(CollisionDetector detector in _collisionDetectors)
        {
            detector.collider.enabled = false;
        }

        _leftAnimatedSprite.renderer.enabled = false;
        _rightAnimatedSprite.renderer.enabled = false;
        _leftAnimatedSprite.Stop();
        _rightAnimatedSprite.Stop();

        foreach (tk2dAnimatedSprite sprite in _centerAnimatedSprites)
        {
            sprite.renderer.enabled = false;
            sprite.Stop();
        }
    }
    #endregion Optimize

    protected override void OnExplode()
    {
        // Disabling this component stops Update, so rotation, pulsing and movement halt where they
        // are; the object itself is not disabled here.
        base.enabled = false;

        foreach (CollisionDetector detector in _collisionDetectors)
        {
            detector.collider.enabled = false;
        }

        _leftAnimatedSprite.Play(_leftExplosionAnimName);
        _rightAnimatedSprite.Play(_rightExplosionAnimName);
        foreach (tk2dAnimatedSprite sprite in _centerAnimatedSprites)
        {
            sprite.renderer.enabled = false;
        }
    }

    void SetScale(float scale)
    {
        _currScale = scale;

        Vector3 centerScale = _centerPart.localScale;
        centerScale.x = scale;
        _centerPart.localScale = centerScale;

        // The center is stretched on x to the scale value and each end sits half of it away; for
        // example, scale 4 puts the left part at x −2 and the right part at x 2.
        _leftPart.localPosition = Vector3.right * scale / -2f;
        _rightPart.localPosition = Vector3.right * scale / 2f;
    }
}
