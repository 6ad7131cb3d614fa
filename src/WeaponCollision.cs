using UnityEngine;

/// <summary>
/// On the swung blade: hits are found once, by a box overlap at spawn time.
/// </summary>
public class WeaponCollision : MonoBehaviour
{
    public Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        // The half-extents come from the local scale and the rotation is ignored, so the box is
        // axis-aligned and about the size of the blade.
        Collider[] hitColliders = Physics.OverlapBox(transform.position, transform.localScale / 2, Quaternion.identity);
        int i = 0;
        while(i < hitColliders.Length){
            if(hitColliders[i].gameObject.CompareTag("Enemy")){
                Debug.Log("Enemy killed");
                hitColliders[i].gameObject.GetComponent<EnemyMovement>().KnockBack(direction);
                // A blade hit always deals 1 damage, with no damage field here.
                hitColliders[i].gameObject.GetComponent<HasHealth>().AlterHealth(-1);
            }
            if(hitColliders[i].gameObject.CompareTag("Fire")){
                hitColliders[i].gameObject.GetComponent<FireSwap>().Swap();
            }
            i++;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        GameObject gameObject = collision.gameObject;
        if(gameObject.CompareTag("Enemy"))
        {
            Debug.Log("Enemy killed");
            // A physics contact with an enemy after spawn deals the same 1 damage as the overlap.
            gameObject.GetComponent<HasHealth>().AlterHealth(-1);
        }
    }
}
