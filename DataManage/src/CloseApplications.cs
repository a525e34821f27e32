/*
 * Keeps an ordered list of applications to close, each a display name, a target path and a run
 * flag, plus one overall enable flag. Configuration fills the list from its settings file through
 * RemoveAll and AppendAppli. SetDefault rebuilds the list by clearing it and scanning the Program
 * Files folder for known mail client executables. GetAppli reads an entry back by index and
 * reports a bad index with a status code rather than an exception.
 */
using System;
using System.Collections;
using System.IO;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// 終了するアプリケーション
	/// </summary>
	public class CloseApplications
	{
		/// <summary>
		/// Overall enable flag, separate from each entry's own flag; SetDefault resets it to false.
		/// </summary>
		public bool m_validity		= false;				//!< 終了時体系変更アプリケーションの実行有効フラグ
		/// <summary>
		/// No method in this class updates it, so it does not follow the list's length;
		/// Configuration writes it out as the CloseAppNum attribute.
		/// </summary>
		public int m_CloseNum		= 0;					//!< 現在の終了するアプリケーションの数
		/// <summary>
		/// Holds CloseAppli objects only; GetAppli and Configuration.SaveCloseAppli cast each
		/// element to that type.
		/// </summary>
		public ArrayList m_AppliList = new ArrayList();		//!< 終了するアプリケーションのリスト
		

		#region プライベートメソッド

		/// <summary>
		/// メールソフトを調べ設定する
		/// </summary>
		private void GetMail ()
		{
			try
			{
				// Any failure during the scan, such as a missing folder, is swallowed by the empty
				// catch, so entries added before the failure stay and the rest of the scan is
				// skipped.
				string mydir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
				string outlookExpress = mydir + @"\Outlook Express\msimn.exe";
				if(File.Exists(outlookExpress))
				{
					Console.WriteLine("The target already exists");
					string outlookTarget = outlookExpress;
					string outlookName = "Outlook Express";
					bool outlookValidity = false;
					AppendAppli ( outlookName, outlookTarget, outlookValidity );
				}
				string office = mydir + @"\Microsoft Office";
				// Only subfolders matching the pattern are checked, in the order the file system
				// returns them.
				string[] officeDirs = Directory.GetDirectories ( office, "Office*" );
				// Counts matches so display names stay distinct: the first match gets the base
				// name, the second gets the base name with 1 appended, the third with 2, and so
				// on.
				int outlookCount = 0;
				foreach ( string strDir in officeDirs )
				{
					string strOutlookPath = strDir + @"\OUTLOOK.EXE";
					if ( File.Exists ( strOutlookPath ) )
					{
						string outlookTarget = strOutlookPath;

						string outlookName = string.Empty;
						if ( outlookCount > 0 )
						{
							outlookName = "Microsoft Outlook" + outlookCount.ToString();
						}
						else
						{
							outlookName = "Microsoft Outlook" ;
						}
						
						// Detected entries are always added with their run flag off.
						bool outlookValidity = false;
						AppendAppli ( outlookName, outlookTarget, outlookValidity );	
						outlookCount ++;
					}
				}
			}
			catch
			{
			}
			return;
		}

		#endregion

		
		/// <summary>
		/// デフォルトの値に設定する
		/// </summary>
		public void SetDefault()
		{
			this.m_validity = false;
			this.RemoveAll();

			GetMail();

		}


		/// <summary>
		/// 終了するアプリケーションを追加する
		/// </summary>
		/// <param name="name">表示名</param>
		/// <param name="target">ターゲット</param>
		/// <param name="validity">実行有無フラグ</param>
		public void AppendAppli ( string name, string target, bool validity )
		{
			CloseAppli appli = new CloseAppli();
			appli.m_name = name;
			appli.m_target = target;
			appli.m_validity = validity;
			m_AppliList.Add ( appli );
		}

		/// <summary>
		/// 終了するアプリケーションのリストをクリアする
		/// </summary>
		public void RemoveAll ()
		{
			// RemoveRange over the whole count empties the list; it does not touch m_validity or
			// m_CloseNum.
			m_AppliList.RemoveRange ( 0, m_AppliList.Count );

		}

		/// <summary>
		/// 終了するアプリの取得
		/// </summary>
		/// <param name="index">要素番号</param>
		/// <param name="name">表示名</param>
		/// <param name="target">ファイル名</param>
		/// <param name="validity">実行有無フラグ</param>
		/// <returns>0(正常終了)、-1(失敗)</returns>
		public int GetAppli ( int index, ref string name, ref string target, ref bool validity )
		{
			// Out-of-range indexes return -1 and leave the ref arguments unchanged; on an empty
			// list every index returns -1.
			if ( index >= m_AppliList.Count || index < 0 )
			{
				return -1;
			}
			CloseAppli appli = (CloseAppli) m_AppliList[index];
			name = appli.m_name;
			target = appli.m_target;
			validity = appli.m_validity;
			return 0;
		}

		public class CloseAppli
		{
			public bool m_validity	= false;
			public string m_name	= string.Empty;
			public string m_target	= string.Empty;
			
		}
		
	}
}
