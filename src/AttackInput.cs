/*
 * Reads key presses each frame on the player and forwards them to sibling components. X and Z fire
 * the primary and secondary weapons in Inventory, Space cycles the secondary weapon, and 1 toggles
 * god mode on Cheats. Both components are looked up once in Start on the same object, and a
 * missing one only logs a warning.
 */
using UnityEngine;

public class AttackInput : MonoBehaviour
{
    Inventory inventory;
    Cheats cheats;

    // Start is called before the first frame update
    void Start()
    {
        inventory = gameObject.GetComponent<Inventory>();
        if(inventory == null)
        {
            Debug.LogWarning("WARNING: Gameobject with an attack has no inventory to store things in!");
        }
        cheats = gameObject.GetComponent<Cheats>();
        if(cheats == null)
        {
            Debug.LogWarning("WARNING: Gameobject with an attack has no cheats allowed!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            inventory.UsePrimaryWeapon();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            inventory.UseSecondaryWeapon();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            inventory.CycleSecondaryWeapon();
        }

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            cheats.ToggleGodMode();
        }
    }
}
