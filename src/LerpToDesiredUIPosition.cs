/*
 * Eases a UI panel toward x -272 when hidden, or toward the origin when shown; Space toggles
 * between the two.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour {
    public float ease_factor = 0.1f;
    private RectTransform rt;
    private bool hidden;

    void Start() {
        rt = GetComponent<RectTransform>();
    }

    void Update() {
        ProcessControls();
        Vector2 pos = Vector2.zero;
        if (hidden) {
            pos = new Vector2(-272, 0);
        }
        // Each frame closes ease_factor of the gap: from 0 toward -272, the first frame lands at
        // -27.2.
        rt.anchoredPosition += (pos - rt.anchoredPosition) * ease_factor;
    }

    private void ProcessControls() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            hidden = !hidden;
        }
    }
}
