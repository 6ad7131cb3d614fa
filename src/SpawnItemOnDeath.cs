/*
 * Loads three pickup prefabs at start and, when SpawnPickup is called, may drop one at this
 * object's position.
 */
using UnityEngine;

public class SpawnItemOnDeath : MonoBehaviour
{
    private GameObject heartPrefab;
    private GameObject rupeePrefab;
    private GameObject fiveRupeesPrefab;

    // Start is called before the first frame update
    void Start()
    {
        heartPrefab = (GameObject)Resources.Load("Zelda/prefabs/Heart");
        rupeePrefab = (GameObject)Resources.Load("Zelda/prefabs/rupee");
        fiveRupeesPrefab = (GameObject)Resources.Load("Zelda/prefabs/five_rupees");
    }

    public void SpawnPickup()
    {
        Debug.Log("Spawned Item");
        // A roll of 0.5 or less drops nothing; above 0.9 drops a heart, above 0.8 five rupees,
        // otherwise one rupee, so 0.85 gives five rupees.
        float i = Random.Range(0.0f, 1.0f);
        if (i > 0.5f)
        {
            if (i > 0.9)
            {
                Instantiate(heartPrefab, transform.position, Quaternion.identity); 
            } else if (i > 0.8)
            {
                Instantiate(fiveRupeesPrefab, transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(rupeePrefab, transform.position, Quaternion.identity);
            }
        }
    }
}
