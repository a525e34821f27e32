/*
 * Tests the shared library types Configuration and DataManages against the cleared registry and
 * folders that HostTest sets up. Configuration is checked by saving one object, loading a second
 * one and comparing all four sections, and by loads that must fail. DataManages is checked on
 * registry writes and reads, on background lookups from three sources, on choosing a power plan,
 * and on copying desktop values into Activity0.
 */
using System.IO;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.VPSU;
using Xunit;

namespace Tests
{
	public class LibraryTests : HostTest
	{
		/// <summary>
		/// A second activity key, used here only to feed the userSetting background values.
		/// </summary>
		private const string Activity1 = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\1";

		[Fact]
		public void ConfigurationSaveThenLoadBringsBackAllFourSections()
		{
			Configuration saved = new Configuration(Application.ProductName);
			saved.m_Common.m_PowerPolicyValidity = true;
			saved.m_Common.m_PowerPolicy = "Presentation";
			saved.m_Common.m_ScreenSavingValidity = true;
			saved.m_Common.m_VolumeValidity = true;
			saved.m_Common.m_Volume = 35;
			saved.m_WallPapers.m_WallPaperValidity = true;
			saved.m_WallPapers.m_WallPaperStyle = 2;
			saved.m_WallPapers.m_PictureNum = 2;
			saved.m_WallPapers.AppendWallPaper("(None)", false);
			saved.m_WallPapers.AppendWallPaper("/pictures/sea.bmp", true);
			saved.m_CloseApplications.m_validity = true;
			saved.m_CloseApplications.AppendAppli("Mail", "/usr/bin/mail", true);
			saved.m_OpenApplications.m_validity = true;
			saved.m_OpenApplications.AppendAppli("Viewer", "/usr/bin/viewer", "-f slides", "/home/talks", false);
			Assert.True(saved.Save());

			// A separate object shows that the values come from the saved file and not from
			// memory.
			Configuration loaded = new Configuration(Application.ProductName);
			Assert.True(loaded.Load());
			Assert.True(loaded.m_Common.m_PowerPolicyValidity);
			Assert.Equal("Presentation", loaded.m_Common.m_PowerPolicy);
			Assert.True(loaded.m_Common.m_ScreenSavingValidity);
			Assert.True(loaded.m_Common.m_VolumeValidity);
			Assert.Equal(35, loaded.m_Common.m_Volume);
			Assert.True(loaded.m_WallPapers.m_WallPaperValidity);
			Assert.Equal(2, loaded.m_WallPapers.m_WallPaperStyle);
			string target = ""; bool selected = false;
			// Index 1 reads the second entry, the picture; the "(None)" entry at index 0 is not
			// checked. Here a return of 0 means success, unlike Save and Load, which return bool.
			Assert.Equal(0, loaded.m_WallPapers.GetWallPaper(1, ref target, ref selected));
			Assert.Equal("/pictures/sea.bmp", target);
			Assert.True(selected);
			string name = "", option = "", folder = ""; bool validity = false;
			Assert.True(loaded.m_CloseApplications.m_validity);
			Assert.Equal(0, loaded.m_CloseApplications.GetAppli(0, ref name, ref target, ref validity));
			// Comparing object arrays checks all three out values in one assertion and shows them
			// all on a mismatch.
			Assert.Equal(new object[] { "Mail", "/usr/bin/mail", true }, new object[] { name, target, validity });
			Assert.True(loaded.m_OpenApplications.m_validity);
			// name, target and validity still hold the close entry's values, so this read must
			// overwrite each of them for the assertion to pass.
			Assert.Equal(0, loaded.m_OpenApplications.GetAppli(0, ref name, ref target, ref option, ref folder, ref validity));
			Assert.Equal(new object[] { "Viewer", "/usr/bin/viewer", "-f slides", "/home/talks", false }, new object[] { name, target, option, folder, validity });
		}

		[Fact]
		public void ConfigurationLoadRefusesMissingFileAndBadValidity()
		{
			Configuration configuration = new Configuration(Application.ProductName);
			// A sentinel: after a failed Load this field must still hold 77.
			configuration.m_Common.m_Volume = 77;
			// Nothing has been saved since setup, so Load returns false.
			Assert.False(configuration.Load());
			Assert.Equal(77, configuration.m_Common.m_Volume);

			// The private path is read by reflection so the test writes exactly the file Load
			// opens. The Validity attribute holds a value that is neither true nor false.
			File.WriteAllText(Field<string>(configuration, "m_ConfigFile"),
				"<PelvovanPresentation><Common><PowerPolicy Validity=\"maybe\">Home</PowerPolicy></Common></PelvovanPresentation>");
			Assert.False(configuration.Load());
		}

