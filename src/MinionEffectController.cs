/*
 * Adds no behavior; it only has the base controller's owner and enabled state.
 */
using UnityEngine;

public class MinionEffectController : AMinionController {
	public MinionEffectController() {
	}
}
