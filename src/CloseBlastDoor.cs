using UnityEngine;

public class CloseBlastDoor : MonoBehaviour
{
    [SerializeField] private GameObject blastDoor;
    [SerializeField] private Sprite blastDoorSprite;
    private void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player"){
            // Set the blast door's collider to a normal collider
            blastDoor.GetComponent<BoxCollider>().enabled = true;
            blastDoor.GetComponent<BoxCollider>().isTrigger = false;

            // Change the blast door's sprite
            blastDoor.GetComponent<SpriteRenderer>().sprite = blastDoorSprite;
        }
    }
}
