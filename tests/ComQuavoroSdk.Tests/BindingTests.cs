/*
 * Checks the bound SDK's static state, validators, utilities and error enums by calling the
 * binding directly and asserting on what the Java side returns. Every test shares the one static
 * GAState, so parallel runs are turned off for the assembly. Tests that depend on settings such as
 * the available currencies set those settings themselves rather than relying on the order tests
 * run in. Event validators answer null when an event passes and a ValidationResult when it is
 * refused; field and SDK error checks answer a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Android.Content;
using Com.Quavoro.Sdk.Events;
using Com.Quavoro.Sdk.State;
using Com.Quavoro.Sdk.Utilities;
using Com.Quavoro.Sdk.Validators;
using Org.Json;
using QuavoRoSDK.Internal;
using Xunit;

// GAState is one static state on the Java side: the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class BindingTests
{
	/// <summary>
	/// HttpTests reads these keys through its using static. SetKeys is expected to accept this
	/// pair, and StateRemembersKeysUserAndFlags relies on that when it sends a malformed pair
	/// afterwards.
	/// </summary>
	internal const string GameKey = "testgame01", SecretKey = "testsecret01";

	/// <summary>
	/// Round-trips an org.json object through its text so assertions can read fields by name with
	/// System.Text.Json.
	/// </summary>
	static JsonNode Json (JSONObject value) => JsonNode.Parse (value.ToString ());

	/// <summary>
	/// A null result, meaning the event was accepted, becomes "valid". That text contains none of
	/// the expected rule names, so an accepted input fails the Contains check with a readable
	/// message.
	/// </summary>
	static void Refused (string expected, ValidationResult result) => Assert.Contains (expected, result?.ToString () ?? "valid");

	[Fact]
	public void ErrorEnumsHaveValuesAndValueOf ()
	{
		var areas = EGASdkErrorArea.Values ();
		// This is the number of areas the binding exposes, so adding or removing an area in the
		// bound library changes it.
		Assert.Equal (22, areas.Length);
		Assert.Same (EGASdkErrorArea.SendEvents, EGASdkErrorArea.ValueOf ("SendEvents"));
		// ValueOf with an int is expected to index in declaration order and return the same
		// instance as Values()[5].
		Assert.Same (areas [5], EGASdkErrorArea.ValueOf (5));
		Assert.Same (EGASdkErrorCategory.Http, EGASdkErrorCategory.Values ().Single (c => c.ToString () == "Http"));
		Assert.Same (_GAErrorSeverity.Critical, _GAErrorSeverity.ValueOf ("Critical"));
		// An unknown name throws ArgumentException instead of returning null.
		Assert.Throws<ArgumentException> (() => _GAErrorSeverity.ValueOf ("Fatal"));
	}

	[Fact]
	public void StateRemembersKeysUserAndFlags ()
	{
		GAState.SetKeys (GameKey, SecretKey);
		// This pair is expected to be refused, so the assertion below still sees the first pair.
		GAState.SetKeys ("bad key", "short");
		Assert.Equal ((GameKey, SecretKey), (GAState.GameKey, GAState.SecretKey));
		GAState.SetUserId ("player7");
		Assert.Equal ("player7", GAState.Identifier);
		GAState.SetEnableEventSubmission (false);
		GAState.SetEnableErrorReporting (false);
		GAState.SetAutoDetectAppVersion (true);
		GAState.NewInstall = true;
		Assert.Equal ((false, false, true, true), (GAState.IsEventSubmissionEnabled, GAState.UseErrorReporting (), GAState.IsAutoDetectAppVersionEnabled, GAState.NewInstall));
		// Both switches are turned back on because the same process keeps sending events and
		// errors through this shared state in later tests.
		GAState.SetEnableEventSubmission (true);
		GAState.SetEnableErrorReporting (true);
	}

	[Fact]
	public void StateKeepsOnlyAllowedDimensionsResourcesAndCustomFields ()
	{
		// Setting a dimension value that is not in the available list is ignored, so "thief"
		// leaves "mage" in place.
		GAState.SetAvailableCustomDimensions01 ("warrior", "mage");
		GAState.SetCustomDimension01 ("mage");
		GAState.SetCustomDimension01 ("thief");
		Assert.Equal ("mage", GAState.Dimension01);
		// A list that holds a duplicate is refused as a whole, so "day" is not available
		// afterwards.
		GAState.SetAvailableCustomDimensions02 ("day", "day");
		Assert.False (GAState.HasAvailableCustomDimensions02 ("day"));
		GAState.SetAvailableResourceCurrencies ("gold", "gems");
		// This second list is refused and the earlier one stays: "gems" is still there and "gold1"
		// is not added.
		GAState.SetAvailableResourceCurrencies ("gold1");
		GAState.SetAvailableResourceItemTypes ("boost");
		Assert.True (GAState.HasAvailableResourceCurrency ("gems") && GAState.HasAvailableResourceItemType ("boost") && !GAState.HasAvailableResourceCurrency ("gold1"));

		// Only level and score are expected to survive cleaning. The entries with a space in the
		// key, an empty value and a 257 character value are each dropped, while the string and the
		// double are kept.
		var fields = new Dictionary<string, Java.Lang.Object> { ["level"] = "3", ["score"] = 12.5, ["bad key"] = "x", ["empty"] = "", ["long"] = new string ('x', 257) };
		Assert.Equal ("{\"level\":\"3\",\"score\":12.5}", GAState.ValidateAndCleanCustomFields (fields).ToString ());
		// The setter cleans the fields in the same way. Sorting by key makes the joined text
		// independent of map order.
		GAState.GlobalCustomEventFields = fields;
		Assert.Equal ("level=3 score=12.5", string.Join (" ", GAState.GlobalCustomEventFields.OrderBy (f => f.Key).Select (f => $"{f.Key}={f.Value}")));
	}

	[Fact]
	public void CustomFieldsKeepIntegerNumbers ()
	{
		// A boxed Java Integer must come back as 7, not 7.0, so integer values are not widened to
		// floating point on the way through.
		GAState.GlobalCustomEventFields = new Dictionary<string, Java.Lang.Object> { ["kills"] = new Java.Lang.Integer (7) };
		Assert.Equal ("kills=7", string.Join (" ", GAState.GlobalCustomEventFields.Select (f => $"{f.Key}={f.Value}")));
	}

	[Fact]
	public void SessionsTransactionsAndProgressionTriesCount ()
	{
		// Sessions run on an initialized state; Initialize runs the internal initialization only
		// if no earlier test has done it.
		HttpTests.Initialize ();
		// Ending first gives a known stopped state whatever earlier tests left. The counters are
		// read after this, so the two resumes below add exactly two.
		GAState.EndSessionAndStopQueue ();
		Assert.False (GAState.SessionIsStarted ());
		int sessions = GAState.SessionNum, transactions = GAState.TransactionNum;
		GAState.ResumeSessionAndStartQueue ();
		var session = GAState.SessionId;
		Assert.True (GAState.SessionIsStarted ());
		// The session start must lie within the last five seconds of the adjusted client clock.
		Assert.InRange (GAState.SessionStart, GAState.ClientTsAdjusted - 5, GAState.ClientTsAdjusted);
		GAState.EndSessionAndStopQueue ();
		GAState.ResumeSessionAndStartQueue ();
		// Each resume makes a new session id and raises SessionNum by one, so two resumes give
		// sessions + 2.
		Assert.NotEqual (session, GAState.SessionId);
		Assert.Equal (sessions + 2, GAState.SessionNum);
		GAState.IncrementTransactionNum ();
		Assert.Equal (transactions + 1, GAState.TransactionNum);
		// Tries are counted per progression name, and clearing sets that name back to zero.
		GAState.IncrementProgressionTries ("forest");
		GAState.IncrementProgressionTries ("forest");
		Assert.Equal (2, GAState.GetProgressionTries ("forest"));
		GAState.ClearProgressionTries ("forest");
		Assert.Equal (0, GAState.GetProgressionTries ("forest"));
	}

	[Fact]
	public void AnnotationsCarryWhatStateHolds ()
	{
		GAState.SetBuild ("2.0.1");
		GAState.SetUserId ("player7");
		// custom_03 only reaches the annotations after "night" is made available, just as
		// dimension 01 above.
		GAState.SetAvailableCustomDimensions03 ("night");
		GAState.SetCustomDimension03 ("night");
		var annotations = Json (GAState.EventAnnotations);
		Assert.Equal (("player7", "night", "2.0.1"), ((string) annotations ["user_id"], (string) annotations ["custom_03"], (string) annotations ["build"]));
		Assert.Equal ("2.0.1", (string) Json (GAState.InitAnnotations) ["build"]);
		// SDK error annotations carry their own category instead of reusing the event annotations.
		Assert.Equal ("sdk_error", (string) Json (GAState.SdkErrorEventAnnotations) ["category"]);
	}

	[Fact]
	public void ValidEventsPass ()
	{
		// Resource events are checked against these lists, so "gold" and "boost" must be available
		// before the resource event below.
		GAState.SetAvailableResourceCurrencies ("gold");
		GAState.SetAvailableResourceItemTypes ("boost");
		Assert.Null (GAValidator.ValidateBusinessEvent ("USD", 199, "shop", "weapon", "axe", "", "receipt", "signature"));
		Assert.Null (GAValidator.ValidateDesignEvent ("quest:forest:start"));
		Assert.Null (GAValidator.ValidateResourceEvent (_GAResourceFlowType.Source, "gold", 10, "boost", "potion"));
		Assert.Null (GAValidator.ValidateProgressionEvent (_GAProgressionStatus.Start, "world1", "level2", ""));
		Assert.Null (GAValidator.ValidateErrorEvent (_GAErrorSeverity.Error, "boom"));
		Assert.Null (GAValidator.ValidateAdEvent (_GAAdAction.Show, _GAAdType.Video, "adnet", "main_menu"));
		Assert.Null (GAValidator.ValidateImpressionEvent ("adnet", "1.2.0", GAUtilities.Dictionary ("{\"revenue\":0.01}")));
		Assert.True (GAValidator.ValidateSdkErrorEvent (GameKey, SecretKey, EGASdkErrorCategory.Http, EGASdkErrorArea.EventsHttp, EGASdkErrorAction.InvalidString));
	}

	[Fact]
	public void InvalidEventsAreRefusedNamingWhatIsWrong ()
	{
		GAState.SetAvailableResourceCurrencies ("gold");
		GAState.SetAvailableResourceItemTypes ("boost");
		// Lower case "usd" is refused, and the result's text names the rule and the field, as in
		// "InvalidCurrency Currency".
		Refused ("InvalidCurrency Currency", GAValidator.ValidateBusinessEvent ("usd", 199, "shop", "weapon", "axe", "", "", ""));
		Refused ("InvalidType Severity", GAValidator.ValidateErrorEvent (null, "boom"));
		// A null action makes the SDK error check answer false instead of throwing.
		Assert.False (GAValidator.ValidateSdkErrorEvent (GameKey, SecretKey, EGASdkErrorCategory.Http, EGASdkErrorArea.EventsHttp, null));
	}

	[Fact]
	public void FieldValidatorsCheckLengthsCharactersValuesAndRanges ()
	{
		Assert.True (GAValidator.ValidateKeys (GameKey, SecretKey));
		Assert.True (GAValidator.ValidateCurrency ("EUR"));
		// Each array pairs an accepted input with a refused one. An empty event part passes with
		// the flag set to true, and a 33 character short string fails.
		Assert.Equal (new [] { true, false }, new [] { GAValidator.ValidateEventPartLength ("", true), GAValidator.ValidateShortString (new string ('a', 33), false) });
		// Event ids allow spaces, dots and colons, while a semicolon fails an event part.
		Assert.Equal (new [] { true, false }, new [] { GAValidator.ValidateEventIdCharacters ("a b.c:d"), GAValidator.ValidateEventPartCharacters ("a;b") });
		Assert.True (GAValidator.ValidateArrayOfStrings (2, 5, false, "tag", "ab", "cd"));
		// A boxed Integer build passes and a null build fails.
		Assert.Equal (new [] { true, false }, new [] { GAValidator.ValidateAppBuild (new Java.Lang.Integer (12)), GAValidator.ValidateAppBuild (null) });
		Assert.True (GAValidator.ValidateClientTs (1_700_000_000));
		Assert.True (GAValidator.ValidateConnectionType ("wifi"));
		Assert.True (GAValidator.ValidateBundleID ("com.example.game"));
		Assert.Equal (new [] { true, false }, new [] { GAValidator.ValidateEngineVersion ("monogame 3.8.3"), GAValidator.ValidateSdkWrapperVersion ("Wrapper") });
	}

	[Fact]
	public void UtilitiesSignPackParseAndCompare ()
	{
		// HMAC-SHA256 test case 2 of RFC 4231.
		Assert.Equal ("W9zBRr9gdU5qBCQmCJV1x1oAPwidJzmDnexYuWTsOEM=", GAUtilities.Hmac ("Jefe", Encoding.UTF8.GetBytes ("what do ya want for nothing?")));
		// The first byte is the gzip magic 0x1f, and decompressing gives back the same text.
		var packed = GAUtilities.GzipCompress ("saga saga saga");
		Assert.Equal ((0x1f, "saga saga saga"), (packed [0], GAUtilities.GzipDecompress (packed)));
		// The list is written as one JSON array, in list order.
		Assert.Equal ("[{\"a\":1},{\"b\":2}]", GAUtilities.JsonString (new List<JSONObject> { GAUtilities.Dictionary ("{\"a\":1}"), GAUtilities.Dictionary ("{\"b\":2}") }));
		Assert.Equal ("a,b", GAUtilities.JoinStringArray (new [] { "a", "b" }, ","));
		Assert.True (GAUtilities.StringArrayContainsString (new [] { "a", "b" }, "b"));
		Assert.True (GAUtilities.StringMatch ("abc", "^a"));
		// An id made only of zeros and dashes counts as a zero id.
		Assert.True (GAUtilities.IsZeroId ("0000-00"));
		// The SDK clock is compared with the .NET clock, allowing one second either way for a tick
		// between the two reads.
		Assert.InRange (GAUtilities.TimeIntervalSince1970 () - DateTimeOffset.UtcNow.ToUnixTimeSeconds (), -1, 1);
	}

	[Fact]
	public void DeviceIdsComeFromTheContext ()
	{
		// Each util must return exactly what was put into this context.
		var context = new Context { AndroidId = "a1b2c3", MacAddress = "02:00:00:00:00:01" };
		context.AdvertisingIds [GAUtilities.GaidPackageName] = "ad-id-1";
		context.LimitAdTracking.Add (GAUtilities.GaidPackageName);
		Assert.Equal (("a1b2c3", "02:00:00:00:00:01"), (AndroidIdUtil.GetAndroidId (context), MacAddressUtil.GetMacAddress (context)));
		// The advertising id is registered only under the GAID package, so the OAID lookup gives
		// null. Limit ad tracking answers "true" for the listed package and null for the OAID
		// package, which has no entry.
		Assert.Equal (("ad-id-1", null), (GAUtilities.GetGAID (context), GAUtilities.GetOAID (context)));
		Assert.Equal ("true", GAUtilities.IsLimitAdTrackingEnabled (GAUtilities.GaidPackageName, context).ToString ());
		Assert.Null (GAUtilities.IsLimitAdTrackingEnabled (GAUtilities.OaidPackageName, context));
	}
}
