/*
 * Runs the control program, in-process through the steps of its Main or as separate mono
 * processes, and checks the desktop it changes and later puts back. Prepare seeds a known desktop
 * and saves a configuration. Start runs the form's message loop and calls a test action once the
 * window exists, while WaitFor polls and pumps messages. The extern aliases let the control and
 * settings assemblies be referenced together, since both use the same namespace and type names.
 */
extern alias control;
extern alias setting;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.VPSU;
using Xunit;
using VPSUControl = control::Sony.PELVOVAN.Utility.VPSU.VPSUControl;
using StringTable = control::Sony.PELVOVAN.Utility.VPSU.StringTable;
using Setting = setting::Sony.PELVOVAN.Utility.VPSU.Setting;

namespace Tests
{
	public class ControlTests : HostTest
	{
		/// <summary>
		/// Registry key where the control program sets a value named Program while active;
		/// AssertDesktopPutBack expects that value gone.
		/// </summary>
		private const string RunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
		private const string Program = "PELVOVAN Presentation.exe";
		/// <summary>
		/// Private static mutex of VPSUControl, which Start sets and closes in place of Main.
		/// </summary>
		private static readonly FieldInfo Mutex = typeof(VPSUControl).GetField("mutex", BindingFlags.NonPublic | BindingFlags.Static);
		private string wallpaper;

		/// <summary>The desktop before presentation mode, and a configuration as the settings program saves it.</summary>
		private void Prepare()
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			SeedPowerPlans();
			// The desktop before presentation mode; AssertDesktopPutBack expects these values
			// again after the control program quits.
			SetState("volume=70 mute=1 screensaver=1 wallpaper=/pictures/old.bmp wallpaper_style=0");
			SetReg(Desktop, "ScreenSaveActive", "1");
			SetReg(Desktop, "Wallpaper", "/pictures/old.bmp");
			SetReg(Desktop, "WallpaperStyle", "0");
			SetReg(Desktop, "TileWallpaper", "0");
			wallpaper = MakeFile("sea.bmp");
			Configuration configuration = new Configuration(Application.ProductName);
			configuration.m_Common.m_PowerPolicyValidity = true;
			configuration.m_Common.m_PowerPolicy = "Presentation";
			configuration.m_Common.m_ScreenSavingValidity = true;
			configuration.m_Common.m_VolumeValidity = true;
			configuration.m_Common.m_Volume = 30;
			configuration.m_WallPapers.m_WallPaperValidity = true;
			configuration.m_WallPapers.m_WallPaperStyle = 2;
			// The wallpaper flagged true is the one the first test expects to be applied, with
			// style 2.
			configuration.m_WallPapers.AppendWallPaper("(None)", false);
			configuration.m_WallPapers.AppendWallPaper(wallpaper, true);
			configuration.m_OpenApplications.m_validity = true;
			// The shell writes its working folder to the file started, so the first test can check
			// that the program ran in Folder.
			configuration.m_OpenApplications.AppendAppli("Marker", "/bin/sh", "-c \"pwd > started\"", Folder, true);
			Assert.True(configuration.Save());
		}

		/// <summary>Starts the control program through its Main; whileRunning runs once its window is up.</summary>
		private static void Start(Action<VPSUControl> whileRunning)
		{
			VPSUControl form = null;
			EventHandler idle = null;
			idle = (sender, e) =>
			{
				if (form == null || !form.IsHandleCreated)
					return;
				// Removed before whileRunning runs, because the DoEvents calls in WaitFor raise
				// Idle again and would re-enter this handler.
				Application.Idle -= idle;
				if (whileRunning != null)
					whileRunning(form);
				if (!form.IsDisposed)
					form.Close();
			};
			Application.Idle += idle;
			try
			{
				// Main's steps after its check for the DLLs beside the program (the test host starts elsewhere).
				Mutex.SetValue(null, new System.Threading.Mutex(true, "SONY_PELVOVAN_GO_INTO_PRESENTING"));
				Assert.True(StringTable.LoadStringResource());
				form = new VPSUControl();
				Application.Run(form);
			}
			finally
			{
				// Also reached when Run throws before the handler fired, so no handler is left for
				// the next test.
				Application.Idle -= idle;
				// The process would end here; its mutex goes with it.
				((System.Threading.Mutex)Mutex.GetValue(null)).Close();
			}
		}

