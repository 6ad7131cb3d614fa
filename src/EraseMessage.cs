/*
 * Hides each child of the assigned message object when any collider enters this trigger, and
 * clears the message's WriteMessage written flag.
 */
using UnityEngine;

public class EraseMessage : MonoBehaviour
{

    [SerializeField]
    private GameObject message;

    private void OnTriggerEnter(Collider other)
    {
        // Iterate through the message to erase it
        foreach(Transform c in message.transform)
        {
            message.GetComponent<WriteMessage>().written = false;
            c.gameObject.SetActive(false);
        }
    }
}
