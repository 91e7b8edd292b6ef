/*
 * Recognises a single-finger horizontal swipe as a left or right gesture. GestureStart clears
 * state and records the finger and start point. GestureEnd from the same finger records the end
 * point, classifies the swipe with FindGesture and clears again. Udpate, fed elapsed time each
 * frame, drops a swipe that lasts more than one second. A recognised swipe, accepted only while
 * AirplaneCtl.isAvoidabilityTime is false, calls the delegate set by SetDelegateGesture and then
 * StartAvoidability.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

class CGesture : UnityEngine.Object
{
    readonly Vector2[] m_vGesturePos = new Vector2[12];

	Vector2 m_vGestureStart;
	Vector2 m_vGestureEnd;
	int m_iGestureIndex = 0;
	float m_fGestureTimer = 0.0f;
	float m_fGestureUpdateTimer = 0.0f;
	bool m_bGestureStart = false;
	int m_iFingerID = -1;

	// Editor //////////////////////////////////////////////////////////////////
	Vector2 m_vTempPos;

	// Membership delegate method ////////////////////////////////////////////////
	DelegateGestureEvent m_pDelegateGestureEvent;

	public void SetDelegateGesture(DelegateGestureEvent p)
	{
		m_pDelegateGestureEvent = p;
	}

    public bool FindGesture()
    {
		float fDistance = Vector2.Distance(m_vGestureStart, m_vGestureEnd);
		Vector2 vPos = m_vGestureEnd - m_vGestureStart;
		vPos.Normalize();

		if (!TagMgr.AirplaneCtl.isAvoidabilityTime)
		{
			// A normalized x above 0.5 keeps the swipe within 60 degrees of horizontal. A swipe
			// from (0,0) to (150,50) has a distance of about 158 and x about 0.95, so it counts as
			// right; a 60-unit swipe fails the 100 threshold.
			if (vPos.x > 0.5f && fDistance > 100.0f)
			{ // →
				m_pDelegateGestureEvent(EnumGesture.GESTURE_RIGHT);
				TagMgr.AirplaneCtl.StartAvoidability();
				return true;
			} else if (vPos.x < -0.5f && fDistance > 100.0f)
			{ // ←
				m_pDelegateGestureEvent(EnumGesture.GESTURE_LEFT);
				TagMgr.AirplaneCtl.StartAvoidability();
				return true;
			}
		}

		return false;
    }

    public void GestureClear()
    {
        m_vGestureStart = new Vector2(0,0);
        m_vGestureEnd = new Vector2(0, 0);
        for(int i=0; i<12; i++)
            m_vGesturePos[i] = new Vector2(0, 0);

		m_fGestureTimer = 0.0f;
		m_bGestureStart = false;
		m_iGestureIndex = 0;
		m_iFingerID = -1;
    }

	public void GestureStart(Vector2 vPos, int iFingerID)
	{
		GestureClear();

		m_iFingerID = iFingerID;

		m_bGestureStart = true;

		m_vGestureStart = vPos;
	}

	public void GestureEnd(Vector2 vPos, int iFingerID)
	{
		if (m_iFingerID != iFingerID) return;
		if (!m_bGestureStart) return;

		m_vGestureEnd = vPos;
        FindGesture();
		GestureClear();
	}

    public void GestureUdpate(Vector2 vPos, int iFingerID)
    {
		if (m_iFingerID != iFingerID) return;
		if (!m_bGestureStart) return;
    }

    public void Udpate(float fElapsedTime)
    {
        if(!m_bGestureStart) return;

        m_fGestureUpdateTimer += fElapsedTime;

        m_fGestureTimer += fElapsedTime;
        if (m_fGestureTimer > 1.0f)
        {
            GestureClear();
            return;
        }
    }
}
