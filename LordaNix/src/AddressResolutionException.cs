namespace LordaNix
{
	/// <summary>
	/// This is the exception that can be thrown by AddressResolution operations
	/// </summary>
	public class AddressResolutionException : System.Exception
	{
		/// <summary>
		/// Enumerates possible problems that are associated with the exception
		/// </summary>
		public enum Issues
		{
			Mismatch,
			DoesNotExist
		}
		/// <summary>
		/// Contains one of the problems enumerated above
		/// </summary>
		public readonly Issues Issue;

		public AddressResolutionException (string message, Issues issue)
			:base(message)
		{
			// Callers read Issue to tell a mismatched address from a missing entry, since the
			// message text alone does not carry that distinction.
			this.Issue=issue;
		}
	}
}
