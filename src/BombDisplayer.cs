using UnityEngine;
using UnityEngine.UI;
public class BombDisplayer : MonoBehaviour
{
    public Inventory inventory;

    private Text text_component;

    void Start()
    {
        text_component = GetComponent<Text>();
    }

    void Update()
    {
        if(inventory != null && text_component != null)
        {
            // Rebuilt every frame, e.g. 3 bombs shows "X3".
            text_component.text = "X" + inventory.GetBombs().ToString();
        }
    }
}
