/*
 * Moves the object back and forth along world x between minX and maxX, choosing a new random speed
 * at each bounce. Start checks the inspector values first. It raises a low maxSpeed, swaps
 * reversed ranges, stops all movement when the bounds are equal, and snaps an outside starting x
 * onto the nearer bound, heading inward. Movement uses unscaledDeltaTime, so it keeps going while
 * timeScale is 0.
 */
using System;



using UnityEngine;

public class MovePingPong : MonoBehaviour
{

    public float minX; // x최소 좌표
    public float maxX; // x최대 좌표
    public float minSpeed;
    public float maxSpeed;

    private float speed = 1.0f; // 이동 속도
    private int flag = 1; // 이동 방향, 1은 +, -1은 -
    private bool isError = false;

    void Start()
    {
        // Error
        if (maxSpeed < 1)
        {
            // maxSpeed is raised before the swap check, so min 3 and max 0.5 first become max 1,
            // then swap to min 1 and max 3.
            Debug.LogWarning(string.Format("object({0}) - {1}", gameObject.name, "maxSpeed is very low."));
            maxSpeed = 1;
        }
        if (minSpeed > maxSpeed)
        {
            Debug.LogWarning(string.Format("object({0}) - {1}", gameObject.name, "minSpeed is bigger than maxSpeed."));
            float tmp = minSpeed;
            minSpeed = maxSpeed;
            maxSpeed = tmp;
        }

        // Error
        if (minX == maxX)
        {
            // Equal bounds disable Update's movement for good.
            Debug.LogError(string.Format("object({0}) - {1}", gameObject.name, "min is Equals max."));
            isError = true;
        }
        if (minX > maxX)
        {
            Debug.LogWarning(string.Format("object({0}) - {1}", gameObject.name, "min is bigger than max."));
            float tmp = minX;
            minX = maxX;
            maxX = tmp;
        }

        // Start Position
        if (minX > transform.position.x)
        {
            transform.position = new Vector3(minX, transform.position.y, transform.position.z);
            // A start inside the range keeps the default flag 1, moving toward +x.
            flag = 1;
        }
        else if (maxX < transform.position.x)
        {
            transform.position = new Vector3(maxX, transform.position.y, transform.position.z);
            flag = -1;
        }

        SetSpeed();
    }

    void Update()
    {
        if (!isError)
        {
            Vector3 tmp = new Vector3(transform.position.x + Time.unscaledDeltaTime * flag * speed,
                transform.position.y, transform.position.z);
            if (tmp.x > maxX)
            {
                // Overshoot is clamped to the bound. At x 9.9, speed 4 and dt 0.05, the next x
                // would be 10.1 past max 10, so x becomes 10 and the direction reverses.
                tmp = new Vector3(maxX, transform.position.y, transform.position.z);
                flag = -1;
                SetSpeed();
            }
            else if (tmp.x < minX)
            {
                tmp = new Vector3(minX, transform.position.y, transform.position.z);
                flag = 1;
                SetSpeed();
            }

            transform.position = tmp;
        }
    }

    private void SetSpeed()
    {
        // Float Random.Range, so any speed from minSpeed to maxSpeed can be drawn.
        speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }
}
