/*
 * Handles the boomerang hitting something. Enemies with KeeseMovement or GelMovement lose one
 * health, and other enemies are frozen through the player's Boomerang. Any collision with
 * something other than the player plays the collision animation and sends the boomerang back via
 * In.
 */
using UnityEngine;

public class BoomerangCollision : MonoBehaviour
{
    private BoomerangProjectile bp;
    private Animator animator;
    private Boomerang boom;

    void Start()
    {
        bp = GetComponent<BoomerangProjectile>();
        animator = GetComponent<Animator>();
        GameObject player = GameObject.Find("Player");
        boom = player.GetComponent<Boomerang>();
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        Debug.Log(other.name);
        if (other.CompareTag("Enemy"))
        {
            if (other.GetComponent<KeeseMovement>() != null || other.GetComponent<GelMovement>() != null)
            {
                other.GetComponent<HasHealth>().AlterHealth(-1);
            }
            else
            {
                boom.FreezeEnemy(other);
            }
            
        }

        // Touching the player does not start the return; catching the boomerang is handled by
        // BoomerangTrigger.
        if (!other.CompareTag("Player"))
        {
            animator.SetTrigger("collision");
            bp.In();
        }
    }
}
