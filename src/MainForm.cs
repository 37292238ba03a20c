/*
 * Reads ExamConfig from ExamNumberInfo.xml beside the executable, builds a fixed, centered dialog,
 * and adds one Page_Setup control, built from the app, data and backup paths, as its only child.
 */
using System;

using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using Melralia.Academy.Exam.Util;

namespace Academy {

	public class MainForm : Form {
		#region 멤버변수
		public ExamConfig	_ExamConfig	;
		#endregion;

		#region 디자이너 코드
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(442, 166);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "문제데이터 설치";
			this.ResumeLayout(false);
		}
		#endregion

		#region 초기화
		public MainForm(string app_Path, string db_Path, string db_path_backup) {
			using(StreamReader reader = new StreamReader(Path.Combine(Application.StartupPath, "ExamNumberInfo.xml"))) {
				// A missing or malformed ExamNumberInfo.xml throws here, before any UI is created.
				_ExamConfig = (ExamConfig)new XmlSerializer(typeof(ExamConfig)).Deserialize(reader);
			}

			InitializeComponent();

			this.Controls.Add(new Page_Setup(app_Path, db_Path, db_path_backup));
		}
		#endregion;
	}
}
