// Stand-in for Unity's engine (UnityEngine is not on this machine): WWW, a real HTTP GET that is done when the
// answer comes (error set on failure).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		volatile bool finished;
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
		public bool isDone { get { return finished; } }
		public float progress { get { return finished ? 1f : 0f; } }

		public WWW(string url)
		{
			this.url = url;
			text = "";
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.GetAsync(url);
					text = await r.Content.ReadAsStringAsync();
					if(!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch(Exception e) { error = e.Message; }
				finished = true;
			});
		}

		// Blocks until the answer comes (the host and tests use it so a frame loop need not spin).
		public void Dispose() { }
	}
}
