/// <summary>
/// Holds a character's shop texts as localization keys, plus a pattern name, keyed by
/// CharacterType. Each Get method turns its int key into a decimal string and passes it to
/// Localization.Localize, so key 1203 is looked up as "1203". Unlike the tables that go through
/// DataManager.GetStringMapData, these getters do no backslash-n replacement, and nothing is
/// cached.
/// </summary>
public class ShopInfoData : SingleKeyData
{
    CharacterType _ID;
    /// <summary>
    /// The five int keys are localization keys for purchase, type, moving, attack and special
    /// attack texts.
    /// </summary>
    int _purchaseStringMapKey;
    int _typeStringMapKey;
    int _movingStringMapKey;
    int _attackStringMapKey;
    int _specialAttackStringMapKey;
    /// <summary>
    /// The pattern name is a plain string, stored and returned without any lookup.
    /// </summary>
    string _patternName;

    /// <summary>
    /// The five int parameters share one type, so the compiler cannot catch two of them given in
    /// the wrong order.
    /// </summary>
    public ShopInfoData(  CharacterType ID
                        , int purchaseStringMapKey
                        , int typeStringMapKey
                        , int movingStringMapKey
                        , int attackStringMapKey
                        , int specialAttackStringMapKey
                        , string patternName)
    {
        _ID = ID;
        _purchaseStringMapKey = purchaseStringMapKey;
        _typeStringMapKey = typeStringMapKey;
        _movingStringMapKey = movingStringMapKey;
        _attackStringMapKey = attackStringMapKey;
        _specialAttackStringMapKey = specialAttackStringMapKey;
        _patternName = patternName;
    }

    public CharacterType ID { get { return _ID; } }
    public int PurchaseStringMapKey { get { return _purchaseStringMapKey; } }
    public int TypeStringMapKey { get { return _typeStringMapKey; } }
    /// <summary>
    /// The property is spelled MovingStringMappKey; callers must use that exact name.
    /// </summary>
    public int MovingStringMappKey { get { return _movingStringMapKey; } }
    public int AttackStringMapKey { get { return _attackStringMapKey; } }
    public int SpecialAttackStringMapKey { get { return _specialAttackStringMapKey; } }
    public string PatternName { get { return _patternName; } }

    /// <summary>
    /// Each getter localizes on every call, so a language change shows up the next time it is
    /// called.
    /// </summary>
    public string GetPurchaseString()
    {
        return Localization.Localize(_purchaseStringMapKey.ToString());       
    }

    public string GetTypeString()
    {
        return Localization.Localize(_typeStringMapKey.ToString());        
    }

    public string GetMovingString()
    {
        return Localization.Localize(_movingStringMapKey.ToString());        
    }

    public string GetAttackString()
    {
        return Localization.Localize(_attackStringMapKey.ToString());        
    }

    public string GetSpecialAttackString()
    {
        return Localization.Localize(_specialAttackStringMapKey.ToString());        
    }

    public override object GetKey()
    {
        return _ID;
    }
}
