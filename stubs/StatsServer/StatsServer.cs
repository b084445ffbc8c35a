// Stands in for the stats server MetricManager talks to: an HttpListener on 127.0.0.1. "t=2" answers
// "<address>|<a new id>", "t=3" (a bonus check) answers the next bonus queued, whatever the id in "d"
// (the game checks once a start, and on a first start before its id is known), in the nine-field form
// ("NULL|0|0|0|0|0|0|0|0" when none), "t=0" (a run's metrics) answers "<address>|<the server time in
// seconds>" (the time the share buttons are offered against), anything else answers the address. Each request is printed.
// The address ends in "?" as the game appends its query to it, and its path holds ".com" because
// MetricManager keeps only answered addresses that contain "http://" and ".com".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class StatsServer
{
	const string NoBonus = "NULL|0|0|0|0|0|0|0|0";

	static readonly object gate = new object();
	static readonly Queue<string> bonuses = new Queue<string>();
	static HttpListener listener;
	static string address;
	static int lastId;

	public static bool Running { get { return listener != null; } }

	// Starts the server (once) and returns its address, the value for the serverAddress PlayerPrefs.
	public static string Start()
	{
		lock (gate)
		{
			if (listener == null)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();

				listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				address = "http://127.0.0.1:" + port + "/stats.com/?";
				Thread thread = new Thread(Serve);
				thread.IsBackground = true;
				thread.Start();
			}
			return address;
		}
	}

	// The operator's grant (the host's bonus command): the next "t=3" request answers this bonus (a message, or
	// null for none, then orbs and the upgrades MetricManager reads, in its order).
	public static void QueueBonus(string message, int orbs, int musket = 0, int shotgun = 0, int raygun = 0, int defenses = 0, int soundwave = 0, int caneTime = 0, int infuriate = 0)
	{
		string bonus = string.Join("|", message ?? "NULL", orbs, musket, shotgun, raygun, defenses, soundwave, caneTime, infuriate);
		lock (gate)
			bonuses.Enqueue(bonus);
	}

	static void Serve()
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				string answer = Answer(context.Request.QueryString["t"]);
				Console.WriteLine("stats server: " + context.Request.RawUrl + " -> " + answer);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "text/plain; charset=utf-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine("stats server: " + e.Message);
			}
		}
	}

	static string Answer(string type)
	{
		lock (gate)
		{
			if (type == "2")
			{
				lastId++;
				return address + "|" + lastId;
			}
			if (type == "3")
				return bonuses.Count > 0 ? bonuses.Dequeue() : NoBonus;
			if (type == "0")
				return address + "|" + DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			return address;
		}
	}
}
