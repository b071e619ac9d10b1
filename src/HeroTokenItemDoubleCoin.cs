/*
 * HeroTokenItem subclass adding no members of its own.
 */
using UnityEngine;

public class HeroTokenItemDoubleCoin : HeroTokenItem
{
}
