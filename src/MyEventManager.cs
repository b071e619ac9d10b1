////////////////////////////////////
//
// MyEventManager.cs
//
////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One scheduled event, keyed by _eventType in MyEventManager. _nextEventSec counts down in whole
/// seconds, and immediately picks what happens when it runs out.
/// </summary>
public class MyEventUnit {
	public MyEventType 	_eventType;
	public long 		_nextEventSec;
	public GameObject	go;
	public Action<MyEventUnit> onComplete;
	public SceneName	sceneName;

	public List<string> sendMessageList;
	public List<string> sendMessageListOnAlive; //immediatly가 1일때 계속 호출할 메시지 리스트

	/// <summary>
	/// With 0 the unit is removed at expiry and onComplete runs if go and onComplete are set. With
	/// 1, sendMessageList is sent once the target scene's UI exists, and then the unit is removed.
	/// Any other value leaves the unit in the list at zero.
	/// </summary>
	public int			immediately; // 0 : 이벤트 삭제, 1 : 이벤트 즉발
	
	public MyEventUnit() {
		_eventType = MyEventType.Type0;
		_nextEventSec = 0;
		go = null;
		onComplete = null;
		sceneName = SceneName.Init;
		sendMessageList = new List<string>();
		sendMessageListOnAlive = new List<string>();
		immediately = 0;
	}
};

/// <summary>
/// Counts down the events once per second against the UTC clock and delivers their messages by
/// method name to lobby and store UI objects.
/// </summary>
public class MyEventManager : MonoBehaviour {

	public long lastInterval = 0;

	//this is for Gatcha timer
	public int timeOfGatcha = 0;
	/// <summary>
	/// Lowered by the elapsed seconds on every tick and never clamped here, so it can go below
	/// zero.
	/// </summary>
	public int nextGatchaSec = 0;

	private long timeNow;

	//예약된 이벤트 리스트
	public Dictionary<MyEventType, MyEventUnit> messageTargetList = new Dictionary<MyEventType, MyEventUnit>();

	private List<MyEventUnit> deleteList = new List<MyEventUnit>();

	private bool hasEvent = false;

	// Update is called once per frame
	void Update() {
		if(0 < messageTargetList.Count && false == hasEvent) {
				DateTime tickNow = System.DateTime.UtcNow;

				long interval = (tickNow.Ticks / System.TimeSpan.TicksPerSecond);

				long gap = interval - lastInterval;
		
				lastInterval = interval;

			// lastInterval was just set to now, so the first tick sees a gap of about zero seconds
			// rather than the time since the last run.
			InvokeRepeating("CheckEventTimer", 0f, 1f);

			hasEvent = true;
		}
	}

	#region Event
	public void AddEvent(MyEventUnit eventUnit) {
		if(false == messageTargetList.ContainsKey(eventUnit._eventType)) {
			messageTargetList.Add(eventUnit._eventType, eventUnit);
		}
		else {
			Debug.Log("Already In Dictionary " + eventUnit._eventType);
			return;
		}
	}

	public void RemoveEvent(MyEventType _eventType) {
		// The unit's lists are cleared and set to null, so a caller still holding the unit must
		// not use them afterwards.
		if(true == messageTargetList.ContainsKey(_eventType)) {
			MyEventUnit val;
			messageTargetList.TryGetValue(_eventType, out val);

			if(val != null) {
				val.sendMessageList.Clear();
				val.sendMessageList = null;
				val.sendMessageListOnAlive.Clear();
				val.sendMessageListOnAlive = null;
				val.go = null;
			}

			messageTargetList.Remove(_eventType);
			val = null;
		}
	}

	public void GetEventType() {

	}

	public MyEventUnit GetEvent(MyEventType type) {
		if(true == messageTargetList.ContainsKey(type)) {
			return messageTargetList[type];
		}

		return null;
	}

