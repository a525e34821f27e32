/*
 * Holds the program's user-visible strings as static fields. They start as String.Empty and are
 * filled from the embedded resources by LoadStringResource, so it must run before any form reads
 * them. The ResourceManager picks the resources that match the current UI culture and falls back
 * to the neutral set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Sony.PELVOVAN.Utility.VPSU;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VPSU
{
	// add for language resource
	/// <summary>
	/// 言語資源クラス。
	/// </summary>
	public class StringTable
	{
		/// <summary>
		/// リソースよりメッセージなどを取得。
		/// </summary>
		/// <returns></returns>
		public static bool LoadStringResource()
		{
			// Every field is read inside one try. If the resources cannot be found, GetString
			// throws, the fields not yet read stay String.Empty, and false is returned. A key
			// missing from resources that do exist gives null rather than an exception.
			try
			{
				// The name must match the embedded resource's full base name, namespace included.
				ResourceManager resManager = new ResourceManager("Sony.PELVOVAN.Utility.VPSU.StringTable",System.Reflection.Assembly.GetExecutingAssembly());

				CONFIRM_DEFAULT = resManager.GetString("CONFIRM_DEFAULT");
				CONFIRM_DELETE = resManager.GetString("CONFIRM_DELETE");
				DRAG_TIP = resManager.GetString("DRAG_TIP");
				DEFAULT_ERROR = resManager.GetString("DEFAULT_ERROR");
				BACKGROUND_NONE = resManager.GetString("BACKGROUND_NONE");
				PRESENTATION_SETTING_FORM = resManager.GetString("PRESENTATION_SETTING_FORM");
				SAVE_SYSTEM_STATE_ERROR = resManager.GetString("SAVE_SYSTEM_STATE_ERROR");
				PRESENTATION_ERROR = resManager.GetString("PRESENTATION_ERROR");
				POWER_DEFAULT = resManager.GetString("POWER_DEFAULT");
				LOAD_ERROR = resManager.GetString("LOAD_ERROR");
				NULL_ERROR = resManager.GetString("NULL_ERROR");
				ADD_ERROR_CLOSE = resManager.GetString("ADD_ERROR_CLOSE");
				ADD_ERROR_OPEN = resManager.GetString("ADD_ERROR_OPEN");
				SETTING_OFF = resManager.GetString("SETTING_OFF");
				SETTING_ON = resManager.GetString("SETTING_ON");
				SHOW_SETTING = resManager.GetString("SHOW_SETTING");
				PRESENT_QUIT = resManager.GetString("PRESENT_QUIT");
				WORK_FOLDER = resManager.GetString("WORK_FOLDER");
				FOLDER_ERROR = resManager.GetString("FOLDER_ERROR");
				APPLI_ERROR = resManager.GetString("APPLI_ERROR");
				SAME_NAME_ERROR = resManager.GetString("SAME_NAME_ERROR");
				DLL_NOT_FOUND = resManager.GetString("DLL_NOT_FOUND");
				BACKGROUND_CENTER = resManager.GetString("BACKGROUND_CENTER");
				BACKGROUND_STRETCH = resManager.GetString("BACKGROUND_STRETCH");
				BACKGROUND_TILE = resManager.GetString("BACKGROUND_TILE");
				DEFALT_POWERMODE = resManager.GetString("DEFALT_POWERMODE");
			}
			catch( Exception ex ) 
			{
				System.Console.WriteLine("StringTable Error :" + ex.Message );
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Empty until loaded. BACKGROUND_NONE marks the no-wallpaper entry, and the three
		/// BACKGROUND_ style names fill the style combo.
		/// </summary>
		public static string CONFIRM_DEFAULT = String.Empty ;
		public static string CONFIRM_DELETE = String.Empty ;
		public static string DRAG_TIP = String.Empty ;
		public static string DEFAULT_ERROR = String.Empty ;
		public static string BACKGROUND_NONE = String.Empty ;
		public static string PRESENTATION_SETTING_FORM = String.Empty ;
		public static string SAVE_SYSTEM_STATE_ERROR = String.Empty ;
		public static string PRESENTATION_ERROR = String.Empty ;
		public static string POWER_DEFAULT = String.Empty ;
		public static string LOAD_ERROR = String.Empty ;
		public static string NULL_ERROR = String.Empty ;
		public static string ADD_ERROR_CLOSE = String.Empty ;
		public static string ADD_ERROR_OPEN = String.Empty ;
		public static string SETTING_OFF = String.Empty ;
		public static string SETTING_ON = String.Empty ;
		public static string SHOW_SETTING = String.Empty ;
		public static string PRESENT_QUIT = String.Empty ;
		public static string WORK_FOLDER = String.Empty ;
		public static string FOLDER_ERROR = String.Empty ;
		public static string APPLI_ERROR = String.Empty ;
		public static string SAME_NAME_ERROR = String.Empty ;
		public static string DLL_NOT_FOUND = String.Empty ;
		public static string BACKGROUND_CENTER = String.Empty ;
		public static string BACKGROUND_STRETCH = String.Empty ;
		public static string BACKGROUND_TILE = String.Empty ;
		public static string DEFALT_POWERMODE = String.Empty ;
	}
}
