/*
 * Builds placeholder chat messages by taking a random-length prefix of a fixed Latin sample text
 * and ending it with an ellipsis. One shared Random instance supplies the length.
 */
using System;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace Mono.EvmeTia
{
    class ChatUtil
    {
        private static readonly string[] Vowels = { "q", "e", "y", "u", "i", "o", "a" };
        private static readonly string[] Consonants = { "w", "r", "t", "p", "s", "d", "f", "g", "h", "j", "k", "l", "z", "c", "v", "b", "n", "m" };
        private static readonly string LoremIpsumText = "Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";

        private static readonly Random Random = new Random();
        private static readonly string[] names = { "Mike", "Nike", "Gans" };

        // +- function to create my number ...
        private static int RandomUpTo(int n)
        {
            // Returns a value from 0 to n inclusive, because Next excludes its upper bound. Next
            // never returns a negative value, so Abs leaves the result unchanged.
            return System.Math.Abs(Random.Next(n + 1));
        }

        public static string GenerateRandomChatText()
        {
            string[] words = LoremIpsumText.Split(' ');
            StringBuilder sb = new StringBuilder();
            int lastWordIndex = words.Count();
            // With W words, the cut-off index falls in 0..W-2, so the loop appends between one
            // word and all but the last. For example, an index of 0 yields "Lorem ...". The bounds
            // check inside the loop therefore always passes.
            lastWordIndex = RandomUpTo(lastWordIndex - 2);

            for (int i = 0; i < lastWordIndex + 1; i++)
            {
                if (i > 0)
                {
                    sb.Append(" ");
                }
                if (words.Count() > i + 1)
                {
                    sb.Append(words[i]);
                }
            }
            sb.Append(" ...");
            return sb.ToString();
        }
    }
}
