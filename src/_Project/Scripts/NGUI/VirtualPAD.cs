/*
 * On-screen joystick. Start sizes the back sprite from the sensitivity setting and keeps half that
 * size as the knob's travel radius. OnPress shows the back at the touch point when a press starts
 * on the left half of the screen in a nonzero pad mode; otherwise it resets the knob. OnDrag moves
 * the knob to the finger, and CalJoystickLimit keeps it in range. Update turns the knob's offset
 * over the radius into yaw and pitch on AirplaneCtl.
 */
using UnityEngine;

public class VirtualPAD : MonoBehaviour
{
    public Camera _Camera = null;              //UI 카메라

	public UISprite _VirtualPADBack = null;
    public UISprite _VirtualPADFront = null;

    public Transform _Dummy = null;

    /// <summary>
    /// Index of the touch to follow: 1 when a second touch has just begun, otherwise 0.
    /// </summary>
    private int _Touch = 0;
    private Vector3 _TouchPosition;
    private int _Sensitive;

    // Use this for initialization
    void Start()
    {
        // E.g. a sensitivity of 0.5 gives 0.5*200+200 = 300 as the back's width and height;
        // halving then leaves a radius of 150.
        _Sensitive = (int)(PrefsMgr._Sensitive * 200) + 200;
        _VirtualPADBack.SetDimensions(_Sensitive, _Sensitive);
        _Sensitive /= 2;
    }

    void OnPress(bool _OnOff)
    {
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                _Touch = 1;
            }
            else
            {
                _Touch = 0;
            }
        }
        else
        {
            _Touch = 0;
        }
        if (Input.touchCount > 0)
        {
            _TouchPosition = Input.GetTouch(_Touch).position;
        }
        // Pad mode 0, or a touch on the right half, is treated as a release.
        if (PrefsMgr._VirtualPAD == 0 || _TouchPosition.x >= Screen.width / 2)
        {
            _OnOff = false;
        }

        if (!_OnOff)
        {
            _VirtualPADFront.color = Color.white;
            _VirtualPADFront.SetDimensions(100, 100);
            _VirtualPADFront.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Moves the back to the touch point, converted through the UI camera into world space.
            _VirtualPADBack.transform.position = _Camera.ScreenToWorldPoint(_TouchPosition);
            _VirtualPADFront.color = new Color(0.5803922f, 0.5803922f, 0.5803922f);
            _VirtualPADFront.SetDimensions(82, 82);
        }

        // The back's active state also tells OnDrag whether a press is under way.
        _VirtualPADBack.transform.gameObject.SetActive(_OnOff);
    }

    void OnDrag(Vector2 _Way)
    {
        if (_VirtualPADBack.gameObject.activeSelf)
        {
            if (Input.touchCount > 0)
            {
                _TouchPosition = Input.GetTouch(_Touch).position;
            }
            CalJoystickLimit(_Camera.ScreenToWorldPoint(_TouchPosition));
        }
    }

    /// <summary>
    /// Places the knob at the input; a Vector2 becomes a Vector3 with z = 0. While the knob lies
    /// outside the radius, the back moves a tenth of the knob's offset toward it and the knob pulls
    /// back by that tenth, so the back trails the finger. E.g. radius 150, knob at x 300: x is
    /// multiplied by 0.9 each pass, and it takes 7 passes to reach about 143.5.
    /// </summary>
    void CalJoystickLimit(Vector2 _Input)
    {
        _VirtualPADFront.transform.position = _Input;
        while (Mathf.Pow(_VirtualPADFront.transform.localPosition.x, 2) + Mathf.Pow(_VirtualPADFront.transform.localPosition.y, 2) > Mathf.Pow(_Sensitive, 2))
        {
            _VirtualPADBack.transform.localPosition += _VirtualPADFront.transform.localPosition / 10;
            _VirtualPADFront.transform.localPosition -= _VirtualPADFront.transform.localPosition / 10;
        }
    }

    void Update()
    {
        if (PrefsMgr._VirtualPAD != 0)
        {
            // E.g. knob x 75 with radius 150 gives 0.5, so yaw is 1.35 * TurnRate; pitch scales by
            // 2 and is negated, so pushing up gives a negative X rotation; a released knob sits at
            // zero and sends zero.
            TagMgr.AirplaneCtl.SetRotY(TagMgr.AirplaneCtl.TurnRate * 2.7f * (_VirtualPADFront.transform.localPosition.x / _Sensitive));
            TagMgr.AirplaneCtl.SetRotX(-1 * (TagMgr.AirplaneCtl.TurnRate * 2) * (_VirtualPADFront.transform.localPosition.y / _Sensitive));
        }
    }
}
