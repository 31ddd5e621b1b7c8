/// <summary>
/// Store and feedback identifiers; placeholder values.
/// </summary>
public class AdNetworkID_Android {
	public const string PACKAGE_NAME = "com.studio.example.bikerace";
	public const string MORE_APPS_URL = "https://studio.example/apps";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string EMAIL_VERSION = "1.0";
}
