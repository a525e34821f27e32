/*
 * Drives the wallpaper part of the settings form. Picking an entry in the background list, or a
 * display style in the style combo, clears pictureBoxBackground and redraws it through
 * ThumShow.PreView. PreView loads the file, shrinks it by the screen-to-box ratio and shows it
 * centred, stretched or tiled. Both handlers share m_BackgroundList, which they index with the
 * list box's SelectedIndex, and mark the chosen entry by setting its BackGroundState to "1". The
 * list box is owner drawn, with icons from imageListVPSU and a horizontal extent grown to the
 * widest name. Other handlers enable the Default and OK buttons on edits, move a value label along
 * the volume track bar, route keyboard shortcuts and open the help file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.VPSU;
using System.Runtime.InteropServices;
using System.IO;
using System.Resources;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Setting の概要の説明です。
	/// </summary>
	public partial class Setting : System.Windows.Forms.Form
	{
		/// <summary>
		/// Mirror of the shell SHFILEINFO record. With the default ANSI marshalling the two strings
		/// become inline 260- and 80-byte buffers, so Marshal.SizeOf gives the size the native call
		/// expects.
		/// </summary>
		public struct FileInfomation
		{
			public IntPtr hIcon;
			public int iIcon;
			public int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		/// <summary>
		/// Holds only static interop members for SHGetFileInfo; the private constructor keeps it
		/// from being created.
		/// </summary>
		public class FileInfoIcon
		{
			private FileInfoIcon()
			{
			}

			/// <summary>
			/// Same layout as the outer FileInfomation; this nested one is the type GetFileInfo
			/// fills and GetSmallIcon passes.
			/// </summary>
			public struct FileInfomation
			{
				public IntPtr hIcon;
				public int iIcon;
				public int dwAttributes;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
				public string szDisplayName;
				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
				public string szTypeName;
			}

			/// <summary>
			/// Flags are OR-ed into uFlags. The size values below 0x100 go with SHGFI_ICON, and
			/// SHGFI_LARGEICON is zero, so a large icon is what you get when SHGFI_SMALLICON is
			/// absent.
			/// </summary>
			public enum GetFileInfoFlags
			{
				SHGFI_ICON = 0x100, // get icon
				SHGFI_DISPLAYNAME = 0x200, // get display name
				SHGFI_TYPENAME = 0x400, // get type name
				SHGFI_ATTRIBUTES = 0x800, // get attributes
				SHGFI_ICONLOCATION = 0x1000, // get icon location
				SHGFI_EXETYPE = 0x2000, // return exe type
				SHGFI_SYSICONINDEX = 0x4000, // get system icon index
				SHGFI_LINKOVERLAY = 0x8000, // put a link overlay on icon
				SHGFI_SELECTED = 0x10000, // show icon in selected state
				SHGFI_ATTR_SPECIFIED = 0x20000, // get only specified attributes
				SHGFI_LARGEICON = 0x0, // get large icon
				SHGFI_SMALLICON = 0x1, // get small icon
				SHGFI_OPENICON = 0x2, // get open icon
				SHGFI_SHELLICONSIZE = 0x4, // get shell size icon
				SHGFI_PIDL = 0x8, // pszPath is a pidl
				SHGFI_USEFILEATTRIBUTES = 0x10, // use passed dwFileAttribute
				SHGFI_ADDOVERLAYS = 0x000000020, // apply the appropriate overlays
				SHGFI_OVERLAYINDEX = 0x000000040 // Get the index of the overlay
			}

			/// <summary>
			/// Bit values for the dwFileAttributes argument, which the shell reads only when
			/// SHGFI_USEFILEATTRIBUTES is set.
			/// </summary>
			public enum FileAttributeFlags
			{
				FILE_ATTRIBUTE_READONLY = 0x00000001,
				FILE_ATTRIBUTE_HIDDEN = 0x00000002,
				FILE_ATTRIBUTE_SYSTEM = 0x00000004,
				FILE_ATTRIBUTE_DIRECTORY = 0x00000010,
				FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
				FILE_ATTRIBUTE_DEVICE = 0x00000040,
				FILE_ATTRIBUTE_NORMAL = 0x00000080,
				FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
				FILE_ATTRIBUTE_SPARSE_FILE = 0x00000200,
				FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400,
				FILE_ATTRIBUTE_COMPRESSED = 0x00000800,
				FILE_ATTRIBUTE_OFFLINE = 0x00001000,
				FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000,
				FILE_ATTRIBUTE_ENCRYPTED = 0x00004000
			}

			/// <summary>
			/// With the default ANSI character set this binds to the ANSI form of SHGetFileInfo,
			/// matching the byte buffers of the struct.
			/// </summary>
			[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
			public static extern int GetFileInfo(string pszPath, int dwFileAttributes, ref FileInfomation psfi, int cbFileInfo, int uFlags);


		}

		/// <summary>
		/// Callers create one per preview; the only state it touches is the shared
		/// m_previewPicture.
		/// </summary>
		private class ThumShow
		{
			/// <summary>
			/// showMode 0 centres, 1 stretches and 2 tiles. Any other value, an empty name,
			/// BACKGROUND_NONE or a missing file leaves the box cleared. The thumbnail keeps the
			/// image's proportion to the primary screen: a 1280x1024 screen over a 256x205 box
			/// gives zooms 5 and 4, so a 1280x1024 image previews at 256x256.
			/// </summary>
			public void PreView(PictureBox picturePreview, string fileName, int showMode)
			{
				picturePreview.BackgroundImage = null;
				picturePreview.Image = null;


				// Integer division. A box wider than the screen gives 0, and dividing the image
				// size by it throws inside the per-mode try, which only logs it; a box of width 0
				// throws here, outside any try.
				int wZoom = Screen.PrimaryScreen.Bounds.Width / picturePreview.Width;
				int hZoom = Screen.PrimaryScreen.Bounds.Height / picturePreview.Height;

				string path;

				Image thumbnailImage;
				if (fileName != "" && fileName != StringTable.BACKGROUND_NONE)
				{
					if (!File.Exists(fileName))
					{
						path = "";
					}
					else
					{
						path = fileName;
					}
					if (path != "")
					{
						try
						{
							// Image.FromFile keeps the file open until the image is disposed. Each
							// mode disposes it once the thumbnail, a separate image, has been
							// made.
							thumbnailImage = Image.FromFile(path);

							switch (showMode)
							{
								case 0:  // Center
									picturePreview.BackgroundImage = null;
									picturePreview.Image = null;
									// Releases whatever image a previous call left in
									// m_previewPicture before it is replaced.
									if (m_previewPicture != null)
									{
										m_previewPicture.Dispose();
									}
									try
									{
										m_previewPicture = thumbnailImage;
										picturePreview.Image = m_previewPicture.GetThumbnailImage(m_previewPicture.Width / wZoom,
											m_previewPicture.Height / hZoom, null, IntPtr.Zero);
										// CenterImage shows the thumbnail at its own size in the
										// middle of the box, so a small image leaves a border
										// around it.
										picturePreview.SizeMode = PictureBoxSizeMode.CenterImage;
										m_previewPicture.Dispose();
									}
									catch (Exception ex)
									{
										System.Console.WriteLine(ex.Message);
									}
									picturePreview.BackgroundImage = null;
									break;

								case 1:  //Strech
									picturePreview.BackgroundImage = null;
									picturePreview.Image = null;
									if (m_previewPicture != null)
									{
										m_previewPicture.Dispose();
									}
									try
									{
										m_previewPicture = thumbnailImage;
										picturePreview.Image = m_previewPicture.GetThumbnailImage(m_previewPicture.Width / wZoom,
											m_previewPicture.Height / hZoom, null, IntPtr.Zero);
										// StretchImage fills the whole box whatever the
										// thumbnail's proportions.
										picturePreview.SizeMode = PictureBoxSizeMode.StretchImage;
										m_previewPicture.Dispose();
									}
									catch (Exception ex)
									{
										System.Console.WriteLine(ex.Message);
									}
									picturePreview.BackgroundImage = null;
									break;

								case 2: // Tile
									picturePreview.BackgroundImage = null;
									picturePreview.Image = null;
									if (m_previewPicture != null)
									{
										m_previewPicture.Dispose();
									}
									try
									{
										m_previewPicture = thumbnailImage;
										// Set as BackgroundImage rather than Image so the
										// control's background layout, which defaults to Tile,
										// repeats the thumbnail across the box.
										picturePreview.BackgroundImage = m_previewPicture.GetThumbnailImage(m_previewPicture.Width / wZoom,
											m_previewPicture.Height / hZoom, null, IntPtr.Zero);
										m_previewPicture.Dispose();
									}
									catch (Exception ex)
									{
										System.Console.WriteLine(ex.Message);
									}
									break;
							}
						}
						catch (Exception ex)
						{
							// Reached when the file cannot be loaded as an image, such as a
							// non-image file; the preview is left empty.
							System.Console.WriteLine(ex.Message);
							picturePreview.Image = null;
							picturePreview.BackgroundImage = null;
						}
					}
					else
					{
						// The file named in the list no longer exists.
						picturePreview.Image = null;
						picturePreview.BackgroundImage = null;
					}
				}
				

			}

		}


		//--------------------
		// event process


		private void listBoxBackground_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The preview is cleared first, so a failure further down leaves an empty box rather
			// than the previous picture.
			pictureBoxBackground.BackgroundImage = null;
			pictureBoxBackground.Image = null;
			pictureBoxBackground.Enabled = false;
			pictureBoxBackground.Enabled = true;
			try
			{
				string path = "";
				// If listBoxBackground.SelectedItems.Count != 0; have SelectedItems
				if (listBoxBackground.SelectedItems.Count != 0)
				{
					// Only the chosen entry ends with BackGroundState "1"; every other entry is
					// reset to "0".
					for (int i = 0; i < m_BackgroundList.Count; i++)
					{
						((CBackground)m_BackgroundList[i]).BackGroundState = "0";
					}
					((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundState = "1";
					Setting.ThumShow thumShowObject = new Setting.ThumShow();
					// For the none entry, entry 0 is set to "1" as well as the selected one.
					if (((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName == StringTable.BACKGROUND_NONE)
					{
						pictureBoxBackground.BackgroundImage = null;
						pictureBoxBackground.Image = null;
						((CBackground)m_BackgroundList[0]).BackGroundState = "1";
					}
					else
					{
						string targetFileName = ((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName;

						// HTML backgrounds get no preview and no style choice: the combo is
						// disabled and the box stays empty.
						if (( targetFileName.EndsWith("htm")) || ( targetFileName.EndsWith("html")))
						{
							comboBoxStyle.Enabled = false;
						}
						else
						{
							comboBoxStyle.Enabled = true;

							int mode = 0;
							// Items are added in the order Center, Tile, Stretch, so index 2 maps
							// to mode 1 (stretch) and index 1 to mode 2 (tile).
							if (comboBoxStyle.Text == comboBoxStyle.Items[0].ToString())
							{
								mode = 0;
								thumShowObject.PreView(this.pictureBoxBackground, targetFileName, mode);
							}
							else if (comboBoxStyle.Text == comboBoxStyle.Items[2].ToString())
							{
								mode = 1;
								thumShowObject.PreView(this.pictureBoxBackground, targetFileName, mode);
							}
							else if (comboBoxStyle.Text == comboBoxStyle.Items[1].ToString())
							{
								mode = 2;
								thumShowObject.PreView(this.pictureBoxBackground, targetFileName, mode);
							}
						}

						((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundState = "1";
					}
				}
				else
				{

					// Reached with no selected item. The lookup still uses SelectedIndex, and any
					// exception it raises is logged by the outer catch.
					path = ((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName;
					if (path != "")
					{
						if (path == StringTable.BACKGROUND_NONE)
						{
							pictureBoxBackground.BackgroundImage = null;
							pictureBoxBackground.Image = null;
							
						}
						else
						{
							// PreviewPicture is tried first; PreView in the centre and tile
							// branches then clears and replaces its result.
							if (!this.PreviewPicture(path))
							{
								pictureBoxBackground.Image = null;
							}
							Setting.ThumShow thumShowObject = new Setting.ThumShow();
							int mode = 0;
							if (comboBoxStyle.Text == comboBoxStyle.Items[0].ToString())
							{
								mode = 0;
								thumShowObject.PreView(this.pictureBoxBackground, path, mode);
							}
							else if (comboBoxStyle.Text == comboBoxStyle.Items[2].ToString())
							{
								// The stretch case here goes through PreviewPicture and sets the
								// size mode itself instead of calling PreView.
								if (!this.PreviewPicture(path))
								{
									pictureBoxBackground.Image = null;
								}
								pictureBoxBackground.SizeMode = PictureBoxSizeMode.StretchImage;
							}
							else if (comboBoxStyle.Text == comboBoxStyle.Items[1].ToString())
							{
								mode = 2;
								thumShowObject.PreView(this.pictureBoxBackground, path, mode);
							}
						}
					}
					else
					{
						pictureBoxBackground.Image = null;

						pictureBoxBackground.BackgroundImage = null;
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void Setting_Load(object sender, System.EventArgs e)
		{
			// If loading fails, defaults with no background are applied and saved before the
			// controls are filled.
			if (!configuration.Load())
			{
				this.configuration.SetDefault(StringTable.POWER_DEFAULT, StringTable.BACKGROUND_NONE);
				this.configuration.Save();
			}
			// Order matters: the handlers read Items[0], [1] and [2] as centre, tile and stretch.
			comboBoxStyle.Items.Add(StringTable.BACKGROUND_CENTER);
			comboBoxStyle.Items.Add(StringTable.BACKGROUND_TILE);
			comboBoxStyle.Items.Add(StringTable.BACKGROUND_STRETCH);

			this.UpdateCommonSetting();
			this.UpdateBackgroundSetting();
			this.UpdateApplicationSetting();

			// Enter presses OK and Esc presses Cancel.
			this.AcceptButton = this.buttonOKSetting;
			this.CancelButton = this.buttonCancleSetting;
			this.listBoxBackground.Refresh();
		}

		private void checkBoxScreensaver_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any edit to a setting makes Default and OK available.
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
		}

		private void checkedListBoxCloseApplication_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
			// Delete and Modify need a selected application to act on.
			if (checkedListBoxCloseApplication.SelectedItems.Count > 0)
			{
				this.buttonDeleteCloseApp.Enabled = true;
				this.buttonModifyCloseApp.Enabled = true;
			}
			else
			{
				this.buttonDeleteCloseApp.Enabled = false;
				this.buttonModifyCloseApp.Enabled = false;
			}
		}

		private void comboBoxPowerMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
		}

		private void checkedListBoxOpenApplication_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
			if (checkedListBoxOpenApplication.SelectedItems.Count > 0)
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

		private void checkedListBoxOpenApplication_MouseLeave(object sender, System.EventArgs e)
		{
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
		}

		private void checkedListBoxCloseApplication_MouseLeave(object sender, System.EventArgs e)
		{
			this.buttonDefault.Enabled = true;
			this.buttonOKSetting.Enabled = true;
		}

		/// <summary>
		/// Style index maps to PreView mode as 0 to 0, 1 to 2 (tile) and 2 to 1 (stretch),
		/// following the item order set in Setting_Load.
		/// </summary>
		private void comboBoxStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			pictureBoxBackground.BackgroundImage = null;
			pictureBoxBackground.Image = null;
			pictureBoxBackground.Enabled = false;
			pictureBoxBackground.Enabled = true;
			Setting.ThumShow thumShowObject = new Setting.ThumShow();
			if (comboBoxStyle.Text == comboBoxStyle.Items[0].ToString())
			{
				// With nothing selected, the first entry is selected first. SetSelected raises the
				// list box's SelectedIndexChanged, so that handler also draws a preview.
				if (listBoxBackground.SelectedItems.Count == 0)
				{
					listBoxBackground.SetSelected(0, true);
				}
				string fileName = ((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName;
				// The none entry has no file, so only the image is cleared.
				if (fileName == StringTable.BACKGROUND_NONE)
				{
					pictureBoxBackground.Image = null;
					return;
				}
				thumShowObject.PreView(pictureBoxBackground, fileName, 0);
			}
			else if (comboBoxStyle.Text == comboBoxStyle.Items[1].ToString())
			{
				if (listBoxBackground.SelectedItems.Count == 0)
				{
					listBoxBackground.SetSelected(0, true);
				}
				string fileName = ((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName;
				if (fileName == StringTable.BACKGROUND_NONE)
				{
					pictureBoxBackground.Image = null;
					return;
				}
				thumShowObject.PreView(pictureBoxBackground, fileName, 2);
			}
			else if (comboBoxStyle.Text == comboBoxStyle.Items[2].ToString())
			{
				if (listBoxBackground.SelectedItems.Count == 0)
				{
					listBoxBackground.SetSelected(0, true);
				}
				string fileName = ((CBackground)m_BackgroundList[listBoxBackground.SelectedIndex]).BackGroundPathName;
				if (fileName == StringTable.BACKGROUND_NONE)
				{
					pictureBoxBackground.Image = null;
					return;
				}
				try
				{
					thumShowObject.PreView(pictureBoxBackground, fileName, 1);
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns null when Icon.FromHandle rejects the handle, such as when SHGetFileInfo found
		/// no icon. The icon returned is a copy, so the native icon handle is destroyed here.
		/// </summary>
		public static Icon GetSmallIcon(string path)
		{
			// Zero attributes without SHGFI_USEFILEATTRIBUTES make the shell inspect the real
			// path. The flags combine to 0x101, asking for a small icon handle in hIcon.
			Setting.FileInfoIcon.FileInfomation fullPath = new Setting.FileInfoIcon.FileInfomation();
			Setting.FileInfoIcon.GetFileInfo(path, 0, ref fullPath, 
				Marshal.SizeOf(fullPath), (int)(Setting.FileInfoIcon.GetFileInfoFlags.SHGFI_ICON | Setting.FileInfoIcon.GetFileInfoFlags.SHGFI_SMALLICON));
			try
			{
				return (Icon)Icon.FromHandle(fullPath.hIcon).Clone();
			}
			catch
			{
				return null;
			}
			finally
			{
				if (fullPath.hIcon != IntPtr.Zero)
				{
					DestroyIcon(fullPath.hIcon);
				}
			}
		}

		/// <summary>
		/// Releases icon handles returned by SHGetFileInfo with SHGFI_ICON.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);


		private void listBoxBackground_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				int width;
				// Every draw measures all names. m_ScrollMax only grows, so the extent follows the
				// widest name measured so far plus 20 pixels: a widest name of 180 pixels gives an
				// extent of 200.
				for( int i = 0 ; i < m_BackgroundList.Count ; i ++ )
				{
					width = (int)e.Graphics.MeasureString( ((CBackground)m_BackgroundList[i]).BackGroundShowName , this.listBoxBackground.Font ).Width;
					if ( m_ScrollMax < width )
					{
						m_ScrollMax = width;
					}
					if ( this.listBoxBackground.HorizontalExtent < m_ScrollMax )
					{
						this.listBoxBackground.HorizontalExtent = m_ScrollMax + 20;
					}
				}
				// Tag records as a string whether horizontal scrolling is possible;
				// VPSUListBox.OnKeyDown swallows Left and Right when it reads "false".
				if ( this.listBoxBackground.HorizontalExtent > this.listBoxBackground.Width )
				{
					this.listBoxBackground.Tag = "true";
				}
				else
				{
					this.listBoxBackground.Tag = "false";
				}
				Brush b;
				// Index is -1 when the list is empty but still painted; nothing is drawn then.
				if (e.Index >= 0)
				{
					listBoxBackground.DrawMode = DrawMode.OwnerDrawFixed;
					if( this.listBoxBackground.Enabled == true )
					{
						b = Brushes.Black;
					}
					else
					{
						b = Brushes.Gray;
					}
					e.DrawBackground();
					// Icons are taken from imageListVPSU by item index, so that list needs an
					// image for every item, in the same order.
					e.Graphics.DrawImage(imageListVPSU.Images[e.Index], e.Bounds.X, e.Bounds.Y, 16, 16);
					// Text starts right after the 16-pixel icon, both moved by the horizontal
					// scroll offset in e.Bounds.X.
					Rectangle r = new Rectangle( new System.Drawing.Point( e.Bounds.X + 16 ,e.Bounds.Y) , e.Bounds.Size );
					e.Graphics.DrawString(listBoxBackground.Items[e.Index].ToString(), e.Font, b,r,StringFormat.GenericDefault);
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void trackBarVolume_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			labelShowVolume.Text = trackBarVolume.Value.ToString();
			System.Drawing.Point location = new System.Drawing.Point();
			// Places the label over the thumb: whole pixels per step times the value, plus the
			// track bar's left edge and 8. A 200-pixel bar with Maximum 10 gives 20 per step, so
			// value 5 puts it 108 pixels in.
			location.X = trackBarVolume.Size.Width / trackBarVolume.Maximum * trackBarVolume.Value + trackBarVolume.Location.X + 8 ;
			location.Y = labelShowVolume.Location.Y ;
			labelShowVolume.Location = location;
			labelShowVolume.Visible = true;
		}

		private void trackBarVolume_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			labelShowVolume.Text = trackBarVolume.Value.ToString();
			System.Drawing.Point location = new System.Drawing.Point();
			location.X = trackBarVolume.Size.Width / trackBarVolume.Maximum * trackBarVolume.Value + trackBarVolume.Location.X + 8;
			location.Y = labelShowVolume.Location.Y ;
			labelShowVolume.Location = location;
		}

		private void trackBarVolume_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The label shows only while dragging or stepping with the keys.
			labelShowVolume.Visible = false;
		}

		private void Setting_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Shortcuts and arrow handling apply only on the first tab.
			if (tabControlSetting.SelectedIndex == 0)
			{
				if (e.Alt == true && e.KeyCode == System.Windows.Forms.Keys.P)
				{
					comboBoxStyle.Focus();
				}
				if (e.Alt == true && e.KeyCode == System.Windows.Forms.Keys.B)
				{
					listBoxBackground.Focus();
				}
				if (e.Alt == true && e.KeyCode == System.Windows.Forms.Keys.S)
				{
					checkBoxScreensaver.Focus();
				}
				if (e.Alt == true && e.KeyCode == System.Windows.Forms.Keys.V)
				{
					trackBarVolume.Focus();
				}

				// Arrow keys are handled only while the volume check box is checked.
				if (checkBoxVolume.Checked == true)
				{
					if (e.KeyCode == Keys.Right && trackBarVolume.Focused == true)
					{
						// The bounds check keeps Value within Minimum..Maximum; setting it outside
						// would throw.
						if (trackBarVolume.Value < trackBarVolume.Maximum)
						{
							++trackBarVolume.Value;
						}
						labelShowVolume.Visible = true;
						labelShowVolume.Text = trackBarVolume.Value.ToString();
						System.Drawing.Point location = new System.Drawing.Point();
						location.X = trackBarVolume.Size.Width / trackBarVolume.Maximum * trackBarVolume.Value + trackBarVolume.Location.X + 8;
						location.Y = labelShowVolume.Location.Y ;
						labelShowVolume.Location = location;
					}
					if (e.KeyCode == Keys.Left && trackBarVolume.Focused == true)
					{
						if (trackBarVolume.Value > trackBarVolume.Minimum)
						{
							--trackBarVolume.Value;
						}
						labelShowVolume.Visible = true;
						labelShowVolume.Text = trackBarVolume.Value.ToString();
						System.Drawing.Point location = new System.Drawing.Point();
						location.X = trackBarVolume.Size.Width / trackBarVolume.Maximum * trackBarVolume.Value + trackBarVolume.Location.X + 8;
						location.Y = labelShowVolume.Location.Y ;
						labelShowVolume.Location = location;
					}
					if (e.KeyCode == Keys.Up)
					{
						if (trackBarVolume.Focused == true)
						{
							checkBoxVolume.Focus();
						}
						// Only when the press did not start on the track bar, so Up from the track
						// bar stops at the volume box.
						else if (checkBoxVolume.Focused == true)
						{
							checkBoxScreensaver.Focus();
						}
					}
					// Down from the track bar moves on to the background check box.
					if (e.KeyCode == Keys.Down && trackBarVolume.Focused == true)
					{
						checkBoxBackground.Focus();
					}
				}
			}
		}		

		private void buttonHelpSetting_Click(object sender, System.EventArgs e)
		{
			// The help file is expected beside the executable.
			string fileName = Application.StartupPath + "\\PELVOVAN Presentation Setting.chm";
			FileInfo helpFile = new FileInfo(fileName);
			if (!helpFile.Exists)
			{
				// A missing help file shows the DLL_NOT_FOUND message.
				MessageBox.Show(StringTable.DLL_NOT_FOUND, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Help.ShowHelp(this, fileName);
			buttonHelpSetting.Focus();
		}

		private void Setting_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Releasing any key hides the volume label shown by the arrow-key stepping.
			labelShowVolume.Visible = false;
		}

		private void Setting_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			string fileName = Application.StartupPath + "\\PELVOVAN Presentation Setting.chm";
			FileInfo helpFile = new FileInfo(fileName);
			if (!helpFile.Exists)
			{
				MessageBox.Show(StringTable.DLL_NOT_FOUND, StringTable.PRESENTATION_SETTING_FORM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				Help.ShowHelp(this, fileName);
				buttonHelpSetting.Focus();
			}
			// Marked handled so the help request stops at this form.
			hlpevent.Handled = true;
		}


		private void tabControlSetting_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void Setting_Activated(object sender, System.EventArgs e)
		{
			// Repaints the owner-drawn list each time the form becomes active.
			this.listBoxBackground.Refresh();
		}
	}
}
