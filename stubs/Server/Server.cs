// Stand-in for the game's server: a console program on 127.0.0.1 (port 8642, or the first argument).
// "identify" gives each new deviceUniqueIdentifier the next id and answers it with a username;
// "log" records and prints the event; anything else is 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public static class Server {
	/// <summary>
	/// Each logged event as "EVENT from ID".
	/// </summary>
	public static readonly List<string> Events = new List<string>();
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	public static void Main(string[] args) {
		string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8642") + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("Server stand-in listening on " + prefix);
		while (true) {
			HttpListenerContext context = listener.GetContext();
			var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string answer = "<response/>";
			switch (context.Request.Url.AbsolutePath) {
				case "/identify":
					string device = form["deviceUniqueIdentifier"] ?? "";
					int id;
					if (!ids.TryGetValue(device, out id)) {
						ids[device] = id = ids.Count + 1;
					}
					Console.WriteLine("identify: " + form["deviceName"] + " (" + device + ") is id " + id);
					answer = "<response><id>" + id + "</id><username>Player" + id + "</username></response>";
					break;
				case "/log":
					lock (Events) {
						Events.Add(form["event"] + " from " + form["id"]);
					}
					Console.WriteLine("log: " + form["event"] + " from id " + form["id"]);
					break;
				default:
					context.Response.StatusCode = 404;
					answer = "";
					break;
			}
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
