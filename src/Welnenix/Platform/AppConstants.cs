/*
 * Application-wide name and file-name constants.
 */
namespace Welnenix.Platform
{
	public static class AppConstants
	{
		public const string APPLICATION_NAME = "Welnenix";
		public static string APPLICATION_VERSION = "2019";
		/// <summary>
		/// Computed once when the type initializes, so later changes to the non-const
		/// APPLICATION_VERSION do not affect it.
		/// </summary>
		public static readonly string REGISTRY_NAME = @"Software\Welnenix\" + APPLICATION_VERSION;
		public const string HELP_FILE_NAME = "WelnenixHelp.chm";
		public const string WELNENIX_INI_FILE_NAME = "Welnenix.ini";

		public const string SQL_SERVER_VERSION_TO_ENFORCE = "SQL_SERVER_2008";
	}
}
