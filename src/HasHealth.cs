/*
 * Tracks hit points for either the player or an enemy. Start decides which by checking for an
 * ArrowKeyMovement on the same object. AlterHealth is the entry point: healing is capped at
 * maxHealth, and damage opens a frame-counted invincibility window that Update closes and
 * flashSprite shows. Player damage reloads the scene on death and runs a freeze-then-knockback
 * sequence. Enemy death spawns a pickup, notifies the parent Room and plays a die animation before
 * the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HasHealth : MonoBehaviour {
    [SerializeField] private int health = 6;
    [SerializeField] private int maxHealth = 6;
    /// <summary>
    /// lastDamage holds Time.frameCount at the last hit. The window is counted in frames, not
    /// seconds, so its length depends on frame rate.
    /// </summary>
    public int iFrames = 100; // 100 frames of invincibility after taking a damage
    public int lastDamage;
    public bool invincible;
    private ArrowKeyMovement playerMovement;
    private bool player = true;
    private Rigidbody rb;
    private Animator animator;
    private Room room;

    [SerializeField]
    private AudioClip enemy_death_sound_clip;
    [SerializeField]
    private AudioClip enemy_damaged_sound_clip;
    private AudioClip link_damaged_sound_clip;

    void Start() {
        rb = GetComponent<Rigidbody>();
        playerMovement = GetComponent<ArrowKeyMovement>();
        animator = GetComponent<Animator>();
        if (playerMovement == null) {
            player = false; // enemy
            // Enemies must sit under an object carrying Room, because the death path calls
            // room.EnemyDied.
            room = this.transform.parent.gameObject.GetComponent<Room>();
        }

        // These Resources loads replace whatever the serialized clip fields held.
        enemy_death_sound_clip = Resources.Load<AudioClip>("Zelda/audio/EnemyDeath");
        enemy_damaged_sound_clip = Resources.Load<AudioClip>("Zelda/audio/EnemyDamaged");
        link_damaged_sound_clip = Resources.Load<AudioClip>("Zelda/audio/LinkDamage");
    }

    void Update() {
        // With iFrames 100 and a hit at frame 500, invincible stays true through frame 600 and
        // clears at frame 601.
        if (Time.frameCount - lastDamage > iFrames) {
            invincible = false;
        }
    }
    

    /// <summary>
    /// Positive values heal, capped at maxHealth. Zero or negative values go down the damage path,
    /// so even 0 starts i-frames and the flashing. Damage is ignored while invincible.
    /// </summary>
    public void AlterHealth(int healthChange) {
        if (healthChange > 0) { // health boost
            health += healthChange;
            if (health > maxHealth) {
                health = maxHealth;
            }
        } else { // health drop
            if (!invincible) {
                Debug.Log(health);
                health += healthChange;
                invincible = true;
                lastDamage = Time.frameCount;

                if (player) {
                    // check for cheats
                    if (Cheats.god_mode) {
                        // With a positive maxHealth, god mode refills health after the damage is
                        // applied, so the IsDead check below cannot trip. Invincibility and
                        // knockback still happen.
                        health = maxHealth;
                    }
                    AudioSource.PlayClipAtPoint(link_damaged_sound_clip, Camera.main.transform.position);
                    if (IsDead()) {
                        // Execution continues after the reload request, so the freeze and
                        // knockback below still start.
                        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    }
                    playerMovement.FreezePlayer();
                    // KnockBack ends by unfreezing, which pairs it with the FreezePlayer call just
                    // above.
                    StartCoroutine(KnockBack(playerMovement.GetLastDirection()));
                } else { // Is an enemy
                    AudioSource.PlayClipAtPoint(enemy_damaged_sound_clip, Camera.main.transform.position);
                    if (IsDead()) {
                        SpawnItemOnDeath sp = gameObject.GetComponent<SpawnItemOnDeath>();
                        if (sp != null) {
                            sp.SpawnPickup();
                        }

                        room.EnemyDied();
                        // Key children are detached so they survive the Destroy below.
                        foreach (Transform child in transform) {
                            if (child.gameObject.tag == "Key") {
                                child.gameObject.transform.parent = null;
                            }
                        }
                        AudioSource.PlayClipAtPoint(enemy_death_sound_clip, Camera.main.transform.position);
                        GetComponent<EnemyMovement>().movementSpeed = 0;
                        animator.speed = 1;
                        animator.Play("die");
                        // The delay is half the length that animator layer 0 reports for its
                        // current state.
                        Destroy(gameObject, animator.GetCurrentAnimatorStateInfo(0).length / 2);
                    }
                }
                // This also runs for enemies, including dying ones. Flashing continues for as long
                // as invincible stays true.
                StartCoroutine(flashSprite());
                return;
            } 
            
            Debug.Log("i-frames - no damage can be taken");
            
        }
    }

    public bool IsDead() {
        if (health > 0) {
            return false;
        }
        return true;
    }

    public int GetHealth() {
        return health;
    }

    public int GetMaxHealth() {
        return maxHealth;
    }

    public void KnockPlayer(string direction) {
        StartCoroutine(KnockBack(direction));
    }

    public bool IsInvincible() {
        return invincible;
    }

    private IEnumerator KnockBack(string direction) {
        // Each branch pushes at speed 5 opposite the named direction for half a second and then
        // stops the player. An unrecognised direction goes straight to unfreezing.
        if (direction == "Down") {
            rb.velocity = new Vector2(0, 5);
            yield return new WaitForSeconds(0.5f);
            playerMovement.StopPlayer();
        }
        else if (direction == "Up") {
            rb.velocity = new Vector2(0, -5);
            yield return new WaitForSeconds(0.5f);
            playerMovement.StopPlayer();
        }
        else if (direction == "Right") {
            rb.velocity = new Vector2(-5, 0);
            yield return new WaitForSeconds(0.5f);
            playerMovement.StopPlayer();
        }
        else if (direction == "Left") {
            rb.velocity = new Vector2(5, 0);
            yield return new WaitForSeconds(0.5f);
            playerMovement.StopPlayer();
        }

        playerMovement.UnfreezePlayer();
    }

    private IEnumerator flashSprite() {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // Visibility toggles every 0.1 s, so a 100-frame window at 60 fps gives about 16 toggles.
        // The sprite always ends visible.
        while (invincible) {
            sr.enabled = !sr.enabled;
            yield return new WaitForSeconds(0.1f);
        }
        sr.enabled = true;
    }
}
