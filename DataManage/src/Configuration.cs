/*
 * Persists four groups of settings (general options, wallpapers, applications to close and
 * applications to open) to one XML file under the user's application-data folder. The constructor
 * fixes the file path. Load parses the file and passes the document to one private reader per
 * group, and Save writes the groups in the same order through one private writer each. The readers
 * find elements by tag name anywhere in the document, and fall back to false, 0 or an empty string
 * when an attribute is missing. SetDefault hands off to each group's own SetDefault and does not
 * touch the file.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Element and attribute names shared by the Load and Save methods; renaming one changes
		/// the file format, and files written with the old name no longer load that value.
		/// </summary>
		protected const string m_TagRoot							= "PelvovanPresentation";
		protected const string m_TagCommon							= "Common";
		protected const string m_TagPowerPolicy						= "PowerPolicy";
		protected const string m_AttrPowerPolicyValidity			= "Validity";
		protected const string m_TagScreenSaving					= "ScreenSaving";
		protected const string m_AttrScreenSavingValidity			= "Validity";
		protected const string m_TagVolume							= "Volume";
		protected const string m_AttrVolumeValidity					= "Validity";
		protected const string m_TagWallPapers						= "WallPapers";
		protected const string m_AttrWallPaperValidity				= "Validity";
		protected const string m_AttrWallPaperStyle					= "WallPaperStyle";
		/// <summary>
		/// WallPaper differs from WallPapers only by the final letter; GetElementsByTagName matches
		/// whole names, so each lookup finds only its own element.
		/// </summary>
		protected const string m_TagWallPaperFile					= "WallPaper";
		protected const string m_TagWallPaperFileSelected			= "Selected";
		protected const string m_PictureNumber						= "PictureNumber";
		protected const string m_TagCloseApplications				= "CloseApplications";
		protected const string m_AttrCloseApplicationsValidity		= "Validity";
		protected const string m_TagCloseAppli						= "CloseAppli";
		protected const string m_AttrCloseAppliValidity				= "Validity";
		protected const string m_AttrCloseAppliName					= "Name";
		/// <summary>
		/// CloseAppNum and OpenAppNum are written by Save but not read by any Load method here.
		/// </summary>
		protected const string m_CloseAppNum						= "CloseAppNum";
		protected const string m_TagOpenApplications				= "OpenApplications";
		protected const string m_AttrOpenApplicationsValidity		= "Validity";
		protected const string m_TagOpenAppli						= "OpenAppli";
		protected const string m_AttrOpenAppliValidity				= "Validity";
		protected const string m_AttrOpenAppliName					= "Name";
		protected const string m_AttrOpenAppliOption				= "Option";
		protected const string m_AttrOpenAppliStartFold				= "StartFold";
		protected const string m_OpenAppNum							= "OpenAppNum";

		/// <summary>
		/// Set once by the constructor; both Load and Save use this full path.
		/// </summary>
		protected string m_ConfigFile		= "";
		/// <summary>
		/// The four groups are created with the object and filled in place by Load or SetDefault,
		/// so references taken from these fields stay the same objects across reloads.
		/// </summary>
		public Common m_Common = new Common();
		public WallPapers m_WallPapers = new WallPapers();
		public CloseApplications m_CloseApplications = new CloseApplications();
		public OpenApplications m_OpenApplications = new OpenApplications();

		/// <summary>
		/// 設定ファイルのパスを決める
		/// </summary>
		/// <param name="applicationName">アプリケーション名(拡張子を除く)</param>
		public Configuration( string applicationName )
		{
			// Application.CompanyName comes from the running program's assembly information, so
			// the folder name depends on the host program.
			string companyName = Application.CompanyName;

			//ファイルの読み書きをするディレクトリの指定
			string myDir = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
				@"\" + companyName + @"\" + applicationName;

			//システム規定のロールアウトのフォルダを作る
			if(!Directory.Exists(myDir))
				Directory.CreateDirectory(myDir);

			// For applicationName "App" the path is
			// <ApplicationData>\<CompanyName>\App\App.config; the directory is created above, but
			// the file itself appears only on the first Save.
			m_ConfigFile = myDir + @"\" + applicationName + ".config";
		}

		/// <summary>
		/// ロードする
		/// </summary>
		/// <returns>trueなら成功</returns>
		public bool Load()
		{
			// A missing file returns false before any group is touched, so the in-memory values
			// stay as they were.
			FileInfo fileInfo = new FileInfo ( m_ConfigFile );
			if ( !fileInfo.Exists )
				return false;
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs or entities named in the file are not fetched during
			// loading.
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load ( m_ConfigFile );
				// Groups load in this order; if one throws (for example a Validity attribute that
				// is not True or False, or non-numeric Volume text), the groups before it keep
				// their new values and the rest keep their old ones.
				this.LoadCommon ( ref xmlDoc );
				this.LoadWallPaper ( ref xmlDoc );
				this.LoadCloseAppli ( ref xmlDoc );
				this.LoadOpenAppli ( ref xmlDoc );
			}
			catch ( Exception e )
			{
				// Any parse or conversion error ends here: the message goes to the console and
				// Load reports failure.
				Console.WriteLine ( "{0}", e.Message );
				return false;
			}
			finally
			{
				xmlDoc = null;
			}

			return true;
		}

		/// <summary>
		/// 共通部分を取得する
		/// </summary>
		/// <param name="doc">XML document</param>
		private void LoadCommon ( ref XmlDocument doc )
		{
			// GetElementsByTagName searches the whole document, so if the tag appears more than
			// once the last one wins; if it is absent, the field keeps its current value.
			XmlNodeList powerPolicyNodeList = doc.GetElementsByTagName ( m_TagPowerPolicy );
			foreach ( XmlNode powerPolicyNode in powerPolicyNodeList )
			{
				this.m_Common.m_PowerPolicy = powerPolicyNode.InnerText;
				XmlNamedNodeMap attr = powerPolicyNode.Attributes;
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrPowerPolicyValidity );
				if ( attrValidity != null )
				{
					// Convert.ToBoolean accepts "True" or "False" in any case, which matches the
					// bool.ToString() output that Save writes; other text throws FormatException.
					this.m_Common.m_PowerPolicyValidity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					this.m_Common.m_PowerPolicyValidity = false;
				}
			}

			// Only the Validity attribute is read; the element's text is ignored.
			XmlNodeList screenSavingNodeList = doc.GetElementsByTagName ( m_TagScreenSaving );
			foreach ( XmlNode screenSavingNode in screenSavingNodeList )
			{
				XmlNamedNodeMap attr = screenSavingNode.Attributes;
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrScreenSavingValidity );
				if ( attrValidity != null )
				{
					this.m_Common.m_ScreenSavingValidity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					this.m_Common.m_ScreenSavingValidity = false;
				}
			}

			XmlNodeList volumeNodeList = doc.GetElementsByTagName ( m_TagVolume );
			foreach ( XmlNode volumeNode in volumeNodeList )
			{
				// Volume text must parse as an Int32; empty or non-numeric text throws and makes
				// Load return false.
				this.m_Common.m_Volume = Convert.ToInt32 ( volumeNode.InnerText );			
				XmlNamedNodeMap attr = volumeNode.Attributes;
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrVolumeValidity );
				if ( attrValidity != null )
				{
					this.m_Common.m_VolumeValidity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					this.m_Common.m_VolumeValidity = false;
				}
			}

		}


		/// <summary>
		/// 壁紙の部分を取得する
		/// </summary>
		/// <param name="doc">XML document</param>
		private void LoadWallPaper ( ref XmlDocument doc )
		{
			// The list is cleared first so a reload does not duplicate entries; the scalar fields
			// below change only if a WallPapers element exists.
			m_WallPapers.RemoveAll ();
			XmlNodeList wallPapers = doc.GetElementsByTagName ( m_TagWallPapers );
			foreach ( XmlNode wallPaper in wallPapers )
			{
				XmlNamedNodeMap wallPaperAttr = wallPaper.Attributes;
				// Attributes are read from each WallPapers element in turn, so with several
				// elements the last one's values remain.
				XmlNode wallPaperValidity = wallPaperAttr.GetNamedItem ( m_AttrWallPaperValidity );
				if ( wallPaperValidity != null )
				{
					m_WallPapers.m_WallPaperValidity = Convert.ToBoolean ( wallPaperValidity.InnerText );

				}
				else
				{
					m_WallPapers.m_WallPaperValidity = false;
				}

				XmlNode wallPaperStyle = wallPaperAttr.GetNamedItem ( m_AttrWallPaperStyle );
				if ( wallPaperStyle != null )
				{
					// Style and picture count default to 0 when their attributes are missing.
					m_WallPapers.m_WallPaperStyle = Convert.ToInt32 ( wallPaperStyle.InnerText );

				}
				else
				{
					m_WallPapers.m_WallPaperStyle = 0;
				}

				XmlNode pictureNumber = wallPaperAttr.GetNamedItem ( m_PictureNumber );
				if ( pictureNumber != null )
				{
					m_WallPapers.m_PictureNum = Convert.ToInt32 ( pictureNumber.InnerText );

				}
				else
				{
					m_WallPapers.m_PictureNum = 0;
				}
			}

			// Entries are appended in document order, with Selected defaulting to false when the
			// attribute is absent.
			XmlNodeList files = doc.GetElementsByTagName ( m_TagWallPaperFile );
			
			foreach ( XmlNode file in files )
			{
				string fileName = file.InnerText;

				XmlNamedNodeMap wallNode = file.Attributes;
				XmlNode selected = wallNode.GetNamedItem ( m_TagWallPaperFileSelected );
				bool selectedValue = false;
				if ( selected != null )
				{
					selectedValue = Convert.ToBoolean ( selected.InnerText );
				}
				else
				{
					selectedValue = false;
				}
				m_WallPapers.AppendWallPaper ( fileName, selectedValue );
			}
		}

		/// <summary>
		/// 終了するアプリの部分を取得する
		/// </summary>
		/// <param name="doc">XML document</param>
		private void LoadCloseAppli ( ref XmlDocument doc )
		{
			// バリディティ
			m_CloseApplications.RemoveAll ();
			// The overall flag comes from the CloseApplications element; its CloseAppNum attribute
			// is not read, so m_CloseNum keeps its current value.
			XmlNodeList closeAppliNodeList = doc.GetElementsByTagName ( m_TagCloseApplications );
			foreach ( XmlNode closeAppliNode in closeAppliNodeList )
			{
				// 終了時に体系を変更するアプリケーションの実行
				XmlNamedNodeMap attr = closeAppliNode.Attributes;
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrCloseApplicationsValidity );
				if ( attrValidity != null )
				{
					m_CloseApplications.m_validity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					m_CloseApplications.m_validity = false;
				}
			}

			// 終了アプリケーション
			XmlNodeList appliNodeList = doc.GetElementsByTagName ( m_TagCloseAppli );
			// Each CloseAppli element adds one entry in document order: its text is the target, a
			// missing Name becomes an empty string, and a missing Validity becomes false.
			foreach ( XmlNode appliNode in appliNodeList )
			{
				string target = appliNode.InnerText;
				XmlNamedNodeMap attr = appliNode.Attributes;
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrCloseAppliValidity );
				bool validity = false;
				if ( attrValidity != null )
				{
					validity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					validity = false;
				}
				XmlNode attrName = attr.GetNamedItem ( m_AttrCloseAppliName );
				string name = "";
				if ( attrName != null )
				{
					name = attrName.InnerText;
				}
				else
				{
					name = "";
				}
				m_CloseApplications.AppendAppli ( name, target, validity );
			}

		}

		/// <summary>
		/// 開始時に、起動するアプリケーションの部分を取得する
		/// </summary>
		/// <param name="doc">XML document</param>
		private void LoadOpenAppli ( ref XmlDocument doc )
		{
			// Clears the list before reading, so a reload replaces the list rather than extending
			// it.
			m_OpenApplications.RemoveAll ();
			XmlNodeList openAppliNodeList = doc.GetElementsByTagName ( m_TagOpenApplications );
			foreach ( XmlNode openAppliNode in openAppliNodeList )
			{
				XmlNamedNodeMap attr = openAppliNode.Attributes;

				// 開始時に体系を変更するアプリケーションの実行
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrOpenApplicationsValidity );
				if ( attrValidity != null )
				{
					m_OpenApplications.m_validity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					m_OpenApplications.m_validity = false;
				}
			}

			// 起動アプリケーション
			XmlNodeList appliNodeList = doc.GetElementsByTagName ( m_TagOpenAppli );
			// Follows the same pattern as the close list, with the Option and StartFold attributes
			// also defaulting to empty strings.
			foreach ( XmlNode appliNode in appliNodeList )
			{
				// ターゲットファイル
				string target = appliNode.InnerText;
				XmlNamedNodeMap attr = appliNode.Attributes;

				// 実行有効フラグ
				XmlNode attrValidity = attr.GetNamedItem ( m_AttrOpenAppliValidity );
				bool validity = false;
				if ( attrValidity != null )
				{
					validity = Convert.ToBoolean ( attrValidity.InnerText );
				}
				else
				{
					validity = false;
				}

				// アプリケーションの名称
				XmlNode attrName = attr.GetNamedItem ( m_AttrOpenAppliName );
				string name = "";
				if ( attrName != null )
				{
					name = attrName.InnerText;
				}
				else
				{
					name = "";
				}

				// オプション
				XmlNode attrOption = attr.GetNamedItem ( m_AttrOpenAppliOption );
				string option = "";
				if ( attrOption != null )
				{
					option = attrOption.InnerText;
				}
				else
				{
					option = "";
				}

				// スタートフォルダ
				XmlNode attrStartFold = attr.GetNamedItem ( m_AttrOpenAppliStartFold );
				string startFold = "";
				if ( attrStartFold != null )
				{
					startFold = attrStartFold.InnerText;
				}
				else
				{
					startFold = "";
				}

				// 追加する
				m_OpenApplications.AppendAppli ( name, target, option, startFold, validity );
			}

		}
		
		/// <summary>
		/// セーブする
		/// </summary>
		/// <returns>trueなら成功</returns>
		public bool Save ()
		{
			try
			{
				// The constructor creates or overwrites the file as UTF-16, and if it throws (for
				// a missing folder or no access) the outer catch returns false; once it succeeds
				// the old content is gone, so a later failure leaves a partial file.
				XmlTextWriter writer = new XmlTextWriter(this.m_ConfigFile, System.Text.Encoding.Unicode);

				try
				{
					writer.WriteStartDocument();
					// Formatting is set before the first element is written, so every element
					// comes out indented.
					writer.Formatting = System.Xml.Formatting.Indented;
					writer.WriteStartElement(m_TagRoot);
					// Sections are written in the same order Load reads them, though Load finds
					// them by tag name and does not depend on that order.
					this.SaveCommon ( ref writer );
					this.SaveWallPaper ( ref writer );
					this.SaveCloseAppli ( ref writer );
					this.SaveOpenAppli ( ref writer );
					writer.WriteEndElement();
					writer.WriteEndDocument();

				}
				catch ( Exception e )
				{
					Console.WriteLine ( "{0}", e.Message );
					// A write error returns false here; the finally block below still runs before
					// the method returns.
					return false;
				}
				finally
				{
					// The finally block flushes and closes the writer even when the inner catch
					// returns false or the flush fails, so the file handle is always released.
					try
					{
						writer.Flush();
					}
					finally
					{
						writer.Close();
						writer = null;
					}
				}
				// Reached only when writing, flushing and closing all succeeded; an exception from
				// Flush or Close falls through to the outer catch, which returns false.
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 共通部分をセーブする
		/// </summary>
		/// <param name="write">ファイル</param>
		private void SaveCommon ( ref XmlTextWriter write )
		{
			// WriteComment places a comment naming the section before its element as a label in
			// the file; Load ignores comments.
			write.WriteComment ( m_TagCommon );
			write.WriteStartElement ( m_TagCommon );

			write.WriteStartElement ( m_TagPowerPolicy );
			// bool.ToString() writes "True" or "False", which Convert.ToBoolean reads back in
			// LoadCommon.
			write.WriteAttributeString ( m_AttrPowerPolicyValidity, this.m_Common.m_PowerPolicyValidity.ToString() );
			write.WriteString ( this.m_Common.m_PowerPolicy );
			write.WriteEndElement ();

			write.WriteStartElement ( m_TagScreenSaving );
			write.WriteAttributeString ( m_AttrScreenSavingValidity, this.m_Common.m_ScreenSavingValidity.ToString() );
			// ScreenSaving carries only its attribute; LoadCommon ignores the single space written
			// as its text.
			write.WriteString ( " " );
			write.WriteEndElement ();

			write.WriteStartElement ( m_TagVolume );
			write.WriteAttributeString ( m_AttrVolumeValidity, this.m_Common.m_VolumeValidity.ToString() );
			write.WriteString ( this.m_Common.m_Volume.ToString() );
			write.WriteEndElement ();

			write.WriteEndElement ();
		}

		/// <summary>
		/// 壁紙部分をセーブする
		/// </summary>
		/// <param name="write">ファイル</param>
		private void SaveWallPaper ( ref XmlTextWriter write )
		{
			write.WriteComment ( m_TagWallPapers );
			write.WriteStartElement ( m_TagWallPapers );
			// Attributes must come straight after WriteStartElement and before any child element;
			// XmlTextWriter throws if an attribute follows content.
			write.WriteAttributeString ( m_AttrWallPaperValidity, this.m_WallPapers.m_WallPaperValidity.ToString() );
			write.WriteAttributeString ( m_AttrWallPaperStyle, this.m_WallPapers.m_WallPaperStyle.ToString() );
			write.WriteAttributeString ( m_PictureNumber, this.m_WallPapers.m_PictureNum.ToString() );

			// Each list element is cast to WallPapers.WallPaper; any other type in the list makes
			// the foreach throw.
			foreach ( WallPapers.WallPaper wallPaper in this.m_WallPapers.m_WallPaperList )
			{
				write.WriteStartElement ( m_TagWallPaperFile );
				write.WriteAttributeString ( m_TagWallPaperFileSelected, wallPaper.m_Selected.ToString () );
				write.WriteString ( wallPaper.m_WallPaperTarget );
				write.WriteEndElement ();
			}
			write.WriteEndElement ();
		}
		
		/// <summary>
		/// 終了するアプリの部分をセーブする
		/// </summary>
		/// <param name="write">ファイル</param>
		private void SaveCloseAppli ( ref XmlTextWriter write )
		{
			write.WriteComment ( m_TagCloseApplications );
			write.WriteStartElement ( m_TagCloseApplications );
			write.WriteAttributeString ( m_AttrCloseApplicationsValidity, this.m_CloseApplications.m_validity.ToString() );
			// m_CloseNum is written as it stands, whatever the list's length.
			write.WriteAttributeString ( m_CloseAppNum, m_CloseApplications.m_CloseNum.ToString() );

			foreach ( CloseApplications.CloseAppli closeAppli in this.m_CloseApplications.m_AppliList )
			{
				write.WriteStartElement ( m_TagCloseAppli );
				write.WriteAttributeString ( m_AttrCloseAppliValidity, closeAppli.m_validity.ToString () );
				write.WriteAttributeString ( m_AttrCloseAppliName, closeAppli.m_name );
				write.WriteString ( closeAppli.m_target );
				write.WriteEndElement ();
			}
			write.WriteEndElement ();
		}

		/// <summary>
		/// 起動アプリに関する部分をセーブする
		/// </summary>
		/// <param name="write">ファイル</param>
		private void SaveOpenAppli ( ref XmlTextWriter write )
		{
			write.WriteComment ( m_TagOpenApplications );
			write.WriteStartElement ( m_TagOpenApplications );
			write.WriteAttributeString ( m_AttrOpenApplicationsValidity, this.m_OpenApplications.m_validity.ToString() );
			// m_OpenNum is written as it stands; LoadOpenAppli does not read it back.
			write.WriteAttributeString ( m_OpenAppNum, m_OpenApplications.m_OpenNum.ToString() );

			// アプリケーション
			foreach ( OpenApplications.OpenAppli openAppli in this.m_OpenApplications.m_AppliList )
			{
				// Each entry becomes an OpenAppli element with four attributes and the target as
				// text, matching what LoadOpenAppli reads.
				write.WriteStartElement ( m_TagOpenAppli );
				write.WriteAttributeString ( m_AttrOpenAppliValidity, openAppli.m_validity.ToString () );
				write.WriteAttributeString ( m_AttrOpenAppliName, openAppli.m_name );
				write.WriteAttributeString ( m_AttrOpenAppliOption, openAppli.m_option );
				write.WriteAttributeString ( m_AttrOpenAppliStartFold, openAppli.m_startFold );
				write.WriteString ( openAppli.m_target );
				write.WriteEndElement ();
			}
			write.WriteEndElement ();
		}

		/// <summary>
		/// デフォルトを設定する
		/// </summary>
		/// <param name="powerPolicy">電源オプションの反映値</param>
		public void SetDefault ( string powerPolicy, string defaultWallPaper )
		{
			// Each group resets itself; only powerPolicy and defaultWallPaper come from the
			// caller, and the default close list depends on which mail executables exist on disk.
			this.m_Common.SetDefault ( powerPolicy );

			// WallPapers.SetDefault adds the default file without clearing the list, so any
			// entries already loaded stay ahead of it.
			this.m_WallPapers.SetDefault ( defaultWallPaper );

			this.m_CloseApplications.SetDefault ();

			this.m_OpenApplications.SetDefault ();
		}

	}
}
