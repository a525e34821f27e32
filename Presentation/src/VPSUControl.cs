/*
 * Runs a hidden form with a tray icon that switches a presentation mode on or off each time the
 * program is launched. A named mutex and a value under the current user's Run key decide the
 * direction. On a first launch it saves the current volume and mute state, applies the configured
 * screen saver, volume, power plan and wallpaper, closes and opens the listed applications, and
 * writes the Run value. On a later launch it restores the saved state, deletes the Run value,
 * posts WM_CLOSE to the running instance's window and closes itself. Quitting from the tray menu
 * restores the state in the same way, and a custom window message makes a running instance reapply
 * the settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Resources;
using Sony.PELVOVAN.Utility.VPSU;
using Microsoft.Win32;
using System.Security.Principal;
using System.Diagnostics;
using System.IO;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// VPSUControl クラスの概要の説明です。
	/// </summary>
	public class VPSUControl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ContextMenu	contextMenuIcon;
		private System.Windows.Forms.NotifyIcon		notifyIconVPSU;
		private System.Windows.Forms.MenuItem		menuItemQuit;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuItem		  menuItemSetting;
		/// <summary>
		/// Found in the constructor by the window title VPSUControl. A launch that turns the mode
		/// off posts WM_CLOSE to it to end the instance that is already running.
		/// </summary>
		private IntPtr							runningWindow;
		private const string					RUN_PATH = @"Software\Microsoft\Windows\CurrentVersion\Run";
		private const string					STATE0_SETTING = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\0";
		private const string					SYSTEM_POWER = @"Control Panel\PowerCfg";
		private const string					POWER_LOCAL = @"SOFTWARE\Sony Corporation\PELVOVAN Presentation Setting Utility";
		private const string					PELVOVAN_PRESENTATION = @"PELVOVAN Presentation.exe";
		private const string					PELVOVAN_PRESENTATION_SETTING = @"PELVOVAN Presentation Setting.exe";
		private const string					DATA_DLL = @"DataManage.dll";
		private const string					VPSU_DLL = @"VPSUDLL.dll";			
		private const string					STATE_ACTIVE = "1";
		private const string					STATE_INACTIVE = "0";
		private const int						WM_CLOSE = 0x10;
		private const int						SW_SHOW = 5;
		/// <summary>
		/// WndProc watches for this message together with the wParam below, and the pair makes this
		/// instance call SetSystemState again.
		/// </summary>
		private const int						VPSU_MSG = 0x0521;
		private const int						VPSU_WPARAM_REFRESH = 0x0566;
		private DataManages						m_DataManage;
		/// <summary>
		/// Created owned in Main. While its handle is open, further launches exit in Main.
		/// SetSystemState closes it at its end so that a later launch can get through and switch
		/// the mode off.
		/// </summary>
		private static System.Threading.Mutex	mutex;
		private Configuration					configuration;

		[DllImport("user32")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32",CharSet=CharSet.Unicode)]
		public static extern IntPtr PostMessage(IntPtr hwnd,int wMsg,IntPtr wParam,IntPtr lParam);

		[DllImport("Kernel32.dll", ExactSpelling=false)]
		private static extern uint GetLongPathName(
			string shortname,
			StringBuilder longnamebuff,
			uint buffersize);

		[DllImport("shell32.dll",CharSet=CharSet.Auto)]
		public static extern bool ShellExecute(
			IntPtr hwnd,
			string lpOperation,
			string lpFile,
			string lpParameters,
			string lpDirectory,
			int nShowCmd);

		public VPSUControl()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			runningWindow = FindWindow(null,"VPSUControl");

			this.m_DataManage = new DataManages();

			menuItemSetting.Text = StringTable.SHOW_SETTING;
			menuItemQuit.Text = StringTable.PRESENT_QUIT;
			// Configuration is keyed by the product name, and VPSUControl_Load and SetSystemState
			// each call Load on it before reading any setting.
			this.configuration = new Configuration(Application.ProductName);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VPSUControl));
			this.contextMenuIcon = new System.Windows.Forms.ContextMenu();
			this.menuItemQuit = new System.Windows.Forms.MenuItem();
			this.menuItemSetting = new System.Windows.Forms.MenuItem();
			this.notifyIconVPSU = new System.Windows.Forms.NotifyIcon(this.components);
			// 
			// contextMenuIcon
			// 
			this.contextMenuIcon.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemQuit,
																							this.menuItemSetting});
			this.contextMenuIcon.Popup += new System.EventHandler(this.contextMenuIcon_Popup);
			// 
			// menuItemQuit
			// 
			this.menuItemQuit.Index = 0;
			this.menuItemQuit.Text = "";
			this.menuItemQuit.Click += new System.EventHandler(this.menuItemQuit_Click);
			// 
			// menuItemSetting
			// 
			this.menuItemSetting.DefaultItem = true;
			this.menuItemSetting.Index = 1;
			this.menuItemSetting.Text = "";
			this.menuItemSetting.Click += new System.EventHandler(this.menuItemSetting_Click);
			// 
			// notifyIconVPSU
			// 
			this.notifyIconVPSU.ContextMenu = this.contextMenuIcon;
			this.notifyIconVPSU.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconVPSU.Icon")));
			this.notifyIconVPSU.Text = "";
			this.notifyIconVPSU.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIconVPSU_MouseMove);
			this.notifyIconVPSU.DoubleClick += new System.EventHandler(this.notifyIconVPSU_DoubleClick);
			// 
			// VPSUControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(192, 158);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VPSUControl";
			this.ShowInTaskbar = false;
			this.Text = "VPSUControl";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.VPSUControl_Load);
			this.Closed += new System.EventHandler(this.VPSUControl_Closed);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			bool	result;
			// result is false while another instance still has the named mutex open. Such a
			// launch, or one whose strings fail to load, exits without any message.
			mutex = new System.Threading.Mutex(true, "SONY_PELVOVAN_GO_INTO_PRESENTING", out result);
			if(!result || !StringTable.LoadStringResource())
				return;
			string path = System.Windows.Forms.Application.StartupPath;
			FileInfo	dataDll = new FileInfo(path + @"\" + DATA_DLL);
			FileInfo	vpsuDll = new FileInfo(path + @"\" + VPSU_DLL);
			// Startup stops with a warning if either library file is missing next to the
			// executable. Only their presence is checked here.
			if (!dataDll.Exists || !vpsuDll.Exists)
			{
				MessageBox.Show(StringTable.DLL_NOT_FOUND,StringTable.PRESENTATION_SETTING_FORM,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			try
			{
				System.Windows.Forms.Application.Run(new VPSUControl());
			}
			catch (ObjectDisposedException)
			{
				// Mono raises Load before the handle exists, so the second start's Close() in
				// VPSUControl_Load has disposed the form before Run shows it: end normally.
			}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				// Other messages, and this one with another wParam, just go to the base handler.
				// Exceptions are swallowed, so a failure while reapplying settings does not leave
				// WndProc.
				if (m.Msg == VPSU_MSG)
				{
					if (m.WParam.ToInt32()== VPSU_WPARAM_REFRESH)
					{
						this.SetSystemState();
					}
				}
				base.WndProc (ref m);
			}
			catch (Exception)
			{}
		}
	
		//↓タスクバー被せ右クリックメニュー
		private void menuItemQuit_Click(object sender, System.EventArgs e)
		{
			// Quitting does the same clean-up as a launch that switches the mode off: it restores
			// the saved state and removes the Run value, so the next launch starts the mode again.
			// Any error while deleting is only logged.
			this.ResumeSystemSetting();
			if(this.m_DataManage.ReadFromRegistry(RUN_PATH, PELVOVAN_PRESENTATION) != null)
			{
				RegistryKey key = null;
				try
				{
					key = Registry.CurrentUser.OpenSubKey(RUN_PATH,true); 
					key.DeleteValue(PELVOVAN_PRESENTATION, true);
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
				if (key != null)
					key.Close();
			}
			this.Close();
		}

		//システム情報をレジストリに保存する
		public bool SaveSystemSetting()
		{
			WinAPI		winAPI = new WinAPI();

			//音量情報
			this.m_DataManage.WriteToRegistry(STATE0_SETTING, "VolumeValue", Convert.ToString(winAPI.GetVolumeValue()));
			this.m_DataManage.WriteToRegistry(STATE0_SETTING, "VolumeMute", Convert.ToString(winAPI.GetVolumeMute()));
			// A failed save shows an error box and returns false. VPSUControl_Load does not look
			// at the result and goes on applying the configuration.
			if(!this.m_DataManage.SaveSetting())
			{
				MessageBox.Show(this, StringTable.SAVE_SYSTEM_STATE_ERROR, StringTable.PRESENTATION_SETTING_FORM,
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		//アプリケーションを終了
		public int CloseApplication(string fileName)
		{
			//WindowのタイトルからProcess名
			//Processを取得
			string[]	file = fileName.Split('\\');
			// The process name is the file name without its extension, so "C:\Apps\viewer.exe"
			// gives "viewer".
			string		processName;
			processName = file[file.Length-1];
			file = processName.Split('.');
			// For C:\Apps\my.viewer.exe the last segment is my.viewer.exe. Splitting on dots gives
			// three parts, and joining all but the last gives my.viewer. Math.Max keeps a name
			// without a dot whole: viewer splits into one part, and joining that one part gives
			// viewer.
			processName = string.Join(".", file, 0, Math.Max(file.Length - 1, 1));
			WinAPI		winAPI = new WinAPI();
			int			ret = 0;
			Process[] loadProcesses = Process.GetProcessesByName(processName);
			foreach(Process loadProcess in loadProcesses)
			{
				bool exactly = false;
				// Several processes can share a name. Each is checked again ignoring case and then
				// by its loaded module paths, so only processes whose modules include exactly
				// fileName have their windows closed.
				if(loadProcess.ProcessName.ToUpper() != processName.ToUpper())
					continue;
				//Processの実行ファイル名を取得
				foreach(ProcessModule module in loadProcess.Modules)
				{
					StringBuilder	longFileName = new StringBuilder("0",256);
					// Module paths may be in short 8.3 form. GetLongPathName expands them into a
					// 256-character buffer so they can be compared with the configured full path,
					// ignoring case.
					GetLongPathName(module.FileName,longFileName,256);
					if(longFileName.ToString().ToUpper() == fileName.ToUpper())
					{
						exactly = true;
						break;
					}
				}
				if(!exactly)
					continue;
				//Threadを取得してWindowを探す
				foreach(ProcessThread loadThread in loadProcess.Threads)
				{
					//Windowを見つけたら、WM_CLOSEを投げる
					WinAPI.CloseThreadWindows(loadThread.Id);
				}
			}
			return ret;
		}

		public void OpenApplication(string applicationPath, string parameter, string workFolder)
		{
			// An empty path is skipped. Otherwise the shell opens it with the given parameters and
			// working folder, and this form's handle is used as the owner of any shell dialog.
			if("" != applicationPath)
			{
				IntPtr handle = this.Handle;
				ShellExecute(handle, "open", applicationPath, parameter, workFolder, SW_SHOW);
			}
		}
		//システム情報をレジストリから取得し、システムへ反映させる
		public bool ResumeSystemSetting()
		{
			// Restores the screen saver, power mode, volume, mute and wallpaper in that order. The
			// first exception skips every later step and makes the result false.
			bool	result = false;
			try
			{
				string	str;
				DataManages.Background	background;
				WinAPI	winAPI = new WinAPI();

					//スクリーンセーバ
				str = this.m_DataManage.ReadFromRegistry(STATE0_SETTING,"SetScreenSaver");
					winAPI.SetScreenSaver(str);

					//PowerPolicy
				str = this.m_DataManage.GetPowerMode();
					this.m_DataManage.SetPowerMode(str);

					//音量
				str = this.m_DataManage.GetSystemVolume();
					// Convert.ToInt32 turns a null reading into volume 0, while non-numeric text
					// throws and ends the restore here.
					winAPI.SetVolumeValue(Convert.ToInt32(str));
				str = this.m_DataManage.ReadFromRegistry(STATE0_SETTING,"VolumeMute");
					// Convert.ToBoolean accepts the True or False text SaveSystemSetting wrote and
					// gives false for null. Empty or other text throws.
					winAPI.SetVolumeMute(Convert.ToBoolean(str));

					//背景
				background = this.m_DataManage.GetBackgroundSetting("systemResumeSetting",STATE0_SETTING);
					// Maps the stored style and tile pair to the style passed to SetBackground:
					// 0/0 gives 0, 0/1 gives 2 and 2/0 gives 1. Any other pair leaves the
					// wallpaper unchanged.
					if((background.Style == "0") && (background.Tile == "0"))
					{
						winAPI.SetBackground("0","",background.Path);
					}
					if((background.Style == "0") && (background.Tile == "1"))
					{
						winAPI.SetBackground("2","",background.Path);
					}
					if((background.Style == "2") && (background.Tile == "0"))
					{
						winAPI.SetBackground("1","",background.Path);
					}
				result = true;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
				result = false;
			}
			return result;
		}

		//フルスクリーンプログラム起動後システム情報をレジストリで指定した設定へ変更を行う
		public void SetSystemState()
		{
			WinAPI	winAPI = new WinAPI();
			// If the configuration fails to load, nothing is applied and the mutex stays open.
			// Further launches then keep exiting in Main until a later call gets past this check.
			if (!this.configuration.Load())
			{
				return;
			}
			//--画面スクリーンセーバ設定
			string	str;
			// For each category, an enabled setting applies the configured value. A disabled one
			// puts back the value saved in the activity key, so switching a category off in the
			// configuration restores the user's own state.
			if (this.configuration.m_Common.m_ScreenSavingValidity)
			{
				winAPI.SetScreenSaver(STATE_INACTIVE);
			}
			else
			{
				str = this.m_DataManage.ReadFromRegistry(STATE0_SETTING,"SetScreenSaver");
				winAPI.SetScreenSaver(str);
			}
			//--音量設定
			if (this.configuration.m_Common.m_VolumeValidity)
			{
				winAPI.SetVolumeValue(this.configuration.m_Common.m_Volume);
				winAPI.SetVolumeMute(false);
			}
			else
			{
				str = this.m_DataManage.GetSystemVolume();
				// Only a non-empty saved volume is applied here, unlike ResumeSystemSetting, which
				// converts whatever it reads.
				if (str!= null && !str.Equals(""))
				{
					winAPI.SetVolumeValue(Convert.ToInt32(str));
				}
				str = this.m_DataManage.ReadFromRegistry(STATE0_SETTING,"VolumeMute");
				winAPI.SetVolumeMute(Convert.ToBoolean(str));
			}
			// Power Policy 
			if (this.configuration.m_Common.m_PowerPolicyValidity)
			{
				// Without administrator rights, the plan name comes from the local machine key
				// instead of the configuration. An empty or missing name falls back to the default
				// plan name from the string table.
				WindowsPrincipal	principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
				{
					str = this.m_DataManage.ReadFromRegistryLocal(POWER_LOCAL, "PowerPolicy");
				}
				else
				{
					str = this.configuration.m_Common.m_PowerPolicy;
				}
				if (str == "" || str == null)
				{
					str = StringTable.POWER_DEFAULT;
				}

				if (str != "")
				{
					int		count=0;
					string[]	arrKeyNames = null;
					try
					{
						// If the key can't be opened, the exception is only logged, count stays 0
						// and no plan is written.
						RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\PowerCfg\PowerPolicies", false);
						count = key.SubKeyCount;
						arrKeyNames = key.GetSubKeyNames();
						key.Close();
					}
					catch(Exception e)
					{
						Console.WriteLine(e.Message);
					}
					string	planName = null;
					string	currentPowerPolicy =null;
					// Plans are matched by the Name value of each subkey under PowerPolicies, and
					// CurrentPowerPolicy stores the matching subkey name. If nothing matches, the
					// default name is tried next and then the first subkey, so when at least one
					// plan exists, some plan is written.
					for (int i = 0;i < count ; i++)
					{
						planName = this.m_DataManage.ReadFromRegistry(@"Control Panel\PowerCfg\PowerPolicies\"+arrKeyNames[i],"Name");
						if (str == planName)
						{
							currentPowerPolicy = arrKeyNames[i];
							break;
						}
					}
					if (currentPowerPolicy != null)
					{
						m_DataManage.WriteToRegistry(SYSTEM_POWER,"CurrentPowerPolicy",currentPowerPolicy);
					}
					else
					{
						str = StringTable.POWER_DEFAULT;
						for (int j = 0;j < count ; j++)
						{
							planName = m_DataManage.ReadFromRegistry(@"Control Panel\PowerCfg\PowerPolicies\"+arrKeyNames[j],"Name");
							if (str == planName)
							{
								currentPowerPolicy = arrKeyNames[j];
								break;
							}
						}
						if (currentPowerPolicy != null)
						{
							m_DataManage.WriteToRegistry(SYSTEM_POWER,"CurrentPowerPolicy",currentPowerPolicy);
						}
						else if (count >0)
						{
							m_DataManage.WriteToRegistry(SYSTEM_POWER,"CurrentPowerPolicy",arrKeyNames[0]);
						}
					}
				}
			}
			else
			{
				str = m_DataManage.GetPowerMode();
				m_DataManage.SetPowerMode(str);
			}

			//--背景設定
			if (this.configuration.m_WallPapers.m_WallPaperValidity)
			{
				string	name="";
				bool	flag=false;
				// Only the first entry whose flag is set is applied, using the one configured
				// style. A list with no flagged entry leaves the wallpaper as it is.
				for(int i=0;i<this.configuration.m_WallPapers.m_WallPaperList.Count;i++)
				{
					configuration.m_WallPapers.GetWallPaper(i,ref name,ref flag);
					if (flag)
					{
						winAPI.SetBackground(Convert.ToString(this.configuration.m_WallPapers.m_WallPaperStyle),"",name);
						break;
					}
				}
			}
			else
			{
				DataManages.Background	background;
				background = this.m_DataManage.GetBackgroundSetting("systemResumeSetting",STATE0_SETTING);
				if((background.Style == "0") && (background.Tile == "0"))
				{
					winAPI.SetBackground("0","",background.Path);
				}
				if((background.Style == "0") && (background.Tile == "1"))
				{
					winAPI.SetBackground("2","",background.Path);
				}
				if((background.Style == "2") && (background.Tile == "0"))
				{
					winAPI.SetBackground("1","",background.Path);
				}
			}


			//--ApplicationClose
			if (this.configuration.m_CloseApplications.m_validity)
			{
				string	name="";
				string	appPath="";
				bool	flag=false;
				// Closing runs before opening, so an application listed in both is asked to close
				// before a new copy is started.
				for(int i=0;i<this.configuration.m_CloseApplications.m_AppliList.Count;i++)
				{
					configuration.m_CloseApplications.GetAppli(i,ref name,ref appPath,ref flag);
					if (flag)
					{
						CloseApplication(appPath);
					}
				}
			}

			//--ApplicationOpen			
			if (this.configuration.m_OpenApplications.m_validity)
			{
				string	name="";
				string	appPath="";
				string	parameter="";
				string	workFolder="";
				bool	flag=false;
				for(int i=0;i<this.configuration.m_OpenApplications.m_AppliList.Count;i++)
				{
					configuration.m_OpenApplications.GetAppli(i,ref name,ref appPath,ref parameter,ref workFolder,ref flag);
					if (flag)
					{
						OpenApplication(appPath,parameter,workFolder);
					}
				}
			}
			//--ミューテックスを閉じる
			mutex.Close();
		}
		//VPSU.exe起動処理部
		private void VPSUControl_Load(object sender, EventArgs e)
		{
			// A missing or unreadable configuration is replaced by defaults and saved before
			// anything reads it.
			if (!this.configuration.Load())
			{
				this.configuration.SetDefault(StringTable.POWER_DEFAULT,StringTable.BACKGROUND_NONE);
				this.configuration.Save();
			}
			this.ShowInformation();
			//レジストリのサーチ処理
			//Runのレジストリになければイベントログインで、あれば解除でExit
			if (this.m_DataManage.ReadFromRegistry(RUN_PATH, PELVOVAN_PRESENTATION) == null)
			{
				// No Run value means the mode is off. The current state is saved before
				// SetSystemState changes it, since saving afterwards would record the presentation
				// values instead. The Run value written next marks the mode as on for the
				// following launch.
				SaveSystemSetting();
				SetSystemState();
				//Runのレジストリに登録を行う
				m_DataManage.WriteToRegistry(RUN_PATH, PELVOVAN_PRESENTATION, Application.StartupPath+"\\"+PELVOVAN_PRESENTATION);
				notifyIconVPSU.Visible = true;
			}
			else
			{
				try
				{
					// With the Run value present, this launch switches the mode off: it restores
					// the saved state, removes the value, asks the running instance to close and
					// closes itself. Any failure is only logged, and the form is hidden either
					// way.
					notifyIconVPSU.Visible = false;
					ResumeSystemSetting();
					//まずレジストリのRUNKeyから登録を抹消
					RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_PATH, true); 
					key.DeleteValue(PELVOVAN_PRESENTATION, true);
					key.Close();
					//main FormにClose、Quitメッセージを投げる
					Message message = Message.Create(this.runningWindow,WM_CLOSE,IntPtr.Zero,IntPtr.Zero);
					PostMessage(message.HWnd,message.Msg,message.WParam,message.LParam);
					Close();
				}
				catch
				{
					Console.WriteLine("resume system setting is eror");
				}
			}
			this.Hide();
		}
		// Mono's NotifyIcon, still visible when the process ends, hangs or aborts in its finalizer.
		private void VPSUControl_Closed(object sender, EventArgs e)
		{
			notifyIconVPSU.Visible = false;
		}
		//プロパティを起動MENU 
		private void menuItemSetting_Click(object sender, System.EventArgs e)
		{
			//二重起動を防ぐプログラム
			IntPtr hwnd = FindWindow(null,StringTable.PRESENTATION_SETTING_FORM);
			// A window titled with the settings form's caption means the settings program is
			// already open, so it is not started a second time. Otherwise it is started by its
			// file name with the argument P.
			if (hwnd == IntPtr.Zero)
			{
				IntPtr handle = this.Handle;
				ShellExecute(handle,"open",PELVOVAN_PRESENTATION_SETTING,"P","",SW_SHOW);
			}
		}
		//プロパティを起動 
		private void notifyIconVPSU_DoubleClick(object sender, System.EventArgs e)
		{
			//二重起動を防ぐプログラム
			IntPtr hwnd = FindWindow(null,StringTable.PRESENTATION_SETTING_FORM);
			// Double-clicking the icon does the same as the settings menu item.
			if (hwnd == IntPtr.Zero)
			{
				IntPtr handle = this.Handle;
				ShellExecute(handle,"open",PELVOVAN_PRESENTATION_SETTING,"P","",SW_SHOW);
			}
		}
		//タスクバー被せ右クリックメニューを起動
		private void contextMenuIcon_Popup(object sender, System.EventArgs e)
		{
		}
		
		private void ShowInformation()
		{
			//二重起動を防ぐプログラム
			IntPtr hwnd = FindWindow(null,StringTable.PRESENTATION_SETTING_FORM);
			// The tooltip reflects whether the settings window is open. MouseMove calls this
			// again, so the text stays current while the pointer is over the icon.
			if (hwnd == IntPtr.Zero)
			{
				notifyIconVPSU.Text = StringTable.SETTING_OFF;
			}
			else
			{
				notifyIconVPSU.Text = StringTable.SETTING_ON;
			}

		}

		private void notifyIconVPSU_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ShowInformation();

		}
	}

}
