using UnityEngine;

/// <summary>
/// Safe zone: entering stops the player, makes it invincible and blocks attacks. Leaving restores
/// attacking only, so invincibility stays on.
/// </summary>
public class DisablePlayerAttack : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
        
        if (other.gameObject.tag == "Player"){
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<HasHealth>().invincible = true;
            other.gameObject.GetComponent<Inventory>().canAttack = false;
        }
    }
    
    private void OnTriggerExit(Collider other){
        if (other.gameObject.tag == "Player"){
            other.gameObject.GetComponent<Inventory>().canAttack = true;
        }
    }

    /// <summary>
    /// Stamps lastDamage with the current frame for every overlapping object with health, on every
    /// physics step.
    /// </summary>
    private void OnTriggerStay(Collider other){
            HasHealth health = other.gameObject.GetComponent<HasHealth>();
            if (health != null) health.lastDamage = Time.frameCount;
    }

}
