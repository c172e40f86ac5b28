// Replaces com/quavoro/sdk/validators of the bound Java SDK, which cannot be had: GAValidator checks each
// input (lengths, allowed characters, allowed values, ranges) and answers false, or a ValidationResult that
// names what is wrong (null when the event is valid).
using System.Linq;
using System.Text.Json.Nodes;
using com.quavoro.sdk.events;
using com.quavoro.sdk.state;
using com.quavoro.sdk.utilities;
using Action = com.quavoro.sdk.events.EGASdkErrorAction;
using Area = com.quavoro.sdk.events.EGASdkErrorArea;
using Parameter = com.quavoro.sdk.events.EGASdkErrorParameter;

namespace com.quavoro.sdk.validators
{
	sealed class ValidationResult
	{
		public readonly EGASdkErrorCategory category;
		public readonly Area area;
		public readonly Action action;
		public readonly Parameter parameter;
		public readonly string reason;

		public ValidationResult (EGASdkErrorCategory category, Area area, Action action, Parameter parameter, string reason)
		{
			this.category = category;
			this.area = area;
			this.action = action;
			this.parameter = parameter;
			this.reason = reason;
		}

		public override string ToString () => $"{category} {area} {action} {parameter}: {reason}";
	}

	class GAValidator
	{
		const string EventPartPattern = @"^[A-Za-z0-9\s\-_\.\(\)\!\?]{1,64}$";
		const string VersionPattern = @"^[0-9]+(\.[0-9]+){0,3}$";
		const string NamedVersionPattern = @"^[a-z0-9_]+ [0-9]+(\.[0-9]+){0,3}$";

		static ValidationResult Invalid (Area area, Action action, Parameter parameter, string reason) =>
			new ValidationResult (EGASdkErrorCategory.EventValidation, area, action, parameter, reason);

		static bool Given<E> (E value, E undefined) where E : class => value != null && value != undefined;

		static bool Length (string value, int max, bool canBeEmpty) => string.IsNullOrEmpty (value) ? canBeEmpty : value.Length <= max;

		static ValidationResult EventPart (Area area, Parameter parameter, string part) =>
			!validateEventPartLength (part, false) ? Invalid (area, Action.InvalidEventPartLength, parameter, $"must have 1 to 64 characters: '{part}'")
			: !validateEventPartCharacters (part) ? Invalid (area, Action.InvalidEventPartCharacters, parameter, $"has characters that are not allowed: '{part}'")
			: null;

		public static ValidationResult validateBusinessEvent (string currency, long amount, string cartType, string itemType, string itemId, string store, string receipt, string signature)
		{
			var area = Area.BusinessEvent;
			if (!validateCurrency (currency))
				return Invalid (area, Action.InvalidCurrency, Parameter.Currency, $"must be 3 capital letters: '{currency}'");
			if (amount < 0)
				return Invalid (area, Action.InvalidAmount, Parameter.Amount, $"must not be negative: {amount}");
			if (!validateShortString (cartType, true))
				return Invalid (area, Action.InvalidString, Parameter.CartType, $"must have at most 32 characters: '{cartType}'");
			if ((EventPart (area, Parameter.ItemType, itemType) ?? EventPart (area, Parameter.ItemId, itemId)) is { } wrong)
				return wrong;
			if (!validateShortString (store, true))
				return Invalid (area, Action.InvalidString, Parameter.Store, $"must have at most 32 characters: '{store}'");
			if (string.IsNullOrEmpty (receipt) != string.IsNullOrEmpty (signature))
				return Invalid (area, Action.InvalidReceipt, Parameter.Receipt, "a receipt and its signature go together");
			return null;
		}

		public static ValidationResult validateDesignEvent (string eventId) =>
			!validateEventIdLength (eventId) ? Invalid (Area.DesignEvent, Action.InvalidEventIdLength, Parameter.EventId, $"must have 1 to 5 parts of 1 to 64 characters: '{eventId}'")
			: !validateEventIdCharacters (eventId) ? Invalid (Area.DesignEvent, Action.InvalidEventIdCharacters, Parameter.EventId, $"has characters that are not allowed: '{eventId}'")
			: null;

