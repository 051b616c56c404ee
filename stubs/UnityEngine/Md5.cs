// Stand-in for the Md5 helper script the game took from elsewhere: the lowercase hex MD5 of a value's
// text in UTF-8, on System.Security.Cryptography.
using System;
using System.Security.Cryptography;
using System.Text;

public class Md5
{
    public static string Md5Sum(object value) =>
        Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? ""))).ToLowerInvariant();
}
