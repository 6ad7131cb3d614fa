using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour {
    public Inventory inventory;
    private Text text_component;
    // Start is called before the first frame update
    void Start() {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        if (inventory != null && text_component != null) {
            // Shows the rupee count after an X every frame. Skipped while either reference is
            // missing.
            text_component.text = "X" + inventory.GetRupees().ToString();
        }
    }
}
