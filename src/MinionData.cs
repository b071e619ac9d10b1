/*
 * Holds one minion's tuning values: collision size, plump offsets, patrol, detection, chase and
 * run settings, hit points, knock-back, jump and fall timing, stun settings, a time limit and
 * come-forward movement. Everything is passed into the constructor once and then read through
 * getters, with the int ID as the key GetKey returns.
 */
using UnityEngine;

/// <summary>
/// Only ID and HP are ints; every other value is a float.
/// </summary>
public class MinionData : SingleKeyData {
    /// <summary>
    /// The int ID is the lookup key, so two rows with the same ID share one key.
    /// </summary>
    int _ID;
    float _Collision_X;
    float _Collision_Y;
    /// <summary>
    /// There are three plump values: one X and two Y values.
    /// </summary>
    float _Plump_X;
    float _Plump_Y1;
    float _Plump_Y2;
    float _Patrol_Range;
    float _Patrol_Speed;
    float _Detect_Range;
    float _Chase_Speed;
    float _Run_Speed;
    /// <summary>
    /// HP is the only whole-number stat, so fractional hit points cannot be stored.
    /// </summary>
    int _HP;
    float _Knock_Back;
    float _Jump_Height;
    float _Jump_Reach_Time;
    float _Fall_Time;
    /// <summary>
    /// Stun limit and stun time are separate values, both stored as given.
    /// </summary>
    float _Stun_Limit;
    float _Stun_Time;
    float _Limit_Time;
    float _Come_Forward_Speed;
    float _Come_Forward_Position;

    /// <summary>
    /// Twenty-one parameters, almost all floats, so the compiler cannot catch two of them swapped;
    /// the argument order must follow the field order above.
    /// </summary>
    public MinionData(int ID, float Collision_X, float Collision_Y, float Plump_X, float Plump_Y1, float Plump_Y2, float Patrol_Range, float Patrol_Speed, float Detect_Range, float Chase_Speed, float Run_Speed, int HP, float Knock_Back, float Jump_Height, float Jump_Reach_Time, float Fall_Time, float Stun_Limit, float Stun_Time, float Limit_Time, float Come_Forward_Speed, float Come_Forward_Position)
	{
		_ID = ID;
		_Collision_X = Collision_X;
		_Collision_Y = Collision_Y;
		_Plump_X = Plump_X;
		_Plump_Y1 = Plump_Y1;
		_Plump_Y2 = Plump_Y2;
		_Patrol_Range = Patrol_Range;
		_Patrol_Speed = Patrol_Speed;
		_Detect_Range = Detect_Range;
		_Chase_Speed = Chase_Speed;
		_Run_Speed = Run_Speed;
		_HP = HP;
		_Knock_Back = Knock_Back;
		_Jump_Height = Jump_Height;
		_Jump_Reach_Time = Jump_Reach_Time;
		_Fall_Time = Fall_Time;
		_Stun_Limit = Stun_Limit;
		_Stun_Time = Stun_Time;
		_Limit_Time = Limit_Time;
		_Come_Forward_Speed = Come_Forward_Speed;
		_Come_Forward_Position = Come_Forward_Position;
	}

    /// <summary>
    /// Getters only, no setters, so a minion's data cannot change after it is built.
    /// </summary>
    public int             ID 					{ get { return _ID;					} }
    public float           Collision_X			{ get { return _Collision_X;		} }
    public float           Collision_Y			{ get { return _Collision_Y;		} }
    public float           Plump_X				{ get { return _Plump_X;			} }
    public float           Plump_Y1				{ get { return _Plump_Y1;			} }
    public float           Plump_Y2				{ get { return _Plump_Y2;			} }
    public float           Patrol_Range			{ get { return _Patrol_Range;		} }
    public float           Patrol_Speed			{ get { return _Patrol_Speed;		} }
    public float           Detect_Range			{ get { return _Detect_Range;		} }
    public float           Chase_Speed			{ get { return _Chase_Speed;		} }
    public float           Run_Speed			{ get { return _Run_Speed;			} }
    public int             HP 					{ get { return _HP;					} }
    public float           Knock_Back			{ get { return _Knock_Back;			} }
    public float           Jump_Height			{ get { return _Jump_Height;		} }
    public float           Jump_Reach_Time		{ get { return _Jump_Reach_Time;	} }
    public float           Fall_Time			{ get { return _Fall_Time;			} }
    public float           Stun_Limit			{ get { return _Stun_Limit;			} }
    public float           Stun_Time			{ get { return _Stun_Time;			} }
    public float           Limit_Time			{ get { return _Limit_Time;			} }
    public float           Come_Forward_Speed	{ get { return _Come_Forward_Speed;	} }
    public float           Come_Forward_Position{ get { return _Come_Forward_Position; } }
	
	/// <summary>
	/// Returns the int ID boxed as object.
	/// </summary>
	public override object GetKey()
	{
		return _ID;
	}
}
