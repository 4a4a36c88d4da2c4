/*
 * JSON value kinds; None is zero, ahead of the object, array, string, numeric and boolean kinds.
 */
using System;

namespace LitJson
{
	public enum JsonType
	{
		None,

		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Float,
		Boolean
	}
}
