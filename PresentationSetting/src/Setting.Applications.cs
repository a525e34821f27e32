/*
 * Copies the form's current choices into the configuration object and saves them: the programs to
 * start and to close, the power policy, the screensaver, the volume and the wallpapers. The lists
 * m_openAppList and m_closeAppList stay index-aligned with their checked list boxes, and saving
 * reads row i of each box as the check state of list element i. The drag-over handlers decide
 * whether dropped files are accepted. The drag-drop handlers open an edit dialog for a single file
 * and add several files directly through GetListItem. SaveModify writes an edited entry back at a
 * row index given as text, and saving ends by posting a notice to the window titled VPSUControl.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// プレゼンテーション設定
	/// </summary>
	public partial class Setting : Form
	{
		/// <summary>
		/// 设置文件
		/// </summary>
		public bool SaveSetting()
		{
			// The three collections are emptied on every call, even when IsChange reports no
			// change and Save is therefore skipped, so the saved data only ever holds what the
			// form currently shows.
			configuration.m_WallPapers.RemoveAll();
			configuration.m_OpenApplications.RemoveAll();
			configuration.m_CloseApplications.RemoveAll();
			bool issetting = false;

			if (IsChange())
			{
				//启动应用程序：
				for (int i=0 ; i < m_openAppList.Count ; i++)
				{
					// The enabled flag comes from the list box row with the same index, so
					// reordering m_openAppList without reordering checkedListBoxOpenApplication
					// would attach check marks to the wrong programs.
					configuration.m_OpenApplications.AppendAppli(
						((OpenApplication)m_openAppList[i]).OpenAppShowName,
						((OpenApplication)m_openAppList[i]).OpenAppPath,
						((OpenApplication)m_openAppList[i]).AppParameter,
						((OpenApplication)m_openAppList[i]).WorkFolder,
						checkedListBoxOpenApplication.GetItemChecked(i));
				}
				// The section's own switch and the entry count are stored apart from the per-entry
				// check states.
				configuration.m_OpenApplications.m_validity = checkBoxOpenSelect.Checked;
				configuration.m_OpenApplications.m_OpenNum = m_openAppList.Count;
				//关闭应用程序：
				for (int j=0 ; j < m_closeAppList.Count ; j++)
				{
					// Close entries store only a show name, a path and the row's check state; no
					// parameter or work folder is kept.
					configuration.m_CloseApplications.AppendAppli(((CloseApplication)m_closeAppList[j]).CloseAppShowName,
						((CloseApplication)m_closeAppList[j]).CloseAppPath,checkedListBoxCloseApplication.GetItemChecked(j));
				}
				configuration.m_CloseApplications.m_validity = checkBoxCloseSelect.Checked;
				configuration.m_CloseApplications.m_CloseNum = m_closeAppList.Count;
				//電源オプション設定を使う:
				configuration.m_Common.m_PowerPolicy = comboBoxPowerMode.Text;
				//从系统管理员级别用户中调用
				WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				// Only members of the Administrators role also write the policy text under
				// POWER_LOCAL in the registry; other users still get it in the configuration, so
				// the two can differ.
				if (principal.IsInRole(WindowsBuiltInRole.Administrator))
				{
					m_dataManage.WriteToRegistryLocal(POWER_LOCAL,"PowerPolicy",comboBoxPowerMode.Text);
				}
				// The plain checkbox and track bar values are stored unchanged; the volume is the
				// raw track bar position.
				configuration.m_Common.m_PowerPolicyValidity = checkBoxPowerMode.Checked;
				configuration.m_Common.m_ScreenSavingValidity = checkBoxScreensaver.Checked;
				configuration.m_Common.m_Volume = trackBarVolume.Value;
				configuration.m_Common.m_VolumeValidity = checkBoxVolume.Checked;
				configuration.m_WallPapers.m_WallPaperValidity = checkBoxBackground.Checked;
				configuration.m_WallPapers.m_PictureNum = m_BackgroundList.Count;
				// Each wallpaper's flag is whether its row is selected in listBoxBackground, not a
				// check mark, so listBoxBackground must hold the same rows in the same order as
				// m_BackgroundList.
				for( int i = 0; i < m_BackgroundList.Count; i++ )
				{
					configuration.m_WallPapers.AppendWallPaper(
						((CBackground)m_BackgroundList[i]).BackGroundPathName,
						listBoxBackground.GetSelected(i));
				}
				//壁纸位置
				if(comboBoxStyle.Text == comboBoxStyle.Items[0].ToString() )
				{
					// Style codes do not follow item order: item 0 gives 0, item 2 gives 1 and
					// item 1 gives 2. Text that matches no item leaves the stored style as it was.
					configuration.m_WallPapers.m_WallPaperStyle = 0;
				}
				else if( comboBoxStyle.Text == comboBoxStyle.Items[2].ToString() )
				{
					configuration.m_WallPapers.m_WallPaperStyle = 1;
				}
				else if( comboBoxStyle.Text == comboBoxStyle.Items[1].ToString() )
				{
					configuration.m_WallPapers.m_WallPaperStyle = 2;
				}
				// The notice is posted only after Save returns.
				configuration.Save();
				SendMessageToControl();
			}
			// check if wallpaper is alreay set in previous state
			else if( !Convert.ToBoolean( m_dataManage.ReadFromRegistry( STATE0_SETTING, "SetWallpaper" ) )
					& m_wallPaperExist )
			{
				// With no change, the notice is still sent when the SetWallpaper value under
				// STATE0_SETTING converts to false and m_wallPaperExist is set. The single & means
				// the registry read happens even when m_wallPaperExist is false.
				SendMessageToControl();
			}
			// issetting is never assigned after its declaration, so callers get false on every
			// path.
			return issetting;
		}

		/// <summary>
		/// Looks up a window by its exact title. When none exists nothing is sent. PostMessage
		/// queues the message and returns without waiting for it to be handled.
		/// </summary>
		private void SendMessageToControl()
		{
			// Send Notice To VPSUControl
			IntPtr ptr = FindWindow(null, "VPSUControl");
			if (ptr != IntPtr.Zero)
			{
				Message msg = Message.Create(ptr, 1313, new IntPtr(1382), IntPtr.Zero);
				PostMessage(msg.HWnd, msg.Msg, msg.WParam, msg.LParam);
			}
		}

		/// <summary>
		/// 指定音量を使用するのチェックボタンのチェック状態の変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxVolume_CheckedChanged(object sender, System.EventArgs e)
		{
			// 指定音量を使用する
			trackBarVolume.Enabled = checkBoxVolume.Checked;
			// The labels around the track bar follow the checkbox, while the OK and default
			// buttons are enabled whichever way it was toggled.
			labelLow.Enabled = checkBoxVolume.Checked;
			labelHigh.Enabled = checkBoxVolume.Checked;
			buttonDefault.Enabled = true;
			buttonOKSetting.Enabled = true;
			label2.Enabled = checkBoxVolume.Checked;
			label3.Enabled = checkBoxVolume.Checked;
			label4.Enabled = checkBoxVolume.Checked;
			// Focus moves to the track bar only when the user toggled the checkbox itself, so
			// setting Checked in code, as buttonDefault_Click does, leaves focus alone.
			if(checkBoxVolume.Focused && checkBoxVolume.Checked)
			{
				trackBarVolume.Focus();
			}
		}

		/// <summary>
		/// 閉じるアプリケーション変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonModifyCloseApp_Click(object sender, System.EventArgs e)
		{
			string showname;
			string path;

			// With no selection the click does nothing. Otherwise the first selected index picks
			// the list entry.
			if(checkedListBoxCloseApplication.SelectedItems.Count!=0)
			{
				int index = checkedListBoxCloseApplication.SelectedIndex;
				showname = ((CloseApplication)m_closeAppList[index]).CloseAppShowName;
				path = ((CloseApplication)m_closeAppList[index]).CloseAppPath;
				// The empty first argument marks an edit rather than an add, and the row index is
				// passed as text.
				CloseApplicationForm closeform= new CloseApplicationForm("",this,showname,path,Convert.ToString(index));
				closeform.ShowDialog();
			}
		}

		/// <summary>
		/// 閉じるアプリケーションのドロップ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkedListBoxCloseApplication_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Any exception ends the handler silently, including data with no file list, where
			// GetData returns null and reading Length throws.
			try
			{
				string[] sShowName;
				int length = ((Array)e.Data.GetData(DataFormats.FileDrop)).Length;
				if (length == 1)
				{
					string[] sFilterName;
					string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
					sShowName = path.Split('\\');
					// The extension is the text after the last dot of the last path segment:
					// "C:\\A\\tool.exe" gives "exe", compared as "EXE". A name without a dot
					// compares as the whole name.
					sFilterName = sShowName[sShowName.Length-1].Split('.');
					if(sFilterName[sFilterName.Length-1].ToUpper() == "LNK")
					{
						// Buffers filled with nul characters are passed by ref, and afterwards
						// pathName is used as the program path instead of the shortcut file.
						string pathName = new string( '\0', 260 );
						string argName = new string( '\0', 260 );
						string workDirName = new string( '\0', 260 );
						ParseLnk(path,ref pathName,ref argName,ref workDirName);
						// The shown name is the shortcut's own file name, extension included,
						// while the stored path is the parsed pathName. Files that are neither LNK
						// nor EXE are ignored.
						CloseApplicationForm closeform = new CloseApplicationForm("closeApp",this,sShowName[sShowName.Length-1],pathName,"");
						closeform.ShowDialog(this);
					}
					else if(sFilterName[sFilterName.Length-1].ToUpper() == "EXE")
					{
						CloseApplicationForm closeform = new CloseApplicationForm("closeApp",this,sShowName[sShowName.Length-1],path,"");
						closeform.ShowDialog(this);
					}
				}
				else if (length > 1 )
				{
					// 同じ名前がPFにすでに存在するか
					bool isExist = false;

					// The first pass only checks dropped names against the names already in the
					// list and adds nothing, so a single clash rejects the whole drop before any
					// entry is added.
					for (int i=0; i<length; i++)
					{
						string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(i).ToString();
						sShowName = path.Split('\\');
						string[] sFilterName = sShowName[sShowName.Length-1].Split('.');
						if(sFilterName[sFilterName.Length-1].ToUpper() == "EXE")
						{
							for(int j = 0; j < m_closeAppList.Count; j++)
							{
								if(sShowName[sShowName.Length - 1] == ((CloseApplication)m_closeAppList[j]).CloseAppShowName)
								{
									isExist = true;
									break;
								}
							}
						}
						else if(sFilterName[sFilterName.Length-1].ToUpper() == "LNK")
						{
							string pathName = new string( '\0', 260 );
							string argName = new string( '\0', 260 );
							string workDirName = new string( '\0', 260 );
							ParseLnk(path, ref pathName, ref argName, ref workDirName);
							// A shortcut takes part in the name check only when its target ends in
							// EXE.
							if(pathName.ToUpper().EndsWith("EXE"))
							{
								for(int j = 0; j < m_closeAppList.Count; j++)
								{
									if(sShowName[sShowName.Length - 1] == ((CloseApplication)m_closeAppList[j]).CloseAppShowName)
									{
										isExist = true;
										break;
									}
								}
							}
						}

						// 同名が見つかったら直接ループを抜ける
						if(isExist)
						{
							// Setting i beyond length ends the loop after this file, since isExist
							// never returns to false.
							i = length + 1;
						}
					}
					// 同名のPFが見つかっていない
					if(!isExist)
					{
						// The second pass adds the files in drop order. When GetListItem returns
						// false the rest are skipped, and files added before that point stay in
						// the list.
						for (int j=0; j<length; j++)
						{
							string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(j).ToString();
							sShowName = path.Split('\\');
							string[] sFilterName = sShowName[sShowName.Length-1].Split('.');
							if(sFilterName[sFilterName.Length-1].ToUpper() == "EXE")
							{
								// リストのアイテムを追加
								if(GetListItem("closeApp", path, "", sShowName[sShowName.Length-1], ""))
								{
									continue;
								}
								else
								{
									j = length;
									break;
								}
							}
							else if(sFilterName[sFilterName.Length-1].ToUpper() == "LNK")
							{
								//ファイル名に変換
								string pathName = new string( '\0', 260 );
								string argName = new string( '\0', 260 );
								string workDirName = new string( '\0', 260 );
								ParseLnk(path, ref pathName, ref argName, ref workDirName);
								// A shortcut is added under its own file name with its parsed
								// target as the path. A shortcut whose target is not an EXE is
								// still passed on here, because this pass does not check the
								// target's extension.
								if(!GetListItem("closeApp", pathName, "", sShowName[sShowName.Length-1], ""))
								{
									j = length;
									break;
								}
							}
						}
					}
					else
					{
						MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// 作業フォルダを取得する
		/// </summary>
		/// <param name="DefaultPath"></param>
		/// <returns></returns>
		private string GetWorkFolder(string DefaultPath)
		{
			// Drops the last path segment. "C:\\Apps\\tool.exe" builds "C:\\Apps\\", which
			// re-splits into three parts and is trimmed to "C:\\Apps". "C:\\tool.exe" builds
			// "C:\\", which re-splits into two parts and keeps its backslash. A path without a
			// backslash gives "".
			string[] str;
			string WorkFolder="";

			str = DefaultPath.Split('\\');
			for (int i=0;i<str.Length-1;i++)
			{
				WorkFolder = WorkFolder + str[i];
				if (i<=str.Length-2)
				{
					WorkFolder = WorkFolder + "\\";
				}
			}
			str = WorkFolder.Split('\\');
			if (str.Length>2)
			{
				WorkFolder = WorkFolder.Substring(0,WorkFolder.Length-1);
			}
			return WorkFolder;
		}

		/// <summary>
		/// 閉じるアプリケーションへドラッグでドロップ時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkedListBoxCloseApplication_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Sets e.Effect to allow or refuse the drop. If the data holds no file list an
			// exception is thrown and swallowed, and the effect is left unchanged.
			try
			{
				int length = ((Array)e.Data.GetData(DataFormats.FileDrop)).Length;
				if (length == 1)
				{
					string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
					if(path.ToUpper().EndsWith("EXE") || path.ToUpper().EndsWith("LNK"))
					{
						// A null pathName marks a direct EXE. A non-null one means a shortcut was
						// parsed, and its target must end in EXE.
						string pathName = null;
						if(path.ToUpper().EndsWith("LNK"))
						{
							pathName = new string( '\0', 260 );
							string argName = new string( '\0', 260 );
							string workDirName = new string( '\0', 260 );
							ParseLnk(path, ref pathName, ref argName, ref workDirName);
						}
						if(pathName != null)
						{
							if(pathName.ToUpper().EndsWith("EXE"))
							{
								e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
							}
							else
							{
								e.Effect = DragDropEffects.None;
							}
						}
						else
						{
							string[] sShowName = path.Split('\\');
							// The uppercased file name is compared with the two listed executable
							// names so that these files cannot be dropped. The check runs only for
							// direct EXE files, not for shortcut targets.
							if(sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION.EXE" 
								|| sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION SETTING.EXE")
							{
								e.Effect = DragDropEffects.None;
							}
							else
							{
								e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
							}
						}
					}
					else
					{
						e.Effect = DragDropEffects.None;
					}
				}
				else if (length > 1)
				{
					bool isOK = true;
					// Each file gets the same test as the single-file case, and the first refusal
					// ends the loop by pushing i beyond length.
					for (int i=0; i<length; i++)
					{
						string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(i).ToString();
						if(path.ToUpper().EndsWith("EXE") || path.ToUpper().EndsWith("LNK"))
						{
							string pathName = null;
							if(path.ToUpper().EndsWith("LNK"))
							{
								pathName = new string( '\0', 260 );
								string argName = new string( '\0', 260 );
								string workDirName = new string( '\0', 260 );
								ParseLnk(path, ref pathName, ref argName, ref workDirName);
							}
							if(pathName != null)
							{
								if(!pathName.ToUpper().EndsWith("EXE"))
								{
									isOK = false;
								}
							}
							else
							{
								string[] sShowName = path.Split('\\');
								if(sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION.EXE" 
									|| sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION SETTING.EXE")
								{
									isOK = false;
								}
							}
						}
						else
						{
							isOK = false;
						}

						if(!isOK)
						{
							i = length + 1;
						}
					}
					// One refused file refuses the whole drag. An empty file list reaches neither
					// branch and leaves the effect unchanged.
					if(!isOK)
					{
						e.Effect = DragDropEffects.None;
					}
					else
					{
						e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
					}
				}
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// 起動するアプリケーションへドラッグでドロップ時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkedListBoxOpenApplication_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Unlike the close list, this handler does no extension check. It relies on the
			// drag-over handler having refused missing files and the two listed names.
			try
			{
				int length = ((Array)e.Data.GetData(DataFormats.FileDrop)).Length;
				if (length == 1)
				{
					string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
					string[] sShowName = path.Split('\\');
					// A single file opens the dialog with an empty parameter, a work folder taken
					// from its parent directory and no index.
					OpenApplicationForm openform = new OpenApplicationForm("openApp",this,sShowName[sShowName.Length-1],path,"",GetWorkFolder(path), "");
					openform.ShowDialog(this);
				}
				else if (length > 1 )
				{
					bool isExist = false;

					// The duplicate check runs against the names already in the list. The first
					// clash shows the message and stops, and nothing is added.
					for(int i = 0; i < length; i++)
					{
						string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(i).ToString();
						string[] sShowName = path.Split('\\');
						for(int j = 0; j < m_openAppList.Count; j++)
						{
							if(sShowName[sShowName.Length - 1] == ((OpenApplication)m_openAppList[j]).OpenAppShowName)
							{
								isExist = true;
								break;
							}
						}

						if(isExist)
						{
							MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
							break;
						}
					}

					if(!isExist)
					{
						for (int i=0; i<length; i++)
						{
							// リストのアイテムを追加
							string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(i).ToString();
							string[] sShowName = path.Split('\\');
							// Files are added in order until GetListItem returns false. Entries
							// added before that point remain.
							if(!GetListItem("openApp",path,"",sShowName[sShowName.Length-1],""))
							{
								break;
							}
						}
					}
				}
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// 起動するアプリケーションへドラッグでドロップ時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkedListBoxOpenApplication_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Refuses the two listed executable names and any path for which File.Exists is false,
			// which also covers directories.
			try
			{
				int length = ((Array)e.Data.GetData(DataFormats.FileDrop)).Length;
				if (length == 1)
				{
					string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
					string[] sShowName = path.Split('\\');
					if(sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION.EXE" 
						|| sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION SETTING.EXE"
						|| !File.Exists(path))
					{
						e.Effect = DragDropEffects.None;
					}
					else
					{
						e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
					}
				}
				else if (length > 1)
				{
					// Every accepted file overwrites e.Effect, so the result is the effect set for
					// the last file examined.
					for (int i=0; i<length; i++)
					{
						string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(i).ToString();
						string[] sShowName = path.Split('\\');
						if(sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION.EXE" 
							|| sShowName[sShowName.Length - 1].ToUpper() == "PELVOVAN PRESENTATION SETTING.EXE"
							|| !File.Exists(path))
						{
							// One file that is refused refuses the whole drag.
							e.Effect = DragDropEffects.None;
							break;
						}
						else
						{
							e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
						}
					}
				}
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// Save
		/// </summary>
		/// <param name="type"></param>
		/// <param name="name"></param>
		/// <param name="path"></param>
		/// <param name="parameter"></param>
		/// <param name="workfolder"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool SaveModify(string type, string name, string path, string parameter, string workfolder, string index)
		{
			// The type selects the list, and index is text converted on every use. Any type other
			// than closeApp or openApp returns false and changes nothing.
			bool bRtn = false;

			switch(type)
			{
				// 閉じるアプリの場合
				case "closeApp":
					// パスは変更なしの場合、名前だけ変更
					if(((CloseApplication)m_closeAppList[Convert.ToInt32(index)]).CloseAppPath == path)
					{
						// The duplicate check skips the edited row itself, so keeping the same
						// name counts as a valid edit.
						bool isExist = false;

						for(int i = 0; i < m_closeAppList.Count; i++)
						{
							if(i != Convert.ToInt32(index) && name == ((CloseApplication)m_closeAppList[i]).CloseAppShowName)
							{
								isExist = true;
								break;
							}
						}

						if(isExist)
						{
							// On a clash the message is shown, nothing changes and false is
							// returned.
							MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							((CloseApplication)m_closeAppList[Convert.ToInt32(index)]).CloseAppShowName = name;
							// The box row is updated at the same index, which keeps the list and
							// the box aligned.
							checkedListBoxCloseApplication.Items[Convert.ToInt32(index)] = name;
							bRtn = true;
						}
					}
					// パスが変更してある場合、データを作り直し
					else
					{
						// When the path changed, a new entry replaces the old one, with
						// SetCloseApp reset to "0".
						CloseApplication tmpCloseAp = new CloseApplication();
						string[] sTmpName = path.Split('\\');
						// The name is the last segment of the new path: "C:\\x\\a.exe" gives
						// "a.exe".
						tmpCloseAp.CloseAppName = sTmpName[sTmpName.Length-1];
						tmpCloseAp.CloseAppShowName = name;
						tmpCloseAp.CloseAppPath = path;
						tmpCloseAp.SetCloseApp = "0";

						bool isExist = false;

						for(int i = 0; i < m_closeAppList.Count; i++)
						{
							if(i != Convert.ToInt32(index) && name == ((CloseApplication)m_closeAppList[i]).CloseAppShowName)
							{
								isExist = true;
								break;
							}
						}

						if(isExist)
						{
							MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							m_closeAppList[Convert.ToInt32(index)] = tmpCloseAp;
							checkedListBoxCloseApplication.Items[Convert.ToInt32(index)] = name;
							bRtn = true;
						}
					}
					break;
				case "openApp":
					// For an unchanged path the name, the parameter and the work folder are
					// updated in place on the existing object.
					if(((OpenApplication)m_openAppList[Convert.ToInt32(index)]).OpenAppPath == path)
					{
						bool isExist = false;

						for(int i = 0; i < m_openAppList.Count; i++)
						{
							if(i != Convert.ToInt32(index) && name == ((OpenApplication)m_openAppList[i]).OpenAppShowName)
							{
								isExist = true;
								break;
							}
						}

						if(isExist)
						{
							MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							((OpenApplication)m_openAppList[Convert.ToInt32(index)]).OpenAppShowName = name;
							((OpenApplication)m_openAppList[Convert.ToInt32(index)]).AppParameter = parameter;
							((OpenApplication)m_openAppList[Convert.ToInt32(index)]).WorkFolder = workfolder;
							checkedListBoxOpenApplication.Items[Convert.ToInt32(index)] = name;
							bRtn = true;
						}
					}
					else
					{
						// A changed path builds a fresh entry with SetOpenApp set to "0". Unlike
						// the close case, no name is derived from the path.
						OpenApplication tmpOpenAp = new OpenApplication();
						tmpOpenAp.OpenAppPath = path;
						tmpOpenAp.OpenAppShowName = name;
						tmpOpenAp.AppParameter = parameter;
						tmpOpenAp.SetOpenApp = "0";
						tmpOpenAp.WorkFolder = workfolder;

						bool isExist = false;

						for(int i = 0; i < m_openAppList.Count; i++)
						{
							if(i != Convert.ToInt32(index) && name == ((OpenApplication)m_openAppList[i]).OpenAppShowName)
							{
								isExist = true;
								break;
							}
						}

						if(isExist)
						{
							MessageBox.Show(this, StringTable.SAME_NAME_ERROR, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							m_openAppList[Convert.ToInt32(index)] = tmpOpenAp;
							checkedListBoxOpenApplication.Items[Convert.ToInt32(index)] = name;
							bRtn = true;
						}
					}
					break;
			}

			return bRtn;
		}

		/// <summary>
		/// 閉じるアプリケーションを使用するの変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBox_SelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// The close list and its add button follow the switch. Any selected row is deselected
			// whenever the switch is toggled.
			checkedListBoxCloseApplication.Enabled = checkBoxCloseSelect.Checked;
			buttonAddCloseApp.Enabled = checkBoxCloseSelect.Checked;
			if(checkedListBoxCloseApplication.SelectedItems.Count > 0)
			{
				checkedListBoxCloseApplication.SetSelected(checkedListBoxCloseApplication.SelectedIndex, false);
			}
			buttonDefault.Enabled = true;
			buttonOKSetting.Enabled = true;
		}

		/// <summary>
		/// 起動するアプリケーションを使用するの変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxOpenSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same handling as the close section, applied to the start list and its add button.
			checkedListBoxOpenApplication.Enabled = checkBoxOpenSelect.Checked;
			buttonAddOpenApp.Enabled = checkBoxOpenSelect.Checked;
			if(checkedListBoxOpenApplication.SelectedItems.Count > 0)
			{
				checkedListBoxOpenApplication.SetSelected(checkedListBoxOpenApplication.SelectedIndex, false);
			}
			buttonDefault.Enabled = true;
			buttonOKSetting.Enabled = true;
		}

		/// <summary>
		/// パワーモードの変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxPowerMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// パワーモードを変更
			comboBoxPowerMode.Enabled = checkBoxPowerMode.Checked;
			buttonDefault.Enabled = true;
			buttonOKSetting.Enabled = true;
		}

		/// <summary>
		/// デフォルト状態に戻す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonDefault_Click(object sender, System.EventArgs e)
		{
			// デフォルト状態に戻す
			if(MessageBox.Show(this, StringTable.CONFIRM_DEFAULT, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				// After confirmation only the controls are reset. The entry lists are left as they
				// are and nothing is saved until SaveSetting runs.
				checkBoxPowerMode.Checked = true;
				comboBoxPowerMode.Text = StringTable.POWER_DEFAULT;
				checkBoxScreensaver.Checked = true;
				checkBoxVolume.Checked = false;
				labelHigh.Enabled = false;
				labelLow.Enabled = false;
				trackBarVolume.Enabled = false;
				checkBoxBackground.Checked = false;
				listBoxBackground.Enabled = false;
				buttonBrowseBackground.Enabled = false;
				comboBoxStyle.Enabled = false;
				checkBoxCloseSelect.Checked = false;
				checkBoxOpenSelect.Checked = false;

				// The enabled states are derived from the checkboxes that were just set to false,
				// so the list boxes and all their buttons end up disabled.
				checkedListBoxCloseApplication.Enabled = checkBoxCloseSelect.Checked;
				buttonAddCloseApp.Enabled = checkBoxCloseSelect.Checked;
				buttonDeleteCloseApp.Enabled = checkBoxCloseSelect.Checked;
				buttonModifyCloseApp.Enabled = checkBoxCloseSelect.Checked;

				checkedListBoxOpenApplication.Enabled = checkBoxOpenSelect.Checked;
				buttonAddOpenApp.Enabled = checkBoxOpenSelect.Checked;
				buttonDeleteOpenApp.Enabled = checkBoxOpenSelect.Checked;
				buttonModifyOpenApp.Enabled = checkBoxOpenSelect.Checked;
				buttonDeleteCloseApp.Enabled = false;
				buttonModifyCloseApp.Enabled = false;

				// マウスクリックされたタブを判断する
				if(tabControlSetting.SelectedIndex == 0)
				{
					// Focus goes to the first control of the tab in view, either tab 0 or tab 1.
					// Other tabs leave focus where it was.
					checkBoxPowerMode.Focus();
				}
				else if(tabControlSetting.SelectedIndex == 1)
				{
					checkBoxOpenSelect.Focus();
				}
			}
		}

		/// <summary>
		/// 起動するアプリケーションの変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonModifyOpenApp_Click(object sender, System.EventArgs e)
		{
			// The index is kept as text because the dialog constructor takes it that way. It is
			// converted back for each list lookup.
			string index;
			string showname;
			string path;
			string option;
			string workfolder;

			if(checkedListBoxOpenApplication.SelectedItems.Count!=0)
			{
				index = checkedListBoxOpenApplication.SelectedIndex.ToString();
				showname = ((OpenApplication)m_openAppList[Convert.ToInt32(index)]).OpenAppShowName;
				path = ((OpenApplication)m_openAppList[Convert.ToInt32(index)]).OpenAppPath;
				option = ((OpenApplication)m_openAppList[Convert.ToInt32(index)]).AppParameter;
				workfolder = ((OpenApplication)m_openAppList[Convert.ToInt32(index)]).WorkFolder;
				// The dialog starts with the entry's current values.
				OpenApplicationForm form= new OpenApplicationForm("",this,showname,path,option, workfolder, index);
				form.ShowDialog();
			}
		}
	}
}
