using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Melralia.Academy.Exam.Util;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Academy.Tests {

	/// <summary> 임시 폴더에 SmartA 폴더, 이전 문제데이터 폴더, 바탕화면을 준비하고 설치 화면을 띄운다. </summary>
	public class 설치 : IDisposable {
		/// <summary>
		/// A fresh root per instance keeps each test's folders apart.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "academy-" + Guid.NewGuid().ToString("N"));
		public string App		{ get { return Root + "/SmartA"; } }
		public string Data		{ get { return Root + "/new/DATA"; } }
		public string Backup	{ get { return Root + "/new/DATA_BACKUP"; } }
		public string Desktop	{ get { return Root + "/home/Desktop"; } }
		public MainForm Form;
		private readonly List<string> _옆파일 = new List<string>();

		/// <summary> dotnet test는 SDK의 testhost를 실행하므로, Application.StartupPath가 Academy.exe의 폴더가 되도록 프로세스의 첫 인자를 바꾼다. </summary>
		[DllImport("__Internal")]
		private static extern int mono_runtime_set_main_args(int argc, string[] argv);

		static 설치() {
			// Runs once before any instance, so every later Application.StartupPath read sees this
			// first argument.
			mono_runtime_set_main_args(1, new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Academy.exe") });
		}

		public 설치() {
			foreach(string dir in new string[] { App, Desktop, Root + "/old/DATA" }) {
				Directory.CreateDirectory(dir);
			}
			foreach(string stub in new string[] { "SmartA.exe", "regasm.exe" }) {
				// The stubs folder beside the tests provides these; the tests later read
				// SmartA.log and regasm.log from App.
				File.Copy(Path.Combine(Application.StartupPath, "stubs", stub), Path.Combine(App, stub));
			}
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
			// This per-user value is shared by every test, which is one reason the assembly
			// disables parallel runs.
			Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Melralia\Academy", "수험정보_문제데이터경로", Root + "/old/DATA");
		}

		/// <summary> 파일을 만든다. </summary>
		public static string 파일(string path, string text = "") {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary> 설치 프로그램 옆에 파일을 둔다. 끝나면 지운다. </summary>
		public void 옆파일(string name, string text = "") {
			// Files beside the installer are shared by all instances, so each is recorded and
			// deleted in Dispose.
			_옆파일.Add(파일(Path.Combine(Application.StartupPath, name), text));
		}

		/// <summary> 설치 화면을 띄우고 설치가 끝날 때까지 기다린다. </summary>
		public void 실행(Action<ExamConfig> 시험정보 = null) {
			Form = new MainForm(App, Data, Backup);
			시험정보?.Invoke(Form._ExamConfig);
			Form.Show();
			ProgressBar bar = (ProgressBar)Form.Controls[0].Controls["_progressBar"];
			// Setup counts as done when the progress bar reaches its maximum; Page_Setup must hold
			// a control named _progressBar.
			기다림(() => bar.Value == bar.Maximum);
		}

		public Button 확인 { get { return (Button)Form.Controls[0].Controls["_BT_Next"]; } }

		/// <summary> 확인을 누르고 SmartA가 실행되면 그 기록을 돌려준다. </summary>
		public string 확인_클릭() {
			확인.PerformClick();
			// Waiting for the trailing newline avoids reading a half-written log.
			기다림(() => File.Exists(App + "/SmartA.log") && File.ReadAllText(App + "/SmartA.log").EndsWith("\n"));
			return File.ReadAllText(App + "/SmartA.log");
		}

		public static void 기다림(Func<bool> 조건) {
			// At most 3000 polls of 10 ms, about 30 seconds, pumping messages so the form keeps
			// working.
			for(int i = 0; i < 3000 && !조건(); i++) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Xunit.Assert.True(조건(), "시간 초과");
		}

		public void Dispose() {
			Form.Dispose();
			_옆파일.ForEach(File.Delete);
			Directory.Delete(Root, true);
		}
	}
}
