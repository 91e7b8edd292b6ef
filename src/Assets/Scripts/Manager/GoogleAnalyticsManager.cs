//! 구글 애널리틱스 트래커
public class GoogleAnalyticsManager : Singleton<GoogleAnalyticsManager>
{
	public GoogleAnalyticsV3 googleAnalytics = new GoogleAnalyticsV3();
}
