/*
 * Registry of named effect units held in serialized arrays, one array per unit kind, plus a
 * separate set of color units. Init must run once before the dictionaries are used. It indexes
 * units by Name, keeping the first unit seen for each name in the fixed array order, then calls
 * Init on every non-color unit it kept. GetEffectUnit and GetColorEffectUnit scan the arrays in
 * that same order, fall back to the dictionaries, and return null when no unit has the name.
 */
using UnityEngine;
using System.Collections.Generic;


public class EffectDataController : MonoBehaviour
{
    [SerializeField] private SpriteEffectUnit[] _spriteEffectUnits;
    [SerializeField] private NoneSpriteEffectUnit[] _noneSpriteEffectUnits;
    [SerializeField] private AudioEffectUnit[] _audioEffectUnits;
    [SerializeField] private ShakeEffectUnit[] _shakeEffectUnits;
    [SerializeField] private ProjectileEffectUnit[] _projectileEffectUnits;
    [SerializeField] private tk2dEffectUnit[] _tk2dEffectUnits;
    [SerializeField] private SmoothMovesEffectUnit[] _smoothMovesEffectUnits;
    [SerializeField] private GameObjectEffectUnit[] _gameObjectEffectUnits;
    [SerializeField] private ColorEffectUnit[] _colorEffectUnits;


    /// <summary>
    /// Color units are keyed apart from the other kinds, so a color unit may share a name with
    /// another unit, and they never go through the unit Init loop.
    /// </summary>
    Dictionary<string, ColorEffectUnit> _colorEffectUnitDic = new Dictionary<string, ColorEffectUnit>();

    Dictionary<string, AEffectUnit> _effectUnitDic = new Dictionary<string, AEffectUnit>();

    public void Init()
    {
        foreach(AEffectUnit unit in _spriteEffectUnits)
        {
            // First name wins. If a sprite unit and an audio unit are both named Hit, only the
            // sprite unit is added, so only it gets Init and only it is returned by GetEffectUnit.
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (AEffectUnit unit in _noneSpriteEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (AEffectUnit unit in _audioEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        // Only the shake array is null-checked, so it alone may be left unassigned; every other
        // array must be set in the inspector.
        if (null != _shakeEffectUnits)
        {
            foreach (AEffectUnit unit in _shakeEffectUnits)
            {
                if (_effectUnitDic.ContainsKey(unit.Name)) continue;
                _effectUnitDic.Add(unit.Name, unit);
            }
        }

        foreach (AEffectUnit unit in _projectileEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (AEffectUnit unit in _tk2dEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (AEffectUnit unit in _smoothMovesEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (AEffectUnit unit in _gameObjectEffectUnits)
        {
            if (_effectUnitDic.ContainsKey(unit.Name)) continue;
            _effectUnitDic.Add(unit.Name, unit);
        }

        foreach (ColorEffectUnit unit in _colorEffectUnits)
        {
            if (_colorEffectUnitDic.ContainsKey(unit.Name)) continue;
            _colorEffectUnitDic.Add(unit.Name, unit);
        }

        // Each registered unit sets itself up once; a SmoothMoves unit makes its bone animation here.
        foreach (AEffectUnit unit in _effectUnitDic.Values)
            unit.Init();
    }

    /// <summary>
    /// The scan returns the same unit the dictionary holds, because both follow the same order and
    /// the first match wins. It also answers before Init has run. The dictionary step is reached
    /// only for names absent from every array, and then TryGetValue leaves result null.
    /// </summary>
    public AEffectUnit GetEffectUnit(string name)
    {
        foreach (AEffectUnit unit in _spriteEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        foreach (AEffectUnit unit in _noneSpriteEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        foreach (AEffectUnit unit in _audioEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        if (null != _shakeEffectUnits)
        {
            foreach (AEffectUnit unit in _shakeEffectUnits)
            {
                if (unit.Name == name) return unit;
            }
        }

        foreach (AEffectUnit unit in _projectileEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        foreach (AEffectUnit unit in _tk2dEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        foreach (AEffectUnit unit in _smoothMovesEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        foreach (AEffectUnit unit in _gameObjectEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        AEffectUnit result = null;

        _effectUnitDic.TryGetValue(name, out result);

        return result;
    }


    /// <summary>
    /// Same scan-then-dictionary lookup as GetEffectUnit, applied to the color units; the
    /// dictionary can only add a null result for an unknown name.
    /// </summary>
    public ColorEffectUnit GetColorEffectUnit(string name)
    {
        foreach (ColorEffectUnit unit in _colorEffectUnits)
        {
            if (unit.Name == name) return unit;
        }

        ColorEffectUnit result = null;

        _colorEffectUnitDic.TryGetValue(name, out result);

        return result;
    }
}
