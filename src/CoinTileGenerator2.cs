/*
 * Gives coin group ids to pooled tiles as TileGenerator2 builds a pattern. AddTile gets a name and
 * takes an object from the pool, then places it. For tile ids under 100 it gives the tile's
 * CoinItem a group id. OnNextPatternStart moves the start id one past the last id given.
 */
using UnityEngine;

[System.Serializable]
public class CoinTileGenerator2 : TileGenerator2
{
    ////////////////////////////////////////////////////////////////////////////////////////////		
    // var, property
    //

    private int _currPatternStartCoinGroupId;
    private int _lastPatternCoinGroupId;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // serializeable var
    //

    [SerializeField]
    private string _coinNamePrefix;

    [SerializeField]
    private string _bestCoinName;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //

    /** virtual function from TileGenerator2.OnNextPatternStart */
    protected override void OnNextPatternStart()
    {
        // Adding one keeps patterns from sharing a group: if the last id given was 11, the next
        // pattern's group 0 becomes 12.
        _currPatternStartCoinGroupId = _lastPatternCoinGroupId + 1;
    }

    string _coinBName = "CoinB";
    string _coinSName = "CoinS";
    string _coinGName = "CoinG";
    string _coinCName = "CoinC";
    string[] _numberNames = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    /** virtual function from TileGenerator2.AddTile */
    protected override void AddTile(MyPattern myPattern, MyPatternTileSystem mpts, TileSystemData tsd, int x, int y)
    {
        //# Tile Name 결정
        string name = null;
        short tileId = tsd.GetID();
        name = GetTileName(myPattern, tsd);

        MyPoolObject myPoolObject = _myPoolManager.GetObject(name);
        // If the pool has no object for this name, the tile is skipped and nothing is placed.
        if(null == myPoolObject)
            return;

        GameObject tile = myPoolObject.gameObject;

        //# Tile 생성 및 배치
        SetTile(myPoolObject, x, y, mpts.TileSize.x, mpts.TileSize.y, tsd);


        if (tileId < 100)
        {
            CoinItem coinItem = myPoolObject.GetComponent<CoinItem>();
            if (null != coinItem)
            {
                // The last decimal digit of the tile id is the group: tile id 23 gives group 3, so
                // with a start id of 12 the coin joins group 15.
                int gId = tileId % 10;

                _lastPatternCoinGroupId = _currPatternStartCoinGroupId + gId;
                coinItem.InitGroup(_lastPatternCoinGroupId);
            }
        }

        MyInGameObject myGameObject = myPoolObject.GetComponent<MyInGameObject>();
		
        myPoolObject.Enable();
    }

    private int GetGroupId(string name)
    {
        // Returns the first digit, tried from 0 upward, that appears anywhere in the name:
        // "Coin12" gives 1, and a name with no digit gives 0.
        for (int i = 0; i < _numberNames.Length; i++)
        {
            if (name.IndexOf(_numberNames[i]) >= 0)
                return i;
        }

        return 0;
    }
}
