/*
 * When the player leaves this trigger, turns the assigned blast door's box collider back on as a
 * trigger. The door then reports overlaps again instead of blocking.
 */
using UnityEngine;

public class SetBlastDoorTrigger : MonoBehaviour
{
    [SerializeField] private GameObject blastDoor;
    private void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Player"){
            blastDoor.GetComponent<BoxCollider>().enabled = true;
            blastDoor.GetComponent<BoxCollider>().isTrigger = true;
        }
    }
}
