// Replaces the enums of the bound Java SDK (com/quavoro/sdk/...), which cannot be had: Java enums with
// values () and valueOf, compiled into the Mono.Android stand-in (../MonoAndroid) that dispatches to them.
using System;
using System.Linq;
using System.Reflection;

namespace java.lang
{
	// A Java enum: its constants are the public static fields of the subclass, numbered in the order they are declared.
	abstract class Enum<E> where E : Enum<E>
	{
		static int count;
		readonly int ordinal = count++;

		static FieldInfo [] Constants => typeof (E).GetFields (BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

		public static E [] values () => Constants.Select (f => (E) f.GetValue (null)).OrderBy (e => e.ordinal).ToArray ();

		public static E valueOf (string name) => values ().FirstOrDefault (e => e.name () == name) ?? throw new ArgumentException ("No enum constant " + typeof (E).Name + "." + name);

		public static E valueOf (int ordinal) => values ().FirstOrDefault (e => e.ordinal == ordinal);

		public string name () => Constants.First (f => f.GetValue (null) == this).Name;

		public override string ToString () => name ();
	}
}

namespace com.quavoro.sdk
{
	sealed class GAErrorSeverity : java.lang.Enum<GAErrorSeverity> { public static readonly GAErrorSeverity Undefined = new (), Debug = new (), Info = new (), Warning = new (), Error = new (), Critical = new (); }
	sealed class GAAdAction : java.lang.Enum<GAAdAction> { public static readonly GAAdAction Undefined = new (), Clicked = new (), Show = new (), FailedShow = new (), RewardReceived = new (); }
	sealed class GAAdType : java.lang.Enum<GAAdType> { public static readonly GAAdType Undefined = new (), Video = new (), RewardedVideo = new (), Interstitial = new (), Banner = new (); }
	sealed class GAProgressionStatus : java.lang.Enum<GAProgressionStatus> { public static readonly GAProgressionStatus Undefined = new (), Start = new (), Complete = new (), Fail = new (); }
	sealed class GAResourceFlowType : java.lang.Enum<GAResourceFlowType> { public static readonly GAResourceFlowType Undefined = new (), Source = new (), Sink = new (); }
}

namespace com.quavoro.sdk.events
{
	sealed class EGASdkErrorCategory : java.lang.Enum<EGASdkErrorCategory>
	{
		public static readonly EGASdkErrorCategory Undefined = new (), EventValidation = new (), Database = new (), Init = new (), Http = new (), Json = new ();
	}

	sealed class EGASdkErrorArea : java.lang.Enum<EGASdkErrorArea>
	{
		public static readonly EGASdkErrorArea Undefined = new (), InitialInit = new (), InitRequest = new (), InitHttp = new (), EnsurePersistedStates = new (),
			SessionStart = new (), SessionEnd = new (), AddEventsToStore = new (), AddDimensions = new (), AddFields = new (), BusinessEvent = new (),
			ResourceEvent = new (), ProgressionEvent = new (), DesignEvent = new (), ErrorEvent = new (), AdEvent = new (), ImpressionEvent = new (),
			ProcessEvents = new (), SendEvents = new (), EventsHttp = new (), JsonStringToMap = new (), Sql = new ();
	}

	// What a validator found wrong.
	sealed class EGASdkErrorAction : java.lang.Enum<EGASdkErrorAction>
	{
		public static readonly EGASdkErrorAction Undefined = new (), InvalidCurrency = new (), InvalidAmount = new (), InvalidString = new (),
			InvalidEventPartLength = new (), InvalidEventPartCharacters = new (), InvalidEventIdLength = new (), InvalidEventIdCharacters = new (),
			InvalidType = new (), NotFoundInAvailableCurrencies = new (), NotFoundInAvailableItemTypes = new (), WrongProgressionOrder = new (), InvalidReceipt = new ();
	}

	// Which input a validator found wrong.
	sealed class EGASdkErrorParameter : java.lang.Enum<EGASdkErrorParameter>
	{
		public static readonly EGASdkErrorParameter Undefined = new (), Currency = new (), Amount = new (), CartType = new (), ItemType = new (), ItemId = new (),
			Store = new (), Receipt = new (), FlowType = new (), ProgressionStatus = new (), Progression = new (), EventId = new (), Severity = new (), Message = new (),
			AdAction = new (), AdType = new (), AdSdkName = new (), AdPlacement = new (), AdNetworkName = new (), AdNetworkVersion = new (), ImpressionData = new ();
	}
}

namespace com.quavoro.sdk.http
{
	// What became of a request: accepted, refused as malformed or as wrongly signed, no answer, an answer that is not JSON, or another status.
	sealed class EGAHTTPApiResponse : java.lang.Enum<EGAHTTPApiResponse>
	{
		public static readonly EGAHTTPApiResponse NoResponse = new (), JsonDecodeFailed = new (), BadRequest = new (), Unauthorized = new (), UnknownResponseCode = new (), Ok = new ();
	}
}
