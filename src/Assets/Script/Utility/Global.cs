/*
 * Static helpers shared across the game. They roll percent chances from 1 to 100, take an integer
 * percentage of a value, and convert between Euler angles in degrees and quaternions. It also
 * holds the 1280x720 reference screen size and the spot and drop-item enums.
 */
using UnityEngine;

public class Global
{

    /// <summary>
    /// These reference dimensions are public static fields rather than constants, so any code can
    /// change them at run time.
    /// </summary>
    public static float SCREEN_WIDTH  = 1280.0f;
    public static float SCREEN_HEIGHT = 720.0f;
	public enum SPOT_TYPE
	{
		/// <summary>
		/// Values are StartPoint 0, NpcSpotP 1 and DropItem 3, so no member has 2 and Count is 4,
		/// not the number of members.
		/// </summary>
		StartPoint =0,
		NpcSpotP,
		DropItem = 3,
		Count
	};

		public enum DROPITEM_TYPE
{
		GameMoney =0,
};

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the roll is 1 to 100. A persent of 30
	/// succeeds on rolls 1 to 30, a 30% chance; 0 or less never succeeds and 100 or more always
	/// does.
	/// </summary>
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
			
		// Integer math multiplies first and then truncates: max 250 and per 15 give 3750 / 100 =
		// 37. A large max times per can overflow int.
		int val = max * per / 100;

		return val;

	}


	/// <summary>
	/// Takes Euler degrees with x as pitch, y as yaw and z as roll, halves each angle in radians,
	/// and builds the quaternion from products of their sines and cosines.
	/// </summary>
	public static Quaternion ToQ(Vector3 v) {
		float yaw = v.y * Mathf.Deg2Rad;
		float pitch = v.x * Mathf.Deg2Rad;
		float roll = v.z * Mathf.Deg2Rad;
		float halfRoll = roll * 0.5f;
		float sinRoll = Mathf.Sin(halfRoll);
		float cosRoll = Mathf.Cos(halfRoll);
		float halfPitch = pitch * 0.5f;
		float sinPitch = Mathf.Sin(halfPitch);
		float cosPitch = Mathf.Cos(halfPitch);
		float halfYaw = yaw * 0.5f;
		float sinYaw = Mathf.Sin(halfYaw);
		float cosYaw = Mathf.Cos(halfYaw);
		Quaternion result;
		result.w = cosYaw * cosPitch * cosRoll + sinYaw * sinPitch * sinRoll;
		result.x = cosYaw * sinPitch * cosRoll + sinYaw * cosPitch * sinRoll;
		result.y = sinYaw * cosPitch * cosRoll - cosYaw * sinPitch * sinRoll;
		result.z = cosYaw * cosPitch * sinRoll - sinYaw * sinPitch * cosRoll;
		return result;
	}
     /// <summary>
     /// Same conversion, but the arguments come in yaw, pitch, roll order, which differs from the
     /// x, y, z order of the Vector3 overload.
     /// </summary>
     public static Quaternion ToQ(float yaw, float pitch, float roll) {
		yaw *= Mathf.Deg2Rad;
		pitch *= Mathf.Deg2Rad;
		roll *= Mathf.Deg2Rad;
		float halfRoll = roll * 0.5f;
		float sinRoll = Mathf.Sin(halfRoll);
		float cosRoll = Mathf.Cos(halfRoll);
		float halfPitch = pitch * 0.5f;
		float sinPitch = Mathf.Sin(halfPitch);
		float cosPitch = Mathf.Cos(halfPitch);
		float halfYaw = yaw * 0.5f;
		float sinYaw = Mathf.Sin(halfYaw);
		float cosYaw = Mathf.Cos(halfYaw);
		Quaternion result;
		result.w = cosYaw * cosPitch * cosRoll + sinYaw * sinPitch * sinRoll;
		result.x = cosYaw * sinPitch * cosRoll + sinYaw * cosPitch * sinRoll;
		result.y = sinYaw * cosPitch * cosRoll - cosYaw * sinPitch * sinRoll;
		result.z = cosYaw * cosPitch * sinRoll - sinYaw * sinPitch * cosRoll;
		return result;
	}
	/// <summary>
	/// Reverse conversion, returning degrees from 0 to 360. test is compared with 0.4995 of the
	/// squared length so that unnormalized quaternions work. Near pitch +90 or -90 yaw and roll
	/// cannot be separated, so roll is set to 0 and all the turn goes into yaw.
	/// </summary>
	public static Vector3 FromQ2(Quaternion q1) {
		float sqw = q1.w * q1.w;
		float sqx = q1.x * q1.x;
		float sqy = q1.y * q1.y;
		float sqz = q1.z * q1.z;
		float unit = sqx + sqy + sqz + sqw;
		float test = q1.x * q1.w - q1.y * q1.z;
		Vector3 result;
		if (test > 0.4995f * unit) {
			result.y = 2f * Mathf.Atan2(q1.y, q1.x);
			// 1.5707964 is pi/2 radians and 57.29578 converts radians to degrees, so this pole
			// case yields a pitch of 90.
			result.x = 1.5707964f;
			result.z = 0f;
			return Global.NormalizeAngles(result * 57.29578f);
		}
		if (test < -0.4995f * unit) {
			result.y = -2f * Mathf.Atan2(q1.y, q1.x);
			result.x = -1.5707964f;
			result.z = 0f;
			return Global.NormalizeAngles(result * 57.29578f);
		}
		// Components are reordered so the standard atan2/asin formulas below produce yaw, pitch
		// and roll on the right axes.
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
	/// <summary>
	/// Loops cope with any size of angle: -90 becomes 270 and 725 becomes 5. Exactly 360 stays 360
	/// because the test is &gt; 360.
	/// </summary>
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