		[Fact]
		public void DataManagesWritesThenReads()
		{
			DataManages manage = new DataManages();
			Assert.True(manage.WriteToRegistry(Activity0, "VolumeValue", "42"));
			Assert.Equal("42", manage.ReadFromRegistry(Activity0, "VolumeValue"));
			// The same string comes back from GetSystemVolume, which ties it to VolumeValue under
			// Activity0.
			Assert.Equal("42", manage.GetSystemVolume());
			// A missing value gives null, not an empty string.
			Assert.Null(manage.ReadFromRegistry(Activity0, "Missing"));
		}

		[Fact]
		public void GetBackgroundSettingReadsEachSource()
		{
			DataManages manage = new DataManages();
			// Entry 1 is marked as set and entry 0 as not, and only entry 1 has a path. The
			// expected result is that path, with style and tile copied as they are.
			SetReg(Activity1, "SetBackGround", "1");
			SetReg(Activity1, "BackGroundState0", "0");
			SetReg(Activity1, "BackGroundState1", "1");
			SetReg(Activity1, "BackGroundPathName1", "/pictures/one.bmp");
			SetReg(Activity1, "WallpaperStyle", "2");
			SetReg(Activity1, "TileWallpaper", "0");
			DataManages.Background user = manage.GetBackgroundSetting("userSetting", Activity1);
			Assert.Equal(new[] { "/pictures/one.bmp", "2", "0" }, new[] { user.Path, user.Style, user.Tile });

			SetReg(Desktop, "Wallpaper", "/pictures/shown.bmp");
			SetReg(Desktop, "OriginalWallpaper", "/pictures/original.jpg");
			SetReg(Desktop, "ConvertedWallpaper", "/pictures/converted.bmp");
			// Here OriginalWallpaper differs from Wallpaper, and the shown Wallpaper is expected.
			Assert.Equal("/pictures/shown.bmp", manage.GetBackgroundSetting("systemSetting", Desktop).Path);
			SetReg(Desktop, "OriginalWallpaper", "/pictures/shown.bmp");
			// Once OriginalWallpaper equals Wallpaper, the ConvertedWallpaper path is expected
			// instead.
			Assert.Equal("/pictures/converted.bmp", manage.GetBackgroundSetting("systemSetting", Desktop).Path);

			SetReg(Activity0, "BackGroundPathName", "/pictures/saved.bmp");
			SetReg(Activity0, "WallpaperStyle", "0");
			SetReg(Activity0, "TileWallpaper", "1");
			// systemResumeSetting reads the unnumbered BackGroundPathName under Activity0, the
			// same name SaveSetting writes there.
			DataManages.Background resume = manage.GetBackgroundSetting("systemResumeSetting", Activity0);
			Assert.Equal(new[] { "/pictures/saved.bmp", "0", "1" }, new[] { resume.Path, resume.Style, resume.Tile });
		}

		[Fact]
		public void SetPowerModePicksTheNamedPlanElseTheFirst()
		{
			SeedPowerPlans();
			// The subkey names are read back, not written as literals, so the test follows
			// whatever order GetSubKeyNames returns. plans[0] is the fallback expected below.
			string[] plans = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Policies).GetSubKeyNames();
			DataManages manage = new DataManages();
			manage.SetPowerMode(plans[1]);
			Assert.Equal(plans[1], Reg(@"Control Panel\PowerCfg", "CurrentPowerPolicy"));
			// There is no plan named "9", so the first subkey name is expected.
			manage.SetPowerMode("9");
			Assert.Equal(plans[0], Reg(@"Control Panel\PowerCfg", "CurrentPowerPolicy"));
		}

		[Fact]
		public void SaveSettingCopiesTheDesktopIntoActivity0()
		{
			SeedPowerPlans();
			// Desktop values, all strings, that SaveSetting should copy one by one into Activity0.
			SetReg(Desktop, "ScreenSaveActive", "1");
			SetReg(Desktop, "Wallpaper", "/pictures/desk.bmp");
			SetReg(Desktop, "WallpaperStyle", "2");
			SetReg(Desktop, "TileWallpaper", "0");
			Assert.True(new DataManages().SaveSetting());
			Assert.Equal("1", Reg(Activity0, "SetScreenSaver"));
			Assert.Equal("/pictures/desk.bmp", Reg(Activity0, "BackGroundPathName"));
			Assert.Equal("2", Reg(Activity0, "WallpaperStyle"));
			Assert.Equal("0", Reg(Activity0, "TileWallpaper"));
			// PowerPolicy takes the CurrentPowerPolicy value "0" that SeedPowerPlans wrote.
			Assert.Equal("0", Reg(Activity0, "PowerPolicy"));
		}
	}
}
