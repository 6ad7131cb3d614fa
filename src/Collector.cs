using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory, health and movement come from the object named "Player", whichever object this
/// component is attached to.
/// </summary>
public class Collector : MonoBehaviour {
    // Audio clips to play when an item is picked up
    public AudioClip rupee_collection_sound_clip;
    public AudioClip heart_collection_sound_clip;

    // Reference to the objects that allow the player to pick things up
    private Inventory inventory;
    private HasHealth hasHealth;
    private ArrowKeyMovement playerMovement;
    private GameObject player;
    private Animator animator;

    // Get the necessary references
    private void Start() {
        player = GameObject.Find("Player");
        
        inventory = player.GetComponent<Inventory>();
        if (inventory == null){
            Debug.LogWarning("WARNING: Gameobject with a collector has no inventory to store things in!");
        }

        hasHealth = player.GetComponent<HasHealth>();
        if (hasHealth == null){
            Debug.LogWarning("WARNING: Gameobject with a collector has no health to regenerate!");
        }

        playerMovement = player.GetComponent<ArrowKeyMovement>();
        if (playerMovement == null){
            Debug.LogWarning("WARNING: Non-player picking up collectable");
        }

        animator = player.GetComponent<Animator>();
    }

    /// <summary>
    /// Tags must match exactly and are case-sensitive: "rupee" and "five_rupees" are lowercase,
    /// while "Heart", "Key" and "Bow" are capitalised. Rupees and keys are destroyed even when
    /// there is no inventory to add them to.
    /// </summary>
    private void OnTriggerEnter(Collider coll) {
        GameObject collectable = coll.gameObject;

        // If a rupee was collected, destroy it, increment the inventory, and play a noise
        if (collectable.tag == "rupee") {
            if (inventory != null){
                inventory.AddRupees(1);
            }
            Destroy(collectable);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
        }
        // Same as rupees but different increment for the value
        else if (collectable.tag == "five_rupees"){
            if (inventory != null){
                inventory.AddRupees(5);
            }
            Destroy(collectable);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
        }
        // Destroy the heart and regenerate a bit of health
        else if (collectable.CompareTag("Heart")){
            // Heals 2 only when below max health, but the heart is used up even at full health.
            if (hasHealth.GetHealth() < hasHealth.GetMaxHealth()){
                hasHealth.AlterHealth(2);
            }
            Destroy(collectable);
            AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
        }
        // Increment the key inventory when a key is picked up
        else if (collectable.tag == "Key"){
            if (inventory != null){
                inventory.AddKeys(1);
            }
            Destroy(collectable);
            AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
        }

        // Special case of picking up the bow, runs a coroutine to do an animation
        // and move the player down into the room, as the bow sprite is in that spot
        else if (collectable.CompareTag("Bow")){
            // In god mode Cheats has already granted the bow, so the pickup is just removed
            // without the animation.
            if (Cheats.god_mode){
                Destroy(collectable);
                return;
            }
            if (inventory != null){
                // An object tagged "Bow" but named "Key" gives the boomerang instead, with no
                // animation.
                if (collectable.name == "Key"){  // Special case of picking up key in the bow room
                    Destroy(collectable);
                    inventory.AddSecondaryWeapon("Boomerang");
                    return;
                }
                // Without an inventory, the bow object is left in place.
                StartCoroutine(BowPickup(collectable));
            }
        }
    }

    // Move the player into place, play the animation, give the player the bow, and destroy the collectable
    IEnumerator BowPickup(GameObject bowCollectable){
        playerMovement.FreezePlayer();
        inventory.AddSecondaryWeapon("Bow");
        InputToAnimator inputToAnimator = player.GetComponent<InputToAnimator>();
        inputToAnimator.isAttacking = true;
        animator.SetTrigger("collect_bow");
        // Places the bow 4.5 units right and 3 down from its parent, so the bow must have a parent
        // transform.
        bowCollectable.transform.position = new Vector3(bowCollectable.transform.parent.position.x + 4.5f, bowCollectable.transform.parent.position.y - 3.0f, 0.0f);

        // The player stays frozen for 0.5 s while collect_bow plays, and the bow object is
        // destroyed only afterwards.
        yield return new WaitForSeconds(0.5f);

        animator.SetTrigger("face_down");
        inputToAnimator.isAttacking = false;

        Destroy(bowCollectable);
        playerMovement.UnfreezePlayer();
    }
}
