using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the linked health value to a Text label every frame. Does nothing while either reference
/// is missing.
/// </summary>
public class HealthDisplayer : MonoBehaviour {
    public HasHealth hasHealth;
    private Text text_component;
    // Start is called before the first frame update
    void Start() {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        if (hasHealth != null && text_component != null) {
            text_component.text = "Health: " + hasHealth.GetHealth().ToString();
        }
    }
}
