/*
 * Orbit-style follow camera for the object tagged AirplaneCtl, which it keeps looking up until
 * found. Each LateUpdate, ViewUpdate eases yaw and pitch toward wanted angles measured from the
 * start rotation, eases height toward the target's height plus height, eases distance toward
 * distanceBackup and eases the main camera's field of view toward flv. It then places the camera
 * distance units back along its view direction, with a sideways width offset scaled by aspect
 * ratio. Shake, Shake_H and Shake_V start short offset sequences that ViewUpdate steps through one
 * frame at a time. Zoom values are percentages of the distance and height captured in Start, so
 * call them after Start.
 */
using System;
using UnityEngine;

public class CameraMgr : MonoBehaviour
{
    public float disShake = 0.0f;
    private int disShakeZoomInDefaultOut = 0;

    /// <summary>
    /// カメラの横移動幅
    /// </summary>
    public float width = 0.0f;
    /// <summary>
    /// Not serialized, so it always starts at 5 and eases toward distanceBackup from the first
    /// frames.
    /// </summary>
    [NonSerialized]
    public float distance = 5.0f;
    public float distanceBackup = 5.0f;
    public float distanceDamping = 10.0f;
    
    [NonSerialized]
    public float disShake_H = 0.1f;
    /// <summary>
    /// disShake_H_LeftDefaultRight and disShake_V_UpDefaultDown step from 0 to 3 during a shake; 4
    /// or more means idle.
    /// </summary>
    [NonSerialized]
    public int disShake_H_LeftDefaultRight = 4;
    [NonSerialized]
    public float disShake_V = 0.1f;
    [NonSerialized]
    public int disShake_V_UpDefaultDown = 4;

    public float wantedRotationAngleY = 0.0f;
    float StartRotationAngleY = 0.0f;
    public float wantedRotationAngleX = 0.0f;
    float StartRotationAngleX = 0.0f;
    public GameObject target;

    public float height = 1.0f;
    public float heightDamping = 10.0f;
    public float widthDamping = 0.5f;

    float DISTANCE = 0.0f;
    float HEIGHT = 0.0f;

    public float flv = 45.0f;
    public float flvDamping = 0.5f;

    public float rotationDamping = 10.0f;
    public float camChangeHeightDamping = 2.0f;
    public float camChangeHeightDampingTime = 0.0f;
    float currentWidth = 0.0f;

    private void Start()
    {
        SetTarget();

        wantedRotationAngleY = StartRotationAngleY = transform.eulerAngles.y;
        wantedRotationAngleX = StartRotationAngleX = transform.eulerAngles.x;

        DISTANCE = distanceBackup;
        HEIGHT = height;
    }
	public void ViewUpdate()
	{
        SetTarget();
        if (target == null) return;

        // currentRotationAngleY holds the goal height: the target's y plus height.
        float currentRotationAngleY = target.transform.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentRotationAngleX = transform.eulerAngles.x;
        float currentHeight = transform.position.y;
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, flv, flvDamping * Time.deltaTime);

