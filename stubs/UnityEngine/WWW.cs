// Stand-in for UnityEngine.WWW: a real HTTP request (POST with postData, else GET) on a background task; fails at once when Engine.offline.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		volatile bool done;
		Task fetch;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url, byte[] postData) {
			if (Engine.offline) {
				failure = "Cannot resolve destination host";
				done = true;
				return;
			}
			fetch = Task.Run(() => Fetch(url, postData));
		}

		async Task Fetch(string url, byte[] postData) {
			try {
				HttpResponseMessage response;
				if (postData != null) {
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					response = await client.PostAsync(url, content);
				} else {
					response = await client.GetAsync(url);
				}
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
		}

		// null when the request succeeded.
		public string error { get { return done ? failure : null; } }

		public byte[] bytes { get { return done ? data : new byte[0]; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		// Frames are not paced in real time, so a coroutine waiting on the request holds its frame until the reply
		// (or the client's timeout) comes, as a loopback reply would arrive within a frame or two.
		public override bool keepWaiting { get { if (!done) fetch.Wait(); return !done; } }
	}
}
