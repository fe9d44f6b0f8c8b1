// Stand-in for the publisher's web service (Services.asmx), on 127.0.0.1: RequestIdMethod answers a new
// id, ActionMethod and SaveTokenMethod are recorded, GetAdInfoMethod answers the ad units of ads.json.
// Each call prints one line. It decodes nothing: each call's param is kept as it came.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebService
{
	public static class AdsService
	{
		/// <summary>Each call as it came: the method's name and its param field.</summary>
		public static readonly List<KeyValuePair<string, string>> calls = new List<KeyValuePair<string, string>>();

		/// <summary>Listens on a free port of 127.0.0.1 and returns the service's address.</summary>
		public static string Start()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
					Answer(listener.GetContext());
			}) { IsBackground = true }.Start();
			return "http://127.0.0.1:" + port + "/ads/Services.asmx";
		}

		static void Answer(HttpListenerContext context)
		{
			string method = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1];
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string param = null;
			foreach (string field in body.Split('&'))
				if (field.StartsWith("param="))
					param = WebUtility.UrlDecode(field.Substring(6));
			string reply = "{\"ErrorCode\":0}";
			if (method == "RequestIdMethod")
				reply = "{\"ErrorCode\":0,\"Id\":\"" + Guid.NewGuid().ToString("N") + "\"}";
			else if (method == "GetAdInfoMethod")
				reply = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "WebService", "ads.json"));
			else if (method != "ActionMethod" && method != "SaveTokenMethod")
				context.Response.StatusCode = 404;
			lock (calls)
				calls.Add(new KeyValuePair<string, string>(method, param));
			Console.WriteLine("service: " + method + " -> " + (context.Response.StatusCode == 404 ? "404" : reply));
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
