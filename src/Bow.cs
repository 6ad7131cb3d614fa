/*
 * Fires one arrow at a time from the player for one rupee each, and defines how the arrow behaves
 * on collision. Bow.Use starts a coroutine that spawns the arrow as a child of the player, in the
 * last direction moved. The arrow gets a straight Projectile heading, which is also recorded on
 * ArrowCollision. When the arrow hits anything, it damages and knocks back enemies, then destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowCollision : MonoBehaviour
{
    /// <summary>
    /// Set by Bow when firing and passed to the enemy's knockback, so the enemy is pushed the way
    /// the arrow was travelling.
    /// </summary>
    public Vector3 direction;
    
    private void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        Debug.Log(collision.gameObject.name);
        if (other.CompareTag("Enemy"))
        {
            collision.gameObject.GetComponent<EnemyMovement>().KnockBack(direction);
            // Enemies hit by an arrow lose two health, compared with one from a bomb.
            other.GetComponent<HasHealth>().AlterHealth(-2);
        }
        // The arrow is removed on any collision, enemy or not. A destroyed Unity object compares
        // equal to null, so this clears Bow's firedArrow check and allows the next shot.
        Destroy(this.gameObject);
    }
}

public class Bow : Weapons
{
    public GameObject arrowPrefab;
    private GameObject firedArrow;
    private Inventory inventory;
    private InputToAnimator inputToAnimator;
    private Animator animator;
    private HasHealth hasHealth;
    private ArrowKeyMovement movement;

    public void Start()
    {
        arrowPrefab = (GameObject)Resources.Load("Zelda/prefabs/Arrow");
        inventory = GetComponent<Inventory>();
        movement = GetComponent<ArrowKeyMovement>();
        animator = GetComponent<Animator>();
        inputToAnimator = GetComponent<InputToAnimator>();
    }

    // This is called when the player fires an arrow. Essentially, the player uses a rupee to shoot an arrow, and that 
    // arrow does damage. 
    public override void Use()
    {
        // Cannot shoot while attacking.
        if(!GetComponent<InputToAnimator>().enabled) return;

        StartCoroutine(DirectionalAttack(movement.GetLastDirection()));

        // Trigger the Parent's method.
        base.Use();
    }

    IEnumerator DirectionalAttack(string direction)
    {
        // If the player has enough rupees to spend on an arrow.. and there is not already an arrow, then fire.
        if (inventory.GetRupees() > 0 && firedArrow == null)
        {
            inputToAnimator.isAttacking = true;
            movement.FreezePlayer();
            inventory.AddRupees(-1); // Consume a rupee.

            if (direction == "Down")
            {
                // These are local offsets from the player, because the arrow is a child of the
                // player's transform. Each branch's rotation turns the sprite to match its
                // heading.
                Vector2 spawnPosition = new Vector2(-0.0937f, -0.75f);
                firedArrow = Instantiate(arrowPrefab, this.transform);
                firedArrow.GetComponent<ArrowCollision>().direction = Vector3.down;
                firedArrow.transform.localPosition = spawnPosition;
                firedArrow.transform.Rotate(0, 0, 0);
                firedArrow.GetComponent<Projectile>().SetDirection(0f, -1f);
                // Only the Down branch sets an animator trigger.
                animator.SetTrigger("sword_down");
            }
            else if (direction == "Up")
            {
                Vector2 spawnPosition = new Vector2(-0.0937f, 0.75f);
                firedArrow = Instantiate(arrowPrefab, this.transform);
                firedArrow.GetComponent<ArrowCollision>().direction = Vector3.up;
                firedArrow.transform.localPosition = spawnPosition;
                firedArrow.transform.Rotate(0, 0, 180);
                firedArrow.GetComponent<Projectile>().SetDirection(0f, 1f);
            }
            else if (direction == "Right")
            {
                Vector2 spawnPosition = new Vector2(0.7185f, -0.0625f);
                firedArrow = Instantiate(arrowPrefab, this.transform);
                firedArrow.GetComponent<ArrowCollision>().direction = Vector3.right;
                firedArrow.transform.localPosition = spawnPosition;
                firedArrow.transform.Rotate(0, 0, 90);
                firedArrow.GetComponent<Projectile>().SetDirection(1f, 0f);
            }
            else if (direction == "Left")
            {
                Vector2 spawnPosition = new Vector2(-0.7185f, -0.0625f);
                firedArrow = Instantiate(arrowPrefab, this.transform);
                firedArrow.GetComponent<ArrowCollision>().direction = Vector3.left;
                firedArrow.transform.localPosition = spawnPosition;
                firedArrow.transform.Rotate(0, 0, -90);
                firedArrow.GetComponent<Projectile>().SetDirection(-1f, 0f);
            }

            // The player stays frozen for 0.385 s, however far the arrow travels.
            yield return new WaitForSeconds(0.385f);
            inputToAnimator.isAttacking = false;
            movement.UnfreezePlayer();
        }
    }
}
