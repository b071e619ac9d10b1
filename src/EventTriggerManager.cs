/*
 * Scene singleton that maps trigger names to effect commands. Awake registers the instance,
 * OnDestroy clears it, and OnEventTrigger plays or stops named effects on the play controller;
 * names without a case are ignored.
 */
using UnityEngine;

public class EventTriggerManager : MonoBehaviour
{
	private static EventTriggerManager _instance = null;

	/// <summary>
	/// Null before Awake and after destruction, so triggers need a live manager in the scene.
	/// </summary>
	public static EventTriggerManager Instance
	{
		get
		{
			return _instance;
		}
	}
	
	private void Awake()
	{
		_instance = this;
	}

	private void OnDestroy()
	{
		_instance = null;
	}

	public void OnEventTrigger(EventTrigger eventTrigger)
	{
		switch (eventTrigger.Name)
		{
		case "LokiEvent":
            Play.Instance.EffectController.PlayEffect("LokiEventFever", null);
			break;
        case "FeverTimeAudioPlay":
            Play.Instance.EffectController.PlayEffect("Fever_Mode", null);
            break;
        case "FeverTimeAudioStop":
            Play.Instance.EffectController.StopEffect("Fever_Mode");
            break;
		}
	}
}
