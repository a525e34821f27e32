/*
 * UI tests of the settings form. Its types are reached through the extern alias "setting". Each
 * test opens the form with seeded power plans, drives it through public methods and, by
 * reflection, through its private controls and click handlers. It then checks the lists, the
 * stored entries and the message-box texts HostTest records. The tests cover the close and open
 * application lists, saving the configuration only on change, the add and edit dialogs, reading
 * shortcut files, and wallpaper rows and previews.
 */
extern alias setting;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.VPSU;
using Xunit;
using Setting = setting::Sony.PELVOVAN.Utility.VPSU.Setting;
using StringTable = setting::Sony.PELVOVAN.Utility.VPSU.StringTable;
using OpenApplicationForm = setting::Sony.PELVOVAN.Utility.VPSU.OpenApplicationForm;
using CloseApplicationForm = setting::Sony.PELVOVAN.Utility.VPSU.CloseApplicationForm;

namespace Tests
{
	public class SettingTests : HostTest
	{
		/// <summary>
		/// Plans are seeded before the form exists. DoEvents handles the queued messages so the
		/// form's Load and layout have run before a test reads its controls.
		/// </summary>
		private Setting Open()
		{
			SeedPowerPlans();
			Setting form = new Setting();
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void CloseListAddsModifiesDeletesAndRefusesADuplicateName()
		{
			Setting form = Open();
			CheckedListBox list = Field<CheckedListBox>(form, "checkedListBoxCloseApplication");
			// The second call uses a different program under the same display name. It returns
			// false and shows SAME_NAME_ERROR, and the list keeps only the first row.
			Assert.True(form.GetListItem("closeApp", "/usr/bin/xclock", "", "Clock", ""));
			Assert.False(form.GetListItem("closeApp", "/usr/bin/xeyes", "", "Clock", ""));
			Assert.Contains(StringTable.SAME_NAME_ERROR, Shown[0]);
			Assert.Equal(new object[] { "Clock" }, new ArrayList(list.Items).ToArray());

			// The stored entry is expected to change along with the list row. Its CloseAppName
			// becomes the file-name part of the new path, xeyes.exe.
			Assert.True(form.SaveModify("closeApp", "Eyes", @"C:\Apps\xeyes.exe", "", "", "0"));
			CloseApplication entry = (CloseApplication)Field<ArrayList>(form, "m_closeAppList")[0];
			Assert.Equal(new[] { "Eyes", @"C:\Apps\xeyes.exe", "xeyes.exe" }, new[] { entry.CloseAppShowName, entry.CloseAppPath, entry.CloseAppName });
			Assert.Equal("Eyes", list.Items[0]);

			// Enabled and selected by hand, because the click handler works on the selected row.
			list.Enabled = true;
			list.SelectedIndex = 0;
			// The handler is private, so it is invoked by reflection with a null sender.
			Call(form, "buttonDeleteCloseApp_Click", null, EventArgs.Empty);
			Assert.Empty(list.Items);
			Assert.Empty(Field<ArrayList>(form, "m_closeAppList"));
		}

		[Fact]
		public void OpenListAddsModifiesDeletesAndRefusesADuplicateName()
		{
			Setting form = Open();
			CheckedListBox list = Field<CheckedListBox>(form, "checkedListBoxOpenApplication");
			// A different program under the name Viewer is refused, and Shown holds exactly that
			// one box.
			Assert.True(form.GetListItem("openApp", "/usr/bin/viewer", "-f", "Viewer", "/home"));
			Assert.False(form.GetListItem("openApp", "/usr/bin/other", "", "Viewer", ""));
			Assert.Single(Shown);

			Assert.True(form.SaveModify("openApp", "Slides", "/usr/bin/viewer", "-s", "/tmp", "0"));
			OpenApplication entry = (OpenApplication)Field<ArrayList>(form, "m_openAppList")[0];
			Assert.Equal(new[] { "Slides", "/usr/bin/viewer", "-s", "/tmp" }, new[] { entry.OpenAppShowName, entry.OpenAppPath, entry.AppParameter, entry.WorkFolder });
			Assert.True(form.GetListItem("openApp", "/usr/bin/other", "", "Other", ""));
			// Renaming the Slides entry to Other collides with the entry just added and is
			// refused.
			Assert.False(form.SaveModify("openApp", "Other", "/usr/bin/viewer", "", "", "0"));

			list.Enabled = true;
			list.SelectedIndex = 0;
			// Cancel answers the delete confirmation, so both rows stay. With OK, the selected
			// row, Slides, is removed.
			Answer = DialogResult.Cancel;
			Call(form, "button_DeleteOpenApp_Click", null, EventArgs.Empty);
			Assert.Equal(2, list.Items.Count);
			Answer = DialogResult.OK;
			Call(form, "button_DeleteOpenApp_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { "Other" }, new ArrayList(list.Items).ToArray());
		}

		[Fact]
		public void OkWritesTheConfigurationOnlyWhenSomethingChanged()
		{
			Setting form = Open();
			// Opening the form has already written this file.
			string file = Field<string>(Field<Configuration>(form, "configuration"), "m_ConfigFile");
			Assert.True(File.Exists(file));
			File.Delete(file);
			// Nothing changed since opening, so SaveSetting writes no file.
			form.SaveSetting();
			Assert.False(File.Exists(file));

			// The changes are made on the controls directly, so SaveSetting has to pick them up
			// from there.
			Field<CheckBox>(form, "checkBoxVolume").Checked = true;
			Field<TrackBar>(form, "trackBarVolume").Value = 30;
			Field<CheckBox>(form, "checkBoxOpenSelect").Checked = true;
			form.GetListItem("openApp", "/usr/bin/viewer", "-f", "Viewer", "/home");
			form.SaveSetting();

			Configuration loaded = new Configuration(Application.ProductName);
			Assert.True(loaded.Load());
			Assert.True(loaded.m_Common.m_VolumeValidity);
			Assert.Equal(30, loaded.m_Common.m_Volume);
			// Presentation is expected in the saved file, although the test never picks a plan.
			Assert.Equal("Presentation", loaded.m_Common.m_PowerPolicy);
			Assert.True(loaded.m_OpenApplications.m_validity);
			string name = "", target = "", option = "", folder = ""; bool validity = false;
			loaded.m_OpenApplications.GetAppli(0, ref name, ref target, ref option, ref folder, ref validity);
			// The entry comes back enabled, with validity true, although GetListItem was given no
			// check state.
			Assert.Equal(new object[] { "Viewer", "/usr/bin/viewer", "-f", "/home", true }, new object[] { name, target, option, folder, validity });
		}

		[Fact]
		public void OpenApplicationDialogRefusesBlankNameOwnProgramsAndMissingFolder()
		{
			Setting form = Open();
			string program = MakeFile("viewer.exe");
			// Each row holds a name, a work folder and the message text expected. The program path
			// is the same for every row.
			foreach (string[] entry in new[] {
				new[] { "", program, "", StringTable.NULL_ERROR },
				new[] { "PELVOVAN Presentation.exe", program, "", StringTable.ADD_ERROR_OPEN },
				new[] { "Viewer", program, Path.Combine(Folder, "missing"), StringTable.FOLDER_ERROR } })
			{
				Shown.Clear();
				// The dialog gets this form as its second argument, and only accepted entries
				// reach the form's m_openAppList.
				OpenApplicationForm dialog = new OpenApplicationForm("openApp", form, entry[0], program, "", entry[2], "");
				Call(dialog, "buttonOK_Click", null, EventArgs.Empty);
				// Shown was cleared before this attempt, so Shown[0] is this attempt's box.
				Assert.Contains(entry[3], Shown[0]);
				dialog.Dispose();
			}
			// None of the refused attempts added an entry.
			Assert.Empty(Field<ArrayList>(form, "m_openAppList"));

			// Folder exists, so this dialog is accepted and adds one entry.
			OpenApplicationForm ok = new OpenApplicationForm("openApp", form, "Viewer", program, "-f", Folder, "");
			Call(ok, "buttonOK_Click", null, EventArgs.Empty);
			Assert.Single(Field<ArrayList>(form, "m_openAppList"));
		}

		[Fact]
		public void CloseApplicationDialogAddsAndEditsThroughSetting()
		{
			Setting form = Open();
			CloseApplicationForm add = new CloseApplicationForm("closeApp", form, "", "", "");
			Call(add, "buttonOK_Click", null, EventArgs.Empty);
			// Blank fields give NULL_ERROR. A target named as the setting program itself then
			// gives ADD_ERROR_CLOSE, and an ordinary target is accepted.
			Assert.Contains(StringTable.NULL_ERROR, Shown[0]);
			Field<TextBox>(add, "textBoxName").Text = "Settings";
			Field<TextBox>(add, "textBoxTarget").Text = "/opt/PELVOVAN Presentation Setting.exe";
			Call(add, "buttonOK_Click", null, EventArgs.Empty);
			Assert.Contains(StringTable.ADD_ERROR_CLOSE, Shown[1]);
			Field<TextBox>(add, "textBoxTarget").Text = "/usr/bin/xclock";
			Call(add, "buttonOK_Click", null, EventArgs.Empty);
			Assert.Equal("Settings", Field<CheckedListBox>(form, "checkedListBoxCloseApplication").Items[0]);

			CloseApplicationForm edit = new CloseApplicationForm("", form, "Settings", "/usr/bin/xclock", "0");
			Button ok = Field<Button>(edit, "buttonOK");
			// OK starts disabled and turns on once the name is changed.
			Assert.False(ok.Enabled);
			Field<TextBox>(edit, "textBoxName").Text = "Clock";
			Assert.True(ok.Enabled);
			Call(edit, "buttonOK_Click", null, EventArgs.Empty);
			Assert.Equal("Clock", ((CloseApplication)Field<ArrayList>(form, "m_closeAppList")[0]).CloseAppShowName);
		}

		[Fact]
		public void ShortcutIsReadIntoTargetArgumentsAndWorkFolder()
		{
			Setting form = Open();
			// The arguments and folder passed to GetListItem are empty; the expected target,
			// arguments and work folder are those stored inside the link.
			string shortcut = MakeShortcut("Slides.lnk", "/usr/bin/viewer", "--show talk.odp", "/home/talks");
			Assert.True(form.GetListItem("openApp", shortcut, "", "Slides", ""));
			OpenApplication entry = (OpenApplication)Field<ArrayList>(form, "m_openAppList")[0];
			Assert.Equal(new[] { "/usr/bin/viewer", "--show talk.odp", "/home/talks" }, new[] { entry.OpenAppPath, entry.AppParameter, entry.WorkFolder });

			OpenApplicationForm dialog = new OpenApplicationForm("openApp", form, "Slides", shortcut, "", "", "");
			// Given only the .lnk path, the dialog also fills its text boxes from the link's
			// contents.
			Assert.Equal("/usr/bin/viewer", Field<TextBox>(dialog, "textBoxTarget").Text);
			Assert.Equal("--show talk.odp", Field<TextBox>(dialog, "textBoxParameter").Text);
			Assert.Equal("/home/talks", Field<TextBox>(dialog, "textBoxWorkFolder").Text);
		}

		[Fact]
		public void AddedWallpaperGetsItsRowAndIconAndEachPositionPreviewsAsNamed()
		{
			Setting form = Open();
			string picture = Path.Combine(Folder, "sea.bmp");
			// A real 64x64 bitmap, so that the form can load it for the icon and the preview.
			new System.Drawing.Bitmap(64, 64).Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
			Assert.True(form.GetListItem("background", picture, "", "", ""));
			ListBox list = Field<ListBox>(form, "listBoxBackground");
			// A row exists before the add, so the picture becomes row 1 and is selected. Its text
			// ends with the file name without its extension.
			Assert.Equal(2, list.Items.Count);
			Assert.EndsWith("sea", (string)list.Items[1]);
			Assert.Equal(1, list.SelectedIndex);
			// The image list grows with the rows, so there are two icons for two rows.
			Assert.Equal(2, Field<ImageList>(form, "imageListVPSU").Images.Count);

			// Each position previews as its name says: Stretch fills the box, Tile repeats the picture behind it.
			ComboBox style = Field<ComboBox>(form, "comboBoxStyle");
			PictureBox preview = Field<PictureBox>(form, "pictureBoxBackground");
			style.SelectedItem = StringTable.BACKGROUND_STRETCH;
			Assert.Equal(PictureBoxSizeMode.StretchImage, preview.SizeMode);
			Assert.NotNull(preview.Image);
			style.SelectedItem = StringTable.BACKGROUND_TILE;
			// Choosing Tile moves the picture from Image to BackgroundImage.
			Assert.Null(preview.Image);
			Assert.NotNull(preview.BackgroundImage);
		}
	}
}
