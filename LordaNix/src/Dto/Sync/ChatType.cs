namespace LordaNix.Dto.Sync
{
    /// <summary>
    /// Single is zero, so an unset ChatType field reads as Single.
    /// </summary>
    public enum ChatType
    {
        Single = 0,
        Group = 1,
        // Other names callers use for the same values.
        Chat = Single,
        Private = Single,
        SingleChat = Single,
        SinglePersonChat = Single,
        GroupChat = Group,
        PrivateGroup = Group
    }
}
