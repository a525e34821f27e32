/*
 * Holds five string settings for an application to open: display name, path, parameter, working
 * folder and an open flag. Each is exposed through a plain get/set property with no checks.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VPSU
{
	public class OpenApplication
	{
		private String m_OpenAppParameter;
		private String m_AppShowName;
		private String m_SetOpen;
		private String m_AppPath;				
		private String m_WorkFolder;

		public OpenApplication()
		{
		}
		public String WorkFolder
		{
			get{
				return m_WorkFolder;
			}set{
				m_WorkFolder = value;
			}
		}
		public String AppParameter
		{
			get{
				return m_OpenAppParameter;
			}set{
				m_OpenAppParameter = value;
			}
		}
		public String OpenAppShowName
		{
			get{
				return m_AppShowName;
			}set{
				m_AppShowName = value;
			}
		}
		/// <summary>
		/// Kept as a string rather than a bool; no value is validated.
		/// </summary>
		public String SetOpenApp
		{
			get{
				return m_SetOpen;
			}set{
				m_SetOpen = value;
			}
		}
		public String OpenAppPath
		{
			get{
				return m_AppPath;
			}set{
				m_AppPath = value;
			}
		}
	}

}
