namespace TelteTro
{
    using System;

    /// <summary>
    /// Fine grained manipultion and searches of a string, especially with respect to mutating string or index.
    /// Note: Some of this is probably RDDIDE specific, but cannot see how to move it there without introducing a dependency of
    /// lexical and syntax analysis within RddIde.
    /// </summary>
    public static class iuStringUtils
    {
        /// <summary>
        /// Returns the text between the two specified strings, or null if either is not found.
        /// NOTE: Updates the start index provided to be the end index of the returned text,
        /// i.e. the index at which the 'after' string begins.
        /// </summary>
        /// <returns>String within the specified "between" text.</returns>
        public static string GetTextBetween(string Source, string before, string after, ref int searchStartIndex)
        {
            int beforeIndex = Source.IndexOf(before, searchStartIndex, StringComparison.InvariantCultureIgnoreCase);
            if (beforeIndex <= -1)
            {
                return null;
            }

            int endOfFirstText = before.Length + beforeIndex;
            // The search for 'after' starts past the end of 'before', so the two markers never
            // overlap. An empty 'after' yields an empty string.
            int beginOfEndText = Source.IndexOf(after, endOfFirstText, StringComparison.InvariantCultureIgnoreCase);
            if (beginOfEndText <= -1)
            {
                return null;
            }

            int length = beginOfEndText - endOfFirstText;
            if (length < 0)
            {
                return null;
            }

            // Move to the start of the 'after' text so next 'between' search starts there.
            searchStartIndex = endOfFirstText + length;

            return Source.Substring(endOfFirstText, length);
        }

        /// <summary>
        /// Returns the index before the given text, or -1 if the text is not found from the search start index.
        /// </summary>
        public static int GetIndexBeforeText(string Source, string text, int searchStartIndex)
        {
            // A start equal to Source.Length is allowed, because IndexOf accepts it. Only an empty
            // text can match there.
            if (searchStartIndex < 0 || searchStartIndex > Source.Length)
            {
                return -1;
            }

            int idx = Source.IndexOf(text, searchStartIndex, StringComparison.InvariantCultureIgnoreCase);
            // IndexOf returns either -1 or an index at or after the start, so this only catches
            // not found.
            if (idx < searchStartIndex)
            {
                return -1;
            }

            // A match at index 0 gives -1, the same value as not found.
            return idx - 1;
        }

        /// <summary>
        /// Returns the index after the given text. Won't return less than search start index.
        /// </summary>
        public static int GetIndexAfterText(string Source, string text, int searchStartIndex)
        {
            if (searchStartIndex < 0 || searchStartIndex > Source.Length)
            {
                return -1;
            }

            int idx = Source.IndexOf(text, searchStartIndex, StringComparison.InvariantCultureIgnoreCase);
            if (idx < searchStartIndex)
            {
                return -1;
            }

            // For example, "abcDEF" with "cd" from 0 matches at 2 and returns 4. The result can
            // equal Source.Length.
            return text.Length + idx;
        }
    }
}
