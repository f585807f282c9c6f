public static class longEx
{
   public static string Thousand(this long This)
   {
      // Groups thousands: 1234567 gives "1,234,567", 0 gives "0".
      return This.ToString("#,##0");
   }

   public static string KB(this long This)
   {
      // Bytes as kilobytes with one decimal: 1536 gives "1.5".
      return (This / 1024.0).ToString("0.0");
   }
}
