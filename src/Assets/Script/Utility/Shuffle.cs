//! 섞인 번호, 섞인 값
public static class Shuffle
{
	//! 0 .. count-1 을 섞은 배열
	public static int[] ShuffleIndex(int count)
	{
		return ShuffleData(0, count);
	}

	//! min .. max-1 을 섞은 배열 (max 는 포함하지 않음)
	public static int[] ShuffleData(int min, int max)
	{
		int[] values = new int[max - min];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = min + i;
		}
		for (int i = values.Length - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			int temp = values[i];
			values[i] = values[j];
			values[j] = temp;
		}
		return values;
	}
}
