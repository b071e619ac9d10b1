using UnityEngine;

/// <summary>
/// Very similar to the panel, the draggable camera can be used to drag the camera around
/// by clipping its contents, pulling them into view as needed.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/Interaction/Draggable Camera")]
public class UIDraggableCameraForMainLobby : IgnoreTimeScale
{
	public delegate void OnDragFinished ();
	public delegate void OnDragDelgate (Vector2 delta);
	public delegate void OnPressDelgate (bool isPressed);
	
	/// <summary>
	/// Target scale multiplied by the delta.
	/// </summary>

	public Vector2 scale = Vector2.one;

	/// <summary>
	/// How much momentum gets applied when the press is released after dragging.
	/// </summary>

	public float momentumAmount = 35f;
	
	/// <summary>
	/// Effect to apply when dragging.
	/// </summary>

	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

	/// <summary>
	/// Delegate that will be notified when the draging stops.
	/// </summary>

	public OnDragFinished onDragFinished;

	public OnDragDelgate OnDragDel;
	public OnPressDelgate OnPressDel;

	/// <summary>
	/// Root object whose widgets are used to calculate the drag bounds.
	/// </summary>
	
	public Transform rootForBounds;

	/// <summary>
	/// Amount of scrolling applied per scroll wheel movement.
	/// </summary>

	public float scrollWheelFactor = 0f;
	
	/// <summary>
	/// Whether the first drag event after a press is ignored.
	/// </summary>
	
	public bool smoothDragStart = true;

	Camera mCam;
	Transform mTrans;
	bool mPressed = false;
	Vector2 mMomentum = Vector2.zero;
	Bounds mBounds;
	float mScroll = 0f;
	UIRoot mRoot;
	bool mDragStarted = false;
	
	/// <summary>
	/// Current amount of momentum.
	/// </summary>

	public Vector2 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	/// <summary>
	/// Cache the camera and transform and make sure the bounds root is set.
	/// </summary>

	void Awake ()
	{
		mCam = camera;
		mTrans = transform;

		if (rootForBounds == null)
		{
			// Without a bounds root the component turns itself off, and Update never runs.
			Debug.LogError(NGUITools.GetHierarchy(gameObject) + " needs the 'Root For Bounds' parameter to be set", this);
			enabled = false;
		}
	}

	/// <summary>
	/// Find the UI root used for pixel size adjustment.
	/// </summary>

	void Start ()
	{
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}

	/// <summary>
	/// Calculate the offset needed to be constrained within the panel's bounds.
	/// </summary>

	Vector3 CalculateConstrainOffset ()
	{
		// With no children there are no bounds, so no offset is applied.
		if (rootForBounds == null || rootForBounds.childCount == 0)
			return Vector3.zero;

		Vector3 min = new Vector3(mCam.rect.xMin * Screen.width, mCam.rect.yMin * Screen.height, 0f);
		Vector3 max = new Vector3(mCam.rect.xMax * Screen.width, mCam.rect.yMax * Screen.height, 0f);

		min = mCam.ScreenToWorldPoint(min);
		max = mCam.ScreenToWorldPoint(max);

		// Offset by the widget's position
		Vector2 minRect = new Vector2(mBounds.min.x, mBounds.min.y);
		Vector2 maxRect = new Vector2(mBounds.max.x, mBounds.max.y);

		return NGUIMath.ConstrainRect(minRect, maxRect, min, max);
	}
	
	/// <summary>
	/// Bounds are not enforced; the contents are never constrained.
	/// </summary>

	public bool ConstrainToBounds (bool immediate)
	{
		
		// Always false, so the checks in Drag and Update never reset momentum or clamp the camera.
		return false;
	}

	/// <summary>
	/// Press on the panel.
	/// </summary>

	public void Press (bool isPressed)
	{
		if (isPressed)
		{
			// Each new press resets mDragStarted, so smoothDragStart skips the first drag again.
			mDragStarted = false;
		}
			
		if (rootForBounds != null)
		{
			mPressed = isPressed;

			if (isPressed)
			{
				mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
				mMomentum = Vector2.zero;
				mScroll = 0f;
			}
			else if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
			{
				ConstrainToBounds(false);
			}
		}

		// Notify the listeners
		if (!isPressed && mDragStarted && onDragFinished != null)
		{
			onDragFinished();
		}
		
		
		if( OnPressDel != null)
		{
			OnPressDel(isPressed);
		}
	}

	/// <summary>
	/// Drag the object along the plane.
	/// </summary>

	public void Drag (Vector2 delta)
	{
	
		// The first drag after a press only marks the start; its delta is thrown away.
		if (smoothDragStart && !mDragStarted)
		{
			mDragStarted = true;
			return;
		}
		
		
		// The click is cancelled based on how far the touch moved, so a drag does not count as a
		// tap.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

		// Scales screen pixels into UIRoot units, so drag speed matches the screen resolution.
		if (mRoot != null) delta *= mRoot.pixelSizeAdjustment;

		// Negative scale moves the camera against the finger, so the content follows the touch.
		Vector2 constraint = Vector2.Scale(delta, -scale);
		mTrans.localPosition += (Vector3)constraint;

		// For example, with momentumAmount 35 a 10-unit step adds 3.5, blended in at 67%.
		mMomentum = Vector2.Lerp(mMomentum, mMomentum + constraint * (0.01f * momentumAmount), 0.67f);
			
		
		if( OnDragDel != null )
		{
			OnDragDel(delta);
		}
		

		if (dragEffect != UIDragObject.DragEffect.MomentumAndSpring && ConstrainToBounds(true))
		{
			mMomentum = Vector2.zero;
			mScroll = 0f;
		}


	}

	/// <summary>
	/// Scroll the object.
	/// </summary>

	public void Scroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject))
		{
			// Scrolling the other way clears the built-up amount instead of cancelling it out
			// slowly.
			if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
			mScroll += delta * scrollWheelFactor;
		}
	}

	

	/// <summary>
	/// Apply the dragging momentum.
	/// </summary>

	void Update ()
	{
		float delta = UpdateRealTimeDelta();
		
		if (mPressed)
		{
			// While pressed, any SpringPosition is switched off so it cannot fight the drag.
			SpringPosition sp = GetComponent<SpringPosition>();

			if (sp != null)
			{
				
				sp.enabled = false;
			}
		
			mScroll = 0f;
		}
		else
		{
			// Apply momentum
			mMomentum += scale * (mScroll * 20f);
			mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
			
			// Below 0.01 the motion counts as stopped and leftover scroll is cleared.
			if (mMomentum.magnitude > 0.01f)
			{
				mTrans.localPosition += (Vector3)NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
				// Bounds are worked out again each moving frame, because moving changes the widget
				// bounds.
				mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);

				if (!ConstrainToBounds(dragEffect == UIDragObject.DragEffect.None))
				{
				}
				return;
			}
			else mScroll = 0f;
		}

		// Dampen the momentum

		NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
	}
}
