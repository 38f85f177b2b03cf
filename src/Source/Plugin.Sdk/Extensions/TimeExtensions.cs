/*
 * Reads an int as seconds: 30.Seconds() is a 30-second TimeSpan.
 */
using System;

namespace Plugin.Sdk.Extensions
{
    public static class TimeExtensions
    {
        public static TimeSpan Seconds(this int seconds) => TimeSpan.FromSeconds(seconds);
    }
}
