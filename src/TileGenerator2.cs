/*
 * Places one lane of a MyPattern on demand. Generate turns a target x into a column relative to
 * _startIndexX, the lane's running column offset, pulls every tile entry up to that column from
 * the pattern's cursor, and places each at its absolute column. Once the cursor passes the lane's
 * last column, the offset moves on by the lane's width in columns and the total index is
 * remembered, so later calls for the same pattern return false at once.
 */
using UnityEngine;
using Data;

public class TileGenerator2 : MonoBehaviour
{
    [SerializeField]
    private float _z;

    protected MyPoolManager _myPoolManager;
    private TileRoot _tileRoot;
		
	private int _startIndexX;
	
	private MyPattern _lastMyPattern;
	private int _lastTotalIndex = -1;

	protected virtual string GetTileName(MyPattern myPattern, TileSystemData tileData)
	{
        // The tile name doubles as the pool group key that AddTile asks for.
        TileObjectData tod = DataManager.GetTileObjectData(tileData.GetID());
        // A hero token tile lays the token of the hero whose section the pattern is in.
        return tod.Name == Common.TagNameHeroToken ? string.Format(Common.HeroTokenNameFormat, myPattern.CharacterType) : tod.Name;
	}

    public void Init(MyPoolManager myPoolManager, TileRoot tileRoot)
    {
        _myPoolManager = myPoolManager;
        _tileRoot = tileRoot;
    }

    public virtual bool Generate(MyPattern myPattern, int index, float toX, int totalIndex)
    {
        if (_lastTotalIndex == totalIndex)
        {
        	return false;
        }
        MyPatternTileSystem mpts = myPattern.GetMyPatternTileSystem(index);
		
        // Worked case: tile width 2, toX 50 and _startIndexX 20 give column 5, so entries with X
        // up to 5 are placed at columns 20 plus X, CurrIndexX becomes 6, and with 6 columns the
        // offset moves to 26 and false is returned.
        int currIndex_ = (int)(toX / mpts.TileSize.x) - _startIndexX;
		
        int a = mpts.CurrIndexX;
		while (true)
        {
            TileSystemData tsd = mpts.GetNextTileSystemData(currIndex_);
            if (tsd == null) break;
            AddTile(myPattern, mpts, tsd, _startIndexX + tsd.X, tsd.Y);
        }

        mpts.CurrIndexX = currIndex_ + 1;
            if (mpts.CurrIndexX >= mpts.Columns)
            {
                _startIndexX += mpts.Columns;
                _lastMyPattern = myPattern;
				_lastTotalIndex = totalIndex;
                OnNextPatternStart();
                return false;
			}
        return true;
    }

    protected virtual void AddTile(MyPattern myPattern, MyPatternTileSystem mpts, TileSystemData tsd, int x, int y)
    {
        string tileName = GetTileName(myPattern, tsd);
		MyPoolObject tilePO = _myPoolManager.GetObject(tileName);
        // Cells the pool can't supply are skipped.
        if (null == tilePO) return;
        GameObject tile = tilePO.gameObject;
        SetTile(tilePO, x, y, mpts.TileSize.x, mpts.TileSize.y, tsd);
        MyInGameObject myInGameObject = tilePO.GetComponent<MyInGameObject>();
        tilePO.Enable();
	}

    protected virtual void OnNextPatternStart()
    {
    }

    protected virtual void SetTile(MyPoolObject tilePO, int x, int y, float width, float height, TileSystemData tileData)
    {
        // Parents through the TileRoot before positioning, so the local position is relative to
        // it; centring follows the same formula as TileGenerator.
        _tileRoot.AddChild(tilePO);
        tilePO.transform.localPosition = new Vector3((x * width) + (width / 2), (y * -height) + (-height / 2), _z);
        tilePO.transform.localEulerAngles = Vector3.zero;
        tilePO.transform.localScale = Vector3.one;
    }
}
