// The SDK binding's example: a few of its jobs, then an init request and two events posted to the collector,
// whose base URL comes from the first argument or QUAVORO_COLLECTOR_URL, and its secret key from the second.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Com.Quavoro.Sdk.Http;
using Com.Quavoro.Sdk.State;
using Com.Quavoro.Sdk.Utilities;
using Com.Quavoro.Sdk.Validators;
using Org.Json;

static class Program
{
	const string GameKey = "vikingtales01";

	static void Main (string [] args)
	{
		string url = args.ElementAtOrDefault (0) ?? Environment.GetEnvironmentVariable ("QUAVORO_COLLECTOR_URL") ?? "http://localhost:5099";
		// With no second argument the key is examplesecret01; the same key also signs the hmac
		// printed further down.
		string secretKey = args.ElementAtOrDefault (1) ?? "examplesecret01";

		GAState.SetKeys (GameKey, secretKey);
		GAState.SetBuild ("1.0.3");
		GAState.SetAvailableCustomDimensions01 ("warrior", "mage");
		GAState.SetCustomDimension01 ("mage");
		// thief is not in the list given to SetAvailableCustomDimensions01; the next line prints
		// which value Dimension01 holds after this call.
		GAState.SetCustomDimension01 ("thief");
		Console.WriteLine ($"game key {GAState.GameKey}, dimension01 {GAState.Dimension01} (thief is not allowed)");
		// 7 is wrapped as a Java Integer by hand, while 12.5 and "Ragnar" become Java.Lang.Object
		// through its implicit double and string conversions.
		GAState.GlobalCustomEventFields = new Dictionary<string, Java.Lang.Object> { ["kills"] = new Java.Lang.Integer (7), ["gold"] = 12.5, ["hero"] = "Ragnar" };
		Console.WriteLine ($"custom fields: {string.Join (", ", GAState.GlobalCustomEventFields.Select (f => $"{f.Key}={f.Value}"))}");

		// Each validator runs twice, once on a plain input and once with one part changed: a
		// lower-case currency, then a design id with an empty middle segment.
		Show ("business USD 199", GAValidator.ValidateBusinessEvent ("USD", 199, "shop", "weapon", "axe", "", "", ""));
		Show ("business usd 199", GAValidator.ValidateBusinessEvent ("usd", 199, "shop", "weapon", "axe", "", "", ""));
		Show ("design quest:forest:start", GAValidator.ValidateDesignEvent ("quest:forest:start"));
		Show ("design quest::start", GAValidator.ValidateDesignEvent ("quest::start"));

		var payload = Encoding.UTF8.GetBytes ("[{\"event_id\":\"quest:forest:start\"}]");
		Console.WriteLine ($"hmac of the payload: {GAUtilities.Hmac (secretKey, payload)}");
		// "Viking Tales " is 13 characters, so the text is 260 characters long; the line below
		// prints the compressed size and whether decompression gives the text back unchanged.
		var text = string.Concat (Enumerable.Repeat ("Viking Tales ", 20));
		var packed = GAUtilities.GzipCompress (text);
		Console.WriteLine ($"gzip: {text.Length} characters -> {packed.Length} bytes -> back equal: {GAUtilities.GzipDecompress (packed) == text}");

		var api = GAHTTPApi.Instance;
		api.SetBaseUrl (url);
		GAState.InternalInitialize ();
		var init = api.RequestInitReturningDict ("");
		Console.WriteLine ($"init at {url}: {init.Response} {init.Json}");
		var sent = api.SendEventsInArray (new List<JSONObject> {
			Event ("\"category\":\"design\",\"event_id\":\"quest:forest:start\""),
			Event ("\"category\":\"business\",\"currency\":\"USD\",\"amount\":199,\"item_id\":\"axe\""),
		});
		Console.WriteLine ($"two events: {sent.Response} {sent.Json}");
		// The game key stays the same and only the secret is replaced before the last init
		// request.
		GAState.SetKeys (GameKey, "wrongsecret99");
		Console.WriteLine ($"init with a wrong secret key: {api.RequestInitReturningDict ("").Response}");
	}

	/// <summary>
	/// A null ValidationResult counts as valid; any other result is printed through its own string
	/// form.
	/// </summary>
	static void Show (string what, ValidationResult result) => Console.WriteLine ($"{what}: {(result == null ? "valid" : "refused, " + result)}");

	// The event's own fields joined to the annotations that every event carries.
	static JSONObject Event (string fields) => GAUtilities.Dictionary ("{" + fields + "," + GAState.EventAnnotations.ToString ().Substring (1));
}
