// Replaces com/quavoro/sdk/state/GAState of the bound Java SDK, which cannot be had: it remembers what is
// set (keys, build, user, dimensions and their allowed values, currencies, item types, session, transactions,
// progression tries, flags, custom fields) and the remote configs of the last init answer, and tells the
// remote configs listeners when they arrive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Android.Runtime;
using com.quavoro.sdk.utilities;
using com.quavoro.sdk.validators;

namespace com.quavoro.sdk.state
{
	static class GAState
	{
		const string SdkVersion = "android 1.0.0";
		const string Platform = "android";

		static string gameKey, secretKey, build, userId, defaultUserId, sessionId, dimension01, dimension02, dimension03;
		static string [] availableCustomDimensions01, availableCustomDimensions02, availableCustomDimensions03, availableResourceCurrencies, availableResourceItemTypes;
		static long sessionStart, serverTsOffset;
		static int sessionNum, transactionNum;
		static bool initialized, enabled, newInstall, autoDetectAppVersion, manualSessionHandling, errorReporting = true, eventSubmission = true;
		static readonly Dictionary<string, int> progressionTries = new Dictionary<string, int> ();
		static Dictionary<string, object> globalCustomEventFields = new Dictionary<string, object> ();
		static JsonObject configs;
		static string abTestingId, abTestingVariantId;
		static readonly List<object> remoteConfigsListeners = new List<object> ();

		internal static void Warn (string message) => Console.Error.WriteLine ("[sdk] " + message);

		static void Set (ref string field, string value, bool valid, string what)
		{
			if (valid)
				field = value;
			else
				Warn ($"{what} refused: '{value}'");
		}

		static void Set (ref string [] field, string [] values, bool valid)
		{
			if (valid)
				field = values;
		}

		public static void setKeys (string gameKey, string secretKey)
		{
			if (!GAValidator.validateKeys (gameKey, secretKey)) {
				Warn ("keys refused: 8 to 64 letters or digits each");
				return;
			}
			GAState.gameKey = gameKey;
			GAState.secretKey = secretKey;
		}

		public static string getGameKey () => gameKey;
		public static string getSecretKey () => secretKey;
		public static void setBuild (string build) => Set (ref GAState.build, build, GAValidator.validateBuild (build), "build");
		public static void setUserId (string id) => Set (ref userId, id, id == null || GAValidator.validateUserId (id), "user id");
		public static string getIdentifier () => userId ?? defaultUserId;

		public static bool isInitialized () => initialized;
		public static void setInitialized (bool value) => initialized = value;
		public static bool isEnabled () => initialized && enabled;
		public static bool isNewInstall () => newInstall;
		public static void setNewInstall (bool value) => newInstall = value;
		public static bool useErrorReporting () => errorReporting;
		public static void setEnableErrorReporting (bool value) => errorReporting = value;
		public static bool isEventSubmissionEnabled () => eventSubmission;
		public static void setEnableEventSubmission (bool value) => eventSubmission = value;
		public static bool isAutoDetectAppVersionEnabled () => autoDetectAppVersion;
		public static void setAutoDetectAppVersion (bool value) => autoDetectAppVersion = value;
		public static bool useManualSessionHandling () => manualSessionHandling;
		public static void setManualSessionHandling (bool value) => manualSessionHandling = value;

		// Needs the keys; the first initialisation on this install makes a new default user id. A session starts unless sessions are handled by hand.
		public static void internalInitialize ()
		{
			if (initialized || gameKey == null) {
				Warn (initialized ? "already initialized" : "initialize needs the keys");
				return;
			}
			newInstall = defaultUserId == null;
			defaultUserId ??= Guid.NewGuid ().ToString ();
			initialized = true;
			if (!manualSessionHandling)
				resumeSessionAndStartQueue ();
		}

		public static bool sessionIsStarted () => sessionStart != 0;

		public static void resumeSessionAndStartQueue ()
		{
			if (!initialized || sessionIsStarted ())
				return;
			sessionId = Guid.NewGuid ().ToString ();
			sessionStart = getClientTsAdjusted ();
			incrementSessionNum ();
		}

		public static void endSessionAndStopQueue ()
		{
			if (initialized)
				sessionStart = 0;
		}

		public static string getSessionId () => sessionId;
		public static int getSessionNum () => sessionNum;
		public static long getSessionStart () => sessionStart;
		public static void incrementSessionNum () => sessionNum++;
		public static int getTransactionNum () => transactionNum;
		public static void incrementTransactionNum () => transactionNum++;

		// The local clock moved by the difference to the server's time of the last init answer.
		public static long getClientTsAdjusted ()
		{
			long now = GAUtilities.timeIntervalSince1970 ();
			return GAValidator.validateClientTs (now + serverTsOffset) ? now + serverTsOffset : now;
		}

		public static int getProgressionTries (string progression) => progressionTries.TryGetValue (progression, out var tries) ? tries : 0;
		public static void incrementProgressionTries (string progression) => progressionTries [progression] = getProgressionTries (progression) + 1;
		public static void clearProgressionTries (string progression) => progressionTries.Remove (progression);

