//! 제스처 이벤트 (CGesture -> AirplaneCtl)
public delegate void DelegateGestureEvent(int iType);

//! AirplaneCtl.OnDelegateGestureEvent 가 받는 제스처
public enum enGesture
{
	enGesture_DUMMY = 0,
	enGesture_LEFT_LINE,
	enGesture_RIGHT_LINE,
	enGesture_LEFT_ANGLE,
	enGesture_RIGHT_ANGLE,
}

//! CGesture 가 보내는 스와이프: 회피 (360도 회전)
public static class EnumGesture
{
	public const int GESTURE_LEFT = (int)enGesture.enGesture_LEFT_ANGLE;
	public const int GESTURE_RIGHT = (int)enGesture.enGesture_RIGHT_ANGLE;
}
