namespace HashTools {
    public static class Hash {
        public static int CalcCombinedHash(params int[] vals) {
            int a = 9176, b = 1009;

            int cHash = 0;
            int c = 7;
            foreach (var i in vals) {
                // Position weights start at 7 and rise (7, 8, 9, …), so swapping two values
                // changes the sum.
                cHash += i * c++;
            }

            int rHash = b;
            foreach (var i in vals)
                rHash = rHash * a-- + i;
            // With empty input both loops are skipped, so the result is 1009 * 9176 = 9258584.
            rHash = rHash * a + cHash;

            return rHash;
        }
    }
}
