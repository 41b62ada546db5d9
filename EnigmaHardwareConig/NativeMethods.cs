namespace EnigmaHardwareConig {
	internal static class NativeMethods {
		/// <summary>
		/// Natural string order (as shlwapi's StrCmpLogicalW): runs of digits compare by their value,
		/// other characters case-insensitively, so "Dimmer 2" comes before "Dimmer 10".
		/// </summary>
		public static int StrCmpLogicalW(string x, string y) {
			int i = 0, j = 0;
			while (i < x.Length && j < y.Length) {
				if (char.IsDigit(x[i]) && char.IsDigit(y[j])) {
					int si = i, sj = j;
					while (i < x.Length && char.IsDigit(x[i])) i++;
					while (j < y.Length && char.IsDigit(y[j])) j++;
					string nx = x.Substring(si, i - si).TrimStart('0'), ny = y.Substring(sj, j - sj).TrimStart('0');
					int c = nx.Length != ny.Length ? nx.Length.CompareTo(ny.Length) : string.CompareOrdinal(nx, ny);
					if (c != 0) return c;
				} else {
					int c = string.Compare(x[i].ToString(), y[j].ToString(), System.StringComparison.CurrentCultureIgnoreCase);
					if (c != 0) return c;
					i++; j++;
				}
			}
			return (x.Length - i).CompareTo(y.Length - j);
		}
	}
}
