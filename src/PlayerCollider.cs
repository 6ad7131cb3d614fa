/*
 * Routes the player's contacts. Enemy collisions cost one health and may reload the dungeon, a
 * Grate collision loads another scene, and door or bow trigger volumes freeze the player, disable
 * InputToAnimator and hand a transition to the camera controller. The inTransition flag stops a
 * second transition from starting; this class sets it but never clears it.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class PlayerCollider : MonoBehaviour {
    private HasHealth hasHealth;
    private CameraController cameraController;
    private ArrowKeyMovement movement;
    /// <summary>
    /// Every door trigger below is ignored while this is true.
    /// </summary>
    public bool inTransition = false;
    void Start() {
        GameObject maincamera = Camera.main.gameObject;
        cameraController = maincamera.GetComponent<CameraController>();
        movement = GetComponent<ArrowKeyMovement>();
        hasHealth = GetComponent<HasHealth>();
        if (hasHealth == null)
            Debug.LogWarning("WARNING: Player has no health - will not take damage from collisions.");
    }

    private void OnCollisionEnter(Collision collision) {
        GameObject collidedWith = collision.gameObject;
        // God mode skips every collision response, including the grate scene load.
        if (Cheats.god_mode) { // no collisions
            return;
        }
        // Switch between different types of possible collision groups (handle collisions differently)
        if (collidedWith.CompareTag("Enemy") && hasHealth != null) {
            // AlterHealth ignores this while the player is invincible, so repeated enemy contacts
            // inside the i-frame window cost nothing.
            hasHealth.AlterHealth(-1);
            if (hasHealth.IsDead()) {
                // AlterHealth has already requested a reload of the active scene on death; this
                // requests DungeonScene by name as well.
                SceneManager.LoadScene("DungeonScene");
            }
            return;
        } 
        else if (collidedWith.CompareTag("Grate")) {
            SceneManager.LoadScene("Gold");
        }
    }

    private void OnTriggerEnter(Collider other) {
        GameObject collidedWith = other.gameObject;
        // Each branch freezes movement and disables animator input updates before telling the
        // camera which way to move.
        if (collidedWith.CompareTag("Right_Door") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.MoveCamera("Right");
        }
        else if (collidedWith.CompareTag("Left_Door") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.MoveCamera("Left");
        }
        else if (collidedWith.CompareTag("Top_Door") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.MoveCamera("Up");
        }
        else if (collidedWith.CompareTag("Bottom_Door") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.MoveCamera("Down");
        } else if (collidedWith.CompareTag("BowExit") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.BowExit();
        }
        else if (collidedWith.CompareTag("BowEntrance") && !inTransition) {
            movement.FreezePlayer();
            GetComponent<InputToAnimator>().enabled = false;
            inTransition = true;
            cameraController.BowEntrance();
        }
    }
}
