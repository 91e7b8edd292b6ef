//! 구글 애널리틱스 트래커
public class GoogleAnalyticsManager
{
	private static GoogleAnalyticsManager instance;
	public static GoogleAnalyticsManager Instance
	{
		get
		{
			if (instance == null) instance = new GoogleAnalyticsManager();
			return instance;
		}
	}

	public GoogleAnalyticsV3 googleAnalytics = new GoogleAnalyticsV3();
}
