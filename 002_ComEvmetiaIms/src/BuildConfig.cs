/*
 * Compile-time feature switches, every one set to false, covering debug mode, file logging,
 * sending, group chats and version checks, plus an about-page link.
 */
namespace Com.Evmetia.Ims
{
    public static class BuildConfig
	{
		public const bool Debug = false;
		public const bool ShowContactProfileSettings = false;
		public const bool OutSyncEnabled = false;
		public const bool SendEnabled = false;
		public const bool LogToFile = false;
		public const bool UseInsights = false;
		public const bool GroupChats = false;
		public const bool CheckVersion = false;
		public const string AboutUsUrl = "http://company.example";
	}
}
