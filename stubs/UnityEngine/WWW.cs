// Stand-in for the engine's web request (UnityEngine.WWW, WWWForm): posts for real over HTTP in the background;
// a coroutine yielding it resumes once the reply is in. Not the engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		public Dictionary<string, string> headers = new Dictionary<string, string>();
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly HttpRequestMessage request;
		readonly Task task;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
			foreach (KeyValuePair<string, string> h in headers) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = send(request);
		}

		async Task send(HttpRequestMessage request)
		{
			try
			{
				HttpResponseMessage reply = await client.SendAsync(request);
				bytes = await reply.Content.ReadAsByteArrayAsync();
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception ex) { error = ex.Message; }
		}

		/// <summary>A frame lasts its real 0.02 s while the reply is awaited.</summary>
		public override bool keepWaiting { get { return !task.Wait(TimeSpan.FromSeconds(Time.unscaledDeltaTime)); } }

		/// <summary>Frees the request and its posted data.</summary>
		public void Dispose() { request.Dispose(); }
	}
}
