/*
 * Stores four strings behind get/set properties with no conversion or validation, so each property
 * reads back exactly what was last assigned, or null before any assignment.
 */
namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// 壁紙クラス
	/// </summary>
	public class CBackground
	{
		private string m_BackGroundState;
		private string m_BackGroundPathName;
		private string m_BackGroundShowName;
		private string m_ConvertPath;


		public string BackGroundState
		{
			get{ return m_BackGroundState; }
			set{ m_BackGroundState = value; }
		}
		public string BackGroundPathName
		{
			get{ return m_BackGroundPathName; }
			set{ m_BackGroundPathName = value; }
		}
		public string BackGroundShowName
		{
			get{ return m_BackGroundShowName; }
			set{ m_BackGroundShowName = value; }
		}
		public string ConvertPath
		{
			get{ return m_ConvertPath;}
			set{ m_ConvertPath = value; }
		}

	}
}
