/*
 * Turns a placed bomb into an explosion. Explode damages nearby objects tagged Enemy and hides the
 * bomb's sprite, then a coroutine flashes a dust prefab twice before removing the bomb. The dust
 * prefab is loaded in Start, so Explode relies on Start having run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActiveBomb : MonoBehaviour
{
    private GameObject dust;
    public float damageDistance = 1.75f;

    // Start is called before the first frame update
    void Start()
    {
       dust = (GameObject)Resources.Load("Zelda/prefabs/Dust"); 
    }

    public void Explode() 
    {
        Debug.Log("BOOM");
        // Scans every HasHealth in the scene and measures the straight-line distance from the
        // bomb. With the default 1.75, an enemy 1.5 units away loses one health and one 2 units
        // away is untouched.
        var hasHealth = FindObjectsOfType<HasHealth>();
        for(int i = 0; i < hasHealth.Length; i++)
        {
            float distance = Vector3.Distance(transform.position, hasHealth[i].transform.position);
            if (hasHealth[i].CompareTag("Enemy") && distance <= damageDistance)
            {
                hasHealth[i].AlterHealth(-1);
                Debug.Log(hasHealth[i].name + " took damage from bomb");
            }
        }

        StartCoroutine(SpawnDust());
        GetComponent<SpriteRenderer>().enabled = false;             // Makes the bomb invisible
    }

    IEnumerator SpawnDust()
    {
        Debug.Log("Dust clouds spawned");
        Vector3 pos = transform.position;
        for (int i = 0; i < 2; i++)
        {
            GameObject dustCloud = Instantiate(dust, pos, transform.rotation);
            yield return new WaitForSeconds(0.1f);
            Destroy(dustCloud);
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);               // Finally, destroy the bomb object
    }
}
