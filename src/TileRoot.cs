/*
 * Parents pooled tile objects under this object and hands them back to the pool once they fall far
 * enough behind a reference transform. Added objects go into a fixed 5000-slot ring buffer in
 * insertion order. A coroutine started in Start walks the buffer from the oldest slot every
 * _updateRemoveTerm seconds.
 */
using UnityEngine;
using System.Collections;

public class TileRoot : MonoBehaviour {
	[SerializeField]
	private float _updateRemoveTerm = 0.5f;

	[SerializeField]
	private Transform _compareTransform;

	[SerializeField]
	private float _removeX = -200;

	[SerializeField]
	private MyPoolManager _myPoolManager;

	private MyPoolObject[] _poolObjectArray = new MyPoolObject[5000];
	private int _startIndex = 0;
	private int _emptyStartIndex = 0;

	private void Start() {
		StartCoroutine("UpdateRemove");
	}

	private IEnumerator UpdateRemove() {
		while(true) {
			// Each pass checks at most 100 slots. A null slot means nothing is left. A disabled
			// object's slot is freed without returning it to the pool. An enabled object is
			// returned only if it is at least -_removeX behind: with the default -200, x 50
			// against 260 gives -210. The first object still in range stops the pass, so later
			// ones wait.
			for(int i = 0; i < 100; i++) {
				if(null == _poolObjectArray[_startIndex]) {
					break;
				}

				if(false == _poolObjectArray[_startIndex].IsEnabled) {
					IncreaseStartIndex();
				} else {
					if((_poolObjectArray[_startIndex].transform.position.x - _compareTransform.position.x) <= _removeX) {
						RemoveFirst();
					}
					else {
						break;
					}
				}
			}

			yield return new WaitForSeconds(_updateRemoveTerm);
		}
	}

	public void RemoveFirst() {
		_myPoolManager.ReturnObject(_poolObjectArray[_startIndex]);

		IncreaseStartIndex();
	}

	// Attach to This gameObject
	public void AddChild(MyPoolObject po) {
		po.transform.parent = transform;

		// Slots are cleared on removal, and after 5000 additions the write index wraps and
		// reuses the freed slots.
		_poolObjectArray[_emptyStartIndex] = po;
		IncreaseEmptyStartIndex();
	}

	private void IncreaseEmptyStartIndex() {
		_emptyStartIndex++;
		if(_poolObjectArray.Length <= _emptyStartIndex) {
			_emptyStartIndex = 0;
		}
	}

	private void IncreaseStartIndex() {
		_poolObjectArray[_startIndex] = null;
		_startIndex++;
		if(_poolObjectArray.Length <= _startIndex) {
			_startIndex = 0;
		}
	}
}
