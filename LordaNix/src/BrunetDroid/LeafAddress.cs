using System.Runtime.CompilerServices;
using Brunet;
using Brunet.Util;

namespace BrunetDroid.CryId.Leaf
{
    /// <summary>
    /// Address of a leaf (mobile) node, address class 7. AddressParser builds it for leaf address
    /// strings once this assembly is loaded.
    /// </summary>
    public class LeafAddress : Address
    {
        public const int ClassValue = 7;

        public LeafAddress(MemBlock bytes) : base(bytes)
        {
            if (ClassOf(bytes) != ClassValue)
                throw new ParseException("Not a LeafAddress (class " + ClassOf(bytes) + ")");
        }

        [ModuleInitializer]
        internal static void Register()
        {
            AddressParser.Register(ClassValue, bytes => new LeafAddress(bytes));
        }
    }
}
