// A plain stand-in for Unity Ads: no video plays. Whether a placement is ready and how the viewer
// ends the video are the viewer's part, which the example's input and the tests set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return ready;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback(ready ? result : ShowResult.Failed);
		}
	}
}
