/*
 * Reads the current UTC time as Unix seconds cast to int, or as Unix milliseconds.
 */
using System;

/// <summary>
/// The clock.
/// </summary>
public static class Util
{
    public static int GetUTCUnixTimeSecsLikeInt()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static long GetUTCUnixTimeMSecs()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
