using Brunet;
using Brunet.Messaging;
using Brunet.Transport;
using LordaNix.Dto;

namespace LordaNix.Cry.Senders.Converters
{
    /// <summary>
    /// Делагат для конвертации контакта в сендер
    /// </summary>
    public delegate ISender CrySenderConverter(Address address);
}
