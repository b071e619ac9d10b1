/*
 * Base for a character action unit: an inspector-set gravity and a type tag each subclass reports.
 */
using UnityEngine;

public abstract class ACharacterActionUnitController : AController
{
    [SerializeField] private float _gravity;
    public float Gravity { get { return _gravity; } }

    public abstract CharacterActionUnitType GetCharacterActionUnitType();
}
