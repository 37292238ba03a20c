/*
 * Shows a fixed notice for the 비대면 exam with one OK button; that button is the AcceptButton and
 * returns DialogResult.OK when the form is shown as a dialog.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace Academy {

	/// <summary> 비대면 시험 유의사항 </summary>
	public class dlg유의사항_비대면 : Form {
		#region 디자이너 코드
		private System.ComponentModel.IContainer components = null;
		private Label		_TXT_Notice;
		private Button		_BT_OK;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this._TXT_Notice = new Label();
			this._BT_OK = new Button();
			this.SuspendLayout();
			// 
			// _TXT_Notice
			// 
			this._TXT_Notice.Location = new Point(15, 14);
			this._TXT_Notice.Name = "_TXT_Notice";
			this._TXT_Notice.Size = new Size(412, 100);
			this._TXT_Notice.TabIndex = 1;
			this._TXT_Notice.Text = "[비대면 시험 유의사항]\r\n\r\n1. 시험 중에는 화상 감독 화면을 끄지 마십시요.\r\n2. 시험 프로그램 외의 다른 프로그램은 실행하지 마십시요.\r\n3. 문제가 생기면 감독관에게 문의하십시요.";
			// 
			// _BT_OK
			// 
			this._BT_OK.DialogResult = DialogResult.OK;
			this._BT_OK.Location = new Point(308, 129);
			this._BT_OK.Name = "_BT_OK";
			this._BT_OK.Size = new Size(119, 25);
			this._BT_OK.TabIndex = 0;
			this._BT_OK.Text = "확   인";
			this._BT_OK.UseVisualStyleBackColor = true;
			// 
			// dlg유의사항_비대면
			// 
			this.AcceptButton = this._BT_OK;
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(442, 166);
			this.Controls.Add(this._TXT_Notice);
			this.Controls.Add(this._BT_OK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlg유의사항_비대면";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "유의사항";
			this.ResumeLayout(false);
		}
		#endregion

		#region 초기화
		public dlg유의사항_비대면() {
			InitializeComponent();
		}
		#endregion;
	}
}
