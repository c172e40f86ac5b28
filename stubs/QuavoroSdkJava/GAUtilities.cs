// Replaces com/quavoro/sdk/utilities of the bound Java SDK, which cannot be had: HMAC-SHA256 in base64,
// gzip, JSON, string helpers, the clock, and the device ids, read from the stand-in Android.Content.Context.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Android.Content;

namespace com.quavoro.sdk.utilities
{
	class GAUtilities
	{
		public const string GAID_PACKAGE_NAME = "com.google.android.gms.ads.identifier";
		public const string OAID_PACKAGE_NAME = "com.huawei.hms.ads.identifier";

		public static string hmac (string key, byte [] data) => Convert.ToBase64String (HMACSHA256.HashData (Encoding.UTF8.GetBytes (key), data));

		public static byte [] gzipCompress (string text)
		{
			var output = new MemoryStream ();
			using (var gzip = new GZipStream (output, CompressionLevel.Optimal))
				gzip.Write (Encoding.UTF8.GetBytes (text));
			return output.ToArray ();
		}

		public static string gzipDecompress (byte [] data)
		{
			try {
				using var reader = new StreamReader (new GZipStream (new MemoryStream (data), CompressionMode.Decompress), Encoding.UTF8);
				return reader.ReadToEnd ();
			} catch (InvalidDataException) {
				return null;
			}
		}

		public static JsonObject dictionary (string json)
		{
			if (json == null)
				return null;
			try {
				return JsonNode.Parse (json) as JsonObject;
			} catch (JsonException) {
				return null;
			}
		}

		public static string jsonString (List<object> objects) =>
			new JsonArray (objects.Select (o => ((JsonNode) o)?.DeepClone ()).ToArray ()).ToJsonString ();

		public static string joinStringArray (string [] values, string delimiter) => values == null ? null : string.Join (delimiter, values);

		public static bool stringArrayContainsString (string [] values, string value) => values != null && values.Contains (value);

		public static bool stringMatch (string value, string pattern) => value != null && Regex.IsMatch (value, pattern);

		public static bool isZeroId (string id) => !string.IsNullOrEmpty (id) && id.All (c => c == '0' || c == '-');

		public static long timeIntervalSince1970 () => DateTimeOffset.UtcNow.ToUnixTimeSeconds ();

		static string AdvertisingId (Context context, string package) => context != null && context.AdvertisingIds.TryGetValue (package, out var id) ? id : null;

		public static string getGAID (Context context) => AdvertisingId (context, GAID_PACKAGE_NAME);

		public static string getOAID (Context context) => AdvertisingId (context, OAID_PACKAGE_NAME);

		// Null where the context has no advertising id from that package.
		public static bool? isLimitAdTrackingEnabled (string package, Context context) =>
			AdvertisingId (context, package) == null ? null : context.LimitAdTracking.Contains (package);
	}

	class AndroidIdUtil
	{
		public static string getAndroidId (Context context) => context?.AndroidId;
	}

	class MacAddressUtil
	{
		public static string getMacAddress (Context context) => context?.MacAddress;
	}
}
