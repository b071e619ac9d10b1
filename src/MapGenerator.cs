/*
 * Base for map generators. StartGenerate and Test pass on to protected hooks. The query methods
 * return defaults: map level 1, no fever time, none hero and character types, and a null pattern.
 * MapBackgroundManager.Update handles the null pattern by logging a warning and skipping.
 */
using UnityEngine;

public abstract class MapGenerator : MonoBehaviour
{
    public void StartGenerate()
    {
        OnStartGenerate();
    }

    public void Test()
    {
        OnTest();
    }

    protected virtual void OnStartGenerate()
    {
    }

    protected virtual void OnTest()
    {
    }

    #region virtual Function
    public virtual int GetMapLevelAtLeftOfScreen()
    {
        return 1;
    }

    public virtual int GetMapLevelAtRightOfScreen()
    {
        return 1;
    }

    public virtual bool IsFeverTimeAtLeftOfScreen()
    {
        return false;
    }

    public virtual bool IsFeverTimeAtRightOfScreen()
    {
        return false;
    }

    public virtual HeroType GetHeroTypeAt(float x)
    {
        return HeroType.none;
    }

	public virtual CharacterType GetCharacterTypeAt(float x)
    {
		return CharacterType.none;
    }

    public virtual MyPattern GetPatternAt(float x)
    {
        return null;
    }
    #endregion virtual Function
}
