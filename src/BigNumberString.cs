using System;
using System.Globalization;

/// <summary>
/// Short text for big non-negative numbers: 999, 1.23K, 4.5M, 7.89B, 1T, then aa, ab, ... az, ba,
/// ... for each further factor of 1000. At most two decimals are kept, rounded.
/// </summary>
public static class BigNumberString {
    private static readonly string[] NamedSuffixes = { "", "K", "M", "B", "T" };

    public static string ToBigNumberString (this long value) {
        return ((double)value).ToBigNumberString ();
    }

    public static string ToBigNumberString (this int value) {
        return ((double)value).ToBigNumberString ();
    }

    public static string ToBigNumberString (this double value) {
        int tier = 0;
        double mantissa = value;

        // Compared after rounding, so 999.999K carries up to 1M. Infinity never drops below 1000.
        while (Math.Round (mantissa, 2) >= 1000 && !double.IsInfinity (mantissa)) {
            mantissa /= 1000;
            tier++;
        }

        return Math.Round (mantissa, 2).ToString ("0.##", CultureInfo.InvariantCulture) + GetSuffix (tier);
    }

    private static string GetSuffix (int tier) {
        if (tier < NamedSuffixes.Length)
            return NamedSuffixes[tier];

        int index = tier - NamedSuffixes.Length;
        return new string (new[] { (char)('a' + index / 26), (char)('a' + index % 26) });
    }
}
