/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class MySection : MonoBehaviour
{
    public MySection()
    {

    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
