/*
 * Turns one hero card into a carousel item. Start caches the HeroTable and scroll snap found on
 * the drag camera's object, along with the table's cellWidth and downScale. Update recomputes the
 * card's scale, depth and offsets only on frames when the table has moved.
 */
using UnityEngine;

public class HeroItem : MonoBehaviour
{
    public UISprite sprite;

    Transform mTrans;
    Transform mParent;

    Vector3 scale;
    Vector3 oldPosition = Vector3.one;

    float cellWidth;
    float downScale;

    HeroTable hTable;
    MyNGUIScrollSnapForMainLobby _scroolSnap;
    bool silhoutte;
    int _index;

    /// <summary>
    /// Start copies cellWidth and downScale once, so later changes on the table are not seen. Any
    /// missing component here throws a NullReferenceException.
    /// </summary>
    void Start ()
    {
       
        mTrans      = transform;
        scale       = mTrans.localScale;

        _index = this.gameObject.GetComponent<MyUIMainLobbyHeroDeckSlot>().Index;
        hTable      = gameObject.GetComponent<UIDragCameraForMainLobby>().draggableCamera.gameObject.transform.GetComponent<HeroTable>();
        mParent     = hTable.gameObject.transform;

        _scroolSnap = gameObject.GetComponent<UIDragCameraForMainLobby>().draggableCamera.gameObject.transform.GetComponent<MyNGUIScrollSnapForMainLobby>();

        cellWidth   = hTable.cellWidth;
        downScale   = hTable.downScale;
    }

    public void SetSilhouetteItem()
    {
        silhoutte = true;
    }


    /// <summary>
    /// Scale shrinks linearly with distance from the table origin. Example: with cellWidth 160,
    /// downScale 0.4 and distance 80, the factor is (160-32)/160 = 0.8 and depth is 0. At 160 or
    /// more the factor stays at 0.6.
    /// </summary>
    void Update ()
    {
        // oldPosition starts at (1,1,1), so the first pass runs unless the table sits exactly
        // there.
        if (oldPosition != mParent.localPosition)
        {
            //원점점에서 얼마나 떨어져 있는지 계산하기
            Vector3 distance = mTrans.localPosition - mParent.localPosition;

            //원점에서의 갭의 간격을 0~cellWidth로 제한
            float clamp = Mathf.Clamp(Mathf.Abs(distance.x), 0, cellWidth);

            //오브젝트 사이즈 설정
            mTrans.localScale = (cellWidth - (clamp * downScale)) / cellWidth * scale;

            //Depth 설정
            sprite.depth = 80 - (int)clamp;
            
            int currindex = _scroolSnap.GetCurrIndex();
            // Cards further from the current index get a z nearer zero. Example: current 2 and
            // index 4 give z -3.
            float distindex = Mathf.Abs(((float)(currindex - _index)));
            
            // y rises by one hundredth of the horizontal distance. Example: a distance of 80 gives
            // y 0.8.
            mTrans.localPosition = new Vector3(mTrans.localPosition.x, Mathf.Abs(distance.x) * 0.01f, -(5 - distindex));
            
            //지금 테이블 상태값 저장함
            oldPosition = mParent.localPosition;
        }
    }   
}
