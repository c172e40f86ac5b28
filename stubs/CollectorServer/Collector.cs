// Stands in for the analytics collector that the SDK's GAHTTPApi and SdkErrorTask post to: it checks the
// base64 HMAC-SHA256 of each body (Authorization header) against its secret key, answers {base}/{game}/init
// with the server's time and the init fields it was started with (remote configs), keeps what is posted to
// {base}/{game}/events, and answers 401 to a wrong signature and 400 to JSON it cannot read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class Collector : IDisposable
{
	readonly HttpListener listener = new HttpListener ();
	readonly byte [] secretKey;
	readonly JsonObject initFields;

	public Collector (int port, string secretKey, string initFields = null)
	{
		this.secretKey = Encoding.UTF8.GetBytes (secretKey);
		this.initFields = initFields == null ? new JsonObject () : JsonNode.Parse (initFields).AsObject ();
		Url = $"http://{IPAddress.Loopback}:{port}";
		listener.Prefixes.Add (Url + "/");
		listener.Start ();
		new Thread (Serve) { IsBackground = true }.Start ();
	}

	public string Url { get; }

	public List<JsonNode> Events { get; } = new List<JsonNode> ();

	public static void Main (string [] args)
	{
		if (args.Length < 2) {
			Console.Error.WriteLine ("usage: CollectorServer PORT SECRET_KEY [INIT_FIELDS_JSON, e.g. {\"configs\":{\"difficulty\":\"hard\"}}]");
			Environment.Exit (2);
		}
		using var collector = new Collector (int.Parse (args [0]), args [1], args.Length > 2 ? args [2] : null);
		Console.WriteLine ("collector listening at " + collector.Url);
		Thread.Sleep (Timeout.Infinite);
	}

	void Serve ()
	{
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext ();
			} catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException) {
				return;
			}
			var (status, answer) = Answer (context.Request);
			Console.WriteLine ($"{context.Request.Url.AbsolutePath} -> {status} {answer.ToJsonString ()}");
			var bytes = Encoding.UTF8.GetBytes (answer.ToJsonString ());
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write (bytes);
			context.Response.Close ();
		}
	}

	(int, JsonObject) Answer (HttpListenerRequest request)
	{
		var body = new MemoryStream ();
		request.InputStream.CopyTo (body);
		var payload = body.ToArray ();
		if (request.Headers ["Authorization"] != Convert.ToBase64String (HMACSHA256.HashData (secretKey, payload)))
			return (401, Error ("wrong signature"));
		JsonNode json;
		try {
			Stream text = new MemoryStream (payload);
			if (request.Headers ["Content-Encoding"] == "gzip")
				text = new GZipStream (text, CompressionMode.Decompress);
			json = JsonNode.Parse (text);
		} catch (Exception e) when (e is JsonException or InvalidDataException) {
			return (400, Error ("unreadable JSON"));
		}
		switch (request.Url.Segments.Last ()) {
		case "init" when json is JsonObject:
			var answer = (JsonObject) initFields.DeepClone ();
			answer ["server_ts"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
			return (200, answer);
		case "events" when json is JsonArray events:
			lock (Events) {
				Events.AddRange (events.Select (e => e?.DeepClone ()));
				return (200, new JsonObject { ["kept"] = Events.Count });
			}
		case "init" or "events":
			return (400, Error ("init takes a JSON object, events a JSON array"));
		default:
			return (404, Error ("no such path"));
		}
	}

	static JsonObject Error (string message) => new JsonObject { ["error"] = message };

	public void Dispose () => listener.Close ();
}
