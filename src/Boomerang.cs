/*
 * Throws a single boomerang from the player in the last direction moved, and freezes enemies it
 * hits. Use starts the throw coroutine, and boomerangActive blocks a second throw until
 * BoomerangTrigger clears it when the boomerang returns to the player. The projectile is spawned
 * as a child of the player and steered by BoomerangProjectile. BoomerangCollision calls
 * FreezeEnemy for enemies that don't take direct damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boomerang : Weapons
{
    /// <summary>
    /// Shared flag: it is set here on each throw and reset by BoomerangTrigger when the boomerang
    /// is caught, which is why it is public.
    /// </summary>
    public bool boomerangActive;
    public GameObject boomerangPrefab;
    private InputToAnimator inputToAnimator;
    private Animator animator;
    private BoomerangProjectile bp;
    private ArrowKeyMovement movement;
    private bool wallInFront;

    // Start is called before the first frame update
    void Start()
    {
        boomerangPrefab = (GameObject)Resources.Load("Zelda/prefabs/Boomerang");
        animator = GetComponent<Animator>();
        inputToAnimator = GetComponent<InputToAnimator>();
        movement = GetComponent<ArrowKeyMovement>();
    }

    public override void Use()
    {
        // Cannot make a boomerang attack if you are currently attacking.
        if(!GetComponent<InputToAnimator>().enabled) return;

        StartCoroutine(DirectionalAttack());
        base.Use();
    }

    IEnumerator DirectionalAttack()
    {
        // The player is frozen on every call, even when a boomerang is already out and no branch
        // runs. In that case UnfreezePlayer at the end releases them in the same frame.
        movement.FreezePlayer();
        Debug.Log("Boomerang status on throw: " + boomerangActive);

        string direction = movement.GetLastDirection();
        if (direction.Equals("Down") && !boomerangActive)
        {
            inputToAnimator.isAttacking = true;
            wallInFront = false;
            // Only the Down throw checks for walls. The box is centred on the player, with half
            // the player's scale as half-extents. Any overlapping object named Tile_WALL on the
            // Default layer cancels the throw, though isAttacking is still set and cleared.
            Collider[] colliders = Physics.OverlapBox(transform.position, transform.localScale / 2, Quaternion.identity, LayerMask.GetMask("Default"));
            foreach (Collider c in colliders)
            {
                if (c.gameObject.name == "Tile_WALL")
                {
                    Debug.Log("Wall in front of Link during boomerang throw - aborting throw");
                    wallInFront = true;
                }
            }
            if (!wallInFront)
            {
                GameObject b = Instantiate(boomerangPrefab, this.transform);
                bp = b.GetComponent<BoomerangProjectile>();
                animator.SetTrigger("sword_down");
                boomerangActive = true;
                bp.Throw(direction);
                yield return new WaitForSeconds(0.385f);
            }
            inputToAnimator.isAttacking = false;
        }
        else if (direction.Equals("Up") && !boomerangActive)
        {
            // This is a local offset from the player, because the boomerang is parented to the
            // player's transform. The 180 degree rotation turns the sprite to face up.
            Vector2 spawnPosition = new Vector2(-0.15615f, 0.75f);
            Debug.Log("Boomerang location: " + spawnPosition);

            // Spawn the boomerang in a device-neutral position.
            inputToAnimator.isAttacking = true;
            GameObject b = Instantiate(boomerangPrefab, this.transform);
            Debug.Log("Boomerang spawned");
            b.transform.localPosition = spawnPosition;
            b.transform.Rotate(0, 0, 180);
            bp = b.GetComponent<BoomerangProjectile>();
            animator.SetTrigger("sword_up");
            boomerangActive = true;
            bp.Throw(direction);
            yield return new WaitForSeconds(0.385f);
            inputToAnimator.isAttacking = false;
        }
        else if (direction.Equals("Right") && !boomerangActive)
        {
            Vector2 spawnPosition = new Vector2(0.656f, -0.0625f);
            Debug.Log("Boomerang location: " + spawnPosition);

            // Spawn the boomerang in a device-neutral position.
            inputToAnimator.isAttacking = true;
            GameObject b = Instantiate(boomerangPrefab, this.transform);
            b.transform.localPosition = spawnPosition;
            // The Right and Left throws turn the sprite by 90 and -90 degrees, mirroring their x
            // offsets.
            b.transform.Rotate(0, 0, 90);
            bp = b.GetComponent<BoomerangProjectile>();
            animator.SetTrigger("sword_right");
            boomerangActive = true;
            bp.Throw(direction);
            yield return new WaitForSeconds(0.385f);
            inputToAnimator.isAttacking = false;
        }
        else if (direction.Equals("Left") && !boomerangActive)
        {
            Vector2 spawnPosition = new Vector2(-0.656f, -0.0625f);
            Debug.Log("Boomerang location: " + spawnPosition);

            // Spawn the boomerang in a device-neutral position.
            inputToAnimator.isAttacking = true;
            GameObject b = Instantiate(boomerangPrefab, this.transform);
            b.transform.localPosition = spawnPosition;
            b.transform.Rotate(0, 0, -90);
            bp = b.GetComponent<BoomerangProjectile>();
            animator.SetTrigger("sword_left");
            boomerangActive = true;
            bp.Throw(direction);
            yield return new WaitForSeconds(0.385f);
            inputToAnimator.isAttacking = false;
        }
        movement.UnfreezePlayer();
    }

    /// <summary>
    /// The freeze runs on this component rather than on the boomerang, so the three-second timer
    /// keeps going after the boomerang is destroyed.
    /// </summary>
    public void FreezeEnemy(GameObject enemy)
    {
        StartCoroutine(ActuallyFreeze(enemy));
    }

    /// <summary>
    /// Disables the enemy's EnemyMovement for 3 seconds, then re-enables it if the enemy object
    /// still exists.
    /// </summary>
    IEnumerator ActuallyFreeze(GameObject enemy)
    {
        Debug.Log("Freezing enemy");
        enemy.GetComponent<EnemyMovement>().enabled = false;
        yield return new WaitForSeconds(3.0f);
        Debug.Log("Unfreezing enemy");
        // The enemy may have been killed during the freeze.
        if (enemy != null) enemy.GetComponent<EnemyMovement>().enabled = true;
    }

}
