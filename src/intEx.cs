public static class intEx
{
   public static string Thousand(this int This)
   {
      // Groups thousands: 1234567 gives "1,234,567", 0 gives "0".
      return This.ToString("#,##0");
   }
}
