/*
 * Sets the fill sprite's fill amount to current HP over maximum HP.
 */
using UnityEngine;

public class NpcHpBar : MonoBehaviour
{
	public UISprite f; // fill
	public UISprite b; // back

    public void SetBar(float curhp, float maxhp)
    {
        f.fillAmount = curhp / maxhp * 1;
    }
}
