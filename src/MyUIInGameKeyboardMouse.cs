/*
 * Each frame, reads the "Jump", "AttackBasic" and "AttackSpecial" buttons from Unity's input
 * settings and calls the matching controller methods; it does nothing while no controller is
 * assigned.
 */
using UnityEngine;

public class MyUIInGameKeyboardMouse : MonoBehaviour
{

    public MyUIInGameController _controller;

        private void Update()
    {
        if (_controller == null)
        {
            return;
        }
        // Press and release are checked separately, so both can fire in the same frame.
        if (Input.GetButtonDown("Jump"))
        {
            _controller.StartJump();
        }
        if (Input.GetButtonUp("Jump"))
        {
            _controller.EndJump();
        }
        if (Input.GetButtonDown("AttackBasic"))
        {
            _controller.StartAttackBasic();
        }
        if (Input.GetButtonDown("AttackSpecial"))
        {
            _controller.StartAttackSpecial();
        }
    }
}
