/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class MyMap : MonoBehaviour
{
    public MyMap()
    {
		
    }
	
	private void Start()
    {
	}

	private void Update()
    {
	}
}
