/*
 * Holds a global god-mode switch. When the switch is turned on, it fills the Inventory on the same
 * object with large resource counts and all three secondary weapons.
 */
using UnityEngine;

public class Cheats : MonoBehaviour {
    private Inventory inventory;

    /// <summary>
    /// Static, so the flag is shared by every instance; Collector reads it to skip the bow pickup.
    /// </summary>
    public static bool god_mode;

    public void Start(){
        inventory = GetComponent<Inventory>();
        if (inventory == null){
            Debug.LogWarning("WARNING: Gameobject with a collector has no inventory to store things in!");
        }
    }

    public void ToggleGodMode(){
        god_mode = !god_mode;
        if (god_mode){
            Debug.Log("God mode enabled!");
            // Turning god mode off only logs a message; the items granted here stay in the
            // inventory.
            inventory.AddRupees(999);
            inventory.AddBombs(999);
            inventory.AddKeys(999);
            inventory.AddSecondaryWeapon("Bow");
            inventory.AddSecondaryWeapon("Boomerang");
            inventory.AddSecondaryWeapon("Bomb");
        }else{
            Debug.Log("God mode disabled.");
        }
    }
}
