/*
 * The program's string table. Its texts are not part of this repository: every id gives an opaque
 * placeholder made from the id alone, lowercase and safe in a file name, so comparisons, lookups and
 * file names built from it still work.
 */
using System;

namespace Bootstrap
{
	public static class StringResources
	{
		// The ids the file dialogs take as their filter: a filter must read "description|pattern".
		static readonly int[] FilterIds = { 13166, 13228, 14226 };

		public static string GetString(int id)
		{
			return Array.IndexOf(FilterIds, id) >= 0 ? "s" + id + "|*" : "s" + id;
		}
	}
}
