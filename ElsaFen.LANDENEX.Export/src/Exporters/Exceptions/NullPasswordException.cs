/*
 * Thrown by ExporterFactory when custom encryption gets no password from settings or the prompt.
 */
using System;

namespace ElsaFen.LANDENEX.Export.Exporters.Exceptions
{
	public class NullPasswordException : Exception
	{
	}
}
