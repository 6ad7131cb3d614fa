/*
 * Places a bomb one unit in front of the player, in the last direction moved, and spends one bomb
 * from Inventory. It plays the matching sword animation while movement is frozen, then detonates
 * the placed bomb one second after the player is released. Use does nothing while InputToAnimator
 * is disabled, and the coroutine does nothing when the bomb count is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : Weapons
{
    private GameObject bombPrefab;
    private Inventory inventory;
    private ArrowKeyMovement movement;
    private Animator animator;
    private InputToAnimator inputToAnimator;

    // Start is called before the first frame update
    void Start()
    {
        bombPrefab = (GameObject)Resources.Load("Zelda/prefabs/Bomb");
        inventory = GetComponent<Inventory>();
        movement = GetComponent<ArrowKeyMovement>();
        animator = GetComponent<Animator>();
        inputToAnimator = GetComponent<InputToAnimator>();
    }

    public override void Use()
    {
        // Reads the component fresh on each call instead of using the cached field, so placement
        // is skipped whenever the animator input driver has been turned off.
        if(!GetComponent<InputToAnimator>().enabled) return;

        StartCoroutine(BombTimer());
        // Call the parent class's Use.
        base.Use();
    }

    /// <summary>
    /// Timeline: the player is frozen for 0.385 s while the animation plays, then a further 1 s
    /// passes before Explode. A bomb therefore blows up about 1.385 s after placement.
    /// </summary>
    IEnumerator BombTimer()
    {
        // Store the last direction to place the bomb.
        string movementDirection = movement.GetLastDirection();

        // Create a new bomb object.
        
        if (inventory.GetBombs() > 0)
        {
            // The bomb is spent before it is created, and every branch below assigns thisBomb, so
            // it is always set when Explode is reached.
            inventory.AddBombs(-1);
            GameObject thisBomb;
            if (movementDirection == "Down")
            {
                inputToAnimator.isAttacking = true;
                // For example, a player at (3, 5, 0) facing down puts the bomb at (3, 4, 0).
                Vector3 newPosition = new Vector3(transform.position.x, transform.position.y - 1,
                    transform.position.z);
                thisBomb = Instantiate(bombPrefab, newPosition, transform.rotation);
                animator.SetTrigger("sword_down");
                movement.FreezePlayer();
                yield return new WaitForSeconds(0.385f); // Allow time for the animation to play
                Debug.Log("Unfreezing player after bomb");
                movement.UnfreezePlayer();
                inputToAnimator.isAttacking = false;
            }
            else if (movementDirection == "Up")
            {
                inputToAnimator.isAttacking = true;
                Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + 1,
                    transform.position.z);
                thisBomb = Instantiate(bombPrefab, newPosition, transform.rotation);
                animator.SetTrigger("sword_up");
                movement.FreezePlayer();
                yield return new WaitForSeconds(0.385f); // Allow time for the animation to play
                Debug.Log("Unfreezing player after bomb");
                movement.UnfreezePlayer();
                inputToAnimator.isAttacking = false;
            }
            else if (movementDirection == "Right")
            {
                inputToAnimator.isAttacking = true;
                Vector3 newPosition = new Vector3(transform.position.x + 1, transform.position.y,
                    transform.position.z);
                thisBomb = Instantiate(bombPrefab, newPosition, transform.rotation);
                animator.SetTrigger("sword_right");
                movement.FreezePlayer();
                yield return new WaitForSeconds(0.385f); // Allow time for the animation to play
                Debug.Log("Unfreezing player after bomb");
                movement.UnfreezePlayer();
                inputToAnimator.isAttacking = false;
            }
            else // Left
            {
                inputToAnimator.isAttacking = true;
                Vector3 newPosition = new Vector3(transform.position.x - 1, transform.position.y,
                    transform.position.z);
                thisBomb = Instantiate(bombPrefab, newPosition, transform.rotation);
                animator.SetTrigger("sword_left");
                movement.FreezePlayer();
                yield return new WaitForSeconds(0.385f); // Allow time for the animation to play
                Debug.Log("Unfreezing player after bomb");
                movement.UnfreezePlayer();
                inputToAnimator.isAttacking = false;
            }

            // Explode is called on the placed instance, not the prefab. ActiveBomb then destroys
            // that instance itself after its dust clouds.
            yield return new WaitForSeconds(1f);
            thisBomb.GetComponent<ActiveBomb>().Explode();
        }
    }
}
