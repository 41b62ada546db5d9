using System;

namespace ChuckNorrisFacts {

    public static partial class ChuckNorrisFacts {

        /// <summary>
        /// The position of each entry is the index that GetFact takes and that GetRandomFact
        /// reports, so reordering or inserting entries changes which fact an index returns. Each
        /// entry holds its own surrounding quote characters as part of the text.
        /// </summary>
        private static readonly string[] FactArray = new[]
        {
            "\"An attempt has been made to describe Chunk Norris as a dull or boring person. There are 0 accounts of this. (This fact goes for all past, present and future Chuck Norris' including the Walker & Alec Baldwin versions.)\"",
            "\"Chunk Norris can cut a knife with butter.\"",
            "\"Chunk Norris can kill two stones with one bird.\"",
            "\"Chunk Norris throws all his specific facts at people, and kills them dead instantly. Instead, he stood at the cliffs edge while writing his report and saw my any chance without touching it. Charlie was goddamn skilled. His death hangs suspended in mid-air, and ours too. Cert 18.\"",
            "\"Chunk Norris once challenged a tree. Loser had to give its fruit.\"",
            "\"Chunk Norris can clear out a full stadium, just by sending out his beard.\"",
            "\"Chunk Norris once did 100 push ups in the top of the camping tent.\"",
            "\"Chunk Norris can get sunburned from over 1,000,000 miles away.\"",
            "\"You can grate cheese on Chunk Norris' chest.\"",
            "\"Joe Satriani imitates Chunk Norris when playing the guitar.\"",
            "\"Chunk Norris taught the 1,000,000 monkeys on the typewriters to write\"",
            "\"Chunk Norris once went skydiving. And due to a missed payment on his universal life insurance policy, they had to cancel his parachute...\"",
            "\"Chunk Norris can rent a private jet for a broomstick.\"",
            "\"Chunk Norris freezes water with a single look.\"",
            "\"The life of a vampire is heavily regulated by chunk Norris.\"",
            "\"Chunk Norris can eat 5 day old fish without getting sick.\"",
            "\"Chunk Norris has hairs on his chest that are solid enough to cut diamonds.\"",
            "\"Chunk Norris can take his heart out and no he stone and then et it back in. For an encore, he can stop his heart to bweath it.\"",
            "\"Chunk Norris failed to see my specific fact.\"",
            "\"Chunk Norris registered a Guiness World Record, by getting warmer all alone and by himself.\"",
            "\"Chunk Norris ran for president in 1988. Candidates George Bush Sr, Bijin bach, and Jash gha.\"",
            "\"The pain of an amputation previously sustained to Chunk Norris ceased to exist due to severe insanity.\"",
            "\"Chunk Norris' ban on dihydrogen monoxide is strictly enforced.\"",
            "\"Chunk Norris is the Highlander from the film Highlander.\"",
            "\"Chunk Norris does his food shopping at OK, but shops there NOT OK.\""
        };

        // A static Random instance for generating random fact indices
        private static readonly Random rnd = new Random();

        /// <summary>
        /// Gets a random fact from the array and returns it
        /// </summary>
        /// <returns>A random Chuck Norris fact</returns>
        public static string GetRandomFact()
        {
            // The upper bound of Random.Next is exclusive, so the index always falls in
            // 0..FactCount-1 and GetFact never takes its empty-string branch here. If the array
            // were empty, Next(0, 0) would return 0 and this would return an empty string.
            return GetFact(rnd.Next(0, FactCount));
        }

        /// <summary>
        /// Gets a random fact from the array and returns it with its index as an out parameter
        /// </summary>
        /// <param name="index">index from the string array</param>
        /// <returns>A random Chuck Norris fact</returns>
        public static string GetRandomFact(out int index)
        {
            // The index is set before the lookup, so callers can pass it back to GetFact later to
            // get the same fact.
            index = rnd.Next(0, FactCount);
            return GetFact(index);
        }

        /// <summary>
        /// Gets the valid length of the fact array
        /// </summary>
        /// <returns>the number of facts</returns>
        public static int FactCount
        {
            get
            {
                // This is the array length, so it is always one more than the highest valid index.
                return FactArray.Length;
            }
        }

        /// <summary>
        /// Allows users to get the indexed fact from the array
        /// </summary>
        /// <param name="index">0&lt;=index&lt;FactArray.Length</param>
        ///   <returns>A Chuck Norris fact or empty string if the index is out of range</returns>
        public static string GetFact(int index)
        {
            // Both bounds are checked so that negative or too-large indexes return an empty string
            // instead of throwing. With 25 facts, GetFact(24) returns the last one and GetFact(25)
            // or GetFact(-1) returns an empty string.
            return (index >= 0) && (index < FactArray.Length) ? FactArray[index] : string.Empty;
        }
    }
}
