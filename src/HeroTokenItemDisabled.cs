/*
 * HeroTokenItem subclass that declares its own empty Update method.
 */
using UnityEngine;

public class HeroTokenItemDisabled : HeroTokenItem
{
	private void Update()
	{
	}
}
