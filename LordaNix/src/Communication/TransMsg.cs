/*
 * Generic wrapper that pairs a message of any type with a node address, a user id and the
 * IsMyOtherNode flag; ToString prints all four.
 */
using System;

namespace LordaNix.Communication
{
    public class TransMsg<T>
    {
        public T WrapMessage { get; set; }
        public String NodeAddress { get; set; }
        public long UserId { get; set; }
        public bool IsMyOtherNode { get; set; }

        public override string ToString()
        {
            return "TransMsg : [UserId: "+ UserId + ", NodeAddress: " + NodeAddress + ", IsMyOtherNode: " + IsMyOtherNode + ", \n\t\t WrapMessage: [" + WrapMessage + "]]";
        }
    }
}
