/**
@class Base64Util
@brief base64编码解码
*/
using System;
using System.Text;
using UnityEngine;

public class Base64Util
{
    public Base64Util()
    {
    }

    /// <summary>
    /// Encodes the string's UTF-8 bytes as Base64; any exception, including one from a null input,
    /// is logged and gives a null result.
    /// </summary>
    public static string Encode(string rawString)
    {
        try
        {
            var bytes = Encoding.UTF8.GetBytes(rawString.ToString());
            return Convert.ToBase64String(bytes);
        }
        catch (Exception ex)
        {
            DebugLogManager.Log("[ENCODE ERROR:]" + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Reverses Encode by turning Base64 text into bytes and reading them as UTF-8; malformed
    /// Base64 or a null input is logged and returns null.
    /// </summary>
    public static string Decode(string zippedString)
    {
        try
        {
            var bytes = Convert.FromBase64String(zippedString.ToString());
            return Encoding.UTF8.GetString(bytes);
        }
        catch (Exception ex)
        {
            DebugLogManager.Log("[DECODE ERROR:]" + ex.Message);
            return null;
        }
    }
}
