/*
 * Exception for database installer errors. It carries a message and, in the second constructor,
 * the exception that caused it.
 */
using System;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
	public class DatabaseInstallerException : Exception
	{

		#region Construction
		public DatabaseInstallerException(string message)
			: base(message)
		{
		}

		public DatabaseInstallerException(string message, Exception innerException)
            :base(message, innerException)
        {

        }
		#endregion
	}

}
