// Replaces com/quavoro/sdk/http/GAHTTPApi and com/quavoro/sdk/events/SdkErrorTask of the bound Java SDK,
// which cannot be had: they post JSON (gzipped when asked), signed with the HMAC-SHA256 of GAState's secret
// key in the Authorization header, to the collector at the base URL (one path a kind of request:
// {base}/{game key}/init and {base}/{game key}/events), and tell what became of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using com.quavoro.sdk.events;
using com.quavoro.sdk.state;
using com.quavoro.sdk.utilities;
using com.quavoro.sdk.validators;

namespace com.quavoro.sdk.http
{
	class GAHTTPApi
	{
		static readonly GAHTTPApi instance = new GAHTTPApi ();
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		string baseUrl;

		public static GAHTTPApi getInstance () => instance;

		public void setBaseUrl (string url) => baseUrl = url?.TrimEnd ('/');

		public byte [] createPayloadData (string payload, bool gzip) => gzip ? GAUtilities.gzipCompress (payload) : Encoding.UTF8.GetBytes (payload);

		// An accepted answer goes to GAState: server time, A/B test and remote configs.
		public GAHTTPApiResponseJSONObjectPair requestInitReturningDict (string configsHash)
		{
			var request = GAState.getInitAnnotations ();
			request ["configs_hash"] = configsHash;
			var pair = Send ("init", request.ToJsonString (), false);
			if (pair.response == EGAHTTPApiResponse.Ok)
				GAState.onInitAnswer (pair.json);
			return pair;
		}

		public GAHTTPApiResponseJSONObjectPair sendEventsInArray (List<object> events) => Send ("events", GAUtilities.jsonString (events), true);

		public void sendSdkErrorEvent (EGASdkErrorCategory category, EGASdkErrorArea area, EGASdkErrorAction action, EGASdkErrorParameter parameter, string reason, string gameKey, string secretKey)
		{
			if (!GAState.useErrorReporting () || !GAValidator.validateSdkErrorEvent (gameKey, secretKey, category, area, action))
				return;
			var error = GAState.getSdkErrorEventAnnotations ();
			error ["error_category"] = category.ToString ();
			error ["error_area"] = area.ToString ();
			error ["error_action"] = action.ToString ();
			error ["error_parameter"] = parameter?.ToString ();
			error ["reason"] = reason;
			var payload = createPayloadData (new JsonArray (error).ToJsonString (), true);
			var task = new SdkErrorTask (Url ("events", gameKey), category.ToString (), payload, GAUtilities.hmac (secretKey, payload));
			task.onPostExecute (task.call ());
		}

		public void sendSdkErrorEvent (EGASdkErrorCategory category, EGASdkErrorArea area, EGASdkErrorAction action, string reason, string gameKey, string secretKey) =>
			sendSdkErrorEvent (category, area, action, null, reason, gameKey, secretKey);

		string Url (string kind, string gameKey) => $"{baseUrl}/{gameKey}/{kind}";

		GAHTTPApiResponseJSONObjectPair Send (string kind, string json, bool gzip)
		{
			var payload = createPayloadData (json, gzip);
			var answer = Post (Url (kind, GAState.getGameKey ()), payload, GAUtilities.hmac (GAState.getSecretKey () ?? "", payload));
			var pair = new GAHTTPApiResponseJSONObjectPair (this);
			pair.response = (int?) answer?.StatusCode switch {
				null => EGAHTTPApiResponse.NoResponse,
				200 or 201 => EGAHTTPApiResponse.Ok,
				400 => EGAHTTPApiResponse.BadRequest,
				401 => EGAHTTPApiResponse.Unauthorized,
				_ => EGAHTTPApiResponse.UnknownResponseCode,
			};
			if (answer != null) {
				pair.json = GAUtilities.dictionary (Text (answer));
				if (pair.json == null && pair.response == EGAHTTPApiResponse.Ok)
					pair.response = EGAHTTPApiResponse.JsonDecodeFailed;
			}
			return pair;
		}

		// Posts the payload with its signature; null when no answer comes.
		internal static HttpResponseMessage Post (string url, byte [] payload, string hmac)
		{
			try {
				var request = new HttpRequestMessage (HttpMethod.Post, url) { Content = new ByteArrayContent (payload) };
				request.Headers.TryAddWithoutValidation ("Authorization", hmac);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue ("application/json");
				if (payload is [0x1f, 0x8b, ..])
					request.Content.Headers.ContentEncoding.Add ("gzip");
				return client.Send (request);
			} catch (Exception e) when (e is HttpRequestException or TaskCanceledException or InvalidOperationException or UriFormatException) {
				return null;
			}
		}

		internal static string Text (HttpResponseMessage answer) => new StreamReader (answer.Content.ReadAsStream ()).ReadToEnd ();

		public class GAHTTPApiResponseJSONObjectPair
		{
			public EGAHTTPApiResponse response;
			public JsonObject json;

			public GAHTTPApiResponseJSONObjectPair (GAHTTPApi outer) {}
		}
	}
}

namespace com.quavoro.sdk.events
{
	// A callable that posts an SDK error event; onPostExecute reads the collector's answer into body.
	class SdkErrorTask
	{
		public string url, type, hashHmac, body;
		public byte [] payloadData;

		public SdkErrorTask (string url, string type, byte [] payloadData, string hashHmac)
		{
			this.url = url;
			this.type = type;
			this.payloadData = payloadData;
			this.hashHmac = hashHmac;
		}

		public HttpResponseMessage call () => http.GAHTTPApi.Post (url, payloadData, hashHmac);

		public void onPostExecute (HttpResponseMessage connection)
		{
			body = connection == null ? null : http.GAHTTPApi.Text (connection);
			if (connection?.IsSuccessStatusCode != true)
				GAState.Warn ($"sdk error event ({type}) not accepted: {(int?) connection?.StatusCode} {body}");
		}
	}
}
