/*
 * Each frame copies the user's nickname to the label and picks the emblem sprite "Emblem" +
 * (userGroup - 1), so group 1 shows Emblem0 and group 2 shows Emblem1.
 */
using UnityEngine;

public class Nick : MonoBehaviour
{
	public UISprite choicecamp;
	public UILabel Label;
	
	void LateUpdate()
	{
		Label.text = Constant.Instance.userNick;
		choicecamp.spriteName = "Emblem" + (Constant.Instance.userGroup - 1);
	}
}
