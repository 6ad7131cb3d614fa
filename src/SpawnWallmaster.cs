/*
 * Spawns wallmasters from a floor trigger while the Player stands on it, gated by the Room found
 * as the parent of the WallmasterRoom object. Each spawn is placed two units along and three units
 * off the trigger, depending on direction and side. It is then handed those same strings so
 * WallmasterMovement can plan its path, and the room is told of the spawn.
 */
using UnityEngine;

public class SpawnWallmaster : MonoBehaviour
{
    private Room room;
    private GameObject wallmasterPrefab;

    [SerializeField]
    private string direction;

    [SerializeField]
    private string side;

    // Start is called before the first frame update
    void Start()
    {
        GameObject roomObject = GameObject.Find("WallmasterRoom");
        room = roomObject.transform.parent.GetComponent<Room>();
        wallmasterPrefab = (GameObject)Resources.Load("Zelda/prefabs/Wallmaster");
    }

    //only spawn on trigger enter
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other);
        GameObject otherGameObject = other.gameObject;
        if (otherGameObject == null)
        {
            Debug.Log("Null stepped on the tile");
            return;
        }
        if (otherGameObject.CompareTag("Player"))
        {
            Spawn();
        }
    }

    /// <summary>
    /// Runs every physics step the Player stays inside, so the SpawnNew gate alone decides how
    /// often wallmasters appear.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        GameObject otherGameObject = other.gameObject;
        if (otherGameObject.CompareTag("Player"))
        {
            Spawn();
        }
    }

    // Instantiate wallmaster
    private void Spawn()
    {
        if (SpawnNew())
        {
            Debug.Log("Wallmaster spawned moving " + direction);
            GameObject wallmaster = Instantiate(wallmasterPrefab, GetSpawnLocation(), transform.rotation);
            wallmaster.transform.parent = transform.parent.parent;
            WallmasterMovement wallmasterMovement = wallmaster.GetComponent<WallmasterMovement>();
            // Direction and side must be set before SetTargets, which builds the path from them
            // and from the position given at instantiation.
            wallmasterMovement.SetDirection(direction);
            wallmasterMovement.SetSide(side);
            wallmasterMovement.SetTargets();
            wallmasterMovement.SetRoom(room);
            room.SetNewLastSpawn();
            room.AddVisibleEnemy();
        }
    }

    // Determine if should spawn
    private bool SpawnNew()
    {
        // Spawns only while the room reports living enemies, fewer than four visible, and passes
        // its CanSpawn check.
        if (room.GetAliveEnemies() > 0 && room.GetVisibleEnemies() < 4 && room.CanSpawn())
        {
            return true;
        }
        return false;
    }

    // Spawn location will vary depending on the type of wallmaster generator
    private Vector3 GetSpawnLocation()
    {
        // For example, direction Up with side Left at a trigger at (10, 5, 0) gives (8, 2, 0). Any
        // direction other than Up, Down or Right takes the last branch, and any side other than
        // Left (for Up and Down) or Top (for the others) takes the second of its pair.
        if (direction == "Up")
        {
            if (side == "Left")
            {
                return new Vector3(transform.position.x - 2f, transform.position.y - 3f, transform.position.z);
            } else
            {
                return new Vector3(transform.position.x + 2f, transform.position.y - 3f, transform.position.z);
            }
        } else if (direction == "Down")
        {
            if (side == "Left")
            {
                return new Vector3(transform.position.x - 2f, transform.position.y + 3f, transform.position.z);
            }
            else
            {
                return new Vector3(transform.position.x + 2f, transform.position.y + 3f, transform.position.z);
            }
        } else if (direction == "Right")
        {
            if (side == "Top")
            {
                return new Vector3(transform.position.x - 3f, transform.position.y + 2f, transform.position.z);
            }
            else
            {
                return new Vector3(transform.position.x - 3f, transform.position.y - 2f, transform.position.z);
            }
        } else
        {
            if (side == "Top")
            {
                return new Vector3(transform.position.x + 3f, transform.position.y + 2f, transform.position.z);
            }
            else
            {
                return new Vector3(transform.position.x + 3f, transform.position.y - 2f, transform.position.z);
            }
        }
    }
}
