/*
 * Gives each user one of two roles, either ordinary or administrative.
 */
namespace ElsaFen.LANDENEX.Helper
{
   public enum Role
   {
        User,
        Administrative

   }
}
