/*
 * Keeps per-room enemy counts and reacts when the room is cleared. alive_enemies starts at
 * max_enemies and falls through EnemyDied. At zero, Update reveals a Key child once and opens the
 * BlastDoor tile once. Spawn pacing compares last_spawn with spawn_delay. PauseRoom and
 * UnpauseRoom switch Enemy-tagged children off and on and set the paused flag.
 */
using UnityEngine;

public class Room : MonoBehaviour {
    /// <summary>
    /// Starts true, and IsMovable resets its block every frame while this flag is set.
    /// </summary>
    public bool paused = true;
    [SerializeField]
    private float spawn_delay = 1f;
    public int max_enemies;
    private int alive_enemies;
    private float last_spawn;
    public bool keyRoom;
    public bool blastDoorRoom;
    private float contactTime;
    [SerializeField]
    private Sprite normalEntrySprite;
    [SerializeField]
    private AudioClip blast_door_audio_clip;
    private int visible_enemies;

    void Start() {
        alive_enemies = max_enemies;
    }

    void Update() {
        if (keyRoom && alive_enemies == 0) {
            foreach (Transform child in transform) {
                // A child matches by tag or by name. keyRoom is cleared only when a match exists,
                // so the search repeats every frame until one is found.
                if (child.gameObject.tag == "Key" || child.gameObject.name == "Key") {
                    child.gameObject.SetActive(true);
                    keyRoom = false;
                }
            }
        }
        if (blastDoorRoom && alive_enemies == 0) {
            foreach (Transform child in transform) {
                if (child.gameObject.tag == "Tiles") {
                    foreach (Transform tilechild in child.gameObject.transform) {
                        // Only direct children of Tiles-tagged children named exactly BlastDoor
                        // are matched. The flag is cleared inside the match, so without one the
                        // search runs every frame.
                        if (tilechild.gameObject.name == "BlastDoor") {
                            tilechild.gameObject.GetComponent<BoxCollider>().enabled = false;
                            tilechild.gameObject.GetComponent<SpriteRenderer>().sprite = normalEntrySprite;
                            blastDoorRoom = false;
                            AudioSource.PlayClipAtPoint(blast_door_audio_clip, Camera.main.transform.position);
                        }
                    }
                }
            }
        }
    }

    // Blocks can only move once room is cleared
    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag != "Player") {
            return;
        }
        // The contact timer runs only while at most one enemy is alive.
        if (alive_enemies > 1) {
            return;
        }
        contactTime = 0;
    }

    private void OnCollisionStay(Collision collision) {
        if (collision.gameObject.tag != "Player") {
            return;
        }
        if (alive_enemies > 1) {
            return;
        }
        // if the player stays long enough, move the block
        contactTime += Time.deltaTime;
        // After one second of accumulated contact, each MovableBlock tile moves up one unit,
        // lowers alive_enemies and disables this room's BoxCollider.
        if (contactTime >= 1f) {
            
            // find blocks
            foreach (Transform child in transform) {
                if (child.gameObject.tag == "Tiles") {
                    foreach (Transform tilechild in child.gameObject.transform) {
                        if (tilechild.gameObject.name == "MovableBlock") {
                            tilechild.gameObject.transform.position = tilechild.gameObject.transform.position + Vector3.up;
                            alive_enemies--;
                            GetComponent<BoxCollider>().enabled = false;
                        }
                    }

                    
                }
            }
        }
    }

    public int GetAliveEnemies() {
        return alive_enemies;
    }

    public void EnemyDied() {
        // The zero check keeps alive_enemies from going negative. visible_enemies is lowered only
        // when alive_enemies was above zero.
        if (alive_enemies == 0) {
            alive_enemies = 0; // to be careful that nothing is negative
            return;
        }
        alive_enemies--;
        visible_enemies--;
    }

    public int GetVisibleEnemies() {
        return visible_enemies;
    }
    
    public void AddVisibleEnemy() {
        visible_enemies++;
    }

    public void RemoveVisibleEnemy() {
        visible_enemies--;
    }

    public float GetLastSpawn() {
        return last_spawn;
    }

    public void SetNewLastSpawn() {
        last_spawn = Time.time;
    }

    public bool CanSpawn() {
        // With spawn_delay 1 and last_spawn 10.0, spawning is allowed just after 11.0. last_spawn
        // starts at 0, so the first spawn waits for a second of play.
        if (Time.time - last_spawn > spawn_delay) {
            return true;
        }
        return false;
    }

    public void PauseRoom() {
        paused = true;
        // Only direct children tagged Enemy are toggled; their descendants follow their parent's
        // active state.
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "Enemy") {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void UnpauseRoom() {
        paused = false;
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "Enemy") {
                child.gameObject.SetActive(true);
            }
        }
    }
}
