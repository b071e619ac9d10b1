/*
 * Holds one row of the CharacterStat table, with the values for a single level. The level is the
 * key, so DataManager.GetCharacterStatData(3) returns the row whose Level is 3. If no such row was
 * parsed, it logs a message and returns null.
 */
using UnityEngine;

public class CharacterStatData : SingleKeyData
{
    private int _Level;
    private int _Upgrade_Cost;
    private int _Gain_crystal;
    private float _Keep_activity;
    private float _Keep_item;

    public CharacterStatData(int Level, int Upgrade_Cost, int Gain_crystal, float Keep_activity, float Keep_item)
    {
        _Level = Level;
        _Upgrade_Cost = Upgrade_Cost;
        _Gain_crystal = Gain_crystal;
        _Keep_activity = Keep_activity;
        _Keep_item = Keep_item;
    }
    
    public int Level
    {
        get
        {
            return _Level;
        }
    }
    
    public int Upgrade_Cost
    {
        get
        {
            return _Upgrade_Cost;
        }
    }
    
    public int Gain_crystal
    {
        get
        {
            return _Gain_crystal;
        }
    }
    
    public float Keep_activity
    {
        get
        {
            return _Keep_activity;
        }
    }
    
    public float Keep_item
    {
        get
        {
            return _Keep_item;
        }
    }

    /// <summary>
    /// A boxed int key. Duplicate levels in the table make AddData throw while the table is loaded.
    /// </summary>
    public override object GetKey()
    {
        return _Level;
    }
}
