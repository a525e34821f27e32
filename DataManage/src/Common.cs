namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Summary description for Common.
	/// </summary>
	public class Common
	{
		public bool m_PowerPolicyValidity	= false;				//!< 電源オプション有効フラグ
		public string m_PowerPolicy			= string.Empty;			//!< 電源オプションの値
		public bool m_ScreenSavingValidity	= false;				//!< スクリーンセーバー有効フラグ
		public bool m_VolumeValidity		= false;				//!< 音量有効フラグ
		public int m_Volume					= 0;					//!< 音量
		
		/// <summary>
		/// デフォルトの値に設定する
		/// </summary>
		/// <param name="powerPolicy">電源オプションの反映値</param>
		public void SetDefault ( string powerPolicy )
		{
			// Defaults turn the power plan and screen saver on and leave the volume off, but still
			// store 50 so that enabling it later starts from a mid value.
			this.m_PowerPolicyValidity = true;
			this.m_PowerPolicy = powerPolicy;
			this.m_ScreenSavingValidity = true;
			this.m_VolumeValidity = false;
			this.m_Volume = 50;
		}

		
	}
}
