/*
 * Damages a Player-tagged object by one health point on contact, and destroys the fireball after
 * any collision at all.
 */
using UnityEngine;

public class FireballCollision : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player"){
            collision.gameObject.GetComponent<HasHealth>().AlterHealth(-1);
        }
        Destroy(gameObject);
    }
}
