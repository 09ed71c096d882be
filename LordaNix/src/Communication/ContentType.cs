namespace LordaNix.Communication
{
    /// <summary>
    /// The content codes of CryXmlContentEnum as bytes, to compare with ChatPacket.ContentType.
    /// </summary>
    public static class ContentType
    {
        public const byte File = (byte) CryXmlContentEnum.File;
    }
}
