/*
 * Holds the wallpaper settings: an enable flag, a style number, a picture count and an ordered
 * list of file entries, each a path plus a selected flag. When loading, Configuration clears the
 * list with RemoveAll and refills it through AppendWallPaper; when saving, it iterates the list
 * directly. GetWallPaper reads one entry by index.
 */
using System;
using System.Collections;


namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Summary description for WallPapers.
	/// </summary>
	public class WallPapers
	{
		public bool m_WallPaperValidity			= false;			//!< 壁紙有効フラグ
		public int m_WallPaperStyle				= 0;				//!< 壁紙貼り付けスタイル
		/// <summary>
		/// Stored and saved as it stands; AppendWallPaper and RemoveAll do not recompute it from
		/// the entries' selected flags.
		/// </summary>
		public int m_PictureNum					= 0;				//!< チェックされている絵の数
		public ArrayList m_WallPaperList		= new ArrayList();	//!< 壁紙ファイルのリスト


		/// <summary>
		/// デフォルトの値に設定する
		/// </summary>
		/// <param name="defaultFile"></param>
		public void SetDefault ( string defaultFile )
		{
			// Resets the flag and style but not m_PictureNum, and adds the default file as a
			// selected entry without clearing the list, so earlier entries stay in front of it.
			m_WallPaperValidity = false;
			m_WallPaperStyle = 0;
			WallPaper wallPaper = new WallPaper();
			wallPaper.m_Selected = true;
			wallPaper.m_WallPaperTarget = defaultFile;
			m_WallPaperList.Add ( wallPaper );
		}

		/// <summary>
		/// 壁紙を追加する
		/// </summary>
		/// <param name="target">壁紙ファイル名</param>
		/// <param name="selected">選択するかどうか</param>
		public void AppendWallPaper ( string target, bool selected )
		{
			WallPaper wallPaper = new WallPaper();
			wallPaper.m_Selected = selected;
			wallPaper.m_WallPaperTarget = target;
			m_WallPaperList.Add ( wallPaper );
		}
		/// <summary>
		/// 壁紙のリストをクリアする
		/// </summary>
		public void RemoveAll ()
		{
			// RemoveRange over the full count empties the list and leaves the flag, style and
			// picture count unchanged.
			m_WallPaperList.RemoveRange ( 0, m_WallPaperList.Count );

		}

		/// <summary>
		/// 壁紙の取得
		/// </summary>
		/// <param name="index">要素番号</param>
		/// <param name="target">壁紙ファイル名</param>
		/// <param name="selected">選択するかどうか</param>
		/// <returns>0(正常終了)、-1(失敗)</returns>
		public int GetWallPaper ( int index, ref string target, ref bool selected )
		{
			// Out-of-range indexes, including any index on an empty list, return -1 and leave
			// target and selected as they were.
			if ( index >= m_WallPaperList.Count || index < 0 )
			{
				return -1;
			}
			WallPaper wallPaper = (WallPaper) m_WallPaperList[index];
			target = wallPaper.m_WallPaperTarget;
			selected = wallPaper.m_Selected;
			return 0;
		}

		public class WallPaper
		{
			public bool m_Selected = false;
			public string m_WallPaperTarget = string.Empty;
		}
		
	}
}
