// Stands in for the game's server: the HTTP listener and the routes of the client<->server protocol
// (actions, login, system tables, asset images, match files, about pages), and the chat server stand-in's routes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class GameError : Exception
	{
		public string Code;
		public GameError(string code) : base(code) { Code = code; }
	}

	public class Server
	{
		public int Port;
		public Store Store;
		public Chat Chat = new Chat();
		HttpListener listener;
		Thread loop;

		static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

		public static Server Start(int port)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var server = new Server();
			server.Port = port;
			server.Store = new Store(Path.Combine(AppContext.BaseDirectory, "data"));
			server.listener = new HttpListener();
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			server.loop = new Thread(server.Listen) { IsBackground = true };
			server.loop.Start();
			return server;
		}

		public void Stop()
		{
			listener.Stop();
			listener.Close();
		}

		void Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				string path = ctx.Request.Url.AbsolutePath;
				if (path.EndsWith("code_v12/actionrequest.php"))
					Reply(ctx, 200, "application/json", Answer(() => Actions.Batch(Store, Form(ctx.Request, "batchrequest"))));
				else if (path.EndsWith("code_v12/loginrequest.php"))
					Reply(ctx, 200, "application/json", Answer(() => Login.Handle(Store, Form(ctx.Request, "loginrequest"))));
				else if (path.EndsWith("code_v12/systemdata.php"))
					Reply(ctx, 200, "application/json", Encoding.UTF8.GetBytes(Store.Sys.ToString(Newtonsoft.Json.Formatting.None)));
				else if (path.StartsWith("/assets/"))
					Reply(ctx, 200, "image/png", BlankPng);
				else if (path.StartsWith("/matchfiles/"))
				{
					string text;
					lock (Store.Gate) { text = Match.File(Store, Uri.UnescapeDataString(path.Substring("/matchfiles/".Length))); }
					if (text == null) Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such match"));
					else Reply(ctx, 200, "text/plain", Encoding.UTF8.GetBytes(text));
				}
				else if (path.StartsWith("/chat/"))
				{
					JObject req = JObject.Parse(Form(ctx.Request, "chatrequest") ?? "{}");
					Reply(ctx, 200, "application/json", Encoding.UTF8.GetBytes(Chat.Handle(path.Substring("/chat/".Length), req).ToString(Newtonsoft.Json.Formatting.None)));
				}
				else if (path.StartsWith("/about/"))
				{
					string page = WebUtility.HtmlEncode(path.Substring("/about/".Length));
					Reply(ctx, 200, "text/html", Encoding.UTF8.GetBytes("<html><body><h1>" + page + "</h1><p>Local game server stand-in.</p></body></html>"));
				}
				else Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				try { Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message)); } catch (Exception) { }
			}
		}

		byte[] Answer(Func<JObject> work)
		{
			JObject res;
			lock (Store.Gate) { res = work(); }
			return Encoding.UTF8.GetBytes(res.ToString(Newtonsoft.Json.Formatting.None));
		}

		static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}

		// The field from an urlencoded or multipart form body.
		static string Form(HttpListenerRequest req, string field)
		{
			string body;
			using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
			string type = req.ContentType ?? string.Empty;
			int b = type.IndexOf("boundary=");
			if (type.StartsWith("multipart/form-data") && b >= 0)
			{
				string boundary = "--" + type.Substring(b + 9).Trim('"');
				foreach (string part in body.Split(boundary))
				{
					int head = part.IndexOf("\r\n\r\n");
					if (head < 0 || !part.Substring(0, head).Contains("name=\"" + field + "\"")) continue;
					return part.Substring(head + 4).TrimEnd('\r', '\n', '-');
				}
				return null;
			}
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == field)
					return Uri.UnescapeDataString(pair.Substring(eq + 1).Replace("+", "%20"));
			}
			return null;
		}

		static string FromBase64(string s)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(s.Trim().Replace(' ', '+')));
		}

		// The base64 JSON of the action request batch.
		public static JObject DecodeBatch(string form)
		{
			if (string.IsNullOrEmpty(form)) throw new GameError("#9001");
			return JObject.Parse(FromBase64(form));
		}

		// "<base64 of json>.<hex md5 of json>" -> the JSON action, "#9002" when the digest does not match.
		public static JObject DecodeSigned(string signed)
		{
			if (string.IsNullOrEmpty(signed)) throw new GameError("#9001");
			int dot = signed.LastIndexOf('.');
			if (dot < 0) throw new GameError("#9002");
			string json = FromBase64(signed.Substring(0, dot));
			string digest = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(json))).ToLowerInvariant();
			if (digest != signed.Substring(dot + 1).Trim().ToLowerInvariant()) throw new GameError("#9002");
			return JObject.Parse(json);
		}

		public static JObject Response(string error, string retType, JObject retData)
		{
			return new JObject { ["error"] = error, ["ret_type"] = retType ?? string.Empty, ["ret_data"] = retData ?? new JObject() };
		}
	}
}
