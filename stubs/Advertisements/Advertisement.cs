// Stand-in for the engine's ads module (UnityEngine.Advertisements). No ad network is reached: a placement
// is ready once an ad is loaded into `loaded` (by the host or a test); showing it uses it up and ends as
// `viewerEnds` says. Not the module.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static readonly HashSet<string> loaded = new HashSet<string>();
		public static ShowResult viewerEnds = ShowResult.Finished;

		public static bool IsReady(string placementId) { return loaded.Contains(placementId); }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = loaded.Remove(placementId) ? viewerEnds : ShowResult.Failed;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
