/*
 * Static helpers for turning DESC_-encrypted strings into numbers with fallback defaults,
 * converting epoch milliseconds in UTC, and testing directions between two Transforms on the
 * horizontal plane.
 */
using System;
using UnityEngine;

public class Tools
{
    public Tools()
    {
    }

    /// <summary>
    /// Decrypts and parses the value, returning int.MaxValue when parsing fails. The Max or Min in
    /// each helper's name gives its fallback: the Max versions return the type's maximum, and the
    /// Min versions return 0.
    /// </summary>
    public static int getDecryptNumIntDefaultMax(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        int result = int.MaxValue;
        try
        {
            result = int.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static ulong getDecryptNumUlongDefaultMin(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        ulong result = 0;
        try
        {
            result = ulong.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static double getDecryptNumDoubleDefaultMax(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        double result = double.MaxValue;
        try
        {
            result = double.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static float getDecryptNumfloatDefaultMax(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        float result = float.MaxValue;
        try
        {
            result = float.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static int getDecryptNumIntDefaultMin(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        int result = 0;
        try
        {
            result = int.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static double getDecryptNumDoubleDefaultMin(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        double result = 0;
        try
        {
            result = double.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    public static float getDecryptNumfloatDefaultMin(String data)
    {
        String num = DESC_.DecryptStaticData(data);
        float result = 0;
        try
        {
            result = float.Parse(num);
        }
        catch (Exception)
        { }
        return result;
    }

    /// <summary>
    /// Returns milliseconds since the Unix epoch in UTC.
    /// </summary>
    public static long currentTimeMillis()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    /// <summary>
    /// The sixth argument goes into the seconds slot of DateTime, and the result is measured from
    /// the epoch in UTC.
    /// </summary>
    public static long TimeToMillis(int year, int month, int day, int hour, int minute, int mill)
    {
        return (long)(new DateTime(year, month, day, hour,
            minute, mill, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    /// <summary>
    /// Returns the milliseconds at 00:00 UTC of the current day.
    /// </summary>
    public static long todayTimeToMillis()
    {
        return (long)(new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day,
            0, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    public static long todayTimeToMillisToDay()
    {
        DateTime utcNow = DateTime.UtcNow;
        // Divides milliseconds down to whole days since the epoch. The return then subtracts one.
        // Example: 19000 days gives 18999.
        double daysSinceEpoch = (new DateTime(utcNow.Year, utcNow.Month, utcNow.Day,
            0, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds / 3600 / 24 / 1000;
        return (long)(daysSinceEpoch - 1);
    }

    /// <summary>
    /// A DateTime tick is 100 ns, so there are 10000 ticks per millisecond. The result is shifted
    /// forward by 8 hours.
    /// </summary>
    public static DateTime millisToDateTime(long millisTime)
    {
        DateTime dt1 = new DateTime(1970, 1, 1, 0, 0, 0);
        long lTime1 = dt1.Ticks;
        long lTime2 = lTime1 + millisTime * 10000;
        return new DateTime(lTime2).AddHours(8);//直接得到的是unix时间需要转化为CST时间
    }

    /// <summary>
    /// Both angles are unsigned, from 0 to 180, against world forward. The difference therefore
    /// does not tell left from right.
    /// </summary>
    public static float GetAngle(Transform self_, Transform target_)
    {
        Vector3 vec2_self = new Vector3(self_.position.x, 0, self_.position.z);
        Vector3 vec2_target = new Vector3(target_.position.x, 0, target_.position.z);
        Quaternion q = self_.rotation;
        float angle1 = Vector3.Angle(q * Vector3.forward, Vector3.forward);
        float angle2 = Vector3.Angle(vec2_target - vec2_self, Vector3.forward);
        return angle1 - angle2;
    }

    /// <summary>
    /// Checks are made in this order: 1 for a target within 50° of forward, 2 within 50° of
    /// backward, 3 within 40° of right, 4 within 40° of left, and 0 otherwise. Example: a target
    /// 45° to the right returns 1, because forward is tested first.
    /// </summary>
    public static int GetDeadAngle(Transform self_, Transform target_)
    {
        Vector3 vec2_self = new Vector3(self_.position.x, 0, self_.position.z);
        Vector3 vec2_target = new Vector3(target_.position.x, 0, target_.position.z);

        Vector3 vec = vec2_target - vec2_self;
        int result = 0;
        if (Vector3.Angle(vec, self_.forward) <= 50)
        {
            result = 1;
        }
        else if (Vector3.Angle(vec, -self_.forward) <= 50)
        {
            result = 2;
        }
        else if (Vector3.Angle(vec, self_.right) <= 40)
        {
            result = 3;
        }
        else if (Vector3.Angle(vec, -self_.right) <= 40)
        {
            result = 4;
        }

        return result;
    }

    /// <summary>
    /// Uses 45° cones in the same order as GetDeadAngle. A target exactly on a 45° boundary matches
    /// the earlier cone.
    /// </summary>
    public static int GetTargetAngle(Transform self_, Transform target_)
    {
        Vector3 vec2_self = new Vector3(self_.position.x, 0, self_.position.z);
        Vector3 vec2_target = new Vector3(target_.position.x, 0, target_.position.z);

        Vector3 vec = vec2_target - vec2_self;
        int result = 0;
        if (Vector3.Angle(vec, self_.forward) <= 45)
        {
            result = 1;
        }
        else if (Vector3.Angle(vec, -self_.forward) <= 45)
        {
            result = 2;
        }
        else if (Vector3.Angle(vec, self_.right) <= 45)
        {
            result = 3;
        }
        else if (Vector3.Angle(vec, -self_.right) <= 45)
        {
            result = 4;
        }

        return result;
    }

    /// <summary>
    /// Returns whole seconds since the epoch as a decimal string.
    /// </summary>
    public static string GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

}
