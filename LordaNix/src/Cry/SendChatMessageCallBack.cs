using System;

namespace LordaNix.Cry
{
	/// <summary>
    /// ответ на отправку
	/// </summary>
	public delegate void SendChatMsgCallBack(bool success, int messageId, Exception ex);
}
