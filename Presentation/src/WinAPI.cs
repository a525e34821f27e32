/*
 * Wraps the native calls that change desktop state: volume and mute through the accompanying
 * native library, and the screen saver and wallpaper clearing through SystemParametersInfo.
 * Instances hold no state, so callers create one wherever needed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Sony.PELVOVAN.Utility.VPSU;

namespace Sony.PELVOVAN.Utility.VPSU
{
	public class WinAPI
	{
		//壁紙
		private const int SPI_SETDESKWALLPAPER = 0x0014;
		private const int SPIF_UPDATEINIFILE = 0x0001;
		private const int SPIF_SENDWININICHANGE = 0x0002;
		private const int SPI_SETSCREENSAVEACTIVE = 0x0011;
		//ボリューム処理
		//FUNCION戻り値コード
		private const int MIXERR_INVALLINE = 1024;
		private const int MIXERR_INVALCONTROL = 1025;
		private const int MIXERR_INVALVALUE = 1026;
		private const int MIXERR_LASTERROR = 1027;


		//処理用
		private const string SETTING_PATH = @"Control Panel\Desktop";
		private const string STATE0_SETTING = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\0";

		//VPSUDll.Dllです

		[DllImport("VPSUDll.dll")]
		public static extern int GetVolume(ref int volume);
		
		[DllImport("VPSUDll.dll")]
		public static extern int SetVolume(int volume);

		[DllImport("VPSUDll.dll", CharSet=CharSet.Unicode)]
		public static extern int SetPaper(string path ,int style);

		[DllImport("VPSUDll.dll")]
		public static extern int CloseThreadWindows(int threadID);
		
		[DllImport("VPSUDll.dll")]
		public static extern int GetMute(ref bool mute);
		
		[DllImport("VPSUDll.dll")]
		public static extern int SetMute(bool mute);

		[DllImport("User32",CharSet=CharSet.Auto)]
		public static extern bool SystemParametersInfoW(int uAction,
			int uParam,string lpvParam,int fuWinIni);
	
		[DllImport("User32",CharSet=CharSet.Auto)]
		public static extern bool SystemParametersInfo(int uAction,
			int uParam,string lpvParam,int fuWinIni);

		public WinAPI()
		{
		}
		//スクリーンセーバ取得/設定



		public void SetScreenSaver(string screenState)
		{
			// Convert.ToInt32 makes "0" disable and "1" enable the screen saver, and a null value
			// becomes 0. SPIF_UPDATEINIFILE also writes the change to the user profile.
			SystemParametersInfoW(SPI_SETSCREENSAVEACTIVE,Convert.ToInt32(screenState),"",
				SPIF_UPDATEINIFILE);
		}

		public void SetBackground(string WallpaperStyle,string TileWallpaper,string ValuePath)
		{
			// A path equal to the string table's no-background text clears the wallpaper. Any
			// other path goes to the native setter, and whether that file exists is recorded as
			// True or False under the activity key.
			if(ValuePath == StringTable.BACKGROUND_NONE)
			{
				SystemParametersInfo(SPI_SETDESKWALLPAPER,1,"",SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
			}
			else
			{
				SetPaper(ValuePath,Convert.ToInt32(WallpaperStyle));
				DataManages	manage = new DataManages();
				manage.WriteToRegistry(STATE0_SETTING,"SetWallpaper",File.Exists(ValuePath).ToString());
			}
		}
		public void SetVolumeValue(int volume)
		{
			SetVolume(volume);
		}
		public int GetVolumeValue()
		{
			// The getters return their initial 0 or false if the native call writes nothing back.
			int	volume=0;
			GetVolume(ref volume);
			return volume;
		}
		public void SetVolumeMute(bool mute)
		{
			SetMute(mute);
		}
		public bool GetVolumeMute()
		{
			bool mute = false;
			GetMute(ref mute);
			return mute;
		}
	}
}
