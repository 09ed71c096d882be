using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mono.EvmeTia.Core.Utilities
{
	/// <summary>
	/// Static utilities for database level.
	/// </summary>
	public static class DatabaseUtils
	{
		/// <summary>
		/// Converts integers collection to SQL IN operator.
		/// </summary>
		/// <param name="data">IDs collection.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <returns>Returns SQL IN statement.</returns>
		public static string ConvertToINStatement(IEnumerable<int> data, string defaultValue = "")
		{
			// Builds a bare comma list without parentheses, for example {3, 5, 8} gives "3,5,8".
			// The caller supplies the surrounding IN ( ).
			var sb = new StringBuilder();

			// Count() and foreach each enumerate the sequence, so a lazy source is run twice. Null
			// or empty input yields defaultValue, which is "" unless given.
			if (data != null && data.Count() > 0)
			{
				foreach (var i in data)
				{
					sb.Append(i.ToString()).Append(',');
				}

				if (sb.Length > 0)
				{
					// Drops the trailing comma left after the last ID.
					sb.Remove(sb.Length - 1, 1);
				}
			}
			else
			{
				sb.Append(defaultValue);
			}

			return sb.ToString();
		}
	}
}
