/*
 * Runs a single-instance Windows Forms settings dialog and declares the native calls it uses. Main
 * takes a named mutex, and only the process that created it goes on. That process loads string
 * resources, checks that two libraries sit beside the executable, and runs the form. A later
 * launch looks for the earlier process by name and executable path, then restores and foregrounds
 * its main window. The constructor creates the list stores and helper objects before building the
 * controls, then records the two application lists' widths.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Threading;
using System.Diagnostics;
using System.Reflection;
using Sony.PELVOVAN.Utility.VPSU;

namespace Sony.PELVOVAN.Utility.VPSU
{
    /// <summary>
    /// Summary description for Setting.
    /// </summary>
    public partial class Setting : System.Windows.Forms.Form
    {
        //-------------------------------------------------------------------
        //                                   Constant Definition
        //-------------------------------------------------------------------
        /// <summary> Presentation Setting </summary>
        private const string PRESENTATION_ROOT = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity";
        //Activity State1  Setting
        private const string STATE1_SETTING = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\1";
        //Activity State0  Setting
        private const string STATE0_SETTING = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\0";
        //State_Default    Setting
        private const string STATE_DEFAULT = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\Default";
        /// <summary> System Power Setting</summary>
        private const string SYSTEM_POWER = @"Control Panel\PowerCfg\PowerPolicies";
        /// <summary>
        /// Holds the same path as PRESENTATION_ROOT, so anything done through this key reaches the
        /// whole activity subtree, including the 1, 0 and Default subkeys.
        /// </summary>
        private const string DELETE_SUBKEY = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity";
        /// <summary> Presentation LM Setting</summary>
        private const string POWER_LOCAL = @"SOFTWARE\Sony Corporation\PELVOVAN Presentation Setting Utility";
        
        #region File Name Setting
        /// <summary>
        /// Main checks for both library names in the startup folder before running the form.
        /// VPSUDLL.dll is the same file as the VPSUDll.dll that ParseLnk binds to, because Windows
        /// file names ignore case.
        /// </summary>
        private const string DATA_DLL = "DataManage.dll";
        private const string VPSU_DLL = "VPSUDLL.dll";
        
        #endregion

        //Activity state names
        private const string STATE_ACTIVE = "1";
        /// <summary>
        /// These two values match the last segment of STATE1_SETTING and STATE0_SETTING.
        /// </summary>
        private const string STATE_INACTIVE = "0";
        //-------------------------------------------------------------------
        //                                   Show / Hide Window Control With VPSU
        //-------------------------------------------------------------------
        //WM_CLOSE Define
        private const int WM_CLOSE = 0x0010;
        #region API

        /// <summary>
        /// No CharSet is given, so the strings are marshalled with the default ANSI setting.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);  
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        //Group Information
        private System.Windows.Forms.GroupBox groupBox_CloseApplication;
        private System.Windows.Forms.GroupBox groupBox_OpenApplication;
        
        //Button OK Cancle And Delete
        private System.Windows.Forms.Button buttonDeleteCloseApp;
        private System.Windows.Forms.Button buttonAddCloseApp;
        private System.Windows.Forms.Button buttonModifyCloseApp;
        private System.Windows.Forms.CheckBox checkBoxCloseSelect;
        
        private System.Windows.Forms.CheckBox checkBoxOpenSelect;
        
        
        //-------------------------------------------------------------------
        //              用于设置节电方式的多选框
        //-------------------------------------------------------------------
        
        private System.Windows.Forms.CheckBox checkBoxPowerMode;
        private System.Windows.Forms.ComboBox comboBoxPowerMode;
        
        private System.Windows.Forms.CheckBox checkBoxVolume;
        private System.Windows.Forms.TrackBar trackBarVolume;
        private System.Windows.Forms.CheckBox checkBoxScreensaver;
        private System.Windows.Forms.CheckBox checkBoxBackground;
        
        private System.Windows.Forms.PictureBox pictureBoxBackground;
        private System.Windows.Forms.Button buttonBrowseBackground;
        private System.Windows.Forms.Button buttonCancleSetting;
        private System.Windows.Forms.CheckedListBox checkedListBoxCloseApplication;
        private System.Windows.Forms.Button buttonOKSetting;
        
        private System.Windows.Forms.Button buttonModifyOpenApp;
        private System.Windows.Forms.Button buttonDeleteOpenApp;
        private System.Windows.Forms.Button buttonAddOpenApp;
        private System.Windows.Forms.CheckedListBox checkedListBoxOpenApplication;
        
        private System.Windows.Forms.Button buttonDefault;

        private VPSUListBox listBoxBackground;
        //Help Button
        private System.Windows.Forms.Button buttonHelpSetting;

        //Volume Value and Label               
        private System.Windows.Forms.Label labelHigh;
        private System.Windows.Forms.Label labelLow;
        
        private ToolTip toolTipSetting;
		private System.ComponentModel.IContainer components;
				
        public  System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        
        //Volume Value and Label               
        private System.Windows.Forms.Label labelShowVolume;
        
        private System.Windows.Forms.TabPage tabPageCommon;
        private System.Windows.Forms.TabControl tabControlSetting;
        private System.Windows.Forms.TabPage tabPageAppli;
        private System.Windows.Forms.ComboBox comboBoxStyle;
        private ImageList imageListVPSU;
        
        #region Control Variables
        /// <summary>
        /// Being static, this preview image is shared by every Setting instance in the process, not
        /// held per form.
        /// </summary>
        private static System.Drawing.Image m_previewPicture       = null;
        
        /// <summary>
        /// Fixed starting value for the scroll extent. The open and close lists instead take their
        /// extents from the controls' widths in the constructor.
        /// </summary>
        private int                  m_ScrollMax           = 150;
        //-------------------------------------------------------------------
        //              used for setting app Appearance
        //-------------------------------------------------------------------
        /// <summary>
        /// Store informations according to application list
        /// </summary>
        private ArrayList m_closeAppList;
        private ArrayList m_openAppList;
        /// <summary>
        /// Store informations according to background list
        /// </summary>
        private ArrayList m_BackgroundList;
        /// <summary>
        /// The three lists below are created empty in the constructor next to the application and
        /// background lists.
        /// </summary>
        private ArrayList m_closePreList;
        
        private ArrayList m_openPreList;
        private ArrayList m_BackgrdPreList;
        
        private CommonSetting m_CommonSetting;
        private DataManages m_dataManage     = null;
        private Configuration configuration  = null;
        
        private int m_openScrollMax;
        private int m_closeScrollMax;
        private bool m_wallPaperExist = true;
        
        
        #endregion
        
        #region Constructor

        public Setting()
        {
            // Loaded again even though Main already loaded it, and the result is not checked here,
            // so a form built elsewhere still gets its strings first.
            StringTable.LoadStringResource();
            m_closeAppList      = new System.Collections.ArrayList();
            m_openAppList       = new System.Collections.ArrayList();
            m_BackgroundList    = new System.Collections.ArrayList();
            m_dataManage        = new DataManages();
            m_CommonSetting     = new CommonSetting();
            m_closePreList      = new System.Collections.ArrayList();
            m_openPreList       = new System.Collections.ArrayList();
            m_BackgrdPreList    = new System.Collections.ArrayList();
            // Keyed by the product name taken from the assembly attributes that
            // Application.ProductName reads.
            configuration = new Configuration(Application.ProductName);
            
            //
			// Required for Windows Form Designer support
				InitializeComponent();
            // Must come after InitializeComponent, because the list boxes do not exist before that
            // call.
            m_openScrollMax = checkedListBoxOpenApplication.Width;
            m_closeScrollMax = checkedListBoxCloseApplication.Width;
            //Reset listBoxBackground To Update UI
            listBoxBackground.Refresh();
        }
        #endregion

        [STAThread]
        static void Main(string[] args)
        {
            bool bcreatenew = false;
            // Asks for initial ownership. bcreatenew is true only if this call created the named
            // mutex, so a second launch sees false and does not run the form.
            System.Threading.Mutex mux = new System.Threading.Mutex(true, "SONY_PELVOVAN_PRESENTATION_SHOW_SETTING", out bcreatenew);
            
            if (bcreatenew == true)
            {   
                //Load resource.
                if (StringTable.LoadStringResource() == true)
                {
                    /// get the dll file installed path.
                    string path = System.Windows.Forms.Application.StartupPath;
                    // The path is built by plain concatenation with a backslash; StartupPath has
                    // no trailing separator.
                    FileInfo dataDll = new FileInfo(path + "\\" + DATA_DLL);
                    FileInfo vpsuDll = new FileInfo(path + "\\" + VPSU_DLL);

                    // Native libraries bound with DllImport are loaded only at the first call, so
                    // without this check a missing file would surface later as a
                    // DllNotFoundException.
                    if (dataDll.Exists == false || vpsuDll.Exists == false)
                    {
                        MessageBox.Show(StringTable.DLL_NOT_FOUND, StringTable.PRESENTATION_SETTING_FORM,
                                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Handles any pending window messages before Application.Run starts the form's
                    // message loop.
                    System.Windows.Forms.Application.DoEvents();
                    // Blocks until the form closes; only then does the mutex get released below.
                    System.Windows.Forms.Application.Run(new Setting());
                }
                // Also reached when LoadStringResource returns false. In that case no window is
                // shown and the process simply exits.
                mux.ReleaseMutex();
            }
            else
            {
                /// if the program is running, show the running instance
                System.Diagnostics.Process instance = RunningInstance();
                // If no matching process is found, for example because its executable path
                // differs, the second launch exits without doing anything.
                if (instance != null)
                    HandleRunningInstance(instance);
            }
        }


        /// <summary>
        /// Returns another running instance of this program, if any.
        /// </summary>
        /// <returns></returns>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // The result includes the current process, which is why the loop below skips the entry
            // with the same Id.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            // check for another process, same name and same .exe
            foreach (Process process in processes)
            {
                // Forward slashes in the assembly location are turned into backslashes so the
                // string can equal MainModule.FileName. The comparison is exact and
                // case-sensitive, so a process with the same name started from another path is not
                // returned.
                if ((process.Id != current.Id) &&
                    (Assembly.GetExecutingAssembly().
                    Location.Replace("/", "\\") == process.MainModule.FileName))
                {
                    return process;
                }
            }
            
            return null;
        }

        public static void HandleRunningInstance(Process instance)
        {
            // SW_SHOWNORMAL has the value 1, the show command that restores a minimized window. It
            // is sent before SetForegroundWindow so the window is visible when brought to the
            // front. MainWindowHandle is zero if the other process has no main window yet.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
            // Also uses MainModule's owner's MainWindowHandle; with a zero handle, neither call
            // has a window to act on.
            SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// The standard dispose pattern: managed components are released only when disposing is
        /// true, then the base Form cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Application and Wallpaper Control

        #region Define constant
        
        //NumberImageFile 
        private const int ICON_NONE = 0;
        /// <summary>
        /// Image kinds are numbered 0 to 3, with ICON_NONE as 0 for files that are not one of the
        /// listed image types.
        /// </summary>
        private const int ICON_BMP  = 1;
        private const int ICON_JPG  = 2;
        private const int ICON_PNG  = 3;
        /// <summary>
        /// SW_SHOWNORMAL is the command HandleRunningInstance passes; SW_SHOW (5) displays a window
        /// in its current size and position.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;  
        private const int SW_SHOW = 5;
        #endregion

        #region Shell API
        //analysis shor cut for path and argument information
        [DllImport("VPSUDll.dll", EntryPoint = "ParseLnk", CharSet = CharSet.Unicode)]
        public static extern int ParseLnk(string ShortcutFile, ref string pathLnk,
                                          ref string lnkArgument, ref string workPath);

        /// <summary>
        /// cbFileInfo must be the byte size of the structure passed as psfi, and uFlags chooses
        /// which of its fields get filled.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        internal static extern int GetFileInfo(string pszPath,
                                                 int dwFileAttributes,
                                                 ref FileInfomation psfi,
                                                 int cbFileInfo, int uFlags);
        
        //used for launch image
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
		#endregion
		
        #endregion

    }
}
