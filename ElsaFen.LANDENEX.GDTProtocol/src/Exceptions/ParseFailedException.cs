/*
 * Exception for unparseable content, whose message is the Parse_Failed resource formatted with
 * that content as argument zero.
 */
using ElsaFen.LANDENEX.GDTProtocol.Properties;
using System;

namespace ElsaFen.LANDENEX.GDTProtocol.Exceptions
{
	public class ParseFailedException : Exception
	{
		public ParseFailedException(string content) : base(GetMessage(content)) { }
		private static string GetMessage(string content)
		{
            return string.Format(Resources.Parse_Failed, content);
		}
	}
}
