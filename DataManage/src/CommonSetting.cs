/*
 * Holds twelve settings as strings behind get/set properties, with no parsing, validation or
 * defaults, so each reads back exactly what was last assigned, or null before any assignment.
 * Values such as counts and flags stay text here, and any conversion to numbers or booleans
 * happens outside this class.
 */
namespace Sony.PELVOVAN.Utility.VPSU
{
	public class CommonSetting
	{
		#region フィールド

		private string m_SetPowerPolicy;
		private string m_PowerPolicy;
		private string m_SetScreenSaver;
		private string m_SetVolumeValue;
		private string m_VolumeValue;
		private string m_SetBackGround;
		private string m_PicNum;
		private string m_Style;

		private string m_OpenDisable;
		private string m_CloseDisable;
		private string m_OpenAppNum;
		private string m_CloseAppNum;
	
		#endregion

		#region プロパティ

		/// <summary>
		/// OpenAppNum and CloseAppNum are plain strings with no link to the integer counts kept in
		/// OpenApplications and CloseApplications.
		/// </summary>
		public string OpenAppNum
		{
			get{ return m_OpenAppNum; }
			set{ m_OpenAppNum = value; }
		}

		public string CloseAppNum
		{
			get{ return m_CloseAppNum; }
			set{ m_CloseAppNum = value; }
		}

		public string SetPowerPolicy
		{
			get{ return m_SetPowerPolicy; }
			set{ m_SetPowerPolicy = value; }
		}
		public string PowerPolicy
		{
			get{ return m_PowerPolicy; }
			set{ m_PowerPolicy = value; }
		}
		public string SetScreenSaver
		{
			get{ return m_SetScreenSaver; }
			set{ m_SetScreenSaver = value; }
		}
		public string SetVolumeValue
		{
			get{ return m_SetVolumeValue; }
			set{ m_SetVolumeValue = value; }
		}
		public string VolumeValue
		{
			get{ return m_VolumeValue; }
			set{ m_VolumeValue = value; }
		}
		public string SetBackGround
		{
			get{ return m_SetBackGround; }
			set{ m_SetBackGround = value; }
		}
		public string Style
		{
			get{ return m_Style; }
			set{ m_Style = value; }
		}
		public string OpenDisable
		{
			get{ return m_OpenDisable; }
			set{ m_OpenDisable = value; }
		}
		public string CloseDisable
		{
			get{ return m_CloseDisable; }
			set{ m_CloseDisable = value; }
		}
		public string PicNum
		{
			get{ return m_PicNum; }
			set{ m_PicNum = value; }
		}

		#endregion

	}
}
