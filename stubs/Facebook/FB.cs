// Stand-in for the Facebook SDK (Facebook.Unity). No server is reached: `account` is the account signed in
// on the device (null: the user cancels the login dialog) and `friends` its invitable friends, both set by
// the host or a test; dialogs answer at once. Not the SDK.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult { string Error { get; } string RawResult { get; } bool Cancelled { get; } }
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IAppInviteResult : IResult { }

	class Result : ILoginResult, IGraphResult, IAppRequestResult, IAppInviteResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
	}

	public static class FB
	{
		public static string account;
		public static readonly List<string> friends = new List<string>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { }

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if (account != null) AccessToken.CurrentAccessToken = new AccessToken { UserId = account };
			if (callback != null) callback(new Result { Cancelled = account == null, RawResult = "{}" });
		}

		/// <summary>Answers "/me/invitable_friends" with one page of friends' ids, at most limit.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Result r = new Result { RawResult = "{}" };
			if (!IsLoggedIn) r.Error = "not logged in";
			else if (!query.StartsWith("/me/invitable_friends")) r.Error = "unknown path " + query;
			else
			{
				Match limit = Regex.Match(query, @"limit=(\d+)");
				IEnumerable<string> page = limit.Success ? friends.Take(int.Parse(limit.Groups[1].Value)) : friends;
				r.RawResult = "{\"data\":[" + string.Join(",", page.Select(id => "{\"id\":\"" + id + "\"}")) + "]}";
			}
			if (callback != null) callback(r);
		}

		/// <summary>Sends the request to `to`, at most maxRecipients; nobody to send to cancels the dialog.</summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			List<string> sent = (to ?? new string[0]).Take(maxRecipients ?? int.MaxValue).ToList();
			Result r = new Result { RawResult = "{}" };
			if (!IsLoggedIn) r.Error = "not logged in";
			else if (sent.Count == 0) r.Cancelled = true;
			else r.RawResult = "{\"to\":\"" + string.Join(",", sent) + "\"}";
			if (callback != null) callback(r);
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Result r = new Result { RawResult = "{}" };
				if (!IsLoggedIn) r.Error = "not logged in";
				if (callback != null) callback(r);
			}
		}
	}
}
