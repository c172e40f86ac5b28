/*
 * Runs the SDK's HTTP API against a Collector listening on a free loopback port. xUnit makes a new
 * class instance for each test, so each test gets a fresh collector, points the shared GAHTTPApi
 * instance at its Url and disposes it at the end. The collector checks signatures with the same
 * secret as BindingTests and answers init with fixed remote configs. That lets the tests check
 * both the API's answers and what the collector kept.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Android.Runtime;
using Com.Quavoro.Sdk.Events;
using Com.Quavoro.Sdk.Http;
using Com.Quavoro.Sdk.State;
using Com.Quavoro.Sdk.Utilities;
using Org.Json;
using Xunit;
using static BindingTests;

public sealed class HttpTests : IDisposable
{
	/// <summary>
	/// This JSON is the collector's init answer. The init test reads its configs and its A/B id and
	/// variant back through GAState.
	/// </summary>
	readonly Collector collector = new Collector (FreePort (), SecretKey, "{\"configs\":{\"difficulty\":\"hard\",\"lives\":3},\"ab_id\":\"test1\",\"ab_variant_id\":\"b\"}");
	readonly GAHTTPApi api = GAHTTPApi.Instance;

	public HttpTests ()
	{
		Initialize ();
		api.SetBaseUrl (collector.Url);
	}

	public void Dispose () => collector.Dispose ();

	static int FreePort ()
	{
		// Binding to port 0 lets the OS pick a free port. The listener is stopped so the collector
		// can bind that port.
		var listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop ();
		return port;
	}

	internal static void Initialize ()
	{
		GAState.SetKeys (GameKey, SecretKey);
		// The internal initialization runs once per process, while the keys are set on every call
		// because other tests change them.
		if (!GAState.Initialized)
			GAState.InternalInitialize ();
	}

	// The remote configs event can only be reached from an instance.
	sealed class StateWatcher : GAState
	{
		/// <summary>
		/// Wraps no Java object, since the handle is zero and not owned. The instance only serves
		/// to subscribe to the RemoteConfigs event.
		/// </summary>
		public StateWatcher () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {}
	}

	sealed class ErrorTask : SdkErrorTask
	{
		/// <summary>
		/// The payload is signed with the test secret, which the collector checks.
		/// </summary>
		public ErrorTask (string url, byte [] payload) : base (url, "sdk_error", payload, GAUtilities.Hmac (SecretKey, payload)) {}

		public string PostAndReadAnswer ()
		{
			// Runs the call on this thread and hands the connection to OnPostExecute, then returns
			// the Body left after it.
			OnPostExecute ((Java.Net.HttpURLConnection) Call ());
			return Body;
		}
	}

	[Fact]
	public void InitGetsOkWithServerTimeAndRemoteConfigs ()
	{
		int told = 0;
		EventHandler handler = (sender, e) => told++;
		var watcher = new StateWatcher ();
		watcher.RemoteConfigs += handler;
		var init = api.RequestInitReturningDict ("");
		// The handler is removed before the second init, so told equals 1 only if the first init
		// raised the event exactly once.
		watcher.RemoteConfigs -= handler;
		api.RequestInitReturningDict ("");

		Assert.Equal (EGAHTTPApiResponse.Ok, init.Response);
		// The collector answers its own clock.
		var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
		Assert.InRange ((long) JsonNode.Parse (init.Json.ToString ()) ["server_ts"], now - 5, now + 5);
		Assert.Equal (1, told);
		Assert.True (GAState.IsRemoteConfigsReady && GAState.IsEnabled);
		// A missing key falls back to the default passed in, and the number 3 comes back as the
		// string "3".
		Assert.Equal (("hard", "3", "easy"), (GAState.GetRemoteConfigsStringValue ("difficulty", "easy"), GAState.GetRemoteConfigsStringValue ("lives", "1"), GAState.GetRemoteConfigsStringValue ("speed", "easy")));
		Assert.Equal (("test1", "b"), (GAState.ABTestingId, GAState.ABTestingVariantId));
	}

	[Fact]
	public void EventsAreKeptByTheCollector ()
	{
		var sent = api.SendEventsInArray (new List<JSONObject> { GAUtilities.Dictionary ("{\"event_id\":\"quest:start\"}"), GAUtilities.Dictionary ("{\"event_id\":\"quest:end\"}") });

		Assert.Equal (EGAHTTPApiResponse.Ok, sent.Response);
		// The collector answers how many events it kept.
		Assert.Equal ("{\"kept\":2}", sent.Json.ToString ());
		Assert.Equal ("quest:end", (string) collector.Events [1] ["event_id"]);
	}

	[Fact]
	public void SdkErrorEventsArePostedAndAnswered ()
	{
		api.SendSdkErrorEvent (EGASdkErrorCategory.Http, EGASdkErrorArea.EventsHttp, EGASdkErrorAction.InvalidString, "no answer", GameKey, SecretKey);
		// The count of 2 in the answer includes the SDK error event sent just before.
		var answer = new ErrorTask ($"{collector.Url}/{GameKey}/events", api.CreatePayloadData ("[{\"category\":\"sdk_error\"}]", true)).PostAndReadAnswer ();

		Assert.Equal ("InvalidString", (string) collector.Events [0] ["error_action"]);
		Assert.Equal ("{\"kept\":2}", answer);
	}

	[Fact]
	public void WrongSignatureIsUnauthorized ()
	{
		GAState.SetKeys (GameKey, "wrongsecret99");
		var sent = api.SendEventsInArray (new List<JSONObject> { GAUtilities.Dictionary ("{\"event_id\":\"quest:start\"}") });
		// The keys are restored before any assertion, so a failed assertion cannot leave later
		// tests signing with the wrong secret.
		GAState.SetKeys (GameKey, SecretKey);

		Assert.Equal (EGAHTTPApiResponse.Unauthorized, sent.Response);
		Assert.Empty (collector.Events);
	}

	[Fact]
	public void StoppedServerGivesNoResponse ()
	{
		// With the collector closed before the call, init finds nothing listening and reports
		// NoResponse.
		collector.Dispose ();

		Assert.Equal (EGAHTTPApiResponse.NoResponse, api.RequestInitReturningDict ("").Response);
	}
}