		Vector3 senkaiFly = Vector3.zero;
		Vector3 senkaiFly2 = Vector3.zero;
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngleY, rotationDamping * Time.deltaTime);
        currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, currentRotationAngleY, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngle, 0);
        transform.position = target.transform.position;

        distance = Mathf.Lerp(distance, distanceBackup, distanceDamping * Time.deltaTime);

        // Phases 0 and 3 pull in, phases 2 and 5 push out, and phases 1 and 4 pause without
        // halving. Shake(10) with DISTANCE 5 gives 0.5: phase 0 halves it to 0.25 and pulls in,
        // then phase 2 pushes out 0.125, phase 3 pulls in 0.0625, phase 5 pushes out 0.03125 and
        // phase 0 pulls in 0.015625. On the next frame the value is under 0.02, so the shake
        // stops. The pulls change the distance field, which then eases back.
        if (0.02f < disShake)
        {
            if (disShakeZoomInDefaultOut != 1 && disShakeZoomInDefaultOut != 4)
                disShake = disShake / 2.0f;
            if (disShakeZoomInDefaultOut == 0)
            {
                distance = distance - disShake;
                currentHeight = currentHeight - disShake;
            }
            else if (disShakeZoomInDefaultOut == 2)
            {
                distance = distance + disShake;
                currentHeight = currentHeight + disShake;
            }
            else if (disShakeZoomInDefaultOut == 3)
            {
                distance = distance - disShake;
                currentHeight = currentHeight - disShake;
            }
            else if (disShakeZoomInDefaultOut == 5)
            {
                distance = distance + disShake;
                currentHeight = currentHeight + disShake;
            }
            disShakeZoomInDefaultOut++;
            if (disShakeZoomInDefaultOut > 5) disShakeZoomInDefaultOut = 0;
        }

        // Each horizontal step lasts one frame, offsetting left, right, right, then left by
        // disShake_H along the camera's own axes, and stops after four frames. The vertical
        // sequence below goes up, down, down, then up.
        if (disShake_H_LeftDefaultRight < 4)
        {
            if (disShake_H_LeftDefaultRight == 0)
            {
                senkaiFly = transform.TransformDirection(Vector3.left)* disShake_H;
            } else if (disShake_H_LeftDefaultRight == 1)
            {
                senkaiFly = transform.TransformDirection(Vector3.right) * disShake_H;
            } else if (disShake_H_LeftDefaultRight == 2)
            {
                senkaiFly = transform.TransformDirection(Vector3.right) * disShake_H;
            } else if (disShake_H_LeftDefaultRight == 3)
            {
                senkaiFly = transform.TransformDirection(Vector3.left) * disShake_H;
            }
            disShake_H_LeftDefaultRight++;
        }
        if (disShake_V_UpDefaultDown < 4)
        {
            if (disShake_V_UpDefaultDown == 0)
            {
                senkaiFly2 = transform.TransformDirection(Vector3.up) * disShake_V;
            }
            else if (disShake_V_UpDefaultDown == 1)
            {
                senkaiFly2 = transform.TransformDirection(Vector3.down) * disShake_V;
            }
            else if (disShake_V_UpDefaultDown == 2)
            {
                senkaiFly2 = transform.TransformDirection(Vector3.down) * disShake_V;
            }
            else if (disShake_V_UpDefaultDown == 3)
            {
                senkaiFly2 = transform.TransformDirection(Vector3.up) * disShake_V;
            }
            disShake_V_UpDefaultDown++;
        }

        // Backs the camera off from the target along the eased view direction.
        transform.position -= currentRotation * Vector3.forward * distance;
        
		// Width is scaled by aspect ratio: width 1 on a 1920x1080 view eases toward about 1.78.
		// The offset is added to world x, and y is replaced with the eased height.
		currentWidth = Mathf.Lerp(currentWidth, width * ((float)Camera.main.pixelWidth / Camera.main.pixelHeight), widthDamping * Time.deltaTime);
        transform.position = new Vector3(transform.position.x + currentWidth, currentHeight, transform.position.z) + senkaiFly + senkaiFly2;
        transform.rotation = currentRotation;
	}

    void LateUpdate()
	{
        ViewUpdate();
	}

    void SetTarget()
    {
        if(target == null)
        {

            GameObject Airplane = GameObject.FindWithTag("AirplaneCtl");
            if(Airplane != null) {
                target = Airplane;
                transform.position = target.transform.position;
            }

        }
    }

    /// <summary>
    /// DISTANCE is a float, so DISTANCE * percent keeps fractions: Zoom(50) with DISTANCE 5 sets
    /// distanceBackup to 2.5.
    /// </summary>
    public void Zoom(int percent)
    {
        distanceBackup = DISTANCE * percent / 100.0f;
        height = HEIGHT * percent / 100.0f;
    }

    public void ZoomDistance(int percent)
    {
        distanceBackup = DISTANCE * percent / 100.0f;
    }

    public void ZoomHeight(int percent)
    {
        height = HEIGHT * percent / 100.0f;
    }

    /// <summary>
    /// キャラのゴール行動で使用
    /// </summary>
    /// <param name="percent">Percent.</param>
    public void Shake(int percent)
    {
        disShake = DISTANCE * percent / 100.0f;
        disShakeZoomInDefaultOut = 0;
    }
    public void Shake_H(float move)
    {
        disShake_H = move;
        disShake_H_LeftDefaultRight = 0;
    }
    public void Shake_V(float move)
    {
        disShake_V = move;
        disShake_V_UpDefaultDown = 0;
    }
    /// <summary>
    /// The angle is an offset from the start yaw, not added to the current wanted yaw; 0 returns to
    /// the start yaw.
    /// </summary>
    public void RotationAngleY(float angle)
    {
        if (angle == 0.0f)
        {
            wantedRotationAngleY = StartRotationAngleY;
        }
        else
        {
            wantedRotationAngleY = StartRotationAngleY + angle;
        }
    }
    public void RotationAngleX(float angle)
    {
        if (angle == 0.0f)
        {
            wantedRotationAngleX = StartRotationAngleX;
        }
        else
        {
            wantedRotationAngleX = StartRotationAngleX + angle;
        }
    }
    /// <summary>
    /// The next ViewUpdate eases away from this rotation toward the wanted angles, so it only sets
    /// a starting pose.
    /// </summary>
    public void SetRoataticon(Quaternion q)
    {
        transform.rotation = q;
    }
    /// <summary>
    /// Sets height directly, bypassing the percentage scaling; a later Zoom or ZoomHeight
    /// overwrites it.
    /// </summary>
    public void SetScreenHeight(float h)
    {
        height = h;
    }
    public void SetScreenWidth(float w)
    {
        width = w;
    }
 }
