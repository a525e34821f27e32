using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VPSU
{
	public partial class Setting : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBoxPowerMode = new System.Windows.Forms.CheckBox();
			this.comboBoxPowerMode = new System.Windows.Forms.ComboBox();
			this.checkBoxScreensaver = new System.Windows.Forms.CheckBox();
			this.checkBoxVolume = new System.Windows.Forms.CheckBox();
			this.labelShowVolume = new System.Windows.Forms.Label();
			this.labelLow = new System.Windows.Forms.Label();
			this.trackBarVolume = new System.Windows.Forms.TrackBar();
			this.labelHigh = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.checkBoxBackground = new System.Windows.Forms.CheckBox();
			this.listBoxBackground = new VPSUListBox();
			this.buttonBrowseBackground = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxStyle = new System.Windows.Forms.ComboBox();
			this.pictureBoxBackground = new System.Windows.Forms.PictureBox();
			this.checkBoxOpenSelect = new System.Windows.Forms.CheckBox();
			this.checkedListBoxOpenApplication = new System.Windows.Forms.CheckedListBox();
			this.buttonAddOpenApp = new System.Windows.Forms.Button();
			this.buttonModifyOpenApp = new System.Windows.Forms.Button();
			this.buttonDeleteOpenApp = new System.Windows.Forms.Button();
			this.checkBoxCloseSelect = new System.Windows.Forms.CheckBox();
			this.checkedListBoxCloseApplication = new System.Windows.Forms.CheckedListBox();
			this.buttonAddCloseApp = new System.Windows.Forms.Button();
			this.buttonModifyCloseApp = new System.Windows.Forms.Button();
			this.buttonDeleteCloseApp = new System.Windows.Forms.Button();
			this.groupBox_OpenApplication = new System.Windows.Forms.GroupBox();
			this.groupBox_CloseApplication = new System.Windows.Forms.GroupBox();
			this.tabPageCommon = new System.Windows.Forms.TabPage();
			this.tabPageAppli = new System.Windows.Forms.TabPage();
			this.tabControlSetting = new System.Windows.Forms.TabControl();
			this.buttonOKSetting = new System.Windows.Forms.Button();
			this.buttonCancleSetting = new System.Windows.Forms.Button();
			this.buttonDefault = new System.Windows.Forms.Button();
			this.buttonHelpSetting = new System.Windows.Forms.Button();
			this.toolTipSetting = new System.Windows.Forms.ToolTip(this.components);
			this.imageListVPSU = new System.Windows.Forms.ImageList(this.components);
			this.tabControlSetting.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxPowerMode
			// 
			this.checkBoxPowerMode.Location = new System.Drawing.Point(16, 12);
			this.checkBoxPowerMode.Size = new System.Drawing.Size(200, 22);
			this.checkBoxPowerMode.Name = "checkBoxPowerMode";
			this.checkBoxPowerMode.TabIndex = 0;
			this.checkBoxPowerMode.Text = "Use this power plan:";
			this.checkBoxPowerMode.CheckedChanged += new System.EventHandler(this.checkBoxPowerMode_CheckedChanged);
			// 
			// comboBoxPowerMode
			// 
			this.comboBoxPowerMode.Location = new System.Drawing.Point(220, 11);
			this.comboBoxPowerMode.Size = new System.Drawing.Size(190, 21);
			this.comboBoxPowerMode.Name = "comboBoxPowerMode";
			this.comboBoxPowerMode.TabIndex = 1;
			this.comboBoxPowerMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxPowerMode_SelectedIndexChanged);
			// 
			// checkBoxScreensaver
			// 
			this.checkBoxScreensaver.Location = new System.Drawing.Point(16, 40);
			this.checkBoxScreensaver.Size = new System.Drawing.Size(300, 22);
			this.checkBoxScreensaver.Name = "checkBoxScreensaver";
			this.checkBoxScreensaver.TabIndex = 2;
			this.checkBoxScreensaver.Text = "Turn off the &screen saver";
			this.checkBoxScreensaver.CheckedChanged += new System.EventHandler(this.checkBoxScreensaver_CheckedChanged);
			// 
			// checkBoxVolume
			// 
			this.checkBoxVolume.Location = new System.Drawing.Point(16, 68);
			this.checkBoxVolume.Size = new System.Drawing.Size(300, 22);
			this.checkBoxVolume.Name = "checkBoxVolume";
			this.checkBoxVolume.TabIndex = 3;
			this.checkBoxVolume.Text = "Set the &volume to:";
			this.checkBoxVolume.CheckedChanged += new System.EventHandler(this.checkBoxVolume_CheckedChanged);
			// 
			// labelShowVolume
			// 
			this.labelShowVolume.Location = new System.Drawing.Point(60, 92);
			this.labelShowVolume.Size = new System.Drawing.Size(30, 16);
			this.labelShowVolume.Name = "labelShowVolume";
			this.labelShowVolume.TabIndex = 4;
			this.labelShowVolume.Text = "";
			this.labelShowVolume.Visible = false;
			// 
			// labelLow
			// 
			this.labelLow.Location = new System.Drawing.Point(16, 114);
			this.labelLow.Size = new System.Drawing.Size(40, 18);
			this.labelLow.Name = "labelLow";
			this.labelLow.TabIndex = 5;
			this.labelLow.Text = "Low";
			// 
			// trackBarVolume
			// 
			this.trackBarVolume.Location = new System.Drawing.Point(60, 108);
			this.trackBarVolume.Size = new System.Drawing.Size(300, 45);
			this.trackBarVolume.Name = "trackBarVolume";
			this.trackBarVolume.TabIndex = 6;
			this.trackBarVolume.Maximum = 100;
			this.trackBarVolume.TickFrequency = 10;
			this.trackBarVolume.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarVolume_MouseDown);
			this.trackBarVolume.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trackBarVolume_MouseMove);
			this.trackBarVolume.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarVolume_MouseUp);
			// 
			// labelHigh
			// 
			this.labelHigh.Location = new System.Drawing.Point(366, 114);
			this.labelHigh.Size = new System.Drawing.Size(40, 18);
			this.labelHigh.Name = "labelHigh";
			this.labelHigh.TabIndex = 7;
			this.labelHigh.Text = "High";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(62, 150);
			this.label2.Size = new System.Drawing.Size(30, 16);
			this.label2.Name = "label2";
			this.label2.TabIndex = 8;
			this.label2.Text = "0";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(200, 150);
			this.label3.Size = new System.Drawing.Size(30, 16);
			this.label3.Name = "label3";
			this.label3.TabIndex = 9;
			this.label3.Text = "50";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(338, 150);
			this.label4.Size = new System.Drawing.Size(30, 16);
			this.label4.Name = "label4";
			this.label4.TabIndex = 10;
			this.label4.Text = "100";
			// 
			// checkBoxBackground
			// 
			this.checkBoxBackground.Location = new System.Drawing.Point(16, 176);
			this.checkBoxBackground.Size = new System.Drawing.Size(300, 22);
			this.checkBoxBackground.Name = "checkBoxBackground";
			this.checkBoxBackground.TabIndex = 11;
			this.checkBoxBackground.Text = "Use this wallpaper (&B):";
			this.checkBoxBackground.CheckedChanged += new System.EventHandler(this.checkBoxBackground_CheckedChanged);
			// 
			// listBoxBackground
			// 
			this.listBoxBackground.Location = new System.Drawing.Point(16, 202);
			this.listBoxBackground.Size = new System.Drawing.Size(200, 132);
			this.listBoxBackground.Name = "listBoxBackground";
			this.listBoxBackground.TabIndex = 12;
			this.listBoxBackground.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBoxBackground.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.listBoxBackground.HorizontalScrollbar = true;
			this.listBoxBackground.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxBackground_DrawItem);
			this.listBoxBackground.SelectedIndexChanged += new System.EventHandler(this.listBoxBackground_SelectedIndexChanged);
			// 
			// buttonBrowseBackground
			// 
			this.buttonBrowseBackground.Location = new System.Drawing.Point(16, 340);
			this.buttonBrowseBackground.Size = new System.Drawing.Size(90, 24);
			this.buttonBrowseBackground.Name = "buttonBrowseBackground";
			this.buttonBrowseBackground.TabIndex = 13;
			this.buttonBrowseBackground.Text = "Browse...";
			this.buttonBrowseBackground.Click += new System.EventHandler(this.buttonBrowseBackground_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(230, 205);
			this.label1.Size = new System.Drawing.Size(60, 18);
			this.label1.Name = "label1";
			this.label1.TabIndex = 14;
			this.label1.Text = "&Position:";
			// 
			// comboBoxStyle
			// 
			this.comboBoxStyle.Location = new System.Drawing.Point(290, 202);
			this.comboBoxStyle.Size = new System.Drawing.Size(120, 21);
			this.comboBoxStyle.Name = "comboBoxStyle";
			this.comboBoxStyle.TabIndex = 15;
			this.comboBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxStyle_SelectedIndexChanged);
			// 
			// pictureBoxBackground
			// 
			this.pictureBoxBackground.Location = new System.Drawing.Point(230, 232);
			this.pictureBoxBackground.Size = new System.Drawing.Size(180, 132);
			this.pictureBoxBackground.Name = "pictureBoxBackground";
			this.pictureBoxBackground.TabIndex = 16;
			this.pictureBoxBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			// 
			// checkBoxOpenSelect
			// 
			this.checkBoxOpenSelect.Location = new System.Drawing.Point(12, 20);
			this.checkBoxOpenSelect.Size = new System.Drawing.Size(300, 22);
			this.checkBoxOpenSelect.Name = "checkBoxOpenSelect";
			this.checkBoxOpenSelect.TabIndex = 0;
			this.checkBoxOpenSelect.Text = "Start these programs:";
			this.checkBoxOpenSelect.CheckedChanged += new System.EventHandler(this.checkBoxOpenSelect_CheckedChanged);
			// 
			// checkedListBoxOpenApplication
			// 
			this.checkedListBoxOpenApplication.Location = new System.Drawing.Point(12, 46);
			this.checkedListBoxOpenApplication.Size = new System.Drawing.Size(300, 124);
			this.checkedListBoxOpenApplication.Name = "checkedListBoxOpenApplication";
			this.checkedListBoxOpenApplication.TabIndex = 1;
			this.checkedListBoxOpenApplication.AllowDrop = true;
			this.checkedListBoxOpenApplication.HorizontalScrollbar = true;
			this.checkedListBoxOpenApplication.DragDrop += new System.Windows.Forms.DragEventHandler(this.checkedListBoxOpenApplication_DragDrop);
			this.checkedListBoxOpenApplication.DragOver += new System.Windows.Forms.DragEventHandler(this.checkedListBoxOpenApplication_DragOver);
			this.checkedListBoxOpenApplication.MouseLeave += new System.EventHandler(this.checkedListBoxOpenApplication_MouseLeave);
			this.checkedListBoxOpenApplication.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxOpenApplication_SelectedIndexChanged);
			// 
			// buttonAddOpenApp
			// 
			this.buttonAddOpenApp.Location = new System.Drawing.Point(322, 46);
			this.buttonAddOpenApp.Size = new System.Drawing.Size(82, 24);
			this.buttonAddOpenApp.Name = "buttonAddOpenApp";
			this.buttonAddOpenApp.TabIndex = 2;
			this.buttonAddOpenApp.Text = "Add...";
			this.buttonAddOpenApp.Click += new System.EventHandler(this.buttonAddOpenApp_Click);
			// 
			// buttonModifyOpenApp
			// 
			this.buttonModifyOpenApp.Location = new System.Drawing.Point(322, 76);
			this.buttonModifyOpenApp.Size = new System.Drawing.Size(82, 24);
			this.buttonModifyOpenApp.Name = "buttonModifyOpenApp";
			this.buttonModifyOpenApp.TabIndex = 3;
			this.buttonModifyOpenApp.Text = "Modify...";
			this.buttonModifyOpenApp.Click += new System.EventHandler(this.buttonModifyOpenApp_Click);
			// 
			// buttonDeleteOpenApp
			// 
			this.buttonDeleteOpenApp.Location = new System.Drawing.Point(322, 106);
			this.buttonDeleteOpenApp.Size = new System.Drawing.Size(82, 24);
			this.buttonDeleteOpenApp.Name = "buttonDeleteOpenApp";
			this.buttonDeleteOpenApp.TabIndex = 4;
			this.buttonDeleteOpenApp.Text = "Delete";
			this.buttonDeleteOpenApp.Click += new System.EventHandler(this.button_DeleteOpenApp_Click);
			// 
			// checkBoxCloseSelect
			// 
			this.checkBoxCloseSelect.Location = new System.Drawing.Point(12, 20);
			this.checkBoxCloseSelect.Size = new System.Drawing.Size(300, 22);
			this.checkBoxCloseSelect.Name = "checkBoxCloseSelect";
			this.checkBoxCloseSelect.TabIndex = 0;
			this.checkBoxCloseSelect.Text = "Close these programs:";
			this.checkBoxCloseSelect.CheckedChanged += new System.EventHandler(this.checkBox_SelectAll_CheckedChanged);
			// 
			// checkedListBoxCloseApplication
			// 
			this.checkedListBoxCloseApplication.Location = new System.Drawing.Point(12, 46);
			this.checkedListBoxCloseApplication.Size = new System.Drawing.Size(300, 124);
			this.checkedListBoxCloseApplication.Name = "checkedListBoxCloseApplication";
			this.checkedListBoxCloseApplication.TabIndex = 1;
			this.checkedListBoxCloseApplication.AllowDrop = true;
			this.checkedListBoxCloseApplication.HorizontalScrollbar = true;
			this.checkedListBoxCloseApplication.DragDrop += new System.Windows.Forms.DragEventHandler(this.checkedListBoxCloseApplication_DragDrop);
			this.checkedListBoxCloseApplication.DragOver += new System.Windows.Forms.DragEventHandler(this.checkedListBoxCloseApplication_DragOver);
			this.checkedListBoxCloseApplication.MouseLeave += new System.EventHandler(this.checkedListBoxCloseApplication_MouseLeave);
			this.checkedListBoxCloseApplication.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxCloseApplication_SelectedIndexChanged);
			// 
			// buttonAddCloseApp
			// 
			this.buttonAddCloseApp.Location = new System.Drawing.Point(322, 46);
			this.buttonAddCloseApp.Size = new System.Drawing.Size(82, 24);
			this.buttonAddCloseApp.Name = "buttonAddCloseApp";
			this.buttonAddCloseApp.TabIndex = 2;
			this.buttonAddCloseApp.Text = "Add...";
			this.buttonAddCloseApp.Click += new System.EventHandler(this.buttonAddCloseApp_Click);
			// 
			// buttonModifyCloseApp
			// 
			this.buttonModifyCloseApp.Location = new System.Drawing.Point(322, 76);
			this.buttonModifyCloseApp.Size = new System.Drawing.Size(82, 24);
			this.buttonModifyCloseApp.Name = "buttonModifyCloseApp";
			this.buttonModifyCloseApp.TabIndex = 3;
			this.buttonModifyCloseApp.Text = "Modify...";
			this.buttonModifyCloseApp.Click += new System.EventHandler(this.buttonModifyCloseApp_Click);
			// 
			// buttonDeleteCloseApp
			// 
			this.buttonDeleteCloseApp.Location = new System.Drawing.Point(322, 106);
			this.buttonDeleteCloseApp.Size = new System.Drawing.Size(82, 24);
			this.buttonDeleteCloseApp.Name = "buttonDeleteCloseApp";
			this.buttonDeleteCloseApp.TabIndex = 4;
			this.buttonDeleteCloseApp.Text = "Delete";
			this.buttonDeleteCloseApp.Click += new System.EventHandler(this.buttonDeleteCloseApp_Click);
			// 
			// groupBox_OpenApplication
			// 
			this.groupBox_OpenApplication.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.checkBoxOpenSelect, this.checkedListBoxOpenApplication, this.buttonAddOpenApp,
				this.buttonModifyOpenApp, this.buttonDeleteOpenApp});
			this.groupBox_OpenApplication.Location = new System.Drawing.Point(8, 8);
			this.groupBox_OpenApplication.Size = new System.Drawing.Size(416, 180);
			this.groupBox_OpenApplication.Name = "groupBox_OpenApplication";
			this.groupBox_OpenApplication.TabIndex = 0;
			this.groupBox_OpenApplication.Text = "Programs to start";
			// 
			// groupBox_CloseApplication
			// 
			this.groupBox_CloseApplication.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.checkBoxCloseSelect, this.checkedListBoxCloseApplication, this.buttonAddCloseApp,
				this.buttonModifyCloseApp, this.buttonDeleteCloseApp});
			this.groupBox_CloseApplication.Location = new System.Drawing.Point(8, 194);
			this.groupBox_CloseApplication.Size = new System.Drawing.Size(416, 180);
			this.groupBox_CloseApplication.Name = "groupBox_CloseApplication";
			this.groupBox_CloseApplication.TabIndex = 1;
			this.groupBox_CloseApplication.Text = "Programs to close";
			// 
			// tabPageCommon
			// 
			this.tabPageCommon.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.checkBoxPowerMode, this.comboBoxPowerMode, this.checkBoxScreensaver,
				this.checkBoxVolume, this.labelShowVolume, this.labelLow,
				this.trackBarVolume, this.labelHigh, this.label2,
				this.label3, this.label4, this.checkBoxBackground,
				this.listBoxBackground, this.buttonBrowseBackground, this.label1,
				this.comboBoxStyle, this.pictureBoxBackground});
			this.tabPageCommon.Name = "tabPageCommon";
			this.tabPageCommon.TabIndex = 0;
			this.tabPageCommon.Text = "Common";
			// 
			// tabPageAppli
			// 
			this.tabPageAppli.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.groupBox_OpenApplication, this.groupBox_CloseApplication});
			this.tabPageAppli.Name = "tabPageAppli";
			this.tabPageAppli.TabIndex = 1;
			this.tabPageAppli.Text = "Programs";
			// 
			// tabControlSetting
			// 
			this.tabControlSetting.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tabPageCommon, this.tabPageAppli});
			this.tabControlSetting.Location = new System.Drawing.Point(8, 8);
			this.tabControlSetting.Size = new System.Drawing.Size(440, 410);
			this.tabControlSetting.Name = "tabControlSetting";
			this.tabControlSetting.TabIndex = 0;
			this.tabControlSetting.SelectedIndexChanged += new System.EventHandler(this.tabControlSetting_SelectedIndexChanged);
			// 
			// buttonOKSetting
			// 
			this.buttonOKSetting.Location = new System.Drawing.Point(122, 426);
			this.buttonOKSetting.Size = new System.Drawing.Size(78, 24);
			this.buttonOKSetting.Name = "buttonOKSetting";
			this.buttonOKSetting.TabIndex = 1;
			this.buttonOKSetting.Text = "OK";
			this.buttonOKSetting.Click += new System.EventHandler(this.buttonOKSetting_Click);
			// 
			// buttonCancleSetting
			// 
			this.buttonCancleSetting.Location = new System.Drawing.Point(206, 426);
			this.buttonCancleSetting.Size = new System.Drawing.Size(78, 24);
			this.buttonCancleSetting.Name = "buttonCancleSetting";
			this.buttonCancleSetting.TabIndex = 2;
			this.buttonCancleSetting.Text = "Cancel";
			this.buttonCancleSetting.Click += new System.EventHandler(this.buttonCancleSetting_Click);
			// 
			// buttonDefault
			// 
			this.buttonDefault.Location = new System.Drawing.Point(290, 426);
			this.buttonDefault.Size = new System.Drawing.Size(78, 24);
			this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.TabIndex = 3;
			this.buttonDefault.Text = "Default";
			this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
			// 
			// buttonHelpSetting
			// 
			this.buttonHelpSetting.Location = new System.Drawing.Point(374, 426);
			this.buttonHelpSetting.Size = new System.Drawing.Size(74, 24);
			this.buttonHelpSetting.Name = "buttonHelpSetting";
			this.buttonHelpSetting.TabIndex = 4;
			this.buttonHelpSetting.Text = "Help";
			this.buttonHelpSetting.Click += new System.EventHandler(this.buttonHelpSetting_Click);
			// 
			// imageListVPSU
			// 
			// Index 0 is the blank icon of the "no wallpaper" row; the wallpapers' own icons follow it.
			this.imageListVPSU.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListVPSU.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListVPSU.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// toolTipSetting
			// 
			this.toolTipSetting.SetToolTip(this.checkedListBoxOpenApplication, StringTable.DRAG_TIP);
			this.toolTipSetting.SetToolTip(this.checkedListBoxCloseApplication, StringTable.DRAG_TIP);
			// 
			// Setting
			// 
			this.ClientSize = new System.Drawing.Size(456, 460);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tabControlSetting, this.buttonOKSetting, this.buttonCancleSetting,
				this.buttonDefault, this.buttonHelpSetting});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Setting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			// The control program finds this window by its title.
			this.Text = StringTable.PRESENTATION_SETTING_FORM;
			this.Load += new System.EventHandler(this.Setting_Load);
			this.Activated += new System.EventHandler(this.Setting_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Setting_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Setting_KeyUp);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Setting_HelpRequested);
			this.tabControlSetting.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
