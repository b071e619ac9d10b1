/*
 * Adds nothing to MyPoolObject; in-game pooled types such as GapLandTile derive from it and
 * override the inherited enable and disable hooks.
 */
using UnityEngine;

public class MyInGameObject : MyPoolObject
{
}