		public static ValidationResult validateResourceEvent (GAResourceFlowType flowType, string currency, long amount, string itemType, string itemId)
		{
			var area = Area.ResourceEvent;
			if (!Given (flowType, GAResourceFlowType.Undefined))
				return Invalid (area, Action.InvalidType, Parameter.FlowType, "must be Source or Sink");
			if (!GAState.hasAvailableResourceCurrency (currency))
				return Invalid (area, Action.NotFoundInAvailableCurrencies, Parameter.Currency, $"is not an available currency: '{currency}'");
			if (amount <= 0)
				return Invalid (area, Action.InvalidAmount, Parameter.Amount, $"must be above 0: {amount}");
			if (!GAState.hasAvailableResourceItemType (itemType))
				return Invalid (area, Action.NotFoundInAvailableItemTypes, Parameter.ItemType, $"is not an available item type: '{itemType}'");
			return EventPart (area, Parameter.ItemId, itemId);
		}

		public static ValidationResult validateProgressionEvent (GAProgressionStatus status, string progression01, string progression02, string progression03)
		{
			var area = Area.ProgressionEvent;
			if (!Given (status, GAProgressionStatus.Undefined))
				return Invalid (area, Action.InvalidType, Parameter.ProgressionStatus, "must be Start, Complete or Fail");
			if (string.IsNullOrEmpty (progression01) || string.IsNullOrEmpty (progression02) && !string.IsNullOrEmpty (progression03))
				return Invalid (area, Action.WrongProgressionOrder, Parameter.Progression, "progressions are filled in order from the first");
			return new [] { progression01, progression02, progression03 }.Where (p => !string.IsNullOrEmpty (p))
				.Select (p => EventPart (area, Parameter.Progression, p)).FirstOrDefault (r => r != null);
		}

		public static ValidationResult validateErrorEvent (GAErrorSeverity severity, string message) =>
			!Given (severity, GAErrorSeverity.Undefined) ? Invalid (Area.ErrorEvent, Action.InvalidType, Parameter.Severity, "must be given")
			: !Length (message, 8192, true) ? Invalid (Area.ErrorEvent, Action.InvalidString, Parameter.Message, "must have at most 8192 characters")
			: null;

		public static ValidationResult validateAdEvent (GAAdAction action, GAAdType type, string sdkName, string placement) =>
			!Given (action, GAAdAction.Undefined) ? Invalid (Area.AdEvent, Action.InvalidType, Parameter.AdAction, "must be given")
			: !Given (type, GAAdType.Undefined) ? Invalid (Area.AdEvent, Action.InvalidType, Parameter.AdType, "must be given")
			: !GAUtilities.stringMatch (sdkName, "^[a-z0-9_]{1,32}$") ? Invalid (Area.AdEvent, Action.InvalidString, Parameter.AdSdkName, $"must be 1 to 32 small letters, digits or _: '{sdkName}'")
			: !validateString (placement, false) ? Invalid (Area.AdEvent, Action.InvalidString, Parameter.AdPlacement, $"must have 1 to 64 characters: '{placement}'")
			: null;

		public static ValidationResult validateImpressionEvent (string adNetworkName, string adNetworkVersion, JsonObject impressionData) =>
			!validateShortString (adNetworkName, false) ? Invalid (Area.ImpressionEvent, Action.InvalidString, Parameter.AdNetworkName, $"must have 1 to 32 characters: '{adNetworkName}'")
			: !GAUtilities.stringMatch (adNetworkVersion, VersionPattern) ? Invalid (Area.ImpressionEvent, Action.InvalidString, Parameter.AdNetworkVersion, $"must be a version like 1.2.3: '{adNetworkVersion}'")
			: impressionData == null || impressionData.Count == 0 ? Invalid (Area.ImpressionEvent, Action.InvalidType, Parameter.ImpressionData, "must not be empty")
			: null;

		public static bool validateSdkErrorEvent (string gameKey, string secretKey, EGASdkErrorCategory category, Area area, Action action) =>
			validateKeys (gameKey, secretKey) && category != null && area != null && action != null;

