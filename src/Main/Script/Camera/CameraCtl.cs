/*
 * Chase camera for the airplane that, each LateUpdate, eases toward a point behind and above its
 * target and toward the target's rotation, with roll removed. Start disables the Animator on
 * camers so this scripted follow drives the camera until PlayAni or PlayAniStart enable it. While
 * the Animator is enabled, UpdateAni waits for the bomb camera clip to finish and then hands the
 * camera back to the airplane. Start also backs up up, the damping values and rot so reset can
 * restore them. The Shake methods move the camera once along a world axis, and the follow easing
 * pulls it back over later frames.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using ejoy2dgame;

public class CameraCtl : MonoBehaviour
{
    enum CamType
    {
        Airplane = 0,
        Bomb,
    }

    private float u;
    public float up = 2.2f;

    private float addF;
    public float addForword = -3.0f;

    private float r;
    private float p;
    private Vector3 ro;

    public GameObject accelEffect;
    public Transform camers;
    public Transform mainCamers;
    public Camera planeCamera;
    public float rotationDamping = 4.2f;
    public float positionDamping = 2.0f;
    public Vector3 rot = new Vector3(0, 0, 0);

    private GameObject target;
    private GrayscaleEffect ge;

    private Animator animator;
    private AnimatorStateInfo stateInfo;

    public static string ANI_DAMAGE = "Base Layer.Damage01";
    public static string ANI_DAMAGE2 = "Base Layer.test";
    public static string ANI_DAMAGE3 = "Base Layer.test2";
    public static string ANI_START1 = "Base Layer.Start_action";
    public static string ANI_START2 = "Base Layer.Start_action02";
    public static string ANI_START3 = "Base Layer.Start_action03";
    public static string ANI_START4 = "Base Layer.Start_action04";
    public static string ANI_BOOM2 = "Base Layer.boom_camera";
    public static string ANI_BOOM1 = "Base Layer.boom_ready";
    public static string ANI_GAMEOVER = "Base Layer.Gameover_animation";

    private void Start()
    {
        ge = mainCamers.GetComponent<GrayscaleEffect>();

        animator = camers.GetComponent<Animator>();
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        animator.applyRootMotion = false;
        animator.enabled = false;

        u = up;
        r = rotationDamping;
        p = positionDamping;
        ro = rot;

        if(TagMgr.AirplaneCtl != null) f = TagMgr.AirplaneCtl.camForward;
    }

    public void PlayAniStart(String ani)
    {
        animator.enabled = true;
        animator.CrossFade(ani, 0, 0);
    }

    public void PlayAni(String ani)
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // A running game-over clip is never interrupted, and the bomb camera clip cannot be
        // replaced until its normalized time reaches 1.
        if (stateInfo.IsName(ANI_GAMEOVER)) return;
        if (stateInfo.IsName(ANI_BOOM2) && stateInfo.normalizedTime < 1.0f) return;

        animator.enabled = true;
        animator.Play(ani, 0, 0.0f);
    }

    void UpdateAni()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(ANI_DAMAGE))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_DAMAGE2))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_DAMAGE3))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_START1))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_START2))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_START3))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_START4))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_BOOM1))
        {
            if (stateInfo.normalizedTime > 1.0f) { }
        }
        else if (stateInfo.IsName(ANI_BOOM2))
        {
            // When the bomb camera clip ends, the camera follows the airplane again, the bomb bar
            // moves to the bomb target and the time scale returns to 1. Disabling the animator
            // then stops these checks.
            if(stateInfo.normalizedTime >= 1.0f) {
                TagMgr.CameraCtl.SetTarget(TagMgr.AirplaneCtl.gameObject);
                TagMgr.AirplaneCtl.bombBar.transform.position = TagMgr.AirplaneCtl.bombTargetBackup.transform.position;
                Time.timeScale = 1.0f;
                animator.enabled = false;
            }
        }
    }
    private float f = -1.0f;

    public void reset()
    {
        up = u;
        f = TagMgr.AirplaneCtl.camForward;
        rotationDamping = r;
        positionDamping = p;
        rot = ro;
    }

    public void LateUpdate()
    {
        if (TagMgr.AirplaneCtl == null) return;

        // With no target yet, SearchTarget snaps the camera into place, and easing starts on the
        // next frame.
        if (target == null)
        {
            SearchTarget();
            return;
        }

        if(animator.enabled) UpdateAni();

        // addF eases to addForword (-3 by default) while AirplaneCtl.isLeftRight is set and back
        // to 0 otherwise, shifting the follow point along the target's forward axis.
        if (TagMgr.AirplaneCtl.isLeftRight) {
            addF = Mathf.Lerp(addF, addForword, Time.deltaTime * positionDamping);
        } else {
            addF = Mathf.Lerp(addF, 0.0f, Time.deltaTime * positionDamping);
        }

        // The lerp factor is deltaTime times the damping. At 0.02 s and positionDamping 2, the
        // camera closes 4% of the remaining gap each frame; a factor above 1 clamps, so the camera
        // snaps.
        transform.position = Vector3.Lerp(transform.position, target.transform.position + target.transform.forward * (addF + TagMgr.AirplaneCtl.camForward) + target.transform.up * up, Time.deltaTime * positionDamping);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation * Quaternion.Euler(rot), Time.deltaTime * rotationDamping);

        // Keeping only pitch and yaw stops the camera from banking with the airplane.
        Vector3 euler = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0.0f);
		transform.rotation = Quaternion.Euler(euler);
    }

    private void SearchTarget()
    {
        if (TagMgr.AirplaneCtl != null)
        {
            target = TagMgr.AirplaneCtl.gameObject;
            transform.position = target.transform.position + target.transform.forward * TagMgr.AirplaneCtl.camForward + target.transform.up * up;
        }
    }

    public void SetPosRot(Transform t)
    {
        // Snaps position and rotation to the airplane without easing.
        SearchTarget();
        transform.rotation = TagMgr.AirplaneCtl.transform.rotation;
    }

    public void SetTarget(GameObject b)
    {
        target = b;
    }

    public void SetShakeForwardBack(float add)
    {
        // The offset is along a world axis, not the camera's own axis.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + add);
    }

    public void SetShakeLeftRight(float add)
    {
        transform.position = new Vector3(transform.position.x + add, transform.position.y, transform.position.z);
    }

    public void SetShakeUpDown(float add)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + add, transform.position.z);
    }

    public void SetGrayscaleEffect(bool istrue)
    {
        if (istrue) ge.enabled = true;
        else ge.enabled = false;
    }
}
