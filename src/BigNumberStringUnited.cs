/// <summary>
/// Formats signed numbers for display by formatting the absolute value with ToBigNumberString and
/// prefixing a minus sign for negatives. The int and long overloads treat zero as non-negative, and
/// the double overload adds the sign only below zero, so negative zero prints without it.
/// </summary>
public static class BigNumberStringUnited
{
  public static string ToLargeNumberString(this long value)
  {
    string result = System.Math.Abs(value).ToBigNumberString();
    if (value >= 0)
    {
      return result;
    }
    return "-" + result;
  }

  public static string ToLargeNumberString(this int value)
  {
    string result = System.Math.Abs(value).ToBigNumberString();
    if (value >= 0)
    {
      return result;
    }
    return "-" + result;
  }

  public static string ToLargeNumberString(this double value)
  {
    string result = System.Math.Abs(value).ToBigNumberString();
    if (value < 0)
    {
      return "-" + result;
    }
    return result;
  }
}
