/*
 * Holds the fields of an update info file together with a checksum, so loaded data can be checked
 * against its stored Hash. GetHash folds every field into one int: CalcStringHash reduces each
 * string, the 64-bit size is split into two ints, and CalcCombinedHash chains all the values with
 * a multiply-and-add.
 */
using System;
using System.Collections.Generic;
using iuInternetUpdateWebRequests;

namespace iuInternetUpdate {
    public class VersionFileContents {
        private const string Password = "<hash-password>";

        public string ProductName;
        public Version UpdateVersion;
        public string DownloadUrl;
        public Int64 DownloadFileSize;
        public int InfoFileVersion;
        public string RedirectInfoFileUrl;
        internal int Hash;
        internal bool DataIsOK;
        internal Exception exception;

        public VersionFileContents() {
            ;
        }

        /// <summary>
        /// Copies every field, rebuilding UpdateVersion from its string, so source.UpdateVersion
        /// must not be null.
        /// </summary>
        public VersionFileContents(VersionFileContents source) {
            this.ProductName = source.ProductName;
            this.UpdateVersion = new Version(source.UpdateVersion.ToString());
            this.DownloadUrl = source.DownloadUrl;
            this.DownloadFileSize = source.DownloadFileSize;
            this.InfoFileVersion = source.InfoFileVersion;
            this.RedirectInfoFileUrl = source.RedirectInfoFileUrl;
            this.Hash = source.Hash;
            this.DataIsOK = source.DataIsOK;
            this.exception = source.exception;
        }

        public bool CheckHash() {
            return Hash == GetHash(Password);
        }

        public int GetHash(string password) {
            // Any other password yields 0 instead of the real checksum.
            if (password != Password) {
                return 0;
            }
            else {
                // The size's low and high 32 bits go in separately, so sizes of 2^32 bytes or more
                // still change the hash; UpdateVersion must be non-null.
                return CalcCombinedHash(new List<int>(){
                    CalcStringHash(this.ProductName),
                    CalcStringHash(this.UpdateVersion.ToString()),
                    CalcStringHash(this.DownloadUrl),
                    (int)this.DownloadFileSize,
                    (int)(this.DownloadFileSize >> 32),
                    this.InfoFileVersion,
                    CalcStringHash(this.RedirectInfoFileUrl),
                }.ToArray());
            }
        }

        internal static int CalcStringHash(string str) {
            // Null and empty strings both hash to 0.
            if (string.IsNullOrEmpty(str)) {
                return 0;
            }
            List<int> AsciiValues = new List<int>();
            foreach (char c in str) {
                int iC = (int)c;
                AsciiValues.Add(iC);
            }
            return CalcCombinedHash(AsciiValues.ToArray());
        }

        internal static int CalcCombinedHash(params int[] vals) {
            // Starts at 1009, then for each value multiplies by 9176 and adds the value: one value
            // v gives 1009 * 9176 + v = 9258584 + v, so "A" hashes to 9258649; longer inputs wrap
            // past the int range.
            int combinedHash = 1009;
            int factor = 9176;
            foreach (var val in vals) {
                combinedHash *= factor;
                combinedHash += val;
            }
            return combinedHash;
        }
    }
}
