/*
 * A component with no behavior: its constructor, Start and Update are empty.
 */
using UnityEngine;

public class Section : MonoBehaviour {
	public Section() {
	}
	
	private void Start() {
	}
	
	private void Update() {
	}
}
