/*
 * Reads and writes string values in the current-user and local-machine registry hives. On top of
 * those helpers it fetches wallpaper, volume, screen saver and power-policy values, either from
 * two stored activity keys (1 and 0) or from the live desktop and power-configuration keys.
 * SaveSetting snapshots the live desktop into key 0 under the value names that
 * GetBackgroundSetting, GetScreenSaverSetting and GetPowerMode read back. Every read yields null
 * instead of throwing when a key or value is missing. Callers pass a settingFrom string to choose
 * which value names apply.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VPSU
{
	public class DataManages 
	{
		/// <summary>
		/// Current-user activity keys: GetSettingVolume reads key 1, GetSystemVolume reads key 0,
		/// and SaveSetting writes only to key 0.
		/// </summary>
		private const string STATE1_SETTING = "Software\\Sony Corporation\\PELVOVAN Presentation Setting Utility\\Activity\\1";
		private const string STATE0_SETTING = "Software\\Sony Corporation\\PELVOVAN Presentation Setting Utility\\Activity\\0";
		/// <summary>
		/// Live Windows keys that hold the current power policy and the desktop wallpaper and
		/// screen saver values.
		/// </summary>
		private const string SYSTEM_POWER = "Control Panel\\PowerCfg";
		private const string SYSTEM_SETTING = "Control Panel\\Desktop";

		public DataManages()
		{
		}

		/// <summary>
		/// Returns null when the key or value is missing, because the NullReferenceException from
		/// GetValue is caught; a key that was opened is closed either way.
		/// </summary>
		public string ReadFromRegistryLocal(string path,string name)
		{
			RegistryKey key = null;
			String registryValue=null;
			try
			{
				key = Registry.LocalMachine.OpenSubKey(path,false);
				// Non-string values such as DWORDs come back in their ToString form, so 1 is
				// returned as "1".
				registryValue = key.GetValue(name).ToString();
				key.Close();
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			if(key != null)
			{
				key.Close();
			}
			return registryValue;
		}
		public bool WriteToRegistryLocal(string path,string name,string value)
		{
			bool bRet = false;
			RegistryKey WriteKey;
            try
            {
				// CreateSubKey first builds any missing part of the path, so the writable open
				// that follows does not meet a missing key.
				Registry.LocalMachine.CreateSubKey(path).Close();
                WriteKey = Registry.LocalMachine.OpenSubKey(path,true);
                // Passing a string stores a string value; a null value makes SetValue throw, which
                // lands in the catch and returns false.
                WriteKey.SetValue(name,value);
				bRet = true;
			}
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
				WriteKey = null;
            }
            if (WriteKey != null)
            {
                WriteKey.Close();
            }
			return bRet;
		}
		public string ReadFromRegistry(string path,string name)
		{
			RegistryKey key = null;
			String registryValue=null;
			try
			{
				// Gives null for a missing key or value, as ReadFromRegistryLocal does; every
				// getter below passes that null straight through.
				key = Registry.CurrentUser.OpenSubKey(path,true);
				registryValue = key.GetValue(name).ToString();
				key.Close();
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			if(key != null)
			{
				key.Close();
			}
			return registryValue;
		}
		public bool WriteToRegistry(string path,string name,string value)
		{
			bool bRet = false;
			RegistryKey WriteKey;
			try
			{
				// Same create-then-open sequence as WriteToRegistryLocal but on the current-user
				// hive; every caller in this class ignores the bool result.
				Registry.CurrentUser.CreateSubKey(path).Close();
				WriteKey = Registry.CurrentUser.OpenSubKey(path,true);
				WriteKey.SetValue(name,value);
				bRet = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				WriteKey = null;
			}

			if (WriteKey != null)
			{
				WriteKey.Close();
			}
			return bRet;
		}
		public struct Background
		{
			public String Path;
			public String Style;
			public String Tile;
		}
		/// <summary>
		/// settingFrom picks the value names: "userSetting" with one of the two activity keys,
		/// "systemSetting" for the live desktop key, or "systemResumeSetting" for a saved snapshot.
		/// Any other combination returns all three fields null.
		/// </summary>
		public Background GetBackgroundSetting(String settingFrom,String path)
		{
			Background background;
			background.Path = null;
			background.Style = null;
			background.Tile = null;
			if(settingFrom == "userSetting")
			{
				if(path == STATE1_SETTING)
				{
					String backgroundState;
					backgroundState = ReadFromRegistry(path,"SetBackGround");
					if("1" == backgroundState)
					{
						Int32 i=0;
						String flagOfBack = ReadFromRegistry(path,"BackGroundState"+Convert.ToString(i));
						// Scans BackGroundState0, 1, 2 and so on until one is missing, and takes
						// the first flag equal to "1". For example, State0="0" and State1="1"
						// reads BackGroundPathName1. With no "1" flag all fields stay null.
						while(flagOfBack !=null)
						{
							if(flagOfBack == "1")
							{
								background.Style = ReadFromRegistry(path,"WallpaperStyle");
								background.Tile = ReadFromRegistry(path,"TileWallpaper");
								background.Path = ReadFromRegistry(path,"BackGroundPathName"+Convert.ToString(i));
								break;
							}
							i++;
							flagOfBack = ReadFromRegistry(path,"BackGroundState"+Convert.ToString(i));
						}
							
					}
				}
				else if(path == STATE0_SETTING)
				{
					background.Style = ReadFromRegistry(path,"WallpaperStyle");
					background.Tile = ReadFromRegistry(path,"TileWallpaper");
					background.Path = ReadFromRegistry(path,"BackGroundPathName");


				}
				
			}
			else if(settingFrom == "systemSetting")
			{
				String originalWallpaper="";
				String wallpaper ="";
				wallpaper = ReadFromRegistry(path,"Wallpaper");
                originalWallpaper = ReadFromRegistry(path,"OriginalWallpaper");
				// When Wallpaper differs from OriginalWallpaper it is used as is; when they match,
				// ConvertedWallpaper is taken. Two missing values compare equal as null and also
				// fall through to ConvertedWallpaper.
				if(wallpaper != originalWallpaper)
				{
					background.Path = wallpaper;
				}
				else
				{
					background.Path = ReadFromRegistry(path,"ConvertedWallpaper");
				}
				background.Style = ReadFromRegistry(path,"WallpaperStyle");
				background.Tile = ReadFromRegistry(path,"TileWallpaper");
			}
			else if(settingFrom == "systemResumeSetting")
			{
					background.Path = ReadFromRegistry(path,"BackGroundPathName");
					background.Style = ReadFromRegistry(path,"WallpaperStyle");
					background.Tile = ReadFromRegistry(path,"TileWallpaper");
			}

			
			return background;
		}
		public String GetSettingVolume()
		{
			String settingVolume = ReadFromRegistry(STATE1_SETTING,"VolumeValue");
			return settingVolume;
		}
		public String GetSystemVolume()
		{
			String systemVolume = ReadFromRegistry(STATE0_SETTING,"VolumeValue");
			return systemVolume;
		}
		public String GetPowerMode()
		{
			String powerMode=null;
			powerMode = ReadFromRegistry(STATE0_SETTING,"PowerPolicy");
			return powerMode;
		}
		public bool SetPowerMode(String powerMode)
		{
			// An empty string skips everything. Null still goes on, matches no name and falls back
			// to the first policy.
			if(powerMode != "")
			{
				
				RegistryKey keyOfPowerPolicies;
				Int32 count = 0;
				String[] subNames = null;
				try
				{
					// If the key cannot be opened, count stays 0, the loop is skipped and nothing
					// is written.
					keyOfPowerPolicies = Registry.CurrentUser.OpenSubKey(SYSTEM_POWER+"\\PowerPolicies",false);
					count = keyOfPowerPolicies.SubKeyCount;
					subNames = keyOfPowerPolicies.GetSubKeyNames();
					keyOfPowerPolicies.Close();
				
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
				}

				String value=null;
				for(Int32 i=0; i<count; i++)
				{
					if(powerMode == subNames[i])
					{
						value = subNames[i];
						break;
					}
				}
				// A name found among the PowerPolicies subkeys becomes the current policy;
				// otherwise the first subkey name is used. The method returns true in all cases.
				if(value !=null)
				{
					WriteToRegistry(SYSTEM_POWER,"CurrentPowerPolicy",value);
				}
				else if(count > 0)
				{
					WriteToRegistry(SYSTEM_POWER,"CurrentPowerPolicy",subNames[0]);
				}
			}
			return true;
		}
		public String GetScreenSaverSetting(String settingFrom,String path)
		{
			String isOpen=null;
			// User keys store the flag as SetScreenSaver and the live desktop key stores it as
			// ScreenSaveActive; any other settingFrom gives null.
			if(settingFrom == "userSetting")
			{
				isOpen = ReadFromRegistry(path,"SetScreenSaver");
			}
			else if(settingFrom == "systemSetting")
			{
				isOpen = ReadFromRegistry(path,"ScreenSaveActive");
			}

			return isOpen;
		}
		public String GetSettingVolumeORNot()
		{
			String isSetVolume = ReadFromRegistry(STATE1_SETTING,"SetVolumeValue");
			return isSetVolume;
		}
		/// <summary>
		/// Writes whose value is null fail quietly and leave the old stored value, yet the method
		/// still returns true.
		/// </summary>
		public bool SaveSetting()
		{
			String isOpenScreenSave;
			isOpenScreenSave=ReadFromRegistry(SYSTEM_SETTING,"ScreenSaveActive");
			WriteToRegistry(STATE0_SETTING,"SetScreenSaver",isOpenScreenSave);
			Background backgroundSet;
			backgroundSet = GetBackgroundSetting("systemSetting",SYSTEM_SETTING);
			WriteToRegistry(STATE0_SETTING,"BackGroundPathName",backgroundSet.Path);
			WriteToRegistry(STATE0_SETTING,"WallpaperStyle",backgroundSet.Style);
			WriteToRegistry(STATE0_SETTING,"TileWallpaper",backgroundSet.Tile);
			// The variable is reused here to carry the power policy name.
			isOpenScreenSave = ReadFromRegistry(SYSTEM_POWER,"CurrentPowerPolicy");
			WriteToRegistry(STATE0_SETTING,"PowerPolicy",isOpenScreenSave);
			return true;
		}
	}

}
