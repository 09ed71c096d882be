namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
	/// <summary>
	/// Kinds of message balloon; the value is the row's view type in ChatMessagesAdapter.
	/// </summary>
	public enum BalloonType
	{
		Message = 0,
		FilePreview = 1
	}
}
