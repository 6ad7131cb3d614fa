/*
 * Trigger on a child of a door. When the player enters, a parent whose BoxCollider is enabled and
 * solid becomes a trigger so it can be walked through, and its sprite changes to normalFloor.
 * Doors that are already open are left unchanged.
 */
using UnityEngine;

public class ResetBlastDoor : MonoBehaviour
{
    [SerializeField] private Sprite normalFloor;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject parent_door = transform.parent.gameObject;
            BoxCollider col = parent_door.GetComponent<BoxCollider>();
            if (col.enabled && !col.isTrigger)
            {
                col.isTrigger = true;
                parent_door.GetComponent<SpriteRenderer>().sprite = normalFloor;
            }
        }
    }
}
