/*
 * Dialog for one close-list entry that passes its name and path back to the Setting form. An empty
 * AppType selects edit mode, where OK stays disabled until a box differs from the loaded values;
 * any other AppType adds. Browse fills both boxes from an .exe or .lnk, resolving shortcuts
 * through Setting.ParseLnk. OK rejects blank or self-closing entries before calling Setting.
 */
using System;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Adds or edits one program of the close list: a display name and the program's path.
	/// </summary>
	public class CloseApplicationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxTarget;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancle;
		private Setting m_setting = null;
		/// <summary>
		/// Passed back to SaveModify in edit mode to pick the entry that is replaced.
		/// </summary>
		private string m_index = string.Empty;
		private string m_appType;
		private string m_modifyName = string.Empty;
		private string m_modifyPath = string.Empty;

		public CloseApplicationForm(string AppType, Setting setting, string name, string path, string index)
		{
			InitializeComponent();
			m_setting = setting;
			m_index = index;
			m_appType = AppType;
			this.textBoxName.Text = name;
			this.textBoxTarget.Text = path;
			if (m_appType == "")
			{
				// The Text assignments above already fired textBox_TextChanged while the saved
				// values were still empty, so OK is disabled only after them.
				this.buttonOK.Enabled = false;
				m_modifyName = name;
				m_modifyPath = path;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelPath = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxTarget = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancle = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(12, 15);
			this.labelName.Size = new System.Drawing.Size(80, 20);
			this.labelName.Text = "Name:";
			// 
			// labelPath
			// 
			this.labelPath.Location = new System.Drawing.Point(12, 47);
			this.labelPath.Size = new System.Drawing.Size(80, 20);
			this.labelPath.Text = "Program:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 12);
			this.textBoxName.Size = new System.Drawing.Size(280, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// textBoxTarget
			// 
			this.textBoxTarget.Location = new System.Drawing.Point(96, 44);
			this.textBoxTarget.Size = new System.Drawing.Size(200, 20);
			this.textBoxTarget.ReadOnly = true;
			this.textBoxTarget.TabIndex = 1;
			this.textBoxTarget.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(302, 42);
			this.buttonBrowse.Size = new System.Drawing.Size(74, 24);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(222, 80);
			this.buttonOK.Size = new System.Drawing.Size(74, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancle
			// 
			this.buttonCancle.Location = new System.Drawing.Point(302, 80);
			this.buttonCancle.Size = new System.Drawing.Size(74, 24);
			this.buttonCancle.TabIndex = 4;
			this.buttonCancle.Text = "Cancel";
			this.buttonCancle.Click += new System.EventHandler(this.buttonCancle_Click);
			// 
			// CloseApplicationForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancle;
			this.ClientSize = new System.Drawing.Size(390, 116);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelName, this.labelPath, this.textBoxName, this.textBoxTarget,
				this.buttonBrowse, this.buttonOK, this.buttonCancle});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Program to close";
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "(*.exe;*.lnk)|*.exe;*.lnk";
			// A shortcut is returned as the .lnk itself, and its target is read below.
			dlg.DereferenceLinks = false;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string target = dlg.FileName;
				// Matches any letter case, e.g. X.LNK; ParseLnk replaces target with the
				// shortcut's program.
				if (target.ToUpper().EndsWith("LNK"))
				{
					string argument = new string('\0', 260);
					string workPath = new string('\0', 260);
					string lnkFile = target;
					Setting.ParseLnk(lnkFile, ref target, ref argument, ref workPath);
				}
				// The entry is named after the chosen file, not the target: Editor.lnk keeps that
				// name while the path becomes its program.
				string[] names = dlg.FileName.Split('\\', '/');
				this.textBoxName.Text = names[names.Length - 1];
				this.textBoxTarget.Text = target;
			}
		}

		private void buttonCancle_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (this.textBoxName.Text.Trim() == "" || this.textBoxTarget.Text.Trim() == "")
			{
				MessageBox.Show(this, StringTable.NULL_ERROR, StringTable.PRESENTATION_SETTING_FORM,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The presentation tool and this settings program cannot close themselves.
			string[] names = this.textBoxTarget.Text.Split('\\', '/');
			// Only the upper-cased last path segment is compared, so any folder or letter case
			// matches.
			string fileName = names[names.Length - 1].ToUpper();
			if (fileName == "PELVOVAN PRESENTATION.EXE" || fileName == "PELVOVAN PRESENTATION SETTING.EXE")
			{
				MessageBox.Show(this, StringTable.ADD_ERROR_CLOSE, StringTable.PRESENTATION_SETTING_FORM,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			bool ok;
			// A non-empty AppType adds an entry; an empty one edits the entry at m_index.
			if (m_appType != "")
			{
				ok = m_setting.GetListItem("closeApp", this.textBoxTarget.Text, "", this.textBoxName.Text, "");
			}
			else
			{
				ok = m_setting.SaveModify("closeApp", this.textBoxName.Text, this.textBoxTarget.Text, "", "", m_index);
			}
			// On false the dialog stays open so the input can be corrected.
			if (ok)
			{
				this.Close();
			}
		}

		/// <summary>
		/// In edit mode OK is enabled only once a field differs from the loaded values.
		/// </summary>
		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			if (m_appType == "")
			{
				this.buttonOK.Enabled = this.textBoxName.Text != m_modifyName || this.textBoxTarget.Text != m_modifyPath;
			}
		}
	}
}
