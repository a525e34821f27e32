/*
 * Edits one application-list entry: display name, target file, parameters and working folder, each
 * in its own text box. The constructor fills the boxes through UpdateForm, and buttonBrowse_Click
 * fills them from a file picked in a dialog. Both resolve .lnk shortcuts through the native
 * ParseLnk call. Every text change runs controlState to decide whether OK is enabled.
 * buttonOK_Click checks the fields and passes them to the Setting object, either as a new item or
 * as a change to the item at m_index, and closes the form only when that call returns true.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Security.Permissions;
using System.Text;
using System.IO;
namespace Sony.PELVOVAN.Utility.VPSU
{
	public class OpenApplicationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Callers pass three 260-character buffers of '\0' by ref, then read the target, arguments
		/// and working folder back from them.
		/// </summary>
		[DllImport("VPSUDll.dll", EntryPoint = "ParseLnk", CharSet = CharSet.Unicode)]
		public static extern int ParseLnk( string ShortcutFile, ref string pathLnk,ref string lnkArgument,ref string workPath);

		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxTarget;
		private System.Windows.Forms.TextBox textBoxParameter;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.Label labelParameter;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancle;
		private Label labelWorkFolder;
		private TextBox textBoxWorkFolder;
		private Button buttonBrowseFolder;
		/// <summary>
		/// Receives the result on OK: GetListItem for a new entry, SaveModify for a change to the
		/// entry at m_index.
		/// </summary>
		private Setting m_setting = null;
		private string m_name = string.Empty;
		private string m_path = string.Empty;
		private string m_parameter = string.Empty;
		private string m_index = string.Empty;
		/// <summary>
		/// An empty string selects edit mode: OK starts disabled, edits are compared with the
		/// m_modify fields, and the result is saved through SaveModify. Any other value selects add
		/// mode.
		/// </summary>
		private string m_appType;
		private string m_WorkFolder;

		[DllImport("kernel32.dll")]
		private static extern uint GetLongPathName(string shortname, StringBuilder longnamebuff, uint buffersize);

		/// <summary>
		/// Snapshot of the values passed to the constructor in edit mode. controlState enables OK
		/// only while some box differs from them.
		/// </summary>
		private string m_modifyName = string.Empty;
		private string m_modifyPath = string.Empty;
		private string m_modifyPara = string.Empty;
		private string m_modifyWork = string.Empty;
		private System.ComponentModel.Container components = null;

		public OpenApplicationForm(string AppType,Setting setting,string name, string path, string parameter,string workfolder,string index)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_setting = setting;
			m_name = name;
			m_path = path;
			m_parameter = parameter;
			m_index = index;
			m_appType = AppType;
			m_WorkFolder = workfolder;

			UpdateForm(m_name, m_path,m_parameter,m_WorkFolder);
			// UpdateForm has already set the boxes, which fires controlState. OK is therefore
			// disabled here, after it, and the snapshot is taken from the constructor arguments.
			if (m_appType == "")
			{
				this.buttonOK.Enabled = false;
				m_modifyName = m_name;
				m_modifyPath = m_path;
				m_modifyPara = parameter;
				m_modifyWork = workfolder;
			}
		}
    

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Sony.PELVOVAN.Utility.VPSU.OpenApplicationForm));
			this.labelName = new System.Windows.Forms.Label();
			this.labelPath = new System.Windows.Forms.Label();
			this.labelParameter = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxTarget = new System.Windows.Forms.TextBox();
			this.textBoxParameter = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancle = new System.Windows.Forms.Button();
			this.labelWorkFolder = new System.Windows.Forms.Label();
			this.textBoxWorkFolder = new System.Windows.Forms.TextBox();
			this.buttonBrowseFolder = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.AccessibleDescription = resources.GetString("labelName.AccessibleDescription");
			this.labelName.AccessibleName = resources.GetString("labelName.AccessibleName");
			this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelName.Anchor")));
			this.labelName.AutoSize = ((bool)(resources.GetObject("labelName.AutoSize")));
			this.labelName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelName.Dock")));
			this.labelName.Enabled = ((bool)(resources.GetObject("labelName.Enabled")));
			this.labelName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelName.Font = ((System.Drawing.Font)(resources.GetObject("labelName.Font")));
			this.labelName.Image = ((System.Drawing.Image)(resources.GetObject("labelName.Image")));
			this.labelName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelName.ImageAlign")));
			this.labelName.ImageIndex = ((int)(resources.GetObject("labelName.ImageIndex")));
			this.labelName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelName.ImeMode")));
			this.labelName.Location = ((System.Drawing.Point)(resources.GetObject("labelName.Location")));
			this.labelName.Name = "labelName";
			this.labelName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelName.RightToLeft")));
			this.labelName.Size = ((System.Drawing.Size)(resources.GetObject("labelName.Size")));
			this.labelName.TabIndex = ((int)(resources.GetObject("labelName.TabIndex")));
			this.labelName.Text = resources.GetString("labelName.Text");
			this.labelName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelName.TextAlign")));
			this.labelName.Visible = ((bool)(resources.GetObject("labelName.Visible")));
			// 
			// labelPath
			// 
			this.labelPath.AccessibleDescription = resources.GetString("labelPath.AccessibleDescription");
			this.labelPath.AccessibleName = resources.GetString("labelPath.AccessibleName");
			this.labelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPath.Anchor")));
			this.labelPath.AutoSize = ((bool)(resources.GetObject("labelPath.AutoSize")));
			this.labelPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPath.Dock")));
			this.labelPath.Enabled = ((bool)(resources.GetObject("labelPath.Enabled")));
			this.labelPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPath.Font = ((System.Drawing.Font)(resources.GetObject("labelPath.Font")));
			this.labelPath.Image = ((System.Drawing.Image)(resources.GetObject("labelPath.Image")));
			this.labelPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPath.ImageAlign")));
			this.labelPath.ImageIndex = ((int)(resources.GetObject("labelPath.ImageIndex")));
			this.labelPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPath.ImeMode")));
			this.labelPath.Location = ((System.Drawing.Point)(resources.GetObject("labelPath.Location")));
			this.labelPath.Name = "labelPath";
			this.labelPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPath.RightToLeft")));
			this.labelPath.Size = ((System.Drawing.Size)(resources.GetObject("labelPath.Size")));
			this.labelPath.TabIndex = ((int)(resources.GetObject("labelPath.TabIndex")));
			this.labelPath.Text = resources.GetString("labelPath.Text");
			this.labelPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPath.TextAlign")));
			this.labelPath.Visible = ((bool)(resources.GetObject("labelPath.Visible")));
			// 
			// labelParameter
			// 
			this.labelParameter.AccessibleDescription = resources.GetString("labelParameter.AccessibleDescription");
			this.labelParameter.AccessibleName = resources.GetString("labelParameter.AccessibleName");
			this.labelParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelParameter.Anchor")));
			this.labelParameter.AutoSize = ((bool)(resources.GetObject("labelParameter.AutoSize")));
			this.labelParameter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelParameter.Dock")));
			this.labelParameter.Enabled = ((bool)(resources.GetObject("labelParameter.Enabled")));
			this.labelParameter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelParameter.Font = ((System.Drawing.Font)(resources.GetObject("labelParameter.Font")));
			this.labelParameter.Image = ((System.Drawing.Image)(resources.GetObject("labelParameter.Image")));
			this.labelParameter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelParameter.ImageAlign")));
			this.labelParameter.ImageIndex = ((int)(resources.GetObject("labelParameter.ImageIndex")));
			this.labelParameter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelParameter.ImeMode")));
			this.labelParameter.Location = ((System.Drawing.Point)(resources.GetObject("labelParameter.Location")));
			this.labelParameter.Name = "labelParameter";
			this.labelParameter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelParameter.RightToLeft")));
			this.labelParameter.Size = ((System.Drawing.Size)(resources.GetObject("labelParameter.Size")));
			this.labelParameter.TabIndex = ((int)(resources.GetObject("labelParameter.TabIndex")));
			this.labelParameter.Text = resources.GetString("labelParameter.Text");
			this.labelParameter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelParameter.TextAlign")));
			this.labelParameter.Visible = ((bool)(resources.GetObject("labelParameter.Visible")));
			// 
			// textBoxName
			// 
			this.textBoxName.AccessibleDescription = resources.GetString("textBoxName.AccessibleDescription");
			this.textBoxName.AccessibleName = resources.GetString("textBoxName.AccessibleName");
			this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxName.Anchor")));
			this.textBoxName.AutoSize = ((bool)(resources.GetObject("textBoxName.AutoSize")));
			this.textBoxName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxName.BackgroundImage")));
			this.textBoxName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxName.Dock")));
			this.textBoxName.Enabled = ((bool)(resources.GetObject("textBoxName.Enabled")));
			this.textBoxName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxName.Font")));
			this.textBoxName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxName.ImeMode")));
			this.textBoxName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxName.Location")));
			this.textBoxName.MaxLength = ((int)(resources.GetObject("textBoxName.MaxLength")));
			this.textBoxName.Multiline = ((bool)(resources.GetObject("textBoxName.Multiline")));
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.PasswordChar = ((char)(resources.GetObject("textBoxName.PasswordChar")));
			this.textBoxName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxName.RightToLeft")));
			this.textBoxName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxName.ScrollBars")));
			this.textBoxName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxName.Size")));
			this.textBoxName.TabIndex = ((int)(resources.GetObject("textBoxName.TabIndex")));
			this.textBoxName.Text = resources.GetString("textBoxName.Text");
			this.textBoxName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxName.TextAlign")));
			this.textBoxName.Visible = ((bool)(resources.GetObject("textBoxName.Visible")));
			this.textBoxName.WordWrap = ((bool)(resources.GetObject("textBoxName.WordWrap")));
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// textBoxTarget
			// 
			this.textBoxTarget.AccessibleDescription = resources.GetString("textBoxTarget.AccessibleDescription");
			this.textBoxTarget.AccessibleName = resources.GetString("textBoxTarget.AccessibleName");
			this.textBoxTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxTarget.Anchor")));
			this.textBoxTarget.AutoSize = ((bool)(resources.GetObject("textBoxTarget.AutoSize")));
			this.textBoxTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxTarget.BackgroundImage")));
			this.textBoxTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxTarget.Dock")));
			this.textBoxTarget.Enabled = ((bool)(resources.GetObject("textBoxTarget.Enabled")));
			this.textBoxTarget.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTarget.Font")));
			this.textBoxTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxTarget.ImeMode")));
			this.textBoxTarget.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTarget.Location")));
			this.textBoxTarget.MaxLength = ((int)(resources.GetObject("textBoxTarget.MaxLength")));
			this.textBoxTarget.Multiline = ((bool)(resources.GetObject("textBoxTarget.Multiline")));
			this.textBoxTarget.Name = "textBoxTarget";
			this.textBoxTarget.PasswordChar = ((char)(resources.GetObject("textBoxTarget.PasswordChar")));
			this.textBoxTarget.ReadOnly = true;
			this.textBoxTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxTarget.RightToLeft")));
			this.textBoxTarget.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxTarget.ScrollBars")));
			this.textBoxTarget.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTarget.Size")));
			this.textBoxTarget.TabIndex = ((int)(resources.GetObject("textBoxTarget.TabIndex")));
			this.textBoxTarget.Text = resources.GetString("textBoxTarget.Text");
			this.textBoxTarget.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxTarget.TextAlign")));
			this.textBoxTarget.Visible = ((bool)(resources.GetObject("textBoxTarget.Visible")));
			this.textBoxTarget.WordWrap = ((bool)(resources.GetObject("textBoxTarget.WordWrap")));
			this.textBoxTarget.TextChanged += new System.EventHandler(this.textBoxTarget_TextChanged);
			// 
			// textBoxParameter
			// 
			this.textBoxParameter.AccessibleDescription = resources.GetString("textBoxParameter.AccessibleDescription");
			this.textBoxParameter.AccessibleName = resources.GetString("textBoxParameter.AccessibleName");
			this.textBoxParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxParameter.Anchor")));
			this.textBoxParameter.AutoSize = ((bool)(resources.GetObject("textBoxParameter.AutoSize")));
			this.textBoxParameter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxParameter.BackgroundImage")));
			this.textBoxParameter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxParameter.Dock")));
			this.textBoxParameter.Enabled = ((bool)(resources.GetObject("textBoxParameter.Enabled")));
			this.textBoxParameter.Font = ((System.Drawing.Font)(resources.GetObject("textBoxParameter.Font")));
			this.textBoxParameter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxParameter.ImeMode")));
			this.textBoxParameter.Location = ((System.Drawing.Point)(resources.GetObject("textBoxParameter.Location")));
			this.textBoxParameter.MaxLength = ((int)(resources.GetObject("textBoxParameter.MaxLength")));
			this.textBoxParameter.Multiline = ((bool)(resources.GetObject("textBoxParameter.Multiline")));
			this.textBoxParameter.Name = "textBoxParameter";
			this.textBoxParameter.PasswordChar = ((char)(resources.GetObject("textBoxParameter.PasswordChar")));
			this.textBoxParameter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxParameter.RightToLeft")));
			this.textBoxParameter.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxParameter.ScrollBars")));
			this.textBoxParameter.Size = ((System.Drawing.Size)(resources.GetObject("textBoxParameter.Size")));
			this.textBoxParameter.TabIndex = ((int)(resources.GetObject("textBoxParameter.TabIndex")));
			this.textBoxParameter.Text = resources.GetString("textBoxParameter.Text");
			this.textBoxParameter.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxParameter.TextAlign")));
			this.textBoxParameter.Visible = ((bool)(resources.GetObject("textBoxParameter.Visible")));
			this.textBoxParameter.WordWrap = ((bool)(resources.GetObject("textBoxParameter.WordWrap")));
			this.textBoxParameter.TextChanged += new System.EventHandler(this.textBoxParameter_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.AccessibleDescription = resources.GetString("buttonBrowse.AccessibleDescription");
			this.buttonBrowse.AccessibleName = resources.GetString("buttonBrowse.AccessibleName");
			this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonBrowse.Anchor")));
			this.buttonBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.BackgroundImage")));
			this.buttonBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonBrowse.Dock")));
			this.buttonBrowse.Enabled = ((bool)(resources.GetObject("buttonBrowse.Enabled")));
			this.buttonBrowse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonBrowse.FlatStyle")));
			this.buttonBrowse.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowse.Font")));
			this.buttonBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
			this.buttonBrowse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowse.ImageAlign")));
			this.buttonBrowse.ImageIndex = ((int)(resources.GetObject("buttonBrowse.ImageIndex")));
			this.buttonBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonBrowse.ImeMode")));
			this.buttonBrowse.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowse.Location")));
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonBrowse.RightToLeft")));
			this.buttonBrowse.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowse.Size")));
			this.buttonBrowse.TabIndex = ((int)(resources.GetObject("buttonBrowse.TabIndex")));
			this.buttonBrowse.Text = resources.GetString("buttonBrowse.Text");
			this.buttonBrowse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowse.TextAlign")));
			this.buttonBrowse.Visible = ((bool)(resources.GetObject("buttonBrowse.Visible")));
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
			this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancle
			// 
			this.buttonCancle.AccessibleDescription = resources.GetString("buttonCancle.AccessibleDescription");
			this.buttonCancle.AccessibleName = resources.GetString("buttonCancle.AccessibleName");
			this.buttonCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancle.Anchor")));
			this.buttonCancle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancle.BackgroundImage")));
			this.buttonCancle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancle.Dock")));
			this.buttonCancle.Enabled = ((bool)(resources.GetObject("buttonCancle.Enabled")));
			this.buttonCancle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancle.FlatStyle")));
			this.buttonCancle.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancle.Font")));
			this.buttonCancle.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancle.Image")));
			this.buttonCancle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancle.ImageAlign")));
			this.buttonCancle.ImageIndex = ((int)(resources.GetObject("buttonCancle.ImageIndex")));
			this.buttonCancle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancle.ImeMode")));
			this.buttonCancle.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancle.Location")));
			this.buttonCancle.Name = "buttonCancle";
			this.buttonCancle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancle.RightToLeft")));
			this.buttonCancle.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancle.Size")));
			this.buttonCancle.TabIndex = ((int)(resources.GetObject("buttonCancle.TabIndex")));
			this.buttonCancle.Text = resources.GetString("buttonCancle.Text");
			this.buttonCancle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancle.TextAlign")));
			this.buttonCancle.Visible = ((bool)(resources.GetObject("buttonCancle.Visible")));
			this.buttonCancle.Click += new System.EventHandler(this.buttonCancle_Click);
			// 
			// labelWorkFolder
			// 
			this.labelWorkFolder.AccessibleDescription = resources.GetString("labelWorkFolder.AccessibleDescription");
			this.labelWorkFolder.AccessibleName = resources.GetString("labelWorkFolder.AccessibleName");
			this.labelWorkFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWorkFolder.Anchor")));
			this.labelWorkFolder.AutoSize = ((bool)(resources.GetObject("labelWorkFolder.AutoSize")));
			this.labelWorkFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWorkFolder.Dock")));
			this.labelWorkFolder.Enabled = ((bool)(resources.GetObject("labelWorkFolder.Enabled")));
			this.labelWorkFolder.Font = ((System.Drawing.Font)(resources.GetObject("labelWorkFolder.Font")));
			this.labelWorkFolder.Image = ((System.Drawing.Image)(resources.GetObject("labelWorkFolder.Image")));
			this.labelWorkFolder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWorkFolder.ImageAlign")));
			this.labelWorkFolder.ImageIndex = ((int)(resources.GetObject("labelWorkFolder.ImageIndex")));
			this.labelWorkFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWorkFolder.ImeMode")));
			this.labelWorkFolder.Location = ((System.Drawing.Point)(resources.GetObject("labelWorkFolder.Location")));
			this.labelWorkFolder.Name = "labelWorkFolder";
			this.labelWorkFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWorkFolder.RightToLeft")));
			this.labelWorkFolder.Size = ((System.Drawing.Size)(resources.GetObject("labelWorkFolder.Size")));
			this.labelWorkFolder.TabIndex = ((int)(resources.GetObject("labelWorkFolder.TabIndex")));
			this.labelWorkFolder.Text = resources.GetString("labelWorkFolder.Text");
			this.labelWorkFolder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWorkFolder.TextAlign")));
			this.labelWorkFolder.Visible = ((bool)(resources.GetObject("labelWorkFolder.Visible")));
			// 
			// textBoxWorkFolder
			// 
			this.textBoxWorkFolder.AccessibleDescription = resources.GetString("textBoxWorkFolder.AccessibleDescription");
			this.textBoxWorkFolder.AccessibleName = resources.GetString("textBoxWorkFolder.AccessibleName");
			this.textBoxWorkFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxWorkFolder.Anchor")));
			this.textBoxWorkFolder.AutoSize = ((bool)(resources.GetObject("textBoxWorkFolder.AutoSize")));
			this.textBoxWorkFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxWorkFolder.BackgroundImage")));
			this.textBoxWorkFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxWorkFolder.Dock")));
			this.textBoxWorkFolder.Enabled = ((bool)(resources.GetObject("textBoxWorkFolder.Enabled")));
			this.textBoxWorkFolder.Font = ((System.Drawing.Font)(resources.GetObject("textBoxWorkFolder.Font")));
			this.textBoxWorkFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxWorkFolder.ImeMode")));
			this.textBoxWorkFolder.Location = ((System.Drawing.Point)(resources.GetObject("textBoxWorkFolder.Location")));
			this.textBoxWorkFolder.MaxLength = ((int)(resources.GetObject("textBoxWorkFolder.MaxLength")));
			this.textBoxWorkFolder.Multiline = ((bool)(resources.GetObject("textBoxWorkFolder.Multiline")));
			this.textBoxWorkFolder.Name = "textBoxWorkFolder";
			this.textBoxWorkFolder.PasswordChar = ((char)(resources.GetObject("textBoxWorkFolder.PasswordChar")));
			this.textBoxWorkFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxWorkFolder.RightToLeft")));
			this.textBoxWorkFolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxWorkFolder.ScrollBars")));
			this.textBoxWorkFolder.Size = ((System.Drawing.Size)(resources.GetObject("textBoxWorkFolder.Size")));
			this.textBoxWorkFolder.TabIndex = ((int)(resources.GetObject("textBoxWorkFolder.TabIndex")));
			this.textBoxWorkFolder.Text = resources.GetString("textBoxWorkFolder.Text");
			this.textBoxWorkFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxWorkFolder.TextAlign")));
			this.textBoxWorkFolder.Visible = ((bool)(resources.GetObject("textBoxWorkFolder.Visible")));
			this.textBoxWorkFolder.WordWrap = ((bool)(resources.GetObject("textBoxWorkFolder.WordWrap")));
			this.textBoxWorkFolder.TextChanged += new System.EventHandler(this.textBoxWorkFolder_TextChanged);
			// 
			// buttonBrowseFolder
			// 
			this.buttonBrowseFolder.AccessibleDescription = resources.GetString("buttonBrowseFolder.AccessibleDescription");
			this.buttonBrowseFolder.AccessibleName = resources.GetString("buttonBrowseFolder.AccessibleName");
			this.buttonBrowseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonBrowseFolder.Anchor")));
			this.buttonBrowseFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonBrowseFolder.BackgroundImage")));
			this.buttonBrowseFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonBrowseFolder.Dock")));
			this.buttonBrowseFolder.Enabled = ((bool)(resources.GetObject("buttonBrowseFolder.Enabled")));
			this.buttonBrowseFolder.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonBrowseFolder.FlatStyle")));
			this.buttonBrowseFolder.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowseFolder.Font")));
			this.buttonBrowseFolder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonBrowseFolder.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseFolder.Image")));
			this.buttonBrowseFolder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseFolder.ImageAlign")));
			this.buttonBrowseFolder.ImageIndex = ((int)(resources.GetObject("buttonBrowseFolder.ImageIndex")));
			this.buttonBrowseFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonBrowseFolder.ImeMode")));
			this.buttonBrowseFolder.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowseFolder.Location")));
			this.buttonBrowseFolder.Name = "buttonBrowseFolder";
			this.buttonBrowseFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonBrowseFolder.RightToLeft")));
			this.buttonBrowseFolder.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowseFolder.Size")));
			this.buttonBrowseFolder.TabIndex = ((int)(resources.GetObject("buttonBrowseFolder.TabIndex")));
			this.buttonBrowseFolder.Text = resources.GetString("buttonBrowseFolder.Text");
			this.buttonBrowseFolder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonBrowseFolder.TextAlign")));
			this.buttonBrowseFolder.Visible = ((bool)(resources.GetObject("buttonBrowseFolder.Visible")));
			this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
			// 
			// OpenApplicationForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonBrowseFolder);
			this.Controls.Add(this.textBoxWorkFolder);
			this.Controls.Add(this.textBoxParameter);
			this.Controls.Add(this.textBoxTarget);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelWorkFolder);
			this.Controls.Add(this.labelParameter);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.buttonCancle);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonBrowse);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "OpenApplicationForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.OpenApplicationForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			string sName = "";
			string[] sFileName;
			string sPath = "";
			try
			{
				// Starts in the current target text if there is one, otherwise in the user's
				// Personal (My Documents) folder.
				OpenFileDialog dlg=new OpenFileDialog();
				if(textBoxTarget.Text != "")
				{
					dlg.InitialDirectory = textBoxTarget.Text;
				}
				else
				{
					dlg.InitialDirectory=System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				}
				dlg.Filter= "(*.*)|*.*";
				dlg.FilterIndex=2;
				dlg.RestoreDirectory=true;
				// With dereferencing off, choosing a shortcut returns the .lnk file itself, so the
				// LNK branch below can read it through ParseLnk.
				dlg.DereferenceLinks = false;

				if (dlg.ShowDialog() == DialogResult.OK && dlg.CheckFileExists == true)
				{
					textBoxTarget.Text=dlg.FileName;
					sName = dlg.FileName;

					sFileName = sName.Split('\\');

					textBoxName.Text = sFileName[sFileName.Length-1];

					// Rebuilds the folder with a trailing backslash: "C:\Tools\app.exe" splits
					// into "C:", "Tools" and "app.exe", which gives "C:\Tools\".
					for(int i=0; i<sFileName.Length-1; i++)
					{
						sPath += sFileName[i];

						if(i <= ( sFileName.Length-1 )-1)
						{
							sPath += "\\";
						}
					}
					sFileName = sPath.Split('\\');

					// Drops the trailing backslash except at a drive root: "C:\Tools\" splits into
					// three parts and becomes "C:\Tools", while "C:\" splits into two and stays as
					// it is.
					if( sFileName.Length > 2 )
					{
						sPath = sPath.Substring( 0, sPath.Length-1);
					}
				}
				if(sName != "")
				{
					// The type is chosen by the last three letters of the path, ignoring case. For
					// a program, its folder becomes the default working folder.
					if(sName.ToUpper().EndsWith("EXE") ||
						sName.ToUpper().EndsWith("BAT") || 
						sName.ToUpper().EndsWith("COM")) 
					{
						this.textBoxWorkFolder.Text = sPath;
						this.textBoxParameter.Enabled = true;
						this.buttonBrowseFolder.Enabled = true;
						this.textBoxWorkFolder.Enabled = true;
					}
					else if(sName.ToUpper().EndsWith("LNK"))
					{
						// Buffers of 260 characters are handed to ParseLnk by ref for the target,
						// arguments and working folder.
						string target= new string('\0', 260);
						string workPath= new string('\0', 260);
						string lnkArgument=new string('\0', 260);

						ParseLnk(sName, ref target, ref lnkArgument, ref workPath);
						string[] tempName=sName.Split('\\');
						this.textBoxWorkFolder.Text = workPath;
						this.textBoxParameter.Text = lnkArgument;
						this.textBoxTarget.Text = target;
						// The name box keeps the shortcut's own file name, while the target box
						// shows the resolved target.
						this.textBoxName.Text =  tempName[tempName.Length-1];
						// Parameters and working folder stay editable only when the shortcut's
						// target file exists.
						if(File.Exists(target))
						{
							this.textBoxParameter.Enabled = true;
							this.buttonBrowseFolder.Enabled = true;
							this.textBoxWorkFolder.Enabled = true;
						}
						else
						{
							this.textBoxParameter.Enabled = false;
							this.buttonBrowseFolder.Enabled = false;
							this.textBoxWorkFolder.Enabled = false;
						}
					}
					else
					{
						// Any other file type takes no parameters or working folder, so both are
						// cleared and locked.
						this.textBoxParameter.Text = "";
						this.textBoxParameter.Enabled = false;
						this.textBoxWorkFolder.Text = "";
						this.textBoxWorkFolder.Enabled = false;
						this.buttonBrowseFolder.Enabled = false;
					}

				}

			}
			catch
			{
				// Any exception, including one from the native call, is written to the console and
				// swallowed, leaving the boxes as far as they were filled.
				System.Console.WriteLine("is error");
			}
			
		}

		private void buttonCancle_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Returns the text unchanged when it has no '%'. Otherwise each variable named between
		/// '%' pairs is replaced by its value, so "%SystemRoot%\Temp" becomes that variable's
		/// value followed by "\Temp". An unset variable adds nothing, and an unmatched '%' ends
		/// the scan.
		/// </summary>
		private string ParseValue(string text)
		{
			ArrayList names = new ArrayList();
			string retvalue = "";
			int iStart = 1;
			int iEnd = 0;
			string sign = "%";

			if ((text.IndexOf(sign) < 0))
			{
				retvalue = text;
			}
			else
			{
				// The starting values 1 and 0 only let the loop begin, and it stops when no
				// further '%' is found. Each search restarts at the previous closing '%', so for
				// "%A%\%B%" the names gathered are "A", "\" and "B".
				while (iStart >= 0 && iEnd >= 0 && iStart != iEnd)
				{
					iStart = text.IndexOf(sign, iEnd);
					if (iStart >= 0)
					{
						iEnd = text.IndexOf(sign, iStart+1);
						if (iStart < iEnd)
						{
							retvalue = text.Substring(iStart+1, iEnd - iStart - 1);
							if (retvalue != "")
							{
								names.Add(retvalue);
							}
						}
					}
				}
				// Replacements run in the order the names were found. A gap name such as "\" is
				// therefore replaced only if its '%'-wrapped form still appears after the earlier
				// replacements.
				retvalue = text;
				foreach (string str in names)
				{
					retvalue = retvalue.Replace(sign + str + sign, System.Environment.GetEnvironmentVariable(str));
				}
			}
			return retvalue;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Name and target must both be non-blank. Otherwise NULL_ERROR is shown and the form
			// stays open.
			if( this.textBoxName.Text.Trim() != "" && this.textBoxTarget.Text.Trim() != "")
			{
				// These two file names, compared case-insensitively, are refused with
				// ADD_ERROR_OPEN.
				if(this.textBoxName.Text.ToUpper() == "PELVOVAN PRESENTATION.EXE" || this.textBoxName.Text.ToUpper() == "PELVOVAN PRESENTATION SETTING.EXE")
				{
					System.Windows.Forms.MessageBox.Show(this,
						StringTable.ADD_ERROR_OPEN,
						StringTable.PRESENTATION_SETTING_FORM,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Information);
					return;
				}
				if (this.textBoxWorkFolder.Text.Trim() != "")
				{
					string  workPath = this.textBoxWorkFolder.Text;
					// Environment variables in the folder are expanded only for the existence
					// check. The unexpanded text is what gets saved.
					workPath = ParseValue(workPath);
					if (System.IO.Directory.Exists(workPath))
					{
						// The target file is checked only when a working folder is given. With a
						// blank folder, the entry is saved without this check.
						if (System.IO.File.Exists( this.textBoxTarget.Text) == false)
						{
							System.Windows.Forms.MessageBox.Show(this,
								StringTable.APPLI_ERROR,
								StringTable.PRESENTATION_SETTING_FORM,
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Information);
							return;
						}
						else 
						{
							// If GetListItem or SaveModify returns false, the form stays open with
							// its current values.
							if(m_appType != "")
							{
								if (m_setting.GetListItem("openApp", this.textBoxTarget.Text, this.textBoxParameter.Text, this.textBoxName.Text,textBoxWorkFolder.Text))
								{
									this.Close();
									return;
								}
							}
							else if(m_appType == "")
							{
								if(m_setting.SaveModify("openApp",this.textBoxName.Text, this.textBoxTarget.Text, this.textBoxParameter.Text,textBoxWorkFolder.Text,m_index))
								{
									this.Close();
									return;
								}
							}
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(this,
							StringTable.FOLDER_ERROR,
							StringTable.PRESENTATION_SETTING_FORM,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Information);
						return;
					}
				}
				else
				{
					if(m_appType != "")
					{
						if (m_setting.GetListItem("openApp", this.textBoxTarget.Text, this.textBoxParameter.Text, this.textBoxName.Text,textBoxWorkFolder.Text))
						{
							this.Close();
							return;
						}
					}
					else if(m_appType == "")
					{
						if(m_setting.SaveModify("openApp",this.textBoxName.Text, this.textBoxTarget.Text, this.textBoxParameter.Text,textBoxWorkFolder.Text,m_index))
						{
							this.Close();
							return;
						}
					}
				}

			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this,
					StringTable.NULL_ERROR,
					StringTable.PRESENTATION_SETTING_FORM,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
			}	
		}
    

		/// <summary>
		/// Fills the boxes from stored values. For EXE, COM and BAT it leaves the Enabled states as
		/// they are. For LNK it replaces the target with the shortcut's target and enables the
		/// other fields only if that file exists. For any other type it clears and disables the
		/// parameter and working folder boxes.
		/// </summary>
		public void UpdateForm(string name, string path,string parameter, string workFolder)
		{
			this.textBoxName.Text = name;
			this.textBoxTarget.Text = path;
			if(path.ToUpper().EndsWith("EXE") || 
				path.ToUpper().EndsWith("COM") ||
				path.ToUpper().EndsWith("BAT"))
			{
				this.textBoxParameter.Text = parameter;
				this.textBoxWorkFolder.Text = workFolder;
			}
			else if(path.ToUpper().EndsWith("LNK"))
			{
				string target= new string('\0', 260);
				string workPath= new string('\0', 260);
				string lnkArgument=new string('\0', 260);

				ParseLnk(path, ref target, ref lnkArgument, ref workPath);

				this.textBoxParameter.Text = lnkArgument;
				this.textBoxWorkFolder.Text = workPath;
				this.textBoxTarget.Text = target;
				if(File.Exists(target))
				{
					this.textBoxParameter.Enabled = true;
					this.buttonBrowseFolder.Enabled = true;
					this.textBoxWorkFolder.Enabled = true;
				}
				else
				{
					this.textBoxParameter.Enabled = false;
					this.buttonBrowseFolder.Enabled = false;
					this.textBoxWorkFolder.Enabled = false;
				}
			}
			else
			{
				this.textBoxParameter.Text = "";
				this.textBoxParameter.Enabled = false;
				this.textBoxWorkFolder.Text = "";
				this.textBoxWorkFolder.Enabled = false;
				this.buttonBrowseFolder.Enabled = false;
			}
			
		}

		private void controlState()
		{
			// Add mode: OK follows whether name and target are both non-blank.
			if (m_appType != "")
			{
				if (this.textBoxName.Text.Trim() != "" && this.textBoxTarget.Text.Trim() != "")
				{
					this.buttonOK.Enabled = true;
				}
				else
				{
					this.buttonOK.Enabled = false;
				}
			}
			else
			{
				// Edit mode: with name and target filled, OK is enabled only while some box
				// differs from the m_modify snapshot. If either is blank, OK keeps its current
				// state.
				if ( this.textBoxName.Text.Trim() != "" && this.textBoxTarget.Text.Trim() != "" )
				{
					if (this.textBoxName.Text != m_modifyName || this.textBoxTarget.Text != m_modifyPath ||
						this.textBoxParameter.Text != m_modifyPara || this.textBoxWorkFolder.Text != m_modifyWork)
					{
						this.buttonOK.Enabled = true;
					}
					else if (this.textBoxName.Text == m_modifyName &&
						this.textBoxTarget.Text == m_modifyPath &&
						this.textBoxParameter.Text == m_modifyPara && this.textBoxWorkFolder.Text == m_modifyWork)
					{
						this.buttonOK.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Each of the four text boxes' TextChanged handlers does nothing but rerun controlState.
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			controlState();
		}

		private void textBoxTarget_TextChanged(object sender, System.EventArgs e)
		{
			controlState();
		}

		private void OpenApplicationForm_Load(object sender, System.EventArgs e)
		{
			// Enter clicks OK, which only has an effect while OK is enabled, and Escape clicks
			// Cancel.
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancle;
		}

		private void buttonBrowseFolder_Click(object sender, System.EventArgs e)
		{
			try
			{
				FolderBrowserDialog dlg=new FolderBrowserDialog();
				// Rooted at the desktop, with the current folder text preselected if there is any.
				dlg.RootFolder = Environment.SpecialFolder.Desktop;
				if(textBoxWorkFolder.Text != "")
				{
					dlg.SelectedPath = textBoxWorkFolder.Text;
				}

				dlg.ShowNewFolderButton = false;
				dlg.Description = StringTable.WORK_FOLDER;

				if(dlg.ShowDialog() == DialogResult.OK)
				{
					// Setting the text fires textBoxWorkFolder_TextChanged, so controlState
					// reruns.
					textBoxWorkFolder.Text = dlg.SelectedPath;
				}
			}
			catch
			{
				System.Console.WriteLine("is error");
			}
		}

		private void textBoxWorkFolder_TextChanged(object sender, System.EventArgs e)
		{
			controlState();
		}

		private void textBoxParameter_TextChanged(object sender, System.EventArgs e)
		{
			controlState();
		}
	}
}
