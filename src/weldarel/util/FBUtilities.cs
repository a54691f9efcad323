/*
 * Wraps the Facebook SDK so a request needs only one call. DoInviteFB and DoAppRequestFB
 * initialize the SDK if needed, log in with read permissions if needed, and otherwise send at
 * once; DoInitFB does only the first two steps. A single stored callback, mIsloggedInCB, carries
 * the pending action across the asynchronous steps. InitCallback starts the login, and
 * AuthCallback, on success, records the user id, refreshes the friends list and then runs that
 * callback. Each Do call overwrites the callback, so only the latest pending request survives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;
using System;

namespace weldarel.util {
	public class FBUtilities {

		public delegate void CallBack(System.Object input);
		/// <summary>
		/// Runs only from AuthCallback after a successful login. Calls made while already logged in
		/// act directly and never reach it.
		/// </summary>
		CallBack mIsloggedInCB;
		public List<string> friends;

		public FBUtilities () {
			FBId = string.Empty;
			friends = new List<string>();
		}
		public string FBId { get; set;}

		public void DoInitFB(CallBack isLoggedInCB = null) {
			mIsloggedInCB = isLoggedInCB;
			if (!FB.IsInitialized) {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity);
			} else {
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();

				if (!FB.IsLoggedIn) {
					FBLoginWithReadPermissions ();
				}
			}
		}

		public void DoInviteFB(Uri appLinkUrl, Uri previewImageUrl = null,FacebookDelegate<IAppInviteResult> callback = null) {
			// The closure repeats the direct call below, so the invite is sent once an init or
			// login round trip finishes.
			mIsloggedInCB = (input) => {
				FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, callback);
			};
			if (FB.IsInitialized) {
				if(!FB.IsLoggedIn) {
					FBLoginWithReadPermissions ();
				} else {
					FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, callback);
				}
			} else {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity);
			}
		}

		public void DoAppRequestFB(string message, IEnumerable<string> to = null, IEnumerable<object> filters =  null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",FacebookDelegate<IAppRequestResult> callback = null) {
			mIsloggedInCB = (input) => {
				FB.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback);
			};
			if (FB.IsInitialized) {
				if(!FB.IsLoggedIn) {
					FBLoginWithReadPermissions ();
				} else {
					FB.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback);
				}
			} else {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity);
			}

		}

		public void getFriends () {
			// The request is asynchronous: the list is cleared and refilled with up to 50 ids only
			// when the response arrives.
			FB.API("/me/invitable_friends?fields=id&limit=50", HttpMethod.GET, graphResult => {
				// A failed request keeps the previous list.
				if (!string.IsNullOrEmpty(graphResult.Error))
					return;
				JSONNode json = JSON.Parse(graphResult.RawResult);
				JSONArray arrFriends = json ["data"].AsArray;
				friends.Clear();
				foreach (JSONNode friend in arrFriends) {
					friends.Add (friend ["id"].Value);
				}
			});
		}

		void FBLoginWithReadPermissions() {
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, AuthCallback);
		}

		void InitCallback ()
		{
			if (FB.IsInitialized) {
				// Signal an app activation App Event
				FB.ActivateApp ();
				// Continue with Facebook SDK
				if (!FB.IsLoggedIn) {
					FBLoginWithReadPermissions ();
				}
			} else {
				Debug.Log ("Failed to Initialize the Facebook SDK");
			}
		}

		void OnHideUnity (bool isGameShown)
		{
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}
		void AuthCallback (ILoginResult loginResult) {
			// An error is logged but does not end the method; FB.IsLoggedIn alone decides below
			// whether this counts as success or cancellation.
			if (! string.IsNullOrEmpty(loginResult.Error)) {
				Debug.Log("Login result error : "+ loginResult.Error);
			}
			if (FB.IsLoggedIn) {
				Debug.Log ("FB Is Logged In");
				AccessToken aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
				FBId = aToken.UserId;
				getFriends();

				if (mIsloggedInCB != null) {
					mIsloggedInCB (loginResult);
				}
			} else {
				Debug.Log ("User cancelled login");
			}
		}
	}
}