		private static bool WaitFor(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Polls every 20 ms for up to 20 s and pumps messages so the in-process form keeps
			// working; the final check still counts a condition that turns true at the deadline.
			while (!condition() && watch.ElapsedMilliseconds < 20000)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		private static string[] SettingsProcesses()
		{
			// An IOException means the process ended while being read, and it is skipped; the
			// result is directory paths such as /proc/4321.
			return Directory.GetDirectories("/proc").Where(d => File.Exists(d + "/cmdline"))
				.Where(d => { try { return File.ReadAllText(d + "/cmdline").Contains("PELVOVAN Presentation Setting.exe"); } catch (IOException) { return false; } })
				.ToArray();
		}

		public override void Dispose()
		{
			foreach (string process in SettingsProcesses())
				Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
			base.Dispose();
		}

		private void AssertDesktopPutBack()
		{
			Assert.Equal(new[] { "70", "1", "1", "/pictures/old.bmp", "0" },
				new[] { State("volume"), State("mute"), State("screensaver"), State("wallpaper"), State("wallpaper_style") });
			Assert.Equal("0", Reg(@"Control Panel\PowerCfg", "CurrentPowerPolicy"));
			Assert.Null(Reg(RunPath, Program));
		}

		[Fact]
		public void FirstStartSavesTheDesktopAndAppliesTheConfiguration()
		{
			Prepare();
			bool trayIcon = false;
			Start(form => trayIcon = Field<NotifyIcon>(form, "notifyIconVPSU").Visible);

			Assert.True(trayIcon);
			// Configured values replace the prepared ones: volume 70 becomes 30, mute and
			// screensaver go from 1 to 0, and style goes from 0 to 2.
			Assert.Equal(new[] { "30", "0", "0", wallpaper, "2" },
				new[] { State("volume"), State("mute"), State("screensaver"), State("wallpaper"), State("wallpaper_style") });
			Assert.Equal("1", Reg(@"Control Panel\PowerCfg", "CurrentPowerPolicy"));
			// The previous desktop is stored under Activity0 for restoring; mute is stored as True
			// rather than 1.
			Assert.Equal(new[] { "70", "True", "1", "/pictures/old.bmp", "0" }, new[] { Reg(Activity0, "VolumeValue"),
				Reg(Activity0, "VolumeMute"), Reg(Activity0, "SetScreenSaver"), Reg(Activity0, "BackGroundPathName"), Reg(Activity0, "PowerPolicy") });
			Assert.Equal(Application.StartupPath + "\\" + Program, Reg(RunPath, Program));
			string started = Path.Combine(Folder, "started");
			Assert.True(WaitFor(() => File.Exists(started) && File.ReadAllText(started).Trim() == Folder));
		}

		/// <summary>Starts a program in bin/ (or in folder), as the README starts them, with this run's HOME and stand-in state.</summary>
		private static Process Run(string file, string arguments, string folder = null)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, arguments);
			info.WorkingDirectory = folder ?? AppDomain.CurrentDomain.BaseDirectory;
			info.UseShellExecute = false;
			return Process.Start(info);
		}

		[Fact]
		public void EachStartSwitchesTheModeInTurnAndEveryCopyExitsCleanly()
		{
			Prepare();
			// A system tray on the display, so the tray icon is really shown as it is on a desktop.
			Process tray = Run("trayer", "--edge top --align right --widthtype pixel --width 120 --height 32");
			Process third = null;
			try
			{
				// The first copy starts from another folder; its Run value still names the program in bin/.
				string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
				Process first = Run("mono", "\"" + Path.Combine(bin, Program) + "\"", Folder);
				// The first copy is ready once it has applied the volume, created its VPSUControl
				// window and written the Run value.
				Assert.True(WaitFor(() => State("volume") == "30" && VPSUControl.FindWindow(null, "VPSUControl") != IntPtr.Zero && Reg(RunPath, Program) != null));
				// The value is built from the program's folder, not from the working folder
				// Folder.
				Assert.Equal(bin + "\\" + Program, Reg(RunPath, Program));
				Process second = Run("mono", "\"" + Program + "\"");
				// The second start ends presentation mode: both copies must exit with code 0 and
				// the desktop must be restored, and a third start turns the mode on again.
				Assert.True(second.WaitForExit(30000) && first.WaitForExit(30000));
				Assert.Equal(new[] { 0, 0 }, new[] { second.ExitCode, first.ExitCode });
				AssertDesktopPutBack();
				third = Run("mono", "\"" + Program + "\"");
				Assert.True(WaitFor(() => State("volume") == "30"));
			}
			finally
			{
				if (third != null && !third.HasExited)
					third.Kill();
				tray.Kill();
			}
		}

		[Fact]
		public void TrayMenuStartsTheSettingsOnceAndQuitPutsBackTheDesktop()
		{
			Prepare();
			string[] tooltips = new string[2];
			Start(form =>
			{
				NotifyIcon icon = Field<NotifyIcon>(form, "notifyIconVPSU");
				Call(form, "ShowInformation");
				// Read before and after the settings window opens; the test expects SETTING_OFF,
				// then SETTING_ON.
				tooltips[0] = icon.Text;
				Call(form, "menuItemSetting_Click", null, EventArgs.Empty);
				IntPtr settings = IntPtr.Zero;
				Assert.True(WaitFor(() => (settings = VPSUControl.FindWindow(null, StringTable.PRESENTATION_SETTING_FORM)) != IntPtr.Zero));
				// A second open request while the settings window is up must not start another
				// copy; the 3 s pause gives any such copy time to appear before counting.
				Call(form, "notifyIconVPSU_DoubleClick", null, EventArgs.Empty);
				Call(form, "ShowInformation");
				tooltips[1] = icon.Text;
				Thread.Sleep(3000);
				int copies = SettingsProcesses().Length;
				// Message 0x10 is posted to the settings window, and the count is asserted only
				// once that window is gone.
				VPSUControl.PostMessage(settings, 0x10, IntPtr.Zero, IntPtr.Zero);
				Assert.True(WaitFor(() => VPSUControl.FindWindow(null, StringTable.PRESENTATION_SETTING_FORM) == IntPtr.Zero));
				Assert.Equal(1, copies);
				Call(form, "menuItemQuit_Click", null, EventArgs.Empty);
			});
			Assert.Equal(new[] { StringTable.SETTING_OFF, StringTable.SETTING_ON }, tooltips);
			AssertDesktopPutBack();
		}

		[Fact]
		public void SettingsOkMakesTheRunningControlApplyTheNewConfiguration()
		{
			Prepare();
			bool applied = false;
			Start(form =>
			{
				Setting settings = new Setting();
				settings.Show();
				Application.DoEvents();
				// Only one value changes before saving, so volume 80 shows that the running
				// control applied the newly saved configuration.
				Field<TrackBar>(settings, "trackBarVolume").Value = 80;
				settings.SaveSetting();
				applied = WaitFor(() => State("volume") == "80");
				settings.Close();
			});
			Assert.True(applied);
		}
	}
}