		public static void setAvailableCustomDimensions01 (string [] values) => Set (ref availableCustomDimensions01, values, GAValidator.validateCustomDimensions (values));
		public static void setAvailableCustomDimensions02 (string [] values) => Set (ref availableCustomDimensions02, values, GAValidator.validateCustomDimensions (values));
		public static void setAvailableCustomDimensions03 (string [] values) => Set (ref availableCustomDimensions03, values, GAValidator.validateCustomDimensions (values));
		public static void setAvailableResourceCurrencies (string [] values) => Set (ref availableResourceCurrencies, values, GAValidator.validateResourceCurrencies (values));
		public static void setAvailableResourceItemTypes (string [] values) => Set (ref availableResourceItemTypes, values, GAValidator.validateResourceItemTypes (values));
		public static bool hasAvailableCustomDimensions01 (string value) => GAUtilities.stringArrayContainsString (availableCustomDimensions01, value);
		public static bool hasAvailableCustomDimensions02 (string value) => GAUtilities.stringArrayContainsString (availableCustomDimensions02, value);
		public static bool hasAvailableCustomDimensions03 (string value) => GAUtilities.stringArrayContainsString (availableCustomDimensions03, value);
		public static bool hasAvailableResourceCurrency (string value) => GAUtilities.stringArrayContainsString (availableResourceCurrencies, value);
		public static bool hasAvailableResourceItemType (string value) => GAUtilities.stringArrayContainsString (availableResourceItemTypes, value);
		public static void setCustomDimension01 (string value) => Set (ref dimension01, value, GAValidator.validateDimension01 (value), "dimension 01");
		public static void setCustomDimension02 (string value) => Set (ref dimension02, value, GAValidator.validateDimension02 (value), "dimension 02");
		public static void setCustomDimension03 (string value) => Set (ref dimension03, value, GAValidator.validateDimension03 (value), "dimension 03");
		public static string getDimension01 () => dimension01;
		public static string getDimension02 () => dimension02;
		public static string getDimension03 () => dimension03;

		// Keeps at most 50 fields whose key is 1 to 64 letters, digits or _ and whose value is a number or a text of 1 to 256 characters.
		static Dictionary<string, object> Clean (Dictionary<string, object> fields)
		{
			var clean = new Dictionary<string, object> ();
			foreach (var (key, value) in fields ?? clean) {
				bool allowed = clean.Count < 50 && GAUtilities.stringMatch (key, "^[A-Za-z0-9_]{1,64}$")
					&& (value is double or int || value is string text && GAValidator.validateMediumString (text, false));
				if (allowed)
					clean [key] = value;
				else
					Warn ($"custom field dropped: '{key}'");
			}
			return clean;
		}

		public static JsonObject validateAndCleanCustomFields (Dictionary<string, object> fields) => (JsonObject) JsonSerializer.SerializeToNode (Clean (fields));
		public static Dictionary<string, object> getGlobalCustomEventFields () => new Dictionary<string, object> (globalCustomEventFields);
		public static void setGlobalCustomEventFields (Dictionary<string, object> fields) => globalCustomEventFields = Clean (fields);

		static JsonObject Annotations (params (string key, object value) [] fields) =>
			(JsonObject) JsonSerializer.SerializeToNode (fields.Where (f => f.value != null).ToDictionary (f => f.key, f => f.value));

		public static JsonObject getInitAnnotations () =>
			Annotations (("user_id", getIdentifier ()), ("sdk_version", SdkVersion), ("platform", Platform), ("build", build), ("session_num", sessionNum));

		public static JsonObject getSdkErrorEventAnnotations () =>
			Annotations (("category", "sdk_error"), ("sdk_version", SdkVersion), ("platform", Platform), ("build", build));

		public static JsonObject getEventAnnotations () =>
			Annotations (("user_id", getIdentifier ()), ("client_ts", getClientTsAdjusted ()), ("sdk_version", SdkVersion), ("platform", Platform),
				("session_id", sessionId), ("session_num", sessionNum), ("build", build), ("custom_01", dimension01), ("custom_02", dimension02),
				("custom_03", dimension03), ("ab_id", abTestingId), ("ab_variant_id", abTestingVariantId));

		// An accepted init answer: the server's time, whether the SDK is enabled, the A/B test and the remote configs, which its listeners are told of.
		internal static void onInitAnswer (JsonObject answer)
		{
			enabled = (bool?) answer ["enabled"] ?? true;
			if ((long?) answer ["server_ts"] is long serverTs)
				serverTsOffset = serverTs - GAUtilities.timeIntervalSince1970 ();
			abTestingId = (string) answer ["ab_id"];
			abTestingVariantId = (string) answer ["ab_variant_id"];
			if (answer ["configs"] is not JsonObject received)
				return;
			configs = (JsonObject) received.DeepClone ();
			foreach (var listener in remoteConfigsListeners.ToList ())
				((CallableWrapper) listener).Call ("onRemoteConfigsUpdated", "()V");
		}

		public static bool isRemoteConfigsReady () => configs != null;
		public static string getRemoteConfigsContentAsString () => configs?.ToJsonString () ?? "{}";
		public static string getRemoteConfigsStringValue (string key, string defaultValue) =>
			configs? [key] is JsonNode value ? (value is JsonValue v && v.TryGetValue (out string text) ? text : value.ToJsonString ()) : defaultValue;
		public static string getABTestingId () => abTestingId ?? "";
		public static string getABTestingVariantId () => abTestingVariantId ?? "";
		public static void addRemoteConfigsListener (object listener) => remoteConfigsListeners.Add (listener);
		public static void removeRemoteConfigsListener (object listener) => remoteConfigsListeners.Remove (listener);
	}
}
