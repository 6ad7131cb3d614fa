/*
 * Runs one boomerang throw as a coroutine: straight out up to five units from the thrower, then
 * back to the start point. The outbound leg ends early on a Player hit, flagged by
 * OnCollisionEnter, or when a wall lies within half the collider height plus 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoriyaThrow : MonoBehaviour
{
    private int attackRange = 5;
    private bool hitLink = false;

    public IEnumerator boomerangFlight(Vector3 goriyaPosition, Vector3 direction)
    {
        var boomer_collider = GetComponent<BoxCollider>();
        hitLink = false;
        boomer_collider.enabled = true;

        var boomerang_obstacles = LayerMask.GetMask("Wall");
        float boomerangSpeed = 4f;
        transform.position = goriyaPosition;
        Vector3 destination = transform.position + direction * attackRange;
        // At speed 4, a full five-unit outbound leg takes 1.25 seconds.
        while (Vector3.Distance(transform.position, destination) > 0.01f && !hitLink)
        {
            if (Physics.Raycast(transform.position, direction, boomer_collider.size.y/2f + 0.1f, boomerang_obstacles))
            {
                break;
            }
            transform.position = Vector3.MoveTowards(transform.position, destination, boomerangSpeed * Time.deltaTime);
            Debug.DrawLine(transform.position, destination);
            yield return null;
        }

        // The collider is off for the return leg, so the boomerang cannot hit anything on the way
        // back.
        boomer_collider.enabled = false;
        while (Vector3.Distance(transform.position, goriyaPosition) > 0.01f)
        {
            transform.position = Vector3.MoveTowards(transform.position, goriyaPosition, boomerangSpeed * Time.deltaTime);
            yield return null;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("Goriya hit player");
            hitLink = true;
        }
    }
}
