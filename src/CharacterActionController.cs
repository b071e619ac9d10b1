/*
 * Keeps an inspector-assigned list of action unit controllers, initializes each with this
 * controller's Owner in OnInit, and hands out a unit, its type or its gravity by index.
 */
using UnityEngine;

public class CharacterActionController : AController
{
    [SerializeField]
    private ACharacterActionUnitController[] _unitControllers;

    protected override void OnInit()
    {
        foreach (ACharacterActionUnitController unitController in _unitControllers)
        {
            unitController.Init(Owner);
        }
    }

    public ACharacterActionUnitController GetCharacterActionUnitController(int index)
    {
        // An index past the end returns null rather than throwing; the type getter below answers
        // none in the same case.
        if (_unitControllers.Length <= index)
            return null;

        return _unitControllers[index];
    }

    public CharacterActionUnitType GetCharacterActionUnitType(int index)
    {
        if (_unitControllers.Length <= index)
            return CharacterActionUnitType.none;

        return _unitControllers[index].GetCharacterActionUnitType();
    }

    public float GetGravity(int index)
    {
        return _unitControllers[index].Gravity;
    }
}
