/*
 * Sword attack as a Weapons subtype. Use starts a coroutine that freezes the player, spawns a
 * short-lived sword under the player for the last movement direction, plays the matching animation
 * and removes the sword after 0.385 seconds. When health is full, or there is no HasHealth, it
 * also fires a sword projectile, but only if the one it fired before no longer exists. The player
 * is unfrozen when the coroutine ends, whichever direction was given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sword : Weapons
{
    public GameObject swordPrefab;
    public GameObject swordProjectilePrefab;
    private GameObject projectile;
    InputToAnimator inputToAnimator;
    Animator animator;
    HasHealth hasHealth;
    ArrowKeyMovement movement;
    Vector3 direction;

    // Start is called before the first frame update
    public void Start()
    {
        // Both prefabs are loaded from Resources here, replacing anything assigned to these public
        // fields in the Inspector.
        swordPrefab = (GameObject) Resources.Load("Zelda/prefabs/Sword");
        swordProjectilePrefab = (GameObject) Resources.Load("Zelda/prefabs/SwordProjectile");
        animator = GetComponent<Animator>();
        inputToAnimator = GetComponent<InputToAnimator>();
        hasHealth = GetComponent<HasHealth>();
        movement = GetComponent<ArrowKeyMovement>();
    }

    public override void Use(){
        // This reads the component with a fresh GetComponent call instead of the cached field;
        // while it is disabled nothing happens and base.Use is skipped.
        if(!GetComponent<InputToAnimator>().enabled){
            return;
        }
        // GetLastDirection gives a string, and only "Down", "Up", "Right" and "Left" produce an
        // attack.
        StartCoroutine(DirectionalAttack(movement.GetLastDirection()));
        base.Use();
    }

    /// <summary>
    /// Each branch follows the same order: spawn the sword as a child so it follows the player, set
    /// its knockback direction, trigger the animation, wait, destroy the sword, then possibly fire
    /// the projectile and clear isAttacking.
    /// </summary>
    IEnumerator DirectionalAttack(string direction){
        inputToAnimator.isAttacking = true;
        movement.FreezePlayer();
        Debug.Log("Current health " + hasHealth.GetHealth() + " Max " + hasHealth.GetMaxHealth());
        if(direction == "Down"){
            // Down keeps the prefab's own offset and rotation; the other directions move and turn
            // it.
            GameObject sword = Instantiate(swordPrefab, transform);
            sword.GetComponent<WeaponCollision>().direction = Vector3.down;
            animator.SetTrigger("sword_down");
            yield return new WaitForSeconds(.385f);
            Destroy(sword);
            // A missing HasHealth counts as full health; for example, health 3 with max 3 fires,
            // and health 2 with max 3 does not.
            if(hasHealth == null || hasHealth.GetHealth() >= hasHealth.GetMaxHealth()){
                // Unity compares a destroyed object as equal to null, so a new projectile is made
                // only after the last one is gone.
                if(projectile == null){
                    projectile = Instantiate(swordProjectilePrefab, transform);
                    projectile.GetComponent<SwordCollision>().direction = Vector3.down;
                    // The (x, y) pair passed here matches the direction given to SwordCollision,
                    // so the flight direction and the knockback direction agree.
                    projectile.GetComponent<Projectile>().SetDirection(0, -1);
                }    
            }
            inputToAnimator.isAttacking = false;
        } else if (direction == "Up"){
            // This local offset places the sword above the player; the projectile starts from the
            // same point with the same 180° turn.
            Vector2 swordLocation = new Vector2(-0.0937f, 0.75f);
            GameObject sword = Instantiate(swordPrefab, transform);
            sword.GetComponent<WeaponCollision>().direction = Vector3.up;
            sword.transform.localPosition = swordLocation;
            sword.transform.Rotate(0f, 0f, 180f);
            animator.SetTrigger("sword_up");
            yield return new WaitForSeconds(.385f);
            Destroy(sword);
            if(hasHealth == null || hasHealth.GetHealth() >= hasHealth.GetMaxHealth()){
                if(projectile == null){
                    projectile = Instantiate(swordProjectilePrefab, transform);
                    projectile.GetComponent<SwordCollision>().direction = Vector3.up;
                    projectile.transform.localPosition = swordLocation;
                    projectile.transform.Rotate(0f, 0f, 180f);
                    projectile.GetComponent<Projectile>().SetDirection(0, 1);
                }
            }
            inputToAnimator.isAttacking = false;
        } else if (direction == "Right"){
            // Right and Left mirror each other in x and turn the sword by +90° and -90°.
            Vector2 swordLocation = new Vector2(0.7185f, -0.0625f);
            GameObject sword = Instantiate(swordPrefab, transform);
            sword.GetComponent<WeaponCollision>().direction = Vector3.right;
            sword.transform.localPosition = swordLocation;
            sword.transform.Rotate(0f, 0f, 90f);
            animator.SetTrigger("sword_right");
            yield return new WaitForSeconds(.385f);
            Destroy(sword);
            if(hasHealth == null || hasHealth.GetHealth() >= hasHealth.GetMaxHealth()){
                if(projectile == null){
                    projectile = Instantiate(swordProjectilePrefab, transform);
                    projectile.GetComponent<SwordCollision>().direction = Vector3.right;
                    projectile.transform.localPosition = swordLocation;
                    projectile.transform.Rotate(0f, 0f, 90f);
                    projectile.GetComponent<Projectile>().SetDirection(1, 0);
                }
            }
            inputToAnimator.isAttacking = false;
        } else if (direction == "Left"){
            Vector2 swordLocation = new Vector2(-0.7185f, -0.0625f);
            GameObject sword = Instantiate(swordPrefab, transform);
            sword.GetComponent<WeaponCollision>().direction = Vector3.left;
            sword.transform.localPosition = swordLocation;
            sword.transform.Rotate(0f, 0f, -90f);
            animator.SetTrigger("sword_left");
            yield return new WaitForSeconds(.385f);
            Destroy(sword);
            if(hasHealth == null || hasHealth.GetHealth() >= hasHealth.GetMaxHealth()){
                if(projectile == null){
                    projectile = Instantiate(swordProjectilePrefab, transform);
                    projectile.GetComponent<SwordCollision>().direction = Vector3.left;
                    projectile.transform.localPosition = swordLocation;
                    projectile.transform.Rotate(0f, 0f, -90f);
                    projectile.GetComponent<Projectile>().SetDirection(-1, 0);
                }
            }
            inputToAnimator.isAttacking = false;
        }
        // This runs after every branch, including a direction that matches no branch.
        movement.UnfreezePlayer();
    }
}
