/*
 * Flies a keese in cycles: it speeds up from rest, wanders toward random targets in eight
 * directions, then slows to a stop and lands before the next cycle. currentFlightTime ties the
 * parts together. Zero starts a takeoff, reaching flightDuration (10 to 19 seconds) starts a
 * landing, and stopFlight resets it to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeeseMovement : EnemyMovement
{
    private float currentFlightTime;
    private float flightDuration;
    private float box_col_hypotenuse;
    private Animator animator;
    private bool landing;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        currentFlightTime = 0;
        flightDuration = Random.Range(10, 20);
        // Center-to-corner distance plus 0.1, used as the raycast length so diagonal moves also
        // detect walls; extents of 0.5 and 0.5 give about 0.81.
        box_col_hypotenuse = Mathf.Sqrt(box_col.bounds.extents.x * box_col.bounds.extents.x +
                                        box_col.bounds.extents.y * box_col.bounds.extents.y) + 0.1f;
        animator = GetComponent<Animator>();
        movementSpeed = 0;
        obstacleLayer = LayerMask.GetMask("Wall", "InnerWall", "DoorForceField");
    }

    // Update is called once per frame
    protected override void Move()
    {
        if (currentFlightTime <= 0)
        {
            flightDuration = Random.Range(10, 20);
            StartCoroutine(startFlight());
        }
        
        if (isWall(direction, box_col_hypotenuse))
        {
            targetPosition = getNewTargetPosition();

        } else if (Vector3.Distance(transform.position, targetPosition) < 0.01f)
        {
            transform.position = targetPosition;
            targetPosition = getNewTargetPosition();
        }
        
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * movementSpeed);
        Debug.DrawLine(transform.position, targetPosition);
        currentFlightTime += Time.deltaTime;
        // The landing flag keeps this from starting a second stopFlight each frame while the first
        // is still slowing down.
        if (currentFlightTime >= flightDuration && !landing)
        {
            landing = true;
            StartCoroutine(stopFlight());
        }
    }

    // Overrides because keese move in scalar multiples along the (0, 1) grid, ignoring movement speed
    protected override Vector3 getNewTargetPosition()
    {
        Vector3[] directions =
        {
            new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1), new Vector2(-1, 1), new Vector2(-1, 0),
            new Vector2(-1, -1)
            , new Vector2(0, -1), new Vector2(1, -1)
        };
        // Choose a random direction
        int i = Random.Range(0, directions.Length);
        // Stays put if walls surround it on all eight sides.
        int tried = 0;
        while(isWall(directions[i], box_col_hypotenuse)){
            i++;
            i %= directions.Length;
            if (++tried == directions.Length) return transform.position;
        }
        // Direction is scaled by a whole stride of 0 to maxStride − 1; a stride of 0 targets the
        // current position rounded to whole numbers.
        direction = directions[i] * Random.Range(0, maxStride);
        return Vector3Int.RoundToInt(transform.position + direction);
    }
    

    // Animate takeoff and landing
    IEnumerator startFlight()
    {
        // Takeoff ramp: eight steps of 0.25 every half second bring speed from 0 to 2 over four
        // seconds, with the animation speed rising from 0.125 to 1 alongside.
        while (movementSpeed < 2f)
        {
            movementSpeed += 0.25f;
            animator.speed = movementSpeed / 2f;
            yield return new WaitForSeconds(0.5f);
        }
    }
    IEnumerator stopFlight()
    {
        while (movementSpeed > 0)
        {
            movementSpeed -= 0.25f;
            animator.speed = movementSpeed / 2f;
            yield return new WaitForSeconds(0.5f);
        }

        currentFlightTime = 0;
        landing = false;
    }
}
