/*
 * Reads a row of fifteen text columns, an id followed by one animation name per character, and
 * packs the fourteen names into a dictionary keyed by CharacterType before building a
 * CharacterAnimationMapData. Every token is trimmed, so spaces around a cell never reach the
 * stored names. The character order is fixed by the reads below, from NickFury in the second
 * column to RedHulk in the fifteenth.
 */
using System;
using System.Collections.Generic;

public class CharacterAnimationMapDataTableParser : ADataTableParser
{
    public CharacterAnimationMapDataTableParser() : base() { }

    protected override AData ReadData(string[] tokens)
    {
        int tokenIndex = 0;

        // The id stays a trimmed string and is not parsed to a number or enum.
        string ID = tokens[tokenIndex++].Trim();
        // A row shorter than fifteen tokens throws IndexOutOfRangeException on the first missing
        // read.
        string NickFury = tokens[tokenIndex++].Trim();
        string IronMan = tokens[tokenIndex++].Trim();
        string Hulk = tokens[tokenIndex++].Trim();
        string CaptainAmerica = tokens[tokenIndex++].Trim();
        string BlackWidow = tokens[tokenIndex++].Trim();
        string MariaHill = tokens[tokenIndex++].Trim();
        string Thor = tokens[tokenIndex++].Trim();
        string SpiderMan = tokens[tokenIndex++].Trim();
        string WinterSoldier = tokens[tokenIndex++].Trim();
        string MsMarvel = tokens[tokenIndex++].Trim();
        string HawkEye = tokens[tokenIndex++].Trim();
        string Coulson = tokens[tokenIndex++].Trim();
        string Falcon = tokens[tokenIndex++].Trim();
        string RedHulk = tokens[tokenIndex++].Trim();

        // Dictionary.Add throws ArgumentException on a repeated key, so each CharacterType must be
        // added only once below.
        Dictionary<CharacterType, string> animationNames = new Dictionary<CharacterType, string>();

        animationNames.Add(CharacterType.NickFury, NickFury);
        animationNames.Add(CharacterType.IronMan, IronMan);
        animationNames.Add(CharacterType.Hulk, Hulk);
        animationNames.Add(CharacterType.CaptainAmerica, CaptainAmerica);
        animationNames.Add(CharacterType.BlackWidow, BlackWidow);
        animationNames.Add(CharacterType.MariaHill, MariaHill);
        animationNames.Add(CharacterType.Thor, Thor);
        animationNames.Add(CharacterType.SpiderMan, SpiderMan);
        animationNames.Add(CharacterType.WinterSoldier, WinterSoldier);
        animationNames.Add(CharacterType.MsMarvel, MsMarvel);
        animationNames.Add(CharacterType.HawkEye, HawkEye);
        animationNames.Add(CharacterType.Coulson, Coulson);
        animationNames.Add(CharacterType.Falcon, Falcon);
        animationNames.Add(CharacterType.RedHulk, RedHulk);

        // The dictionary is built fresh for each row, so no two rows share the same instance.
        CharacterAnimationMapData data = new CharacterAnimationMapData(ID, animationNames);

        return data;
    }
}
