using System;
using System.Collections;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Summary description for OpenApplications.
	/// </summary>
	public class OpenApplications
	{
		public bool m_validity		= false;				//!< 開始時体系変更アプリケーションの実行有効フラグ
		public int m_OpenNum		= 0;					//!< 現在の開始時体系変更アプリケーションの数
		public ArrayList m_AppliList = new ArrayList();		//!< 開始時体系変更アプリケーションのリスト

		
		/// <summary>
		/// デフォルトの値に設定する
		/// </summary>
		public void SetDefault()
		{
			// Defaults leave the open list empty and disabled; unlike the close list, no programs
			// are detected.
			this.m_validity = false;
			this.RemoveAll();
		}

		/// <summary>
		/// 開始時体系変更アプリケーションを追加する
		/// </summary>
		/// <param name="name">表示名</param>
		/// <param name="target">ターゲット</param>
		/// <param name="option">オプション</param>
		/// <param name="startFold">開始フォルダ</param>
		/// <param name="validity">実行有無フラグ</param>
		public void AppendAppli ( string name, string target, string option, string startFold, bool validity )
		{
			OpenAppli appli = new OpenAppli();
			appli.m_name = name;
			appli.m_target = target;
			appli.m_option = option;
			appli.m_startFold = startFold;
			appli.m_validity = validity;
			m_AppliList.Add ( appli );
		}

		/// <summary>
		/// 開始時体系変更アプリケーションのリストをクリアする
		/// </summary>
		public void RemoveAll ()
		{
			m_AppliList.RemoveRange ( 0, m_AppliList.Count );

		}

		/// <summary>
		/// 起動するアプリの取得
		/// </summary>
		/// <param name="index">要素番号</param>
		/// <param name="name">表示名</param>
		/// <param name="target">ファイル名</param>
		/// <param name="option">オプション</param>
		/// <param name="startFold">開始フォルダ</param>
		/// <param name="validity">実行有無フラグ</param>
		/// <returns>0(正常終了)、-1(失敗)</returns>
		public int GetAppli ( int index, ref string name, ref string target, ref string option, ref string startFold, ref bool validity )
		{
			// Out-of-range indexes return -1 and leave every ref argument as the caller passed it.
			if ( index >= m_AppliList.Count || index < 0 )
			{
				return -1;
			}
			OpenAppli appli = (OpenAppli) m_AppliList[index];
			name = appli.m_name;
			target = appli.m_target;
			validity = appli.m_validity;
			startFold = appli.m_startFold;
			option = appli.m_option;
			return 0;
		}

		public class OpenAppli
		{
			public bool m_validity		= false;
			public string m_name		= string.Empty;
			public string m_target		= string.Empty;
			public string m_option		= string.Empty;
			public string m_startFold = string.Empty;
		}
		
	}
}
