using System.Windows.Forms;
using System.ComponentModel;

namespace Sony.PELVOVAN.Utility.VPSU
{
	/// <summary>
	/// 自作リストボックスクラス。
	/// </summary>
	public class VPSUListBox : System.Windows.Forms.ListBox
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 指定されたコンテナ内でこのインスタンスを構築。
		/// </summary>
		/// <param name="container"></param>
		public VPSUListBox(IContainer container) 
		{
			container.Add(this);
			InitializeComponent();

		}

		/// <summary>
		/// デフォルトコンストラクタ。
		/// </summary>
		public VPSUListBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// すべての使用中のリソースを消去。
		/// </summary>
		/// <param name="disposing"></param>
		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// key push material.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right )  
			{
				// A null or other Tag falls through, so arrows work until the owner draw has set
				// the Tag.
				if ( (string)this.Tag == "false" )
				{
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown (e);
		}

	}
}
