/*
 * Flies the projectile along a parabola in its parent's local space, from _startPos to _destPos.
 * It moves _speedX units per second in x and takes y from a curve y = a(x - b)^2 + c fitted in
 * Awake. Each frame it turns to face its direction of travel. On reaching the destination it plays
 * the explosion clip; when that clip completes, it disables itself and calls the end callback.
 */
using UnityEngine;

public class ObstacleRocketType2Projectile : MonoBehaviour
{
	[SerializeField] private Vector3 _startPos;
	[SerializeField] private Vector3 _destPos;

	[SerializeField] private float _speedX;
	[SerializeField] private float _maxY;

	[SerializeField] private tk2dAnimatedSprite _animatedSprite;
	[SerializeField] private string _explosionAnimName;

	private float _parabolaParam_a;
	private float _parabolaParam_b;
	private float _parabolaParam_c;

	private DefaultDelegate _onEndDelegate;

	private void Awake()
	{
		// The curve is fitted once here, so changing the start, destination or _maxY later does
		// not alter the path.
		this.InitParabolaParam();
		// Keeps Update off until Run enables the component.
		this.Disable();
	}

	public void Enable()
	{
		this.enabled = true;

		this.transform.localPosition = this._startPos;
	}

	public void Disable()
	{
		this.enabled = false;
	}

	public void Run(DefaultDelegate onEndDelegate)
	{
		this._onEndDelegate = onEndDelegate;

		this.Enable();
	}

	private void Update()
	{
		float dx = this._speedX * Time.deltaTime;
		float leftDis = this._destPos.x - this.transform.localPosition.x;

		// The projectile moves only while this frame's step is shorter than the remaining
		// distance; otherwise it snaps to _destPos, so it never overshoots. For example, _speedX
		// 300 at 0.02 s gives a step of 6, and with 4 left it snaps.
		if ( Mathf.Abs(dx) < Mathf.Abs(leftDis) )
		{
			Vector3 beforePos = this.transform.position;
			Vector3 nextPos = this.transform.localPosition;
			nextPos.x += dx;

			// The curve is measured from the start, so x is 0 at _startPos and absX at _destPos,
			// whichever way the projectile travels.
			float absX = Mathf.Abs(nextPos.x - this._startPos.x);
			float y = this.GetParabolaY(absX, this._parabolaParam_a, this._parabolaParam_b, this._parabolaParam_c);

			nextPos.y = y;

			this.transform.localPosition = nextPos;

			// rotate

			Vector3 afterPos = this.transform.position * 2f - beforePos;

			this.transform.LookAt(afterPos);
		}
		else
		{
			this.transform.localPosition = this._destPos;
			this._animatedSprite.Play(this._explosionAnimName);
			// Turning Update off makes the explosion branch run only once.
			this.enabled = false;

			this._animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.OnAnimationComplete);
		}
	}

	private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		this.Disable();

		if ( null != this._onEndDelegate )
		{
			this._onEndDelegate();
		}
	}

	private void InitParabolaParam()
	{
		float absX = Mathf.Abs(this._destPos.x - this._startPos.x);

		// c is the vertex height and is never below the start height.
		this._parabolaParam_c = this._maxY;
		if ( this._parabolaParam_c < this._startPos.y )
		{
			this._parabolaParam_c = this._startPos.y;
		}

		float x1 = 0f;
		float y1 = this._startPos.y;

		float x2 = absX;
		float y2 = this._destPos.y;

		this.GetParabolaResolve(x1, y1, x2, y2, this._parabolaParam_c, out this._parabolaParam_a, out this._parabolaParam_b);
	}

	/// <summary>
	/// Solves for a and b so that a(x - b)^2 + c passes through (x1, y1) and (x2, y2). Setting the
	/// two expressions for a equal gives a quadratic in b with leading coefficient y1 - y2, which
	/// is solved with the quadratic formula.
	/// </summary>
	private void GetParabolaResolve(float x1, float y1, float x2, float y2, float c, out float a, out float b)
	{
		float du = y1 - y2;

		// Equal end heights make the quadratic degenerate, so the vertex is placed midway: with x1
		// = 0 and x2 = 400, b = 200.
		if ( du == 0f )
		{
			b = (x2 - x1) / 2f;
			a = (y1 - c) / ((x1 - b) * (x1 - b));
			return;
		}

		// With x1 always 0 here, a start at the peak puts the vertex at x = 0, and a follows from
		// the end point alone.
		if ( c == y1 )
		{
			b = 0f;
			a = (y2 - c) / (x2 * x2);
			return;
		}

		float tempB = 2f * x1 * y2 - 2f * c * x1 - 2f * x2 * y1 + 2f * c * x2;
		float tempC = y1 * x2 * x2 + c * x1 * x1 - y2 * x1 * x1 - c * x2 * x2;

		float b_1 = (-tempB + Mathf.Sqrt((tempB * tempB) - (4f * du * tempC))) / (2f * du);
		float b_2 = (-tempB - Mathf.Sqrt((tempB * tempB) - (4f * du * tempC))) / (2f * du);

		float a_1 = (y1 - c) / ((x1 - b_1) * (x1 - b_1));
		float a_2 = (y1 - c) / ((x1 - b_2) * (x1 - b_2));

		// The root giving a negative a, a downward curve, is kept. For example, start (0,0), end
		// (400,-100) and c = 100 give b ≈ 165.7 and a ≈ -0.00364, which passes through y ≈ -100 at
		// x = 400.
		if ( a_1 < 0f )
		{
			a = a_1;
			b = b_1;
		}
		else
		{
			a = a_2;
			b = b_2;
		}
	}
	
	// a(x - b)^2 + c 공식에 의해 x 에 대한 포물선 y값 반환
	private float GetParabolaY(float x, float a, float b, float c)
	{
		float y = a * ((x - b) * (x - b)) + c;
		return y;
	}
}
