namespace ElsaFen.LANDENEX.Helper
{
   public enum Role
   {
        USER,
        ADMIN

   }
}
