/*
 * Sends protobuf-encoded requests over HTTP and routes the server's reply actions back to a
 * download handler. Callers build a RequestData holding one Action (an id plus serialized bytes)
 * or a list of actions. Every send method ends in post, which stamps the session id, serializes
 * the request, starts a WWW POST and runs WaitForRequest on the handler's coroutine.
 * WaitForRequest clears isLoading, hides the loading UI, deserializes a ResponseData and calls
 * downloadComplete once per returned action. The shared instance holds the server URL and session,
 * and getMutilRequest copies both into a separate object.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf.Meta;
using System;
using pbmethod;

public class GGMethod
{
	public static GGMethod instance;
	public static String version = "1.0.0";
	public static int TEST_BATTLE = 154;
	public static int TEST_VERIFY_BATTLE = 155;
	public String SERVER_GAME = "http://203.0.113.10:6661";
	//Nếu là multi Request thì không qua bất kỳ màn loading or hiện nhiều loading
	public bool multiRequest;
	public String sessionID = string.Empty;
	public String OS = "ANDROID";
	public bool isLoading = false;
	public ADownload mHandler;

	/// <summary>
	/// Creates the shared instance lazily. On the first call the server URL from the field
	/// initializer is overwritten with the trimmed text of the Settings/server text asset.
	/// </summary>
	public static GGMethod getInstance ()
	{
		if (instance == null) {
			instance = new GGMethod ();
			instance.SERVER_GAME = Resources.Load<TextAsset> ("Settings/server").text.Trim ();
		}
		return instance;
	}

	/// <summary>
	/// Each call returns a new object that is not the shared one. URL and session are copied from
	/// the shared instance at call time, so a later session change on the shared instance does not
	/// reach it. Because multiRequest is set, its posts skip the isLoading gate.
	/// </summary>
	public static GGMethod getMutilRequest ()
	{
		GGMethod ins = new GGMethod ();
		ins.multiRequest = true;
		ins.SERVER_GAME = getInstance ().SERVER_GAME;
		ins.sessionID = getInstance ().sessionID;
		return ins;
	}


	/// <summary>
	/// Decodes a protobuf payload into T with PbMethodSerializer, such as the data bytes a handler
	/// receives in downloadComplete.
	/// </summary>
	public static T parse<T> (byte[] data)
	{
		MemoryStream mstream = new MemoryStream (data);
		PbMethodSerializer method = new PbMethodSerializer ();
		return (T)method.Deserialize (mstream, null, typeof(T));
	}

	/// <summary>
	/// Serializes the CommonVector, wraps the bytes as the request's single action and posts it to
	/// SERVER_GAME.
	/// </summary>
	public void sendCommonVector (int actionId, CommonVector common, ADownload handler)
	{
		MemoryStream comstream = new MemoryStream ();
		PbMethodSerializer commethod = new PbMethodSerializer ();
		commethod.Serialize (comstream, common);
		byte[] data = comstream.ToArray ();
		pbmethod.RequestData request = new pbmethod.RequestData ();
		request.action = new pbmethod.Action ();
		request.action.actionId = actionId;
		request.action.data = data;
		post (request, handler);
	}

	/// <summary>
	/// Builds the same action as sendCommonVector without sending it, so several can be batched
	/// with sendSomeRequest.
	/// </summary>
	public pbmethod.Action genAction (int actionId, CommonVector common)
	{
		MemoryStream comstream = new MemoryStream ();
		PbMethodSerializer commethod = new PbMethodSerializer ();
		commethod.Serialize (comstream, common);
		byte[] data = comstream.ToArray ();
		pbmethod.Action act = new pbmethod.Action ();
		act.actionId = actionId;
		act.data = data;
		return act;
	}

	/// <summary>
	/// Same as the three-argument overload, but posts to the URL the caller passes instead of
	/// SERVER_GAME.
	/// </summary>
	public void sendCommonVector (int actionId, CommonVector common, String url, ADownload handler)
	{
		MemoryStream comstream = new MemoryStream ();
		PbMethodSerializer commethod = new PbMethodSerializer ();
		commethod.Serialize (comstream, common);
		byte[] data = comstream.ToArray ();
		pbmethod.RequestData request = new pbmethod.RequestData ();
		request.action = new pbmethod.Action ();
		request.action.actionId = actionId;
		request.action.data = data;
		post (url, request, handler);
	}

	public void sendRequest (int actionId, byte[] data, ADownload handler)
	{
		pbmethod.RequestData request = new pbmethod.RequestData ();
		request.action = new pbmethod.Action ();
		request.action.actionId = actionId;
		request.action.data = data;
		post (request, handler);
	}

	/// <summary>
	/// Batch form: action stays null and the actions go into newAction in list order. In the
	/// single-request path post then logs all their ids, and each reply action still reaches the
	/// handler separately.
	/// </summary>
	public void sendSomeRequest (List<pbmethod.Action> lstAct, ADownload handler)
	{
		pbmethod.RequestData request = new pbmethod.RequestData ();
		request.action = null;
		for (int i = 0; i < lstAct.Count; i++) {
			request.newAction.Add (lstAct [i]);
		}
		post (request, handler);
	}

	/// <summary>
	/// Leaves data unset, for batching actions that carry no payload.
	/// </summary>
	public pbmethod.Action genActionNoData (int actionId)
	{
		pbmethod.Action action = new pbmethod.Action ();
		action.actionId = actionId;
		return action;
	}

	public void sendNoData (int actionId, ADownload handler)
	{
		pbmethod.RequestData request = new pbmethod.RequestData ();
		request.action = new pbmethod.Action ();
		request.action.actionId = actionId;
		post (request, handler);
	}

	public void post (pbmethod.RequestData mRequest, ADownload handler)
	{
		post (SERVER_GAME, mRequest, handler);
	}

	/// <summary>
	/// In multi-request mode the request is always sent. Otherwise it is sent only while no request
	/// from this object is pending. A call made while isLoading is true is dropped without any
	/// callback. isLoading takes ShowLoading's return value, so a false return leaves the gate open
	/// for the next call.
	/// </summary>
	public void post (String url, pbmethod.RequestData mRequest, ADownload handler)
	{
		if (multiRequest) {			
			mRequest.session = sessionID;

			MemoryStream mstream = new MemoryStream ();
			PbMethodSerializer method = new PbMethodSerializer ();
			method.Serialize (mstream, mRequest);			
			byte[] postData = mstream.ToArray ();
			PbMethodSerializer deserialize = new PbMethodSerializer ();
			WWWForm form = new WWWForm ();
			WWW www = new WWW (url, postData, form.headers);
			// Replies go to whichever handler was stored last, because a single field holds it.
			mHandler = handler;
			if (mRequest.action != null) {
				Debug.Log ("send action = " + mRequest.action.actionId);
			}
			handler.StartCoroutine (WaitForRequest (www));			
		} else if (!isLoading) {
			isLoading = handler.ShowLoading ();

			mRequest.session = sessionID;

			MemoryStream mstream = new MemoryStream ();
			PbMethodSerializer method = new PbMethodSerializer ();
			method.Serialize (mstream, mRequest);			
			byte[] postData = mstream.ToArray ();
			PbMethodSerializer deserialize = new PbMethodSerializer ();
			WWWForm form = new WWWForm ();
			WWW www = new WWW (url, postData, form.headers);
			mHandler = handler;
			if (mRequest.action != null) {
				Debug.Log ("send action = " + mRequest.action.actionId);
				
			} else {
				
				int[] x = new int[ mRequest.newAction.Count];
				String datas = "send action ";
				for (int i = 0; i < mRequest.newAction.Count; i++) {
					datas += (mRequest.newAction [i].actionId + " ");
					
				}
				Debug.Log (datas);
			}
			handler.StartCoroutine (WaitForRequest (www));			
		} 
	}

	/// <summary>
	/// Yields until the WWW completes, then resets isLoading even on error so the next post is
	/// accepted. On success each action in the ResponseData reaches downloadComplete in response
	/// order. On a network error a one-second toast is shown instead. The WWW is disposed in both
	/// cases.
	/// </summary>
	private IEnumerator WaitForRequest (WWW www)
	{

		yield return www;
		isLoading = false;
		mHandler.HiddenLoading ();
		// check for errors
		if (www.error == null) {

			MemoryStream ms = new MemoryStream (www.bytes);
			PbMethodSerializer method = new PbMethodSerializer ();
			pbmethod.ResponseData response = (pbmethod.ResponseData)method.Deserialize (ms, null, typeof(pbmethod.ResponseData));
			foreach (pbmethod.Action mAction in response.aAction) {
				Debug.Log ("Action: " + mAction.actionId);
				mHandler.downloadComplete (mAction.actionId, mAction.data);
			}
		} else {
			mHandler.toastMsg ("Không thể  kết nối đến hệ thống.Vui lòng kiểm tra lại kết nối mạng!!!",1f);
		}    
		www.Dispose ();
	}
}
