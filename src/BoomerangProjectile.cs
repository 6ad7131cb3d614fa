/*
 * Drives the boomerang's flight through a Projectile component in three phases. Throw sets a
 * straight outward velocity. After 0.3 s, a turning phase slows the boomerang and reverses it one
 * step per frame. Once its speed passes max_speed, it homes on the player each frame. In spawns a
 * BoomerangTrigger child, and a collision may call it early, which skips the turning phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangProjectile : MonoBehaviour
{
    private string last_d = "Down";
    private float current_speed;
    /// <summary>
    /// Starts at 1 and is multiplied by velocity when thrown, so it becomes the speed limit for the
    /// return flight.
    /// </summary>
    private float max_speed = 1f;
    public float velocity = 1f;
    private bool turning;
    public bool in_bool = false;
    private ArrowKeyMovement movement;
    private Projectile projectile;
    private Rigidbody rb;
    private GameObject player;
    private GameObject boomerang_trigger;

    void Awake()
    {
        player = GameObject.Find("Player");
        projectile = GetComponent<Projectile>();
        movement = player.GetComponent<ArrowKeyMovement>();
        rb = GetComponent<Rigidbody>();
        boomerang_trigger = (GameObject)Resources.Load("Zelda/prefabs/BoomerangTrigger");
    }

    // Update is called once per frame
    void Update()
    {
        if (turning)
        {
            // Example with velocity 1, thrown Down: current_speed starts at -1 and rises by 0.01
            // each frame. It passes 0 after about 100 frames and exceeds 1 after about 200, when
            // the turn ends and homing begins.
            if (Mathf.Abs(current_speed) <= max_speed)
            {
                switch (last_d)
                {
                    case "Down":
                        projectile.SetDirection(0f, current_speed);
                        current_speed += 0.01f * max_speed;
                        break;
                    case "Up":
                        projectile.SetDirection(0f, current_speed);
                        current_speed -= 0.01f * max_speed;
                        break;
                    case "Right":
                        projectile.SetDirection(current_speed, 0f);
                        current_speed -= 0.01f * max_speed;
                        break;
                    case "Left":
                        projectile.SetDirection(current_speed, 0f);
                        current_speed += 0.01f * max_speed;
                        break;
                }
                return;
            }
            else
            {
                turning = false;
                In();
            }
        }
        else if (in_bool)
        {
            // The direction to the player is rescaled to max_speed, so the return speed stays
            // constant whatever the distance.
            Vector2 dir = (player.transform.position - this.transform.position).normalized * max_speed;
            projectile.SetDirection(dir.x, dir.y);
        }
    }

    public void Throw(string last_direction)
    {
        Debug.Log("Boomerang thrown");
        StartCoroutine(ThrowBoomerang(last_direction));
    }

    IEnumerator ThrowBoomerang(string last_direction)
    {
        Out(last_direction);
        Debug.Log(current_speed + " " + max_speed);
        yield return new WaitForSeconds(0.3f);
        // If a collision already called In during the outward 0.3 s, the turning phase is skipped.
        if (in_bool == false)
        {
            last_d = last_direction;
            turning = true;
        }
        yield return null;
    }

    void Out(string last_direction)
    {
        if (last_direction.Equals("Down"))
        {
            projectile.SetDirection(0f, -1f * velocity);
            current_speed = -1f * velocity;
            max_speed *= velocity;
        }
        else if (last_direction.Equals("Up"))
        {
            projectile.SetDirection(0f, 1f * velocity);
            current_speed = 1f * velocity;
            max_speed *= velocity;
        }
        else if (last_direction.Equals("Right"))
        {
            projectile.SetDirection(1f * velocity, 0f);
            current_speed = 1f * velocity;
            max_speed *= velocity;
        }
        else if (last_direction.Equals("Left"))
        {
            projectile.SetDirection(-1f * velocity, 0f);
            current_speed = -1f * velocity;
            max_speed *= velocity;
        }
        else
        {
            Debug.LogWarning("WARNING: Input to boomerang last_direction is invalid!");
        }
    }

    public void In()
    {
        // Guard so that repeated collisions create only one trigger child.
        if (in_bool)
            return;
        else
            in_bool = true;
        turning = false;
        Instantiate(boomerang_trigger, this.transform);
        Debug.Log("Boomerang moving In");
    }
}
