/*
 * Base class for the xunit test classes. Its constructor wipes the current user's Software and
 * Control Panel registry trees, the host state file and the application's data folder, then makes
 * a temporary folder for the test; Dispose removes the per-test pieces again. Helpers read and
 * write registry strings and the host state file, reach private members by reflection, and build
 * sample files. While a test runs, an Application.Idle handler closes each message box with Answer
 * and records its texts in Shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Sony.PELVOVAN.Utility.VPSU;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test starts on an empty desktop: none of the programs' registry keys, no
	/// configuration, no stand-in host state. The run's HOME is a throwaway folder (build.sh).
	/// Message boxes that the programs show are answered with Answer and their texts kept.
	/// </summary>
	public abstract class HostTest : IDisposable
	{
		protected const string Activity0 = @"Software\Sony Corporation\PELVOVAN Presentation Setting Utility\Activity\0";
		protected const string Desktop = @"Control Panel\Desktop";
		protected const string Policies = @"Control Panel\PowerCfg\PowerPolicies";
		/// <summary>
		/// Read once per run. It must be set, because the constructor's File.Delete throws on a
		/// null path.
		/// </summary>
		protected static readonly string StatePath = Environment.GetEnvironmentVariable("VPSU_HOST_STATE");
		/// <summary>
		/// A fresh GUID per test instance gives each test its own folder under the temp path.
		/// Dispose deletes it.
		/// </summary>
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), "vpsu-test-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Each entry holds one message box's string fields joined with '|'. Tests check it with
		/// Contains because reflection gives no fixed field order.
		/// </summary>
		protected readonly List<string> Shown = new List<string>();
		/// <summary>
		/// This is the result given to each box the handler closes. A test can switch it to Cancel
		/// before it triggers a confirmation.
		/// </summary>
		protected DialogResult Answer = DialogResult.OK;

		protected HostTest()
		{
			// The false argument keeps DeleteSubKeyTree from throwing when the tree is already
			// gone.
			Registry.CurrentUser.DeleteSubKeyTree("Software", false);
			Registry.CurrentUser.DeleteSubKeyTree("Control Panel", false);
			File.Delete(StatePath);
			string company = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.CompanyName);
			if (Directory.Exists(company))
				Directory.Delete(company, true);
			Directory.CreateDirectory(Folder);
			// Idle is a static event, so this handler runs for any form in the process, including
			// boxes shown from inside the code under test.
			Application.Idle += AnswerMessageBoxes;
		}

		public virtual void Dispose()
		{
			// Unhooked so that later tests, which hook their own instance, do not have their boxes
			// answered and logged by this finished one.
			Application.Idle -= AnswerMessageBoxes;
			// ToArray copies OpenForms first because disposing a form removes it from that
			// collection while the loop runs.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Directory.Delete(Folder, true);
		}

		private void AnswerMessageBoxes(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				// Only a visible box still without a result is taken, so a box already answered on
				// an earlier Idle pass is not logged twice.
				if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
				{
					Shown.Add(string.Join("|", form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
						.Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
					// Setting DialogResult on a modal form ends its modal loop, so the program's
					// MessageBox.Show call returns Answer.
					form.DialogResult = Answer;
				}
			}
		}

		protected static string State(string name)
		{
			if (!File.Exists(StatePath))
				return null;
			// Lines have the form name=value, and the last matching line wins. With lines vol=1
			// and vol=2, State("vol") gives "2". The '=' keeps "vol" from matching volMax=5. The
			// result is null when there is no file or no line.
			return File.ReadAllLines(StatePath).Where(l => l.StartsWith(name + "=")).Select(l => l.Substring(name.Length + 1)).LastOrDefault();
		}

		protected static void SetState(string text)
		{
			// Overwrites the file, and each space starts a new line. So "a=1 b=2" becomes two
			// lines, and a value cannot contain a space.
			File.WriteAllText(StatePath, text.Replace(" ", "\n") + "\n");
		}

		protected static string Reg(string path, string name)
		{
			// Null when the key is missing, or when the value is not a string, since as string
			// drops other kinds.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
				return key == null ? null : key.GetValue(name) as string;
		}

		protected static void SetReg(string path, string name, string value)
		{
			// CreateSubKey creates any missing parent keys, and the value is always stored as a
			// string.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
				key.SetValue(name, value);
		}

		/// <summary>Two power plans as a Windows user has them: 0 "Home", 1 "Presentation".</summary>
		protected static void SeedPowerPlans()
		{
			SetReg(Policies + @"\0", "Name", "Home");
			SetReg(Policies + @"\1", "Name", "Presentation");
			SetReg(@"Control Panel\PowerCfg", "CurrentPowerPolicy", "0");
		}

		protected static T Field<T>(object target, string name)
		{
			// Looks only at the runtime type, so private fields declared on a base class are not
			// found. A wrong name ends in a NullReferenceException.
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
		}

		protected static object Call(object target, string name, params object[] args)
		{
			// Used to fire private click handlers. A name with several overloads makes GetMethod
			// throw AmbiguousMatchException.
			return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
		}

		protected string MakeFile(string name)
		{
			string path = Path.Combine(Folder, name);
			File.WriteAllText(path, "");
			return path;
		}

		/// <summary>A Windows shortcut (Shell Link) with a local base path, working folder and arguments.</summary>
		protected string MakeShortcut(string name, string target, string arguments, string workFolder)
		{
			string path = Path.Combine(Folder, name);
			// The target's ASCII bytes plus a terminating zero. For "/usr/bin/viewer" that is 15 +
			// 1 = 16 bytes.
			byte[] basePath = Encoding.ASCII.GetBytes(target + "\0");
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(0x4C);
				w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
				w.Write(0x02 | 0x10 | 0x20 | 0x80);	// LinkInfo, working folder, arguments, Unicode
				// The header written so far is 4 + 16 + 4 = 24 bytes (0x18), and zeros pad it to
				// 0x4C = 76 bytes.
				w.Write(new byte[0x4C - 0x18]);
				int volumeSize = 0x11;
				// The first field holds the total size of the block written next: 0x1C +
				// volumeSize + path bytes + the trailing zero byte. For the 16-byte path above
				// that is 28 + 17 + 16 + 1 = 62.
				w.Write(0x1C + volumeSize + basePath.Length + 1);
				w.Write(0x1C);
				w.Write(1);
				w.Write(0x1C);
				w.Write(0x1C + volumeSize);
				w.Write(0);
				w.Write(0x1C + volumeSize + basePath.Length);
				w.Write(volumeSize); w.Write(3); w.Write(0); w.Write(0x10); w.Write((byte)0);
				w.Write(basePath);
				w.Write((byte)0);
				// Each string is a 16-bit character count followed by UTF-16 text with no
				// terminator. The working folder is written first, then the arguments.
				foreach (string text in new[] { workFolder, arguments })
				{
					w.Write((short)text.Length);
					w.Write(Encoding.Unicode.GetBytes(text));
				}
			}
			return path;
		}
	}
}
