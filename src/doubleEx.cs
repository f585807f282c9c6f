/// <summary>
/// Formats a double with group separators and no decimals, so 1234567.8 becomes 1,234,568.
/// </summary>
public static class doubleEx
{
   public static string Thousand(this double This)
   {
      return This.ToString("#,###");
   }
}
