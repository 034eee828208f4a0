/*
 * Number helpers: one float display format, and a conversion of a three-part version array into
 * one integer.
 */
using System;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class NumberExtensions
	{
		public static string UpToOneDecimalPlace(this float number)
		{
			return $"{number:0.#}";
		}

		public static int ToIntegerFromVersionArray(this string[] array)
		{
			if (array.Length != 3)
			{
				throw new InvalidOperationException();
			}

			// Example: {"1","2","3"} gives 100 + 20 + 3 = 123.
			return int.Parse(array[0]) * 100 + int.Parse(array[1]) * 10 + int.Parse(array[2]);
		}
	}
}
