/*
 * Holds the user-visible texts as static fields that start empty and are filled once from the
 * assembly's embedded string resources. Main calls LoadStringResource before building the form.
 * After that, the tray menu, tooltip, message boxes, wallpaper clearing and power plan fallback
 * read these fields directly, so they would show empty text if loading never ran.
 */
using System;
using System.Resources;
using System.Reflection;
using Sony.PELVOVAN.Utility.VPSU;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// StringTable の概要の説明です。
	/// </summary>
	public class StringTable
	{

		//メッセージボックス
		public static string	CONFIRM_DEFAULT = string.Empty;
		public static string	CONFIRM_DELETE = string.Empty;
		public static string	DRAG_TIP = string.Empty;
		public static string	BACKGROUND_NONE = string.Empty;
		public static string	DEFAULT_ERROR = string.Empty;
		public static string	PRESENTATION_SETTING_FORM = string.Empty;
		public static string	SAVE_SYSTEM_STATE_ERROR = string.Empty;
		public static string	PRESENTATION_ERROR = string.Empty;
		public static string	POWER_DEFAULT = string.Empty;
		public static string	LOAD_ERROR = string.Empty;
		public static string	NULL_ERROR = string.Empty;
		//error
		public static string	ADD_ERROR_CLOSE = string.Empty;
		public static string	ADD_ERROR_OPEN = string.Empty;
		//notifyMenu
		public static string	SETTING_OFF = string.Empty;
		public static string	SETTING_ON = string.Empty;
		public static string	SHOW_SETTING = string.Empty;
		public static string	PRESENT_QUIT = string.Empty;
		//PELVOVAN_PersentationSetting標準文字	
		public static string	WORK_FOLDER = string.Empty;
		public static string	FOLDER_ERROR = string.Empty;
		public static string	APPLI_ERROR = string.Empty;
		public static string	SAME_NAME_ERROR = string.Empty;
		public static string	DLL_NOT_FOUND = string.Empty;

		//リソースの読み込み
		public static bool LoadStringResource()
		{
			try
			{
				// The base name must match the embedded resource's full name. If no such resource
				// set exists, the first GetString throws, and the catch below makes the method
				// return false.
				ResourceManager resources = new ResourceManager("Sony.PELVOVAN.Utility.VPSU.StringTable",Assembly.GetExecutingAssembly());
				//メッセージボックス
				CONFIRM_DEFAULT = resources.GetString("CONFIRM_DEFAULT");
				CONFIRM_DELETE = resources.GetString("CONFIRM_DELETE");
				DRAG_TIP = resources.GetString("DRAG_TIP");
				DEFAULT_ERROR = resources.GetString("DEFAULT_ERROR");
				BACKGROUND_NONE = resources.GetString("BACKGROUND_NONE");
				PRESENTATION_SETTING_FORM = resources.GetString("PRESENTATION_SETTING_FORM");
				SAVE_SYSTEM_STATE_ERROR = resources.GetString("SAVE_SYSTEM_STATE_ERROR");
				PRESENTATION_ERROR = resources.GetString("PRESENTATION_ERROR");
				POWER_DEFAULT = resources.GetString("POWER_DEFAULT");
				LOAD_ERROR = resources.GetString("LOAD_ERROR");
				NULL_ERROR = resources.GetString("NULL_ERROR");
				//error
				ADD_ERROR_CLOSE = resources.GetString("ADD_ERROR_CLOSE");
				ADD_ERROR_OPEN = resources.GetString("ADD_ERROR_OPEN");
				//notifyMenu
				SETTING_OFF = resources.GetString("SETTING_OFF");
				SETTING_ON = resources.GetString("SETTING_ON");
				SHOW_SETTING = resources.GetString("SHOW_SETTING");
				PRESENT_QUIT =  resources.GetString("PRESENT_QUIT");
				//PELVOVAN_PersentationSetting標準文字	
				WORK_FOLDER = resources.GetString("WORK_FOLDER");
				FOLDER_ERROR = resources.GetString("FOLDER_ERROR");
				APPLI_ERROR = resources.GetString("APPLI_ERROR");
				SAME_NAME_ERROR = resources.GetString("SAME_NAME_ERROR");
				DLL_NOT_FOUND = resources.GetString("DLL_NOT_FOUND");
			}
			catch (Exception e)
			{
				// A failure partway leaves the fields assigned so far filled and the rest empty.
				// Main treats false as a reason to exit without showing anything.
				Console.WriteLine("StringTable Error :" + e.Message);
				return false;
			}
			return true;
		}

	}
}
