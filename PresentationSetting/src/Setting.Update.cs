/*
 * Loads the saved presentation configuration into the settings form's controls, lets the user add
 * or remove background images and applications to close or open, and detects whether anything was
 * edited. The Update methods copy each configuration section into a working list
 * (m_BackgroundList, m_closeAppList, m_openAppList) and, for backgrounds and applications, into a
 * parallel snapshot list (m_BackgrdPreList, m_closePreList, m_openPreList); m_CommonSetting
 * records the loaded flags, counts and values as strings. User actions change only the working
 * lists and their list boxes, and GetListItem is the shared path for adding entries. IsChange
 * compares the current controls and working lists against m_CommonSetting and the snapshots, so it
 * depends on the Update methods having run first. Each working list is kept index-aligned with its
 * list box, because selection, deletion and comparison use the same index for both.
 */
namespace Sony.PELVOVAN.Utility.VPSU
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
    using System.IO;
    using System.Security;
    using Microsoft.Win32;
    using System.Security.Principal;

    public partial class Setting : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lets the user pick an image file, adds it to the background list through GetListItem and
        /// shows a preview unless the name ends in htm or html. Any exception is written to the
        /// console and otherwise ignored, so the user sees no message and the form keeps whatever
        /// state had been reached.
        /// </summary>
        private void buttonBrowseBackground_Click(object sender, System.EventArgs e)
        {
            try
            {
                string displayImage;//multiplay pictures, display the current picture that selected
                ThumShow viewImage = new ThumShow();

                OpenFileDialog dlg = new OpenFileDialog();
                // The dialog starts in the current user's My Pictures folder and offers a single
                // filter entry that accepts all the listed image extensions together.
                dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);//file fould position 
                dlg.Filter = "(*.bmp;*.jpg;*.png;*.gif;*.jpeg;*.dib)|*.bmp;*.jpg;*.png;*.gif;*.jpeg;*.dib";

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Clears both the foreground and background image of the preview box before
                    // the newly chosen file is handled.
                    this.pictureBoxBackground.Image = null;
                    this.pictureBoxBackground.BackgroundImage = null;
                    this.pictureBoxBackground.Enabled = false;
                    this.pictureBoxBackground.Enabled = true;
                    displayImage = dlg.FileName;
                    // Adds the path to m_BackgroundList and listBoxBackground, or only reselects
                    // its row if that exact path is already listed; the return value is not used
                    // here.
                    GetListItem("background", displayImage, "", "", "");

                    // EndsWith is case-sensitive, so a name ending in "HTM" takes the image branch
                    // below.
                    if (displayImage.EndsWith("htm") || displayImage.EndsWith("html"))
                    {
                        // HTML entries get no preview, and the style choice is disabled for them.
                        this.comboBoxStyle.Enabled = false;
                        this.pictureBoxBackground.Image = null;
                    }
                    else
                    {
                        this.comboBoxStyle.Enabled = true;
                        int mode = 0;
                        // Maps the style combo to a preview mode: item 0 gives 0, item 2 gives 1
                        // and item 1 gives 2. This is the same numbering UpdateBackgroundSetting
                        // uses for m_CommonSetting.Style (0 Center, 1 Stretch, 2 Tile by its
                        // comments). If the text matches none of the three items, no preview is
                        // drawn.
                        if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[0].ToString())
                        {
                            mode = 0;
                            viewImage.PreView(pictureBoxBackground, displayImage, mode);
                        }
                        else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[2].ToString())
                        {
                            mode = 1;
                            viewImage.PreView(pictureBoxBackground, displayImage, mode);
                        }
                        else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[1].ToString())
                        {
                            mode = 2;
                            viewImage.PreView(pictureBoxBackground, displayImage, mode);
                        }
                    }
                }
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                // Failures are only logged to the console; nothing is shown to the user.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Shows the image file at path in pictureBoxBackground and returns false if it cannot be
        /// loaded. The previous image in m_previewPicture is disposed first, which releases the
        /// file that Image.FromFile keeps open for as long as the image lives.
        /// </summary>
        private bool PreviewPicture(string path)
        {
            if (m_previewPicture != null)
            {
                m_previewPicture.Dispose();
            }

            try
            {
                m_previewPicture = System.Drawing.Image.FromFile(path);
                this.pictureBoxBackground.Image = m_previewPicture;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Any load failure, such as a missing file or an unsupported format, ends here
                // with false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds one entry to the working list and list box chosen by controlType ("closeApp",
        /// "openApp" or "background") and returns true only when a new entry was actually added.
        /// Applications are refused with a message when another entry already has the same show
        /// name. Backgrounds are matched by full path instead, and a repeat only reselects the
        /// existing row. Any other controlType adds nothing and returns false. The parameter and
        /// workFolder arguments are used only for an openApp entry that is not a shortcut.
        /// </summary>
        public bool GetListItem(string controlType, string item, string parameter, string name, string workFolder)
        {

            string[] names;
            string compName;
            bool ok = false;

            switch (controlType)
            {
                /*add closeapplication seetion*/
                case "closeApp":
                    CloseApplication closeApp = new CloseApplication();
                    // The executable name is the text after the last backslash; e.g.
                    // C:\Tools\app.exe gives app.exe, and a path with no backslash keeps the whole
                    // string.
                    names = item.Split(new char[] { '\\' });
                    compName = names[names.Length - 1];
                    closeApp.CloseAppName = compName;
                    closeApp.CloseAppPath = item;
                    closeApp.CloseAppShowName = name;
                    // New entries start in state "1", which matches the list box item being
                    // checked below.
                    closeApp.SetCloseApp = "1";

                    bool isExistCloseAppName = false;
                    // The duplicate check looks at show names only, with an exact case-sensitive
                    // comparison, so two entries with different paths but the same name are
                    // refused.
                    for (int j = 0; j < m_closeAppList.Count; j++)
                    {
                        if (name == ((CloseApplication)m_closeAppList[j]).CloseAppShowName)
                        {
                            isExistCloseAppName = true;
                            break;
                        }
                    }
                    if (isExistCloseAppName)
                    {
                        MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // break leaves the switch with ok still false, so nothing is added to the
                        // list or the list box.
                        break;
                    }
                    // The list entry and the list box item are appended together, so index i in
                    // m_closeAppList matches row i in checkedListBoxCloseApplication, which
                    // CompareList and the delete handler rely on.
                    m_closeAppList.Add(closeApp);

                    checkedListBoxCloseApplication.Items.Add(name);
                    checkedListBoxCloseApplication.SetItemChecked(checkedListBoxCloseApplication.Items.Count - 1, true);
                    ok = true;
                    break;

                case "openApp":
                    OpenApplication openApp = new OpenApplication();
               
                    // The name is upper-cased before the test, so a shortcut extension in any case
                    // matches. The stored entry then takes its target path, arguments and working
                    // folder from ParseLnk, and the caller's parameter and workFolder are ignored.
                    if (item.ToUpper().EndsWith("LNK"))
                    {
                        // Each buffer starts as 260 null characters and is passed by reference for
                        // ParseLnk to fill.
                        string path = new string('\0', 260);
                        string arg = new string('\0', 260);
                        string workPath = new string('\0', 260);
                        ParseLnk(item, ref path, ref arg, ref workPath);
                        openApp.AppParameter = arg; 
                        openApp.OpenAppPath = path;
                        openApp.OpenAppShowName = name;
                        openApp.SetOpenApp = "1";
                        openApp.WorkFolder = workPath;
                    }
                    else
                    {
                        names = item.Split(new char[] { '\\' });
                        compName = names[names.Length - 1];
                        // A path that is not a shortcut is stored as given, together with the
                        // caller's parameter and work folder.
                        openApp.AppParameter = parameter;
                        openApp.OpenAppPath = item;
                        openApp.OpenAppShowName = name;
                        openApp.SetOpenApp = "1";
                        openApp.WorkFolder = workFolder;
                    }
                    // Same show-name duplicate rule as for close applications; a repeat name shows
                    // the message and nothing is added.
                    bool isExistOpenAppName = false;
                    for (int j = 0; j < m_openAppList.Count; j++)
                    {
                        if (name == ((OpenApplication)m_openAppList[j]).OpenAppShowName)
                        {
                            isExistOpenAppName = true;
                            break;
                        }
                    }
                    if (isExistOpenAppName)
                    {
                        MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }

                    // Appended together with the list box row below to keep m_openAppList and
                    // checkedListBoxOpenApplication index-aligned.
                    m_openAppList.Add(openApp);

                    checkedListBoxOpenApplication.Items.Add(name);
                    checkedListBoxOpenApplication.SetItemChecked(checkedListBoxOpenApplication.Items.Count - 1, true);
                    ok = true;
                    break;

               

                case "background":
                    bool isBackExist = false;
                    int backExistIndex = 0;
                    // Match by exact full path; backExistIndex records which row to reselect when
                    // the path is already present.
                    for (int j = 0; j < m_BackgroundList.Count; j++)
                    {
                        if (((CBackground)m_BackgroundList[j]).BackGroundPathName == item)
                        {
                            isBackExist = true;
                            backExistIndex = j;
                            break;
                        }
                    }

                    if (!isBackExist)
                    {
                        // Deselects every row before the new one is added. The loop bound is the
                        // list count, which relies on the list box having one row per list entry.
                        for (int j = 0; j < m_BackgroundList.Count; j++)
                        {
                            listBoxBackground.SetSelected(j, false);
                        }
                        CBackground backGround = new CBackground();

                        // The show name is the file name without its last extension:
                        // C:\Pics\a.b.jpg gives a.b. A name without a dot, such as readme, stays
                        // readme because Math.Max keeps at least one part.
                        names = item.Split(new char[] { '\\' });
                        string fileName = names[names.Length - 1];
                        names = fileName.Split(new char[] { '.' });
                        compName = string.Join(".", names, 0, Math.Max(names.Length - 1, 1));

                        backGround.BackGroundPathName = item;
                        backGround.BackGroundShowName = compName;
                        // ConvertPath starts out equal to the original path.
                        backGround.ConvertPath = item;
                        // State "1" marks the new background as selected.
                        backGround.BackGroundState = "1";
                        m_BackgroundList.Add(backGround);

                        // Its small icon is appended to imageListVPSU. UpdateBackgroundSetting
                        // adds no icon for the first (none) entry, so image positions run one
                        // behind the background list.
                        imageListVPSU.Images.Add(GetSmallIcon(((CBackground)m_BackgroundList[m_BackgroundList.Count - 1]).BackGroundPathName).ToBitmap());
                        listBoxBackground.Items.Add(compName);
                        // The new last row becomes selected, after all earlier rows were cleared
                        // above.
                        listBoxBackground.SetSelected(m_BackgroundList.Count - 1, true);
                        ok = true;
                    }
                    else
                    {
                        // An already listed path is only selected again. Other selected rows are
                        // left as they are, and ok stays false.
                        listBoxBackground.SetSelected(backExistIndex, true);
                    }
                    break;
            }
            return ok;
        }

        /// <summary>
        /// Opens the close-application dialog with "closeApp", this form and empty initial values,
        /// then disposes it once it has been closed.
        /// </summary>
        private void buttonAddCloseApp_Click(object sender, System.EventArgs e)
        {
            CloseApplicationForm closeappform = new CloseApplicationForm("closeApp",this,"","","");           
            closeappform.ShowDialog();
            closeappform.Dispose();
        }

        /// <summary>
        /// Opens the open-application dialog with "openApp", this form and empty initial values,
        /// then disposes it once it has been closed.
        /// </summary>
        private void buttonAddOpenApp_Click(object sender, System.EventArgs e)
        {
            OpenApplicationForm openappform = new OpenApplicationForm("openApp",this ,"","","","","");           
            openappform.ShowDialog();
            openappform.Dispose();
        }


        private void buttonCancleSetting_Click(object sender, System.EventArgs e)
        {
            // Closes without calling SaveSetting.
            this.Close(); //close this form
        }

        /// <summary>
        /// Saves through SaveSetting before closing; if SaveSetting throws, Close is never reached
        /// and the form stays open.
        /// </summary>
        private void buttonOKSetting_Click(object sender, System.EventArgs e)
        {
            //save
            SaveSetting();
            this.Close();
        }

        /// <summary>
        /// Loads the power plan, screensaver and volume settings from configuration.m_Common into
        /// the controls. Each is mirrored into m_CommonSetting as the baseline that IsChange
        /// compares against. Power plan names come from the current user's registry under
        /// SYSTEM_POWER. A non-administrator instead sees the plan stored in the local-machine
        /// value and cannot change it. The help button is disabled when the help file is missing
        /// from the startup folder.
        /// </summary>
        public void UpdateCommonSetting()
        {

//POWERMODE

            this.checkBoxPowerMode.Checked = this.configuration.m_Common.m_PowerPolicyValidity;
            // Flags are stored as "1" or "0" strings and read back with BState.
            if (this.checkBoxPowerMode.Checked)
            {
                this.m_CommonSetting.SetPowerPolicy = "1";
            }
            else
            {
                this.m_CommonSetting.SetPowerPolicy = "0";
            }

            // The plan combo is usable only while its checkbox is ticked.
            this.comboBoxPowerMode.Enabled = this.checkBoxPowerMode.Checked;

            RegistryKey keyOfPowerPolicies = null;
            int count = 0;
            string[] subNames = null;
            try
            {
                // The key is opened read-only. If it is missing, OpenSubKey returns null and the
                // next line throws, so count stays 0 and no plans are listed.
                keyOfPowerPolicies = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SYSTEM_POWER, false);
                count = keyOfPowerPolicies.SubKeyCount;
                subNames = keyOfPowerPolicies.GetSubKeyNames();
                keyOfPowerPolicies.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            string powerName = null;
            //fill in all power plan
            for (int i = 0; i < count; i++)
            {
                // Each plan's Name value is read from its own subkey; a null result means the plan
                // has no name and is skipped.
                powerName = this.m_dataManage.ReadFromRegistry(SYSTEM_POWER + "\\" + subNames[i], "Name");
                if (powerName != null)
                {
                    bool isExist = false;
                    // Scans the combo items up to index i, with the Count guard for when fewer
                    // names than subkeys have been added. The comparison is case-sensitive, so
                    // only exact repeats are dropped.
                    for (int j = 0; j < i; j++)
                    {
                        if ( comboBoxPowerMode.Items.Count > j && powerName == comboBoxPowerMode.Items[j].ToString())
                        {
                            isExist = true;
                            
                            break;
                        }
                    }
                    if(!isExist)
                        comboBoxPowerMode.Items.Add(powerName);
                }
                
            }

            // A saved name equal to StringTable.POWER_DEFAULT is kept if it is listed, otherwise
            // replaced by the first listed plan or "". Any other saved name is kept only if
            // listed, otherwise it falls back the same way through
            // PowerDefaultExist(StringTable.POWER_DEFAULT).
            string powerPolicy = configuration.m_Common.m_PowerPolicy;

            if(powerPolicy == StringTable.POWER_DEFAULT)
            {
                powerPolicy = PowerDefaultExist(powerPolicy);
            }
            //check xml file real power policy  exists
            else
            {
                bool isExist = false;
                for (int i = 0; i < this.comboBoxPowerMode.Items.Count; i++)
                {
                    if (powerPolicy == this.comboBoxPowerMode.Items[i].ToString())
                    {
                        isExist = true;
						break;
                    }
                }
                //when power policy not exist
                if (!isExist)
                {
                    powerPolicy = PowerDefaultExist(StringTable.POWER_DEFAULT);
                }
            }
            // The baseline and the combo text get the same value, so IsChange sees no change until
            // the user picks another plan.
            this.m_CommonSetting.PowerPolicy = powerPolicy;
            this.comboBoxPowerMode.Text = powerPolicy;
            // From here on the user can only choose a listed name, not type one.
            this.comboBoxPowerMode.DropDownStyle = ComboBoxStyle.DropDownList;

/*SCREENSAVER*/
            this.checkBoxScreensaver.Checked = this.configuration.m_Common.m_ScreenSavingValidity;
            if (this.checkBoxScreensaver.Checked)
            {
                this.m_CommonSetting.SetScreenSaver = "1";
            }
            else
            {
                this.m_CommonSetting.SetScreenSaver = "0";
            }

/*VOLUME*/
            this.checkBoxVolume.Checked = this.configuration.m_Common.m_VolumeValidity;
            if (this.checkBoxVolume.Checked)
            {
                this.m_CommonSetting.SetVolumeValue = "1";
            }
            else
            {
                this.m_CommonSetting.SetVolumeValue = "0";
            }

            // Assigning Value throws ArgumentOutOfRangeException if the saved volume lies outside
            // the bar's Minimum to Maximum range.
            this.trackBarVolume.Value = this.configuration.m_Common.m_Volume;
            // The baseline is the decimal string of the bar value, e.g. 40 gives "40"; IsChange
            // compares it as a string.
            this.m_CommonSetting.VolumeValue = Convert.ToString(this.trackBarVolume.Value);
            this.trackBarVolume.Enabled = this.checkBoxVolume.Checked;

            // The volume labels follow the volume checkbox, like the bar.
            this.labelHigh.Enabled = this.checkBoxVolume.Checked;
            this.labelLow.Enabled = this.checkBoxVolume.Checked;
            this.label2.Enabled = this.checkBoxVolume.Checked;
            this.label3.Enabled = this.checkBoxVolume.Checked;
            this.label4.Enabled = this.checkBoxVolume.Checked;

            // Role check for the current Windows user. A non-administrator gets both power
            // controls disabled and the plan name read from the local-machine value under
            // POWER_LOCAL. That name also becomes the baseline, so IsChange does not report it as
            // a change.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            try
            {
                /*administrator*/
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    this.checkBoxPowerMode.Enabled = false;
                    this.comboBoxPowerMode.Enabled = false;
                    this.comboBoxPowerMode.Text = m_dataManage.ReadFromRegistryLocal(POWER_LOCAL, "PowerPolicy");
                    this.m_CommonSetting.PowerPolicy = this.comboBoxPowerMode.Text;
                }
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
         
            // The help file is looked up by a fixed name in the application's startup folder.
            if(!File.Exists(Application.StartupPath + "\\" + "PELVOVAN Presentation Setting.chm"))
            {
                this.buttonHelpSetting.Enabled = false;

            }
        }

        /// <summary>
        /// Returns powerPolicy if it exactly equals an item of comboBoxPowerMode, otherwise the
        /// first item, or "" when the combo is empty. E.g. with items {A, B}, "B" returns "B" and
        /// "C" returns "A".
        /// </summary>
        private string PowerDefaultExist(string powerPolicy)
        {
            //check if  default  power policy path not exists
            bool isExist = false;
            for (int i = 0; i < this.comboBoxPowerMode.Items.Count; i++)
            {
                if (powerPolicy == this.comboBoxPowerMode.Items[i].ToString())
                {
                    isExist = true;
                    break;
                }
            }
            //if default power policy no exists,set first option in combobox
            if (!isExist)
            {
                if (comboBoxPowerMode.Items.Count > 0)
                {
                    powerPolicy = this.comboBoxPowerMode.Items[0].ToString();
                }
                else
                {
                    powerPolicy = "";
                }
                
            }
            return powerPolicy;
        }

        /// <summary>
        /// Builds the background list from configuration.m_WallPapers, shows the names in
        /// listBoxBackground with the saved selections, sets the style combo and enables or
        /// disables the background controls. Entry 0 always becomes the none choice, whatever its
        /// target. Later entries are kept only if their file exists. A missing one sets
        /// m_wallPaperExist to false and is left out of both lists. Each kept entry goes into
        /// m_BackgroundList, and an equal but separate copy goes into m_BackgrdPreList as the
        /// snapshot for IsChange.
        /// </summary>
        public void UpdateBackgroundSetting()
        {
            this.checkBoxBackground.Checked = configuration.m_WallPapers.m_WallPaperValidity;

            for (int i = 0; i < configuration.m_WallPapers.m_WallPaperList.Count; i++)
            {
                CBackground background = new CBackground();
                // Two separate instances, so later edits to the working entry leave the snapshot
                // unchanged.
                CBackground backgroundPre = new CBackground();
                bool isSel = false;
                string target = "";
                // Fetches the target path and selected flag of wallpaper i through the ref
                // arguments.
                configuration.m_WallPapers.GetWallPaper(i, ref target, ref isSel);

                if (i == 0)
                {
                    background.BackGroundPathName = StringTable.BACKGROUND_NONE;
                    background.BackGroundShowName = StringTable.BACKGROUND_NONE;

                    backgroundPre.BackGroundPathName = StringTable.BACKGROUND_NONE;
                    backgroundPre.BackGroundShowName = StringTable.BACKGROUND_NONE;
                    if (isSel)
                    {
                        background.BackGroundState = "1";
                        backgroundPre.BackGroundState = "1";
                    }
                    else
                    {
                        background.BackGroundState = "0";
                        backgroundPre.BackGroundState = "0";
                    }
                  
                    this.m_BackgroundList.Add(background);
                    this.m_BackgrdPreList.Add(backgroundPre);
                    continue;
                }
                else if (File.Exists(target))
                {
                    background.BackGroundPathName = target;
                    backgroundPre.BackGroundPathName = target;
                    string[] names = target.Split(new char[] {'\\'});
                    string fileName = names[names.Length - 1];
                    names = fileName.Split(new char[] {'.'});
                    string compName = string.Join(".", names, 0, Math.Max(names.Length - 1, 1));
                    background.BackGroundShowName = compName;
                    backgroundPre.BackGroundShowName = compName;
             
                    // Each selected non-HTML entry is previewed in turn. The style combo is only
                    // set further down in this method, so the mode here comes from whatever text
                    // the combo holds at this point.
                    if (isSel)
                    {
                        background.BackGroundState = "1";
                        backgroundPre.BackGroundState = "1";
                        /*display the workimage in preview image*/
                        if (background.BackGroundPathName != StringTable.BACKGROUND_NONE)
                        {
                            string picName = background.BackGroundPathName;
                            if (!(picName.EndsWith("htm") || picName.EndsWith("html")))
                            {
                                ThumShow viewImage = new ThumShow();
                                int mode = 0;
                                if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[0].ToString())
                                {
                                    mode = 0;
                                }
                                else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[2].ToString())
                                {
                                    mode = 1;
                                }
                                else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[1].ToString())
                                {
                                    mode = 2;
                                }
                                viewImage.PreView(pictureBoxBackground, picName, mode);
                            }
                        }
                    }
                    else
                    {
                        background.BackGroundState = "0";
                        backgroundPre.BackGroundState = "0";
                    }
                    this.m_BackgroundList.Add(background);
                    this.m_BackgrdPreList.Add(backgroundPre);
                }
                else if (!File.Exists(target))
                {
                    // The skipped entry is not added to either list, so list positions no longer
                    // match configuration indexes after it.
                    m_wallPaperExist = false;
                }
            }
             //display picture
            for (int i = 0; i < m_BackgroundList.Count; i++)
            {
                this.listBoxBackground.Items.Add(((CBackground)m_BackgroundList[i]).BackGroundShowName);
                if (BState(((CBackground)m_BackgroundList[i]).BackGroundState))
                {
                    this.listBoxBackground.SetSelected(i, true);
                }

            }
            // PicNum includes the none entry, matching m_BackgroundList.Count as compared in
            // IsChange.
            m_CommonSetting.PicNum = this.m_BackgroundList.Count.ToString();
            //style
            if (configuration.m_WallPapers.m_WallPaperStyle == 0)//Center
            {
                this.comboBoxStyle.Text = this.comboBoxStyle.Items[0].ToString();
                m_CommonSetting.Style = "0";
            }
            else if (configuration.m_WallPapers.m_WallPaperStyle == 1)//Stretch
            {
                this.comboBoxStyle.Text = this.comboBoxStyle.Items[2].ToString();
                m_CommonSetting.Style = "1";
            }
            else if (configuration.m_WallPapers.m_WallPaperStyle == 2)//Tile
            {
                this.comboBoxStyle.Text = this.comboBoxStyle.Items[1].ToString();
                m_CommonSetting.Style = "2";
            }
            // With backgrounds turned off, every background control is disabled and the preview is
            // cleared.
            if (!checkBoxBackground.Checked)
            {
                this.checkBoxBackground.Checked = false;
                this.listBoxBackground.Enabled = false;
                this.buttonBrowseBackground.Enabled = false;
                this.pictureBoxBackground.Enabled = false;
                this.comboBoxStyle.Enabled = false;
                m_CommonSetting.SetBackGround = "0";
                this.pictureBoxBackground.Image = null;
                this.pictureBoxBackground.BackgroundImage = null;
                this.label1.Enabled = false;
            }
            else
            {
                m_CommonSetting.SetBackGround = "1";
            }
            // Icons start at index 1, so the none entry at index 0 gets no icon and image i
            // belongs to background entry i + 1.
            for (int i = 1; i <= this.m_BackgroundList.Count - 1; i++)
            {
                imageListVPSU.Images.Add(GetSmallIcon(((CBackground)m_BackgroundList[i]).BackGroundPathName).ToBitmap());
            }
            this.listBoxBackground.Refresh();
        }

        /// <summary>
        /// Loads the close-application and open-application lists from the configuration into
        /// working and snapshot lists and their checked list boxes. The enable flags and counts are
        /// recorded in m_CommonSetting. It then sets which list and button controls are enabled
        /// from the two checkboxes and the current selection.
        /// </summary>
        public void UpdateApplicationSetting()
        {
            this.checkBoxCloseSelect.Checked = configuration.m_CloseApplications.m_validity;
            if (this.checkBoxCloseSelect.Checked)
            {
                this.m_CommonSetting.CloseDisable = "1";
            }
            else
            {
                this.m_CommonSetting.CloseDisable = "0";
            }

            for (int i = 0; i < configuration.m_CloseApplications.m_AppliList.Count; i++)
            {
                CloseApplication closeApplication = new CloseApplication();
                // A separate snapshot instance, so edits to the working entry do not reach it.
                CloseApplication closeApplicationPre = new CloseApplication();

                string appShowName = "";
                string appPath = "";
                bool appState=false;
                configuration.m_CloseApplications.GetAppli(i, ref appShowName, ref appPath, ref appState);

                // CloseAppName is left unset for loaded entries, on the working entry and on its
                // snapshot alike.
                closeApplication.CloseAppPath = appPath;
                closeApplication.CloseAppShowName = appShowName;

                closeApplicationPre.CloseAppPath = appPath;
                closeApplicationPre.CloseAppShowName = appShowName;

                if (appState)
                {
                    closeApplication.SetCloseApp = "1";
                    closeApplicationPre.SetCloseApp = "1";
                }
                else
                {
                    closeApplication.SetCloseApp = "0";
                    closeApplicationPre.SetCloseApp = "0";
                }

                this.m_closeAppList.Add(closeApplication);
                this.m_closePreList.Add(closeApplicationPre);
                     
            }
            
            // The count baseline that IsChange compares with the working list length.
            m_CommonSetting.CloseAppNum = this.m_closeAppList.Count.ToString();

            CloseApplication appClose;
            for (int i = 0; i < this.m_closeAppList.Count; i++)
            {
                appClose = (CloseApplication)m_closeAppList[i];
                this.checkedListBoxCloseApplication.Items.Add(appClose.CloseAppShowName);
                // Row i is checked when entry i has state "1", keeping list and list box aligned
                // by index.
                this.checkedListBoxCloseApplication.SetItemChecked(i, BState(appClose.SetCloseApp));
            }

            this.checkBoxOpenSelect.Checked = configuration.m_OpenApplications.m_validity;

            if (this.checkBoxOpenSelect.Checked)
            {
                this.m_CommonSetting.OpenDisable = "1";
            }
            else
            {
                this.m_CommonSetting.OpenDisable = "0";
            }

            for (int i = 0; i < configuration.m_OpenApplications.m_AppliList.Count; i++)
            {
                OpenApplication openApplication = new OpenApplication();
                OpenApplication openApplicationPre = new OpenApplication();

                string appShowName = "";
                string appPath = "";
                string appPara = "";
                string appWorkFile="";
                bool appState=false;
                // Fetches show name, path, parameter, work folder and state of open application i
                // through the ref arguments.
                configuration.m_OpenApplications.GetAppli(i, ref appShowName, ref appPath, ref appPara,ref appWorkFile ,ref appState);

                openApplication.AppParameter = appPara;
                openApplication.OpenAppPath = appPath;
                openApplication.OpenAppShowName = appShowName;
                openApplication.WorkFolder = appWorkFile;

                openApplicationPre.AppParameter = appPara;
                openApplicationPre.OpenAppPath = appPath;
                openApplicationPre.OpenAppShowName = appShowName;
                openApplicationPre.WorkFolder = appWorkFile;

                if (appState)
                {
                    openApplication.SetOpenApp = "1";
                    openApplicationPre.SetOpenApp = "1";
                }
                else
                {
                    openApplication.SetOpenApp = "0";
                    openApplicationPre.SetOpenApp = "0";
                }

                this.m_openAppList.Add(openApplication);
                this.m_openPreList.Add(openApplicationPre);
                                
            }

            // The count baseline for open applications, compared in IsChange.
            m_CommonSetting.OpenAppNum = this.m_openAppList.Count.ToString();

            OpenApplication appOpen;
            for (int i = 0; i < this.m_openAppList.Count; i++)
            {
                appOpen = (OpenApplication)m_openAppList[i];
                this.checkedListBoxOpenApplication.Items.Add(appOpen.OpenAppShowName);
                this.checkedListBoxOpenApplication.SetItemChecked(i, BState(appOpen.SetOpenApp));
            }

            // Adding and listing close applications follow the checkbox; delete and modify are
            // enabled only if a row is already selected.
            this.checkedListBoxCloseApplication.Enabled = this.checkBoxCloseSelect.Checked;
            this.buttonAddCloseApp.Enabled = this.checkBoxCloseSelect.Checked;
            if (this.checkedListBoxCloseApplication.SelectedItems.Count > 0)
            {
                this.buttonDeleteCloseApp.Enabled = true;
                this.buttonModifyCloseApp.Enabled = true;
            }
            else
            {
                this.buttonDeleteCloseApp.Enabled = false;
                this.buttonModifyCloseApp.Enabled = false;
            }

            this.checkedListBoxOpenApplication.Enabled = this.checkBoxOpenSelect.Checked;
            this.buttonAddOpenApp.Enabled = this.checkBoxOpenSelect.Checked;
            if (this.checkedListBoxOpenApplication.SelectedItems.Count > 0)
            {
                this.buttonDeleteOpenApp.Enabled = true;
                this.buttonModifyOpenApp.Enabled = true;
            }
            else
            {
                this.buttonDeleteOpenApp.Enabled = false;
                this.buttonModifyOpenApp.Enabled = false;
            }
        }

        /// <summary>
        /// Enables or disables the background controls to match the checkbox. Unchecking clears the
        /// preview. Checking re-runs the list selection handler to redraw it, and if the checkbox
        /// has focus, focus moves to the list.
        /// </summary>
        private void checkBoxBackground_CheckedChanged(object sender, System.EventArgs e)
        {
            this.buttonBrowseBackground.Enabled = checkBoxBackground.Checked;
            this.listBoxBackground.Enabled = checkBoxBackground.Checked;
            this.comboBoxStyle.Enabled = checkBoxBackground.Checked;
            this.label1.Enabled = checkBoxBackground.Checked;

            if (!checkBoxBackground.Checked)
            {
                this.pictureBoxBackground.Image = null;
                this.pictureBoxBackground.BackgroundImage = null;
            }
            if (checkBoxBackground.Checked)
            {
                this.listBoxBackground_SelectedIndexChanged(this, EventArgs.Empty);
            }
            if (this.checkBoxBackground.Checked && this.checkBoxBackground.Focused)
            {
                this.listBoxBackground.Focus();
            }
        }

        /// <summary>
        /// After confirmation, removes the selected entry from m_closeAppList and from the list box
        /// at the same index. The list entry is removed first, while SelectedIndex still refers to
        /// that row; removing the list box item changes the selection.
        /// </summary>
        private void buttonDeleteCloseApp_Click(object sender, System.EventArgs e)
        {
            if (this.checkedListBoxCloseApplication.SelectedItems.Count != 0)
            {
                if (MessageBox.Show(this, StringTable.CONFIRM_DELETE, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    m_closeAppList.RemoveAt(this.checkedListBoxCloseApplication.SelectedIndex);
                    this.checkedListBoxCloseApplication.Items.RemoveAt(this.checkedListBoxCloseApplication.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Same as the close-application delete: the entry is removed from m_openAppList first,
        /// then the list box row at the same SelectedIndex.
        /// </summary>
        private void button_DeleteOpenApp_Click(object sender, System.EventArgs e)
        {
            if (this.checkedListBoxOpenApplication.SelectedItems.Count != 0)
            {
                if (MessageBox.Show(this, StringTable.CONFIRM_DELETE, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    m_openAppList.RemoveAt(this.checkedListBoxOpenApplication.SelectedIndex);
                    this.checkedListBoxOpenApplication.Items.RemoveAt(this.checkedListBoxOpenApplication.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Only the exact string "1" is true; "0", null, "" or any other text is false.
        /// </summary>
        public bool BState(string state)
        {
            if (state == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true at the first difference between the current controls or working lists and
        /// the baseline set by the Update methods. It checks power, screensaver, volume,
        /// background, style, open and close applications, then the two application enable flags.
        /// Counts are compared as strings against the saved counts before the entries themselves.
        /// </summary>
        public bool IsChange()
        {
            if (this.checkBoxPowerMode.Checked != BState(this.m_CommonSetting.SetPowerPolicy))
            {
                return true;
            }
            // The combo text is compared with the baseline plan name, so choosing the same plan
            // again is not a change.
            if (this.m_CommonSetting.PowerPolicy != this.comboBoxPowerMode.Text)
            {
                return true;
            }

            if (this.checkBoxScreensaver.Checked != BState(this.m_CommonSetting.SetScreenSaver))
            {
                return true;
            }

            if (this.checkBoxVolume.Checked != BState(this.m_CommonSetting.SetVolumeValue))
            {
                return true;
            }

            if (this.m_CommonSetting.VolumeValue != this.trackBarVolume.Value.ToString())
            {
                return true;
            }

            if (this.checkBoxBackground.Checked != BState(this.m_CommonSetting.SetBackGround))
            {
                return true;
            }

            // PicNum also counts the none entry, so adding one background turns e.g. "3" into a
            // list count of 4.
            if (this.m_BackgroundList.Count.ToString() != this.m_CommonSetting.PicNum)
            {
                return true;
            }
            if (!CompareList("Background", this.m_BackgroundList, this.m_BackgrdPreList))
            {
                return true;
            }

            // Uses the same combo-to-style mapping as UpdateBackgroundSetting. If the combo text
            // matches no item, comboxStyle stays "" and counts as a change against any saved
            // style.
            string style = this.m_CommonSetting.Style;
            string comboxStyle = "";
            if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[0].ToString())
            {
                comboxStyle = "0";

            }
            else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[2].ToString())
            {
                comboxStyle = "1";
            }
            
            else if (this.comboBoxStyle.Text == this.comboBoxStyle.Items[1].ToString())
            {
                comboxStyle = "2";
            }
            if (comboxStyle != style)
            {
                return true;
            }

            if (this.m_CommonSetting.OpenAppNum != this.m_openAppList.Count.ToString())
            {
                return true;
            }

            if (!CompareList("OpenApp", this.m_openAppList, this.m_openPreList))
            {
                return true;
            }

            if (this.m_CommonSetting.CloseAppNum != this.m_closeAppList.Count.ToString())
            {
                return true;
            }

            if (!CompareList("CloseApp", this.m_closeAppList, this.m_closePreList))
            {
                return true;
            }


            if (BState(this.m_CommonSetting.OpenDisable) != this.checkBoxOpenSelect.Checked)
            {
                return true;
            }
            if (BState(this.m_CommonSetting.CloseDisable) != this.checkBoxCloseSelect.Checked)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when both lists have the same length and every entry of listA has a
        /// matching entry somewhere in listB, in any order; e.g. {x, y} and {y, x} compare as the
        /// same. The selected or checked state of entry i comes from list box row i, not from
        /// listA, while listB supplies the saved state. Matching is one-way, so two identical
        /// entries in listA can both match one entry in listB. An unknown type leaves same true.
        /// </summary>
        private bool CompareList(string type, ArrayList listA, ArrayList listB)
        {
            bool same = true;
            if (listA.Count != listB.Count)
            {
                same = false;
            }
            else
            {
                switch (type)
                {
                    case "Background":
                        for (int i = 0; i < listA.Count; i++)
                        {
                            bool isExist = false;
                            for (int j = 0; j < listB.Count; j++)
                            {
                                // A background matches on full path and on whether row i is
                                // selected compared with the saved state.
                                if (
                                    ((CBackground)listA[i]).BackGroundPathName == ((CBackground)listB[j]).BackGroundPathName 
                                     && this.listBoxBackground.GetSelected(i) == BState(((CBackground)listB[j]).BackGroundState)
                                    )
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                same = false;
                                break;
                            }
                        }
                        break;
                   
                    case "CloseApp":
                        for (int i = 0; i < listA.Count; i++)
                        {
                            bool isExist = false;
                            for (int j = 0; j < listB.Count; j++)
                            {
                                // A close application matches on name, path, checked state of row
                                // i and show name.
                                if (
                                    ((CloseApplication)listA[i]).CloseAppName == ((CloseApplication)listB[j]).CloseAppName
                                    && ((CloseApplication)listA[i]).CloseAppPath == ((CloseApplication)listB[j]).CloseAppPath 
                                    && this.checkedListBoxCloseApplication.GetItemChecked(i) == BState(((CloseApplication)listB[j]).SetCloseApp)
                                    && ((CloseApplication)listA[i]).CloseAppShowName == ((CloseApplication)listB[j]).CloseAppShowName
                                    )
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                same = false;
                                break;
                            }
                        }
                        break;
                    case "OpenApp":
                        for (int i = 0; i < listA.Count; i++)
                        {
                            bool isExist = false;
                            for (int j = 0; j < listB.Count; j++)
                            {
                                // An open application matches on path, parameter, checked state of
                                // row i, work folder and show name.
                                if (((OpenApplication)listA[i]).OpenAppPath == ((OpenApplication)listB[j]).OpenAppPath
                                    && ((OpenApplication)listA[i]).AppParameter == ((OpenApplication)listB[j]).AppParameter 
                                    && this.checkedListBoxOpenApplication.GetItemChecked(i) == BState(((OpenApplication)listB[j]).SetOpenApp)
                                    &&((OpenApplication)listA[i]).WorkFolder==((OpenApplication)listB[j]).WorkFolder
                                    &&((OpenApplication)listA[i]).OpenAppShowName==((OpenApplication)listB[j]).OpenAppShowName
                                    )
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                same = false;
                                break;
                            }
                        }
                        break;
                }
            }
            return same;
        }

  
    }
}
