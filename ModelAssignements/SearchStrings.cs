/*
 * Holds two shared arrays of open and close search strings, replaced together by SetStrings; both
 * read null until it first runs.
 */
using System;
using System.Collections.Generic;

namespace ModelAssignements
{
	public static class SearchStrings
	{
		public static string[] OpenSearchStrings { get; private set; }
		public static string[] CloseSearchStrings { get; private set; }

		public static void SetStrings(List<string> openSearchStrings, List<string> closeSearchStrings)
		{
			// Copying into new arrays means later edits to the caller's lists leave the stored
			// strings unchanged.
			OpenSearchStrings = new string[openSearchStrings.Count];
			openSearchStrings.CopyTo(OpenSearchStrings, 0);

			CloseSearchStrings = new string[closeSearchStrings.Count];
			closeSearchStrings.CopyTo(CloseSearchStrings, 0);
		}
	}
}
