/*
 * Child placed on a returning boomerang. When it touches the player, it clears the player's
 * boomerangActive flag, allowing a new throw, and destroys its parent, the boomerang itself.
 */
using UnityEngine;

public class BoomerangTrigger : MonoBehaviour
{
    private Boomerang boom;

    void Start()
    {
        GameObject player = GameObject.Find("Player");
        boom = player.GetComponent<Boomerang>();
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Boomerang returned");
            boom.boomerangActive = false;
            Debug.Log("Boomerang set to false: " + boom.boomerangActive);
            Destroy(transform.parent.gameObject);
        }
    }

}
