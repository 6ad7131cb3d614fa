/*
 * A locked door that opens once. When the player enters with at least one key, it spends one key
 * and calls CanOpen.Open.
 */
using UnityEngine;

[RequireComponent(typeof(CanOpen))]
public class IsLocked: MonoBehaviour {
    bool is_locked = true;

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && is_locked){
            Debug.Log(transform.position);
            Inventory inventory_script = other.GetComponent<Inventory>();
            if (inventory_script.GetKeys() > 0){
                inventory_script.AddKeys(-1);
                // Cleared after the first opening, so later entries neither spend a key nor reopen
                // the door.
                is_locked = false;
                gameObject.GetComponent<CanOpen>().Open();
            }
        }
    }
}