		public static bool validateKeys (string gameKey, string secretKey) =>
			GAUtilities.stringMatch (gameKey, "^[A-Za-z0-9]{8,64}$") && GAUtilities.stringMatch (secretKey, "^[A-Za-z0-9]{8,64}$");

		public static bool validateArrayOfStrings (long maxCount, long maxStringLength, bool allowNoValues, string logTag, string [] values)
		{
			bool valid = values == null || values.Length == 0 ? allowNoValues
				: values.Length <= maxCount && values.All (v => !string.IsNullOrEmpty (v) && v.Length <= maxStringLength) && values.Distinct ().Count () == values.Length;
			if (!valid)
				GAState.Warn ($"{logTag}: from 1 to {maxCount} different values of 1 to {maxStringLength} characters");
			return valid;
		}

		public static bool validateCustomDimensions (string [] values) => validateArrayOfStrings (20, 32, false, "custom dimensions", values);

		public static bool validateResourceCurrencies (string [] values) =>
			validateArrayOfStrings (20, 64, false, "resource currencies", values) && values.All (v => GAUtilities.stringMatch (v, "^[A-Za-z]+$"));

		public static bool validateResourceItemTypes (string [] values) =>
			validateArrayOfStrings (20, 32, false, "resource item types", values) && values.All (validateEventPartCharacters);

		public static bool validateDimension01 (string dimension) => string.IsNullOrEmpty (dimension) || GAState.hasAvailableCustomDimensions01 (dimension);

		public static bool validateDimension02 (string dimension) => string.IsNullOrEmpty (dimension) || GAState.hasAvailableCustomDimensions02 (dimension);

		public static bool validateDimension03 (string dimension) => string.IsNullOrEmpty (dimension) || GAState.hasAvailableCustomDimensions03 (dimension);

		public static bool validateCurrency (string currency) => GAUtilities.stringMatch (currency, "^[A-Z]{3}$");

		public static bool validateShortString (string value, bool canBeEmpty) => Length (value, 32, canBeEmpty);

		public static bool validateString (string value, bool canBeEmpty) => Length (value, 64, canBeEmpty);

		public static bool validateMediumString (string value, bool canBeEmpty) => Length (value, 256, canBeEmpty);

		public static bool validateEventPartLength (string part, bool allowNull) => Length (part, 64, allowNull);

		public static bool validateEventPartCharacters (string part) => GAUtilities.stringMatch (part, EventPartPattern);

		public static bool validateEventIdLength (string eventId) =>
			eventId != null && eventId.Split (':') is var parts && parts.Length <= 5 && parts.All (p => p.Length is >= 1 and <= 64);

		public static bool validateEventIdCharacters (string eventId) => eventId != null && eventId.Split (':').All (validateEventPartCharacters);

		public static bool validateBuild (string build) => validateShortString (build, false);

		public static bool validateUserId (string userId) => validateString (userId, false);

		public static bool validateAppBuild (int? build) => build > 0;

		public static bool validateAppVersion (string version) => GAUtilities.stringMatch (version, VersionPattern);

		public static bool validateAppSignature (string signature) => GAUtilities.stringMatch (signature, "^[A-Fa-f0-9:]{1,256}$");

		public static bool validateBundleID (string bundleId) => GAUtilities.stringMatch (bundleId, @"^[A-Za-z][A-Za-z0-9_]*(\.[A-Za-z][A-Za-z0-9_]*)+$");

		public static bool validateChannelId (string channelId) => GAUtilities.stringMatch (channelId, "^[A-Za-z0-9_-]{1,64}$");

		public static bool validateConnectionType (string type) => GAUtilities.stringArrayContainsString (new [] { "offline", "wifi", "wwan", "lan" }, type);

		public static bool validateEngineVersion (string version) => GAUtilities.stringMatch (version, NamedVersionPattern);

		public static bool validateSdkWrapperVersion (string version) => GAUtilities.stringMatch (version, NamedVersionPattern);

		public static bool validateClientTs (long clientTs) => clientTs is >= 1_000_000_000 and <= 9_999_999_999;
	}
}
