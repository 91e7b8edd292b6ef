using UnityEngine;

public class Global
{

    public static float SCREEN_WIDTH  = 1280.0f;
    public static float SCREEN_HEIGHT = 720.0f;
	public enum SPOT_TYPE
	{
		StartPoint =0,
		NpcSpotP,
		DropItem = 3,
		Count
	};

		public enum DROPITEM_TYPE
{
		GameMoney =0,
};

	public static bool GetRandom(int persent) {
		
		int number = Random.Range(1,101);
		bool ret = false;

		if(persent >= number)
			return true;

		return ret;

	}

	public static int GetRandom() {
		
		int number = Random.Range(1,101);

		return number;

	}

	// 백분율로 공과 대상 값을 입력하면 어떤 수치인지 체크해주는 함수
	 public static int GetPercentToValue(int max, int per)
	{
			
		int val = max * per / 100;

		return val;

	}


	public static Quaternion ToQ(Vector3 v) {
		float num = 0.017453292f;
		float num2 = v.y * num;
		float num3 = v.x * num;
		float num4 = v.z * num;
		float num5 = num4 * 0.5f;
		float num6 = Mathf.Sin(num5);
		float num7 = Mathf.Cos(num5);
		float num8 = num3 * 0.5f;
		float num9 = Mathf.Sin(num8);
		float num10 = Mathf.Cos(num8);
		float num11 = num2 * 0.5f;
		float num12 = Mathf.Sin(num11);
		float num13 = Mathf.Cos(num11);
		Quaternion result;
		result.w = num13 * num10 * num7 + num12 * num9 * num6;
		result.x = num13 * num9 * num7 + num12 * num10 * num6;
		result.y = num12 * num10 * num7 - num13 * num9 * num6;
		result.z = num13 * num10 * num6 - num12 * num9 * num7;
		return result;
	}
     public static Quaternion ToQ(float yaw, float pitch, float roll) {
		float num = 0.017453292f;
		yaw *= num;
		pitch *= num;
		roll *= num;
		float num2 = roll * 0.5f;
		float num3 = Mathf.Sin(num2);
		float num4 = Mathf.Cos(num2);
		float num5 = pitch * 0.5f;
		float num6 = Mathf.Sin(num5);
		float num7 = Mathf.Cos(num5);
		float num8 = yaw * 0.5f;
		float num9 = Mathf.Sin(num8);
		float num10 = Mathf.Cos(num8);
		Quaternion result;
		result.w = num10 * num7 * num4 + num9 * num6 * num3;
		result.x = num10 * num6 * num4 + num9 * num7 * num3;
		result.y = num9 * num7 * num4 - num10 * num6 * num3;
		result.z = num10 * num7 * num3 - num9 * num6 * num4;
		return result;
	}
	public static Vector3 FromQ2(Quaternion q1) {
		float num = q1.w * q1.w;
		float num2 = q1.x * q1.x;
		float num3 = q1.y * q1.y;
		float num4 = q1.z * q1.z;
		float num5 = num2 + num3 + num4 + num;
		float num6 = q1.x * q1.w - q1.y * q1.z;
		Vector3 result;
		if (num6 > 0.4995f * num5) {
			result.y = 2f * Mathf.Atan2(q1.y, q1.x);
			result.x = 1.5707964f;
			result.z = 0f;
			return Global.NormalizeAngles(result * 57.29578f);
		}
		if (num6 < -0.4995f * num5) {
			result.y = -2f * Mathf.Atan2(q1.y, q1.x);
			result.x = -1.5707964f;
			result.z = 0f;
			return Global.NormalizeAngles(result * 57.29578f);
		}
		Quaternion quaternion = new Quaternion(q1.w, q1.z, q1.x, q1.y);
		result.y = Mathf.Atan2(2f * quaternion.x * quaternion.w + 2f * quaternion.y * quaternion.z,
		                             1f - 2f * (quaternion.z * quaternion.z + quaternion.w * quaternion.w));
		result.x = Mathf.Asin(2f * (quaternion.x * quaternion.z - quaternion.w * quaternion.y));
		result.z = Mathf.Atan2(2f * quaternion.x * quaternion.y + 2f * quaternion.z * quaternion.w,
		                             1f - 2f * (quaternion.y * quaternion.y + quaternion.z * quaternion.z));
		return Global.NormalizeAngles(result * 57.29578f);
	}
	private static Vector3 NormalizeAngles(Vector3 angles) {
		angles.x = Global.NormalizeAngle(angles.x);
		angles.y = Global.NormalizeAngle(angles.y);
		angles.z = Global.NormalizeAngle(angles.z);
		return angles;
	}
	private static float NormalizeAngle(float angle) {
		while (angle > 360f) {
			angle -= 360f;
		}
		while (angle < 0f) {
			angle += 360f;
		}
		return angle;
	}

}
