/*
 * Stores four strings behind get/set properties whose names differ from their fields (CloseAppName
 * wraps m_AppName, SetCloseApp wraps m_SetClose); nothing is validated and each reads null until
 * assigned.
 */
namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Summary description for CloseApplication.
	/// </summary>
	public class CloseApplication
	{
		private string m_AppName;
		private string m_AppShowName;
		private string m_SetClose;
		private string m_AppPath;


		public string CloseAppName
		{
			get{ return m_AppName; }
			set{ m_AppName = value; }
		}
		public string CloseAppShowName
		{
			get{ return m_AppShowName; }
			set{ m_AppShowName = value; }
		}
		public string SetCloseApp
		{
			get{ return m_SetClose; }
			set{ m_SetClose = value; }
		}
		public string CloseAppPath
		{
			get{ return m_AppPath; }
			set{ m_AppPath = value; }
		}

	}
}
