/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class MyTheme : MonoBehaviour
{
	public MyTheme()
	{
		
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
