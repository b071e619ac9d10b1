/*
 * Renames coin tiles and gives them coin group ids while a TileGenerator lays out pattern tiles.
 * GetTileName and SetTile only act on names that start with _coinNamePrefix. SetTile turns the
 * number after the first underscore into a group id offset from the pattern's start id, and
 * OnNextPatternStart carries the last id given into the next pattern.
 */
using UnityEngine;

public class CoinTileGenerator : TileGenerator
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

    /** virtual function from TileGenerator.OnNextPatternStart */
    protected override void OnNextPatternStart()
    {
        // The next pattern starts counting from the last group id given, not one past it: if the
        // previous pattern ended on id 7, the new pattern's group 0 also gets 7 and its group 2
        // gets 9.
        _currPatternStartCoinGroupId = _lastPatternCoinGroupId;
    }

    /** virtual function from TileGenerator.GetTileName */
    protected override string GetTileName(TileSystemData tileData, PatternTileSystem tileSystem)
    {
        string originalTileName = string.Empty;

        ////CoinTileGenerator에 등록된 코인 이름만 변경한다.
        string prefix = originalTileName.Substring(0, _coinNamePrefix.Length);
        if (prefix != _coinNamePrefix)
            return originalTileName;

        if (tileSystem.HeroType != HeroType.none)
        {
            PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(tileSystem.CharacterType);
            if (playHeroData != null && playHeroData.GetGatchaMostCoin())
            {
                Debug.Log("MostCoin " + tileSystem.CharacterType);
                return _bestCoinName;
            }
        }

        // Otherwise the name is cut at the first underscore, which drops the group number that
        // SetTile reads.
        string[] strs = originalTileName.Split('_');
        return strs[0];
    }

    /** virtual function from TileGenerator.SetTile */
    protected override void SetTile(GameObject tile, int x, int y, float width, float height, TileSystemData tileData)
    {
        // The base placement runs before the prefix check, so tiles of every name are still
        // positioned, and only the group setup below is specific to coins.
        base.SetTile(tile, x, y, width, height, tileData);

        ////CoinTileGenerator에 등록된 코인 이름만 변경한다.
        string originalTileName = string.Empty;

        string prefix = originalTileName.Substring(0, _coinNamePrefix.Length);
        if (prefix != _coinNamePrefix)
            return;

        CoinItemOld coinItem = tile.GetComponent<CoinItemOld>();
        if (null != coinItem)
        {
            string[] strs = originalTileName.Split('_');
            int gId = (int)Common.Parse(typeof(int), strs[1]);			//# Group Id

            // Group ids are offsets from the pattern's start id: start 4 and group 3 give id 7,
            // which is also saved for the next pattern.
            _lastPatternCoinGroupId = _currPatternStartCoinGroupId + gId;
            coinItem.InitGroup(_lastPatternCoinGroupId);
        }
    }
}
