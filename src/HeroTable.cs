/*
 * A horizontal table of cellTotal cells spaced cellWidth apart. Its localPosition is the rest
 * position minus seq cells. Awake records the rest position and hooks the draggable camera's drag
 * and press callbacks. Presses and releases update the recorded start points, and release calls
 * Drop, which recomputes seq. Start waits one second and then places the table at seq without
 * motion.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HeroTable : MonoBehaviour 
{
    [SerializeField]
    private UIDraggableCameraForMainLobby _draggableCamera;


	Transform mTrans;

    bool mIsDragging;
	Vector3 mPosition;
	Vector3 mLocalPosition;

	Vector3 mDragStartPosition;
    Vector3 mDragPosition;
    Vector3 mStartPosition;

    public UILabel titleLabel;
    
    public float cellWidth = 160;
    public float downScale = 0.4f;
    public int cellTotal = 6;//테이블에 있는 그림갯수

    public int seq = 3;//시퀀스 값을 기본값이 3으로 변경함.
	
    public int Sequence
    {
        get { return seq; }
    }

	
	void Start () 
    {   
      // seq starts at 3, so after the delay the table sits 3 × 160 = 480 units left of rest.
      StartCoroutine(DelayStart(1f));
	}
    
    void Awake()
    {


        // The callbacks are hooked in Awake, before any Start runs, so input routed by the camera
        // always reaches this table.
        _draggableCamera.OnDragDel = OnMyDrag;
        _draggableCamera.OnPressDel = OnMyPress;

        mTrans = transform;
        // mLocalPosition is the rest position that both SetSequence and SetPosition measure from.
        mPosition = mTrans.localPosition;
        mLocalPosition = mTrans.localPosition;
    }


    private IEnumerator DelayStart(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        SetPosition(false);
    }

    void SetSequence(bool isRight)
    {
        // Offset from the rest position, taking the current position only when it lies left of
        // zero.
        Vector3 pos = mLocalPosition - (mTrans.localPosition.x < 0 ? mTrans.localPosition : mLocalPosition);
        // The offset is rounded to the nearest cell, with Mathf.Round sending halves to the even
        // number. Example: 330/160 = 2.06 gives 2; 240/160 = 1.5 gives 2; 400/160 = 2.5 gives 2.
        float _x = Mathf.Round(pos.x / cellWidth);
        seq = (int)_x;
        seq = Mathf.Abs(seq);

        // Clamped to 0 to cellTotal-1. Example: 1000/160 rounds to 6, which becomes 5.
        if (seq >= cellTotal) 
        {
            seq = cellTotal - 1;
        }
        if(seq <= 0)
        {
            seq = 0;
        }
    }

    void SetPosition(bool isMotion)
    {
        Vector3 pos = mLocalPosition;

        // Example: with seq 2 and cellWidth 160, a rest x of 0 gives -320.
        pos -= new Vector3(seq * cellWidth, 0, 0);

        if (isMotion)
        {           
            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", pos);
            parms.Ease(EaseType.Linear);
            // Tweens for 0.1 seconds linearly; without motion it jumps straight there.
            HOTween.To(mTrans, 0.1f, parms);
            HOTween.Play();
        }
        else
        {
            mTrans.localPosition = pos;
        }
    }

    //손을 떼면 그제서야 이정도 움직였으니까 포지션 변경될 수 있도록 하는 
    //drop
    void Drop()
    {
        // The direction comes from the sign of x between the drag point and the press start.
        if((mDragPosition - mDragStartPosition).x > 0)
        {
            SetSequence(true);
        }
        else
        {
            SetSequence(false);   
        }
    }


    void OnDrag(Vector2 delta)
    {
        //정보들 값을 가져옴
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        float dist = 0f;
        // A ray's point at distance 0 is its origin, so pos is the touch projected onto the
        // camera.
        Vector3 pos = ray.GetPoint(dist);

        //0 = drag
        if (UICamera.currentTouchID == -1 || UICamera.currentTouchID == 0)
        {
            // Only the first drag event after a press records the position, because mIsDragging
            // stays true until OnPress clears it.
            if (!mIsDragging)
            {
                //마우스 버튼을 눌렀을때
                mIsDragging = true;
                mDragPosition = pos;
            }
        }
    }
        
    public void OnMyDrag(Vector2 delta)
    {
        OnDrag(delta);
    }

    public void OnMyPress(bool isPressed)
    {
        OnPress(isPressed);
    }

    /// <summary>
    /// Every press or release moves the previous mStartPosition into mDragStartPosition and stores
    /// the current position. On release, mDragStartPosition therefore holds the value captured at
    /// the press.
    /// </summary>
    void OnPress(bool isPressed)
    {
        mIsDragging = false;
        
        Collider col = collider;
        if (col != null)
        {
            mDragStartPosition   = mStartPosition;

            mStartPosition       = mTrans.position;

            // The collider is off while the press is held and back on after release.
            col.enabled = !isPressed;
        }
      
        mDragStartPosition = mStartPosition;       
        mStartPosition = mTrans.localPosition;
        if (isPressed == false)
        {
            Drop();
        }
     }
}
