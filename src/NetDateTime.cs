/*
 * Keeps a static offset from the local clock so that Now returns the assigned network time as it
 * advances.
 */
using System;

public class NetDateTime
{
    public NetDateTime()
    {
    }

    public static TimeSpan NetTimeSpan { get; set; }

    public static DateTime Now
    {
        get
        {
            return DateTime.Now.Subtract(NetDateTime.NetTimeSpan);
        }
    }

    public static DateTime NetTime
    {
        set
        {
            // Example: if the local clock reads 10:00 and 09:58 is assigned, the offset is two
            // minutes, and Now subtracts it.
            NetDateTime.NetTimeSpan = DateTime.Now - value;
        }
    }
}
