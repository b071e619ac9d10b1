/*
 * Every 0.1 s or so, this compares the camera's local y with the local y of nine clause transforms
 * and keeps active only the clauses near the camera. The tests expect y to fall as the _Clause
 * index rises, so the camera sits in a band between clause i and clause i+1. For that band,
 * clauses i to i+2 are switched on and clause i-1 is switched off. _Clause needs at least nine
 * entries, because indices 0 to 8 are read directly.
 */
using UnityEngine;

public class CheckForClauseEnabled : MonoBehaviour 
{
	#region fields
	[SerializeField] private Transform _Camera;
	[SerializeField] private Transform[] _Clause;
	[SerializeField] private GameObject[] _ClauseLabel;
	private float timer = 0;
	private int _Index;
	#endregion
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Time adds up across frames until it passes 0.1 s, then resets to zero. The checks below
		// run about ten times a second, and any time past 0.1 s is dropped.
		timer += Time.deltaTime;
		if(timer > 0.1f)
		{
			timer = 0;
			// When the camera is above the top clause, clauses 0 and 1 are shown and every other
			// clause is hidden.
			if(_Clause[0].localPosition.y < _Camera.localPosition.y)
			{
				_Clause[0].gameObject.SetActive(true);
				_Clause[1].gameObject.SetActive(true);
				_Clause[2].gameObject.SetActive(false);
				_Clause[3].gameObject.SetActive(false);
				_Clause[4].gameObject.SetActive(false);
				_Clause[5].gameObject.SetActive(false);
				_Clause[6].gameObject.SetActive(false);
				_Clause[7].gameObject.SetActive(false);
				_Clause[8].gameObject.SetActive(false);
			}
			else
			{
				// Each block tests one band, and the first band that holds the camera returns.
				// Only the clause just above the window is switched off, so clauses further away
				// keep whatever state an earlier tick left, for example after the camera crosses
				// several bands in one tick.
				if(_Clause[0].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[1].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[0].gameObject.SetActive(true);
						_Clause[1].gameObject.SetActive(true);
						_Clause[2].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[1].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[2].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[0].gameObject.SetActive(false);
						_Clause[1].gameObject.SetActive(true);
						_Clause[2].gameObject.SetActive(true);
						_Clause[3].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[2].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[3].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[1].gameObject.SetActive(false);
						_Clause[2].gameObject.SetActive(true);
						_Clause[3].gameObject.SetActive(true);
						_Clause[4].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[3].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[4].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[2].gameObject.SetActive(false);
						_Clause[3].gameObject.SetActive(true);
						_Clause[4].gameObject.SetActive(true);
						_Clause[5].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[4].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[5].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[3].gameObject.SetActive(false);
						_Clause[4].gameObject.SetActive(true);
						_Clause[5].gameObject.SetActive(true);
						_Clause[6].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[5].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[6].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[4].gameObject.SetActive(false);
						_Clause[5].gameObject.SetActive(true);
						_Clause[6].gameObject.SetActive(true);
						_Clause[7].gameObject.SetActive(true);
						return;
					}
				}
				if(_Clause[6].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[7].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[5].gameObject.SetActive(false);
						_Clause[6].gameObject.SetActive(true);
						_Clause[7].gameObject.SetActive(true);
						_Clause[8].gameObject.SetActive(true);
						return;
					}
				}
				// The last band, with the camera between clauses 7 and 8, switches the same set as
				// the band before it: 5 off and 6 to 8 on. If no band matches, nothing changes
				// this tick.
				if(_Clause[7].localPosition.y > _Camera.localPosition.y)
				{
					if(_Clause[8].localPosition.y < _Camera.localPosition.y)
					{
						_Clause[5].gameObject.SetActive(false);
						_Clause[6].gameObject.SetActive(true);
						_Clause[7].gameObject.SetActive(true);
						_Clause[8].gameObject.SetActive(true);
					}
				}
			}
		}
	}

}
