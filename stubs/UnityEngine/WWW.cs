// Stand-in for Unity's engine (UnityEngine is not on this machine): WWW, a real HTTP GET that is done when the
// answer comes (error set on failure).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		volatile bool finished;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return finished; } }

		public WWW(string url)
		{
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
	}
}
