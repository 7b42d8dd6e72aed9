using UnityEngine;

/// <summary>
/// The publishing settings of this build. TGMediation hands them to Google Analytics.
/// </summary>
public class PublishSettingsController
{
	public class PublishingPlatform
	{
		public string bundleID = string.Empty;
		public string googleAnalyticsTrackingCode = string.Empty;
		public string applicationVersion = string.Empty;
		public string applicationName = string.Empty;
	}

	public static PublishingPlatform publishingPlatform = new PublishingPlatform();
}
