/*
 * Test bench for character effects. Start enables the character's EffectController, and Update
 * drives it through MyUpdate each frame. OnGUI edits the effect names, swaps in a newly built
 * character of a chosen type, and plays or stops every listed name on the current character.
 */
using UnityEngine;


public class EffectTest : MonoBehaviour
{
    [SerializeField]
    private string[] _effectNames;

    [SerializeField]
    private MyPoolManager _poolManager;

    [SerializeField]
    private CharacterType[] _characterTypes;

    [SerializeField]
    private Character _character;

    // Use this for initialization
    void Start()
    {
        // The controller is updated by hand here, so it must be enabled before the first MyUpdate.
        _character.EffectController.Enable();
    }

    // Update is called once per frame
    void Update()
    {
        _character.EffectController.MyUpdate();
    }

    void OnGUI()
    {
        for (int i = 0; i < _effectNames.Length; ++i)
        {
            // TextField returns the edited text, and writing it back into the array keeps edits
            // across frames.
            _effectNames[i] = GUILayout.TextField(_effectNames[i]);
        }

        GUILayout.BeginHorizontal();
        foreach (CharacterType characterType in _characterTypes)
        {
            if (GUILayout.Button(characterType.ToString()))
            {
                // The new character takes the old one's position. Destroy is deferred to the end
                // of the frame, and the new controller has to be enabled explicitly.
                Character newChar = CharacterFactory.Build(characterType);
                newChar.transform.position = _character.transform.position;
                Destroy(_character.gameObject);
                _character = newChar;
                _character.EffectController.Enable();
            }
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Run Effect"))
        {
            foreach (string effectName in _effectNames)
            {
                _character.EffectController.PlayEffect(effectName);
            }
        }
        if (GUILayout.Button("Stop Effect"))
        {
            foreach (string effectName in _effectNames)
            {
                _character.EffectController.StopEffect(effectName);
            }
        }
    }
}
