/*
 * Static text helpers for localised output. They cover a number format whose separators come from
 * localization, season labels from season ids, ordinal suffixes, number formatting through that
 * format, and regex checks for email and password input. InitializeNumberFormat has to run before
 * FormatNumber for the localised separators to apply, and it captures the strings at the moment it
 * is called.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public class UtilTextFormat
{
    static private NumberFormatInfo NumberFormat;

    public static void InitializeNumberFormat()
    {
        NumberFormat = new NumberFormatInfo();
        NumberFormat.NumberGroupSizes = new int[] { 3 };
        NumberFormat.NumberGroupSeparator = Localization.Get("0000 General - Group Separator");
        NumberFormat.NumberDecimalDigits = 2;
        NumberFormat.NumberDecimalSeparator = Localization.Get("0000 General - Decimal Separator");
        // Pattern 1 renders negatives with a leading minus sign and no space, such as -1,234.
        NumberFormat.NumberNegativePattern = 1;
    }

    public static string GetPlatformString()
    {
        // Always returns the Android platform name, whatever the running platform is.
        return RuntimePlatform.Android.ToString();
    }

    public static string GetSeasonString(string seasonID)
    {
        // The first three characters are the season kind and the rest is the season number. For
        // example, "SSN12" formats the localised pro string with 12. An unrecognised prefix is
        // itself used as the format string. An id shorter than three characters, or a non-numeric
        // remainder, throws.
        string type = seasonID.Substring(0, 3);

        if (type.Equals("SSN"))
            type = Localization.Get("CompSeason Pro");
        else if (type.Equals("AML"))
            type = Localization.Get("CompSeason Amateur");

        int seasonNumber = int.Parse(seasonID.Substring(3, seasonID.Length - 3));
        return string.Format(type, seasonNumber);
    }

    public static string GetNumberWithSuffix(int number)
    {
        string suffix;
        // Checks the last two digits first so that 11, 12 and 13 take "th". For example, 112 gives
        // th, 22 gives nd and 101 gives st.
        if (number % 100 >= 11 && number % 100 <= 13)
            suffix = "0000 General - Suffix th";
        else
        {
            int digit = number % 10;
            if (digit == 1)
                suffix = "0000 General - Suffix st";
            else if (digit == 2)
                suffix = "0000 General - Suffix nd";
            else if (digit == 3)
                suffix = "0000 General - Suffix rd";
            else
                suffix = "0000 General - Suffix th";
        }

        return string.Format(Localization.Get(suffix), number);
    }
    
    public static string FormatNumber(long value)
    {
        // For example, 1234567 gets group separators every three digits and no decimals.
        return FormatNumber(value, "n0");
    }

    public static string FormatNumber(object value, int decimalDigits)
    {
        // For example, decimalDigits 2 becomes the standard "n2" specifier.
        return FormatNumber(value, "n" + decimalDigits);
    }

    public static string FormatNumber(object value, string format)
    {
        return string.Format(NumberFormat, "{0:" + format + "}", value);
    }

    public static bool IsValidEmailFormat(string email)
    {
        // Case-insensitive match requiring an @ and a final dot-separated part of 2 to 4 letters.
        return Regex.IsMatch(email, @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase);
    }

    public static bool IsValidBindPassword(string password)
    {
        // Accepts only 4 to 12 ASCII letters or digits.
        return Regex.IsMatch(password, "^[0-9a-zA-Z]{4,12}$");
    }
}
