using System;
namespace Eclair
{
	public class UnixTime
	{
		/// <summary>
		/// Epoch shifted by nine hours, so these values are seconds since 09:00 UTC on 1 January
		/// 1970, not standard Unix time.
		/// </summary>
		public static readonly DateTime UnixEpochJST = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc );
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		public static readonly long JST = 9;
		
		public static long DateTimeToUnixTime(DateTime time)
		{
			time = time.ToUniversalTime();
			return (long)time.Subtract(UnixEpochJST).TotalSeconds;
		}

		public static long Now()
		{
			// The epoch is marked UTC and Subtract ignores Kind, so UTC is used here, as in
			// DateTimeToUnixTime.
			DateTime now = DateTime.UtcNow;
			return (long)now.Subtract(UnixEpochJST).TotalSeconds;
		}
		
		public static DateTime UnixTimeToDateTime(long time)
		{
			// The result is in UTC: 0 gives 1970-01-01 09:00 UTC.
			return UnixEpochJST.AddSeconds(time);
		}
	}
}
