/// <summary>
/// The tracking and push-token calls go to the same web service as the ads.
/// </summary>
public static class GameConfig
{
	public static string WEBSERVICE_URL = ServiceConfig.SERVER_ADS_URL;
}
