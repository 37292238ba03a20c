using System;
using System.Windows.Forms;

namespace Academy {

	static class Program {
		/// <summary> 설치 프로그램 시작 (SmartA 폴더, 문제데이터 폴더, 백업 폴더) </summary>
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Needs all three arguments; fewer throws IndexOutOfRangeException before any window
			// opens.
			Application.Run(new MainForm(args[0], args[1], args[2]));
		}
	}
}
