using System;

/// <summary>
/// 时间处理
/// </summary>
public static class DateHandle
{
	/// <summary>
	/// Ticks of 1970-01-01. The static constructor sets it, so InitTimeStamp1970 only matters if a
	/// caller writes a negative value back.
	/// </summary>
	public static long TimeStamp1970;
	static DateHandle ()
	{
		TimeStamp1970 = -1;
		//20180730 修改成标准时间戳；
		var d = new DateTime (1970, 1, 1, 0, 0, 0, 0);
		TimeStamp1970 = d.Ticks;
	}

	public static int GetIntTimeStamp1970 ()
	{
		InitTimeStamp1970 ();
		// Seconds since 1970 in UTC, because the tick count since 1970 far exceeds int.MaxValue.
		return Convert.ToInt32 (Ticks2Second (DateTime.UtcNow.Ticks - TimeStamp1970));
	}

	public static long GetLongTimeStamp1970 ()
	{
		InitTimeStamp1970 ();
		return DateTime.UtcNow.Ticks - TimeStamp1970;
	}

	public static long GetTimeStamp1970Sec (long offsetTicks)
	{
		InitTimeStamp1970 ();
		return Ticks2Second (DateTime.UtcNow.Ticks - offsetTicks - TimeStamp1970);
	}

	public static long GetTimeStamp1970Ms (long offsetTicks)
	{
		InitTimeStamp1970 ();
		return Ticks2Ms (DateTime.UtcNow.Ticks - offsetTicks - TimeStamp1970);
	}

	public static long GetTimeStamp1970Usec (long offsetTicks)
	{
		return Ticks2Usec (DateTime.UtcNow.Ticks - offsetTicks - TimeStamp1970);
	}

	public static long GetTimeStampSec (long offsetTicks)
	{
		return Ticks2Second (DateTime.UtcNow.Ticks - offsetTicks);
	}

	/// <summary>
	/// Milliseconds since offsetTicks. With offsetTicks taken from UtcNow.Ticks, the result is the
	/// elapsed ms on the wall clock.
	/// </summary>
	public static long GetTimeStampMs (long offsetTicks)
	{
		return Ticks2Ms (DateTime.UtcNow.Ticks - offsetTicks);
	}

	public static long GetTimeStampUsec (long offsetTicks)
	{
		return Ticks2Usec (DateTime.UtcNow.Ticks - offsetTicks);
	}

	public static long Ticks2Usec (long ticks)
	{
		return ticks / 10;
	}

	public static long Ticks2Ms (long ticks)
	{
		// 10,000 ticks per ms, since one tick is 100 ns. For example, 25,000 ticks give 2 ms,
		// truncated.
		return ticks / 10000;
	}

	public static long Ticks2Second (long ticks)
	{
		return ticks / TimeSpan.TicksPerSecond;
	}

	private static void InitTimeStamp1970 ()
	{
		if (TimeStamp1970 < 0) {
			TimeStamp1970 = new DateTime (1970, 1, 1, 0, 0, 0, 0).Ticks;
		}
	}
}
