/*
 * Converts between .NET int sequences and lists of Java Integer objects, the boxed form a Bundle
 * stores. ConvertBundleList returns an empty list for null input.
 */
using System.Collections.Generic;

using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Util
{
    class CommonUtils
    {
        public const int NoId = -1;
        public const int MyId = 0;

        /// <summary>
        /// Boxes each int into a Java Integer, keeping order.
        /// </summary>
        public static IList<Integer> PrepareBundleList(IEnumerable<int> list)
        {
            List<Integer> outList = new List<Integer>();
            foreach (int value in list)
            {
                outList.Add(Integer.ValueOf(value));
            }
            return outList;
        }

        /// <summary>
        /// Unboxes each Integer back to an int; null input gives an empty list.
        /// </summary>
        public static IEnumerable<int> ConvertBundleList(IList<Integer> list)
        {
            List<int> outList = new List<int>();
            if (list != null)
            {
                foreach (var value in list)
                {
                    outList.Add(value.IntValue());
                }
            }
            return outList;
        }
    }
}