	void CheckEventTimer() {
		// While MyUIInGame.instance exists, the tick does nothing and lastInterval is not
		// advanced. The paused seconds are then subtracted all at once on the first tick after the
		// instance is gone.
		if(null != MyUIInGame.instance) {
			return;
		}

		hasEvent = true;

		DateTime tickNow = System.DateTime.UtcNow;

		long interval = (tickNow.Ticks / System.TimeSpan.TicksPerSecond);
		
		long gap = interval - lastInterval;

		nextGatchaSec -= (int)gap;

		lastInterval = interval;

		foreach(MyEventUnit unit in messageTargetList.Values) {

			// Example: with _nextEventSec at 3 and one-second ticks, the value goes 3, 2, 1, 0,
			// and expiry is handled on the next tick, when the value is no longer positive.
			if(0 < unit._nextEventSec) {
				unit._nextEventSec -= gap;

				if (1 == unit.immediately) {
					CheckSendMessageOnAlive(unit);
				}
			}
			else {
				unit._nextEventSec = 0;

				//즉발에 아닌 경우 onComplete 컬백 테이스팅
				if (0 == unit.immediately) {
					// Removal is deferred to a second pass because changing the dictionary while
					// enumerating its Values throws.
					deleteList.Add(unit);
				}
				else if (1 == unit.immediately) { //즉발인 경우 sendMessage
					// Adds the unit to deleteList only if the target scene's UI exists; otherwise
					// the unit stays at zero and retries on the next tick.
					CheckSendMessage(unit);
				}
			}
		}

		foreach(MyEventUnit unit in deleteList) {

			if (0 == unit.immediately) {
				messageTargetList.Remove(unit._eventType);

				// onComplete is skipped when go is null, even though the unit has already been
				// removed.
				if (null != unit.go && null != unit.onComplete) {
					unit.onComplete(unit);
				}
			}
			else if (1 == unit.immediately) {
				MyEventUnit val;
				messageTargetList.TryGetValue(unit._eventType, out val);

				if(val != null) {
					val.sendMessageList.Clear();
					val.sendMessageList = null;
					val.go = null;
				}

				messageTargetList.Remove(unit._eventType);
				val = null;
			}
		}

		deleteList.Clear();

		// Stopping the repeat and clearing hasEvent lets Update schedule it again when a new event
		// is added.
		if(0 == messageTargetList.Count && true == hasEvent) {
			CancelInvoke("CheckEventTimer");

			hasEvent = false;
		}
	}

	void CheckSendMessage(MyEventUnit unit) {
		// Unity's SendMessage calls the named method on the UI object's GameObject. Scenes other
		// than these three send nothing and never queue the unit for removal.
		switch (unit.sceneName) {
		case SceneName.MainLobby:

			if (null == MyUIMainLobby.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageList.Count; i++) {
				MyUIMainLobby.Instance.SendMessage (unit.sendMessageList [i]);
			}

			deleteList.Add (unit);
			break;

		case SceneName.HeroStore:

			if (null == MyUIHeroStore.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageList.Count; i++) {
				Debug.Log("unit.sendMessageList.Count : " + unit.sendMessageList.Count);
				Debug.Log(unit.sendMessageList[i]);
				MyUIHeroStore.Instance.SendMessage (unit.sendMessageList [i]);
			}

			deleteList.Add (unit);
			break;

		case SceneName.ReadyLobby:

			if (null == MyUIReadyLobby.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageList.Count; i++) {
				MyUIReadyLobby.Instance.SendMessage (unit.sendMessageList [i]);
			}

			deleteList.Add (unit);
			break;
		}			
	}

	void CheckSendMessageOnAlive(MyEventUnit unit) {
		// Same scene dispatch as CheckSendMessage, but for sendMessageListOnAlive, and it never
		// queues the unit for removal.
		switch (unit.sceneName) {
		case SceneName.MainLobby:

			if (null == MyUIMainLobby.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageListOnAlive.Count; i++) {
				MyUIMainLobby.Instance.SendMessage (unit.sendMessageListOnAlive [i]);
			}

			break;

		case SceneName.HeroStore:

			if (null == MyUIHeroStore.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageListOnAlive.Count; i++) {
				MyUIHeroStore.Instance.SendMessage (unit.sendMessageListOnAlive [i]);
			}

			break;
            
		case SceneName.ReadyLobby:

			if (null == MyUIReadyLobby.Instance) {
				return;
			}

			for (int i = 0; i < unit.sendMessageListOnAlive.Count; i++) {
				MyUIReadyLobby.Instance.SendMessage (unit.sendMessageListOnAlive [i]);
			}

			break;
		}			
	}
	#endregion
}
