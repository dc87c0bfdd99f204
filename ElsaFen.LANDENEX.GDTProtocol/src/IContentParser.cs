/*
 * Declares turning one raw field into typed values: its code as an enum, or its content as text,
 * date, time, enum, float or int.
 */
using System;

namespace ElsaFen.LANDENEX.GDTProtocol
{
	public interface IContentParser
	{
		TEnum ParseCode<TEnum>(string content) where TEnum : struct;
		string ParseContent(string content);
		DateTime ParseContentAsDate(string content);
		DateTime ParseContentAsTime(string content);
		TEnum ParseContentAsEnum<TEnum>(string content) where TEnum : struct;
		float ParseContentAsFloat(string content);
		int ParseContentAsInt(string content);
	}
}
