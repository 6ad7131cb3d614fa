/*
 * Moves its object diagonally down and left through its Rigidbody, then destroys the object half a
 * second after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveBottomLeft : MonoBehaviour
{
    public int velocity = 4;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Bottom left spawned");
        rb = GetComponent<Rigidbody>();
        // The diagonal is not normalized, so with velocity 4 the speed is 4·√2, about 5.66.
        Vector2 direction = new Vector2(-1, -1);
        rb.velocity = direction * velocity;
        StartCoroutine(Remove());
    }

    IEnumerator Remove(){
        yield return new WaitForSeconds(.5f);
        Destroy(gameObject);
    }
}
