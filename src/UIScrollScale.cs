/*
 * Scales the scroll grid's children every frame by their horizontal distance from the panel's clip
 * x. A child at that x grows to _scaleMax, smaller sizes follow linearly toward _scaleMin, and at
 * _widthThreshold or beyond the scale resets to one.
 */
using UnityEngine;

public class UIScrollScale : MonoBehaviour
{
    [SerializeField]
    private UIPanel _scrollPanel;   // ScrollPanel

    [SerializeField]
    private Transform _gridTransform;     // ScrollPanel - Grid

    [SerializeField]
    private UIDraggablePanel _draggablePanel;

    [SerializeField]
    private float _scaleMax = 2.0f;

    [SerializeField]
    private float _scaleMin = 1.0f;

    [SerializeField]
    private float _widthThreshold = 200.0f;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        UpdateScale();
	}

    void UpdateScale()
    {
        // With either reference unset, nothing is scaled.
        if (_scrollPanel == null || _gridTransform == null)
        {
            return;
        }

        float x;

        {
            Vector4 data = _scrollPanel.clipRange;
            x = data.x;
        }

        foreach (Transform gridUnit in _gridTransform)
        {
            UpdateGridUnitScale(gridUnit, x);
        }
    }

    void UpdateGridUnitScale(Transform gridUnit, float x)
    {
        // The gap compares the child's local x with the clip x, so both values are in the grid's
        // local space.
        float gap = Mathf.Abs(gridUnit.transform.localPosition.x - x);

        if (gap >= _widthThreshold)
        {
            gridUnit.localScale = Vector3.one;
            return;
        }

        float ratio = gap / _widthThreshold;

        // Example: max 2, min 1, threshold 200 and a gap of 50 give ratio 0.25, so the scale is 2
        // - 0.25 × 1 = 1.75.
        float mul = _scaleMax - (ratio * (_scaleMax - _scaleMin));

        gridUnit.localScale = Vector3.one * mul;
    }
}
