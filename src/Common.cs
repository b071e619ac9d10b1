/*
 * Static home of game-wide constants, each exposed through a getter: layer and tag names, screen
 * size, deck, map and section sizing, trial count and a minimum delay. It also holds small
 * helpers. Parse turns a trimmed string into a numeric, bool or enum value. RandomInt picks an
 * index below a bound. Mod gives a non-negative remainder. GatchaPoint maps a grade string to
 * points. Init only calls InitCommonValue, whose body is empty.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Common
{
    //다른 곳에서 사용중
    private static readonly string _layerNameLand = "Land";
    private static readonly string _layerNameCharacter = "Character";
    private static readonly string _layerNameAttack = "Attack";
    private static readonly string _layerNameSpecialAttack = "SpecialAttack";
    private static readonly string _layerNameObstacleCoin = "ObstacleCoin";
    private static readonly string _layerNameObs = "Obs";
    private static readonly string _layerNameMinion = "Minion";
    private static readonly string _layerNameBoss = "Boss";
    private static readonly string _layerNameMinionTread = "MinionTread";
    private static readonly string _layerNameItem = "Item";
    private static readonly string _layerNameInGameUI = "InGameUI";

    /// <summary>
    /// Unlike the readonly layer names, the tag names and the guest-play key are public and
    /// writable, so an assignment anywhere changes what the TagName and InfoKey getters return.
    /// </summary>
    public static string _tagNameCoin = "Coin";
    public static string _tagNameHeroToken = "HeroToken";
    public static string _tagNameInvincible = "Invincible";
    public static string _tagNameMagnetic = "Magnetic";
    public static string _tagNameRecharger = "Recharger";
    public static string _tagNameSpiderweb = "Spiderweb";

    public static string _infoKeyIsGuestPlay = "IsGuestPlay";

    private static readonly string _uiCharacterSpritesCategory = "UICharacterSprite";

    /// <summary>
    /// Matches the 800x480 defaults in CameraScaleController, which keeps its own copies, so change
    /// both together.
    /// </summary>
    private static readonly float _screenWidth = 800.0f;
    private static readonly float _screenHeight = 480.0f;

    // 자체 딜레이가 필요할 때 쓰는 값이다.
    private static readonly float _tagInMinDuration = 0.5f;

    //서버 URL
    private static readonly string _serverURL = string.Empty;

    /// <summary>
    /// 덱 슬룻 넘버
    /// </summary
    private static readonly int _deckSlotNumber = 4;


    /// <summary>
    /// 맵 최대값
    /// </summary
    private static readonly int _mapLevelMax = 5;

    /// <summary>
    /// 한 거리가 몇개의 섹션으로 이루어지는가
    /// 무조건 네개가 적당
    /// </summary
    private static readonly int _sectionNumberInMap = 4;

    /// <summary>
    /// 섹션에 배치할 패턴 갯수
    /// 홀수로 해야 중간점에 배치할 수 있다.
    /// </summary
    private static readonly int _patternNumberInSection = 10;

    /// <summary>
    /// 랜덤시 패턴 숫자 = (_patternRandomNumber*2)+1
    /// 예 3일 경우 1+(3*2)=7
    /// </summary
    private static readonly int _patternRandomNumber = 3;

    /// <summary>
    /// 타일 갯수
    /// </summary
    private static readonly int _defaultTileWidth = 20;

    /// <summary>
    /// 토큰 프리팹 명칭
    /// </summary
    private static readonly string _heroTokenNameFormat = "HeroToken_{0}";

    private static readonly int _coinGroupComboMax = 10;

    private static readonly int _trialMaxCount = 5;

    public static int CoinGroupComboMax
    {
        get { return _coinGroupComboMax; }
    }

    public static string LayerNameLand
    {
        get { return _layerNameLand; }
    }

    public static string LayerNameCharacter
    {
        get { return _layerNameCharacter; }
    }

    public static string LayerNameAttack
    {
        get { return _layerNameAttack; }
    }

    public static string LayerNameSpecialAttack
    {
        get { return _layerNameSpecialAttack; }
    }

    public static string LayerNameObstacleCoin
    {
        get { return _layerNameObstacleCoin; }
    }

    public static string LayerNameObs
    {
        get { return _layerNameObs; }
    }

    public static string LayerNameMinion
    {
        get { return _layerNameMinion; }
    }

    public static string LayerNameBoss
    {
        get { return _layerNameBoss; }
    }

    public static string LayerNameMinionTread
    {
        get { return _layerNameMinionTread; }
    }

    public static string LayerNameItem
    {
        get { return _layerNameItem; }
    }

    public static string LayerNameInGameUI
    {
        get { return _layerNameInGameUI; }
    }

    public static string TagNameCoin
    {
        get { return _tagNameCoin; }
    }

    public static string TagNameHeroToken
    {
        get { return _tagNameHeroToken; }
    }

    public static string TagNameInvincible
    {
        get { return _tagNameInvincible; }
    }

    public static string TagNameMagnetic
    {
        get { return _tagNameMagnetic; }
    }

    public static string TagNameRecharger
    {
        get { return _tagNameRecharger; }
    }

    public static string TagNameSpiderweb
    {
        get { return _tagNameSpiderweb; }
    }

    public static string InfoKeyIsGuestPlay
    {
        get { return _infoKeyIsGuestPlay; }
    }

    public static string UICharacterSpritesCategory
    {
        get { return _uiCharacterSpritesCategory; }
    }

    public static float ScreenWidth
    {
        get { return _screenWidth; }
    }

    public static float ScreenHeight
    {
        get { return _screenHeight; }
    }

    public static string ServerURL
    {
        get { return _serverURL; }
    }

    public static int DeckSlotNumber
    {
        get { return _deckSlotNumber; }
    }

    public static int MapLevelMax
    {
        get { return _mapLevelMax; }
    }

    public static int SectionNumberInMap
    {
        get { return _sectionNumberInMap; }
    }

    public static int PatternNumberInSection
    {
        get { return _patternNumberInSection; }
    }

    public static int PatternRandomNumber
    {
        get { return _patternRandomNumber; }
    }

    public static int DefaultTileWidth
    {
        get { return _defaultTileWidth; }
    }

    public static string HeroTokenNameFormat
    {
        get { return _heroTokenNameFormat; }
    }

    public static int TrialMaxCount
    {
        get { return _trialMaxCount; }
    }

    public static float TagInMinDuration
    {
        get { return _tagInMinDuration; }
    }

    /// <summary>
    /// Calling it has no effect, because InitCommonValue has an empty body.
    /// </summary>
    public static void Init()
    {
        InitCommonValue();
    }

    public static void InitCommonValue()
    {
    }

    /// <summary>
    /// 타입에 맞게 문자열을 변환시킨다.
    /// </summary>
    public static object Parse(Type type, string str)
    {
        // Trim on a null string throws, so callers must pass at least an empty string. After
        // trimming, a blank value maps to zero, false or the enum member "none".
        str = str.Trim();

        if (type == typeof(int))
        {
            // An empty culture name is the invariant culture, so parsing does not depend on the
            // device locale. Text that is not numeric or out of range throws.
            return str == string.Empty ? 0 : int.Parse(str, new CultureInfo(string.Empty));
        }
        else if (type == typeof(float))
        {
            // The blank branch's int 0 converts to float, so the boxed result is a float either
            // way, and "1.5" parses with a dot.
            return str == string.Empty ? 0 : float.Parse(str, new CultureInfo(string.Empty));
        }
        else if (type == typeof(bool))
        {
            // bool.Parse accepts only true or false in any letter case, so "1" or "yes" throws.
            return str == string.Empty ? false : bool.Parse(str);
        }
        else if (type == typeof(long))
        {
            return str == string.Empty ? 0 : long.Parse(str, new CultureInfo(string.Empty));
        }
        else if (type == typeof(double))
        {
            return str == string.Empty ? 0 : double.Parse(str, new CultureInfo(string.Empty));
        }
        else if (type == typeof(short))
        {
            return str == string.Empty ? (short)0 : short.Parse(str, new CultureInfo(string.Empty));
        }

        // Any other type is treated as an enum. A blank string becomes "none", so the enum needs a
        // member with that exact, case-sensitive name, or Enum.Parse throws. A non-enum type also
        // throws.
        if (str == string.Empty)
        {
            str = "none";
        }
        return Enum.Parse(type, str);
    }

    /// <summary>
    /// 0 이상 _number 미만의 랜덤 정수를 반환한다.
    /// </summary>
    public static int RandomInt(int _number)
    {
        // Random.value can be exactly 1.0, so the product can equal _number, and that case wraps
        // to 0. E.g. _number 4: 0.6 gives 2, and 1.0 gives 4, which becomes 0. A bound of 0 gives
        // 0.
        int result = (int)(UnityEngine.Random.value * _number);
        if (result == _number)
        {
            result = 0;
        }

        return result;
    }

    public static int Mod(int val, int div)
    {
        // C#'s % keeps the dividend's sign, so adding div and taking % again folds negatives into
        // 0..div-1: Mod(-1, 4) = (-1 + 4) % 4 = 3. A div of 0 throws DivideByZeroException.
        return ((val%div) + div) %div;
    }

    /// <summary>
    ///  현재 등급의 포인트
    /// </summary>
    public static int GatchaPoint( string _Grade )
    {
        // Grades "e" up to "aaa" score 1 to 7. String.Equals is ordinal and case-sensitive, so
        // "A", null or any unknown grade scores 0.
        int _Point = 0;

        if ( string.Equals( _Grade, "e" ) == true )
        {
            _Point = 1;
        }
        else if ( string.Equals( _Grade, "d" ) == true )
        {
            _Point = 2;
        }
        else if ( string.Equals( _Grade, "c" ) == true )
        {
            _Point = 3;
        }
        else if ( string.Equals( _Grade, "b" ) == true )
        {
            _Point = 4;
        }
        else if ( string.Equals( _Grade, "a" ) == true )
        {
            _Point = 5;
        }
        else if ( string.Equals( _Grade, "aa" ) == true )
        {
            _Point = 6;
        }
        else if ( string.Equals( _Grade, "aaa" ) == true )
        {
            _Point = 7;
        }
        return _Point;
    }

}
