namespace ImportExportGeneric
{
	public static class Helpers
	{
		/// <summary>
		/// Returns the index just past the token, usable as a Substring start, or -1 when the text
		/// does not begin with it. StartsWith here is culture-sensitive and case-sensitive.
		/// </summary>
		public static int GetPosAfterToken(string text, string token)
		{
			if (text.StartsWith(token))
			{
				return token.Length;
			}
			else
			{
				return -1;
			}
		}

		public static string GetCodeFromLine(string line)
		{
			// check if line completely empty or only whitespaces
			if (string.IsNullOrEmpty(line) || string.IsNullOrWhiteSpace(line) )
			{
				return string.Empty;
			}

			// cut of comment part
			var commentPos = line.IndexOf(Tokens.Comment);
			// A comment marker anywhere cuts the rest of the line, so values can never contain it.
			var actualCode = line;
			if(commentPos >= 0)
			{
				actualCode = actualCode.Substring(0, commentPos);
			}

			// check if line completely empty or only whitespaces
			if (string.IsNullOrEmpty(actualCode) || string.IsNullOrWhiteSpace(actualCode))
			{
				return string.Empty;
			}

			// cut off leading spaces
			actualCode = actualCode.TrimStart(' ');

			// Only spaces are trimmed at the start; tabs and trailing spaces stay in the result.
			return actualCode;
		}
	}
}
