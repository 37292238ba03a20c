/*
 * Runs one shared installation and checks its separate results. 설치된_환경 seeds the temporary tree
 * with a running SDB_Server process, old data and report folders, old and new program files, and
 * desktop shortcuts, then runs setup once. IClassFixture gives that same instance to every 설치_테스트
 * fact, so the facts only inspect the files and state setup left behind.
 */
using System.Diagnostics;
using System.IO;

using Xunit;

namespace Academy.Tests {

	/// <summary> 한 번의 설치로 각 작업을 확인한다. </summary>
	public class 설치된_환경 : 설치 {
		public readonly Process SDB_Server;
		public readonly bool 확인_사용가능;

		public 설치된_환경() {
			// SDB_Server is a copy of /bin/sleep told to sleep 600 seconds, so it stays alive
			// unless setup stops it by name; SDB_Server를_종료한다 allows it 5 seconds to exit.
			File.Copy("/bin/sleep", Root + "/SDB_Server");
			SDB_Server = Process.Start(Root + "/SDB_Server", "600");

			파일(Root + "/old/REPORT/report.txt", "보고서");
			파일(Root + "/old/DATA_EXT/ext.dat");
			파일(Root + "/old/DATA2/data2.dat");
			파일(Data + "/current.dat");
			파일(Backup + "/earlier.dat");
			파일(App + "/FORM.SABM0117.dll", "이전");
			옆파일("FORM.SABM0117.dll", "새");
			옆파일("FORM.SADM0103.dll", "새");
			파일(Desktop + "/이전 시험.lnk", "TargetPath=C:\\iplus_academy\\SmartA.exe");
			파일(Desktop + "/메모장.lnk", "TargetPath=C:\\Windows\\notepad.exe");

			실행();
			// Read once, right after setup finishes, so the fact sees the button exactly as setup
			// left it.
			확인_사용가능 = 확인.Enabled;
		}
	}

	public class 설치_테스트 : IClassFixture<설치된_환경> {
		private readonly 설치된_환경 _설치;
		private const string 바로가기 = "/제85회 FAT 2급 자격시험.lnk";

		public 설치_테스트(설치된_환경 설치) {
			_설치 = 설치;
		}

		[Fact]
		public void 설치하면_문제데이터와_확인버튼과_바로가기가_준비된다() {
			Assert.True(File.Exists(_설치.Data + "/3001/EXAM/Q01.dat"));
			Assert.True(_설치.확인_사용가능);
			Assert.True(File.Exists(_설치.Desktop + 바로가기));
		}

		[Fact]
		public void SDB_Server를_종료한다() {
			Assert.True(_설치.SDB_Server.WaitForExit(5000));
		}

		[Fact]
		public void 문제데이터_폴더를_구성한다() {
			Assert.Equal("보고서", File.ReadAllText(_설치.Root + "/new/REPORT/report.txt"));
			Assert.True(File.Exists(_설치.Root + "/new/DATA_EXT/ext.dat"));
			// DATA2 is not carried over; the old DATA contents move into DATA_BACKUP, replacing
			// the earlier backup, and DATA no longer holds them.
			Assert.False(Directory.Exists(_설치.Root + "/new/DATA2"));
			Assert.True(File.Exists(_설치.Backup + "/current.dat"));
			Assert.False(File.Exists(_설치.Backup + "/earlier.dat"));
			Assert.False(File.Exists(_설치.Data + "/current.dat"));
		}

		[Fact]
		public void 프로그램_파일을_복사한다() {
			string app = _설치.App;
			Assert.True(File.Exists(app + "/ExamNumberInfo.xml"));
			Assert.True(File.Exists(app + "/Melralia.Academy.Exam.Util.dll"));
			Assert.Equal("새", File.ReadAllText(app + "/FORM.SABM0117.dll"));
			// Only FORM.SABM0117.dll, which already existed in App, is replaced by the side file;
			// FORM.SADM0103.dll is expected not to be copied.
			Assert.False(File.Exists(app + "/FORM.SADM0103.dll"));
			Assert.True(File.Exists(_설치.Data + "/KteMain.cfg"));
			Assert.True(File.Exists(_설치.Data + "/Setup.dll"));
			// The regasm stub logs its arguments, so this pins a single /s registration of
			// DIALOG.AcademyLogin.dll.
			Assert.Equal("/s DIALOG.AcademyLogin.dll\n", File.ReadAllText(app + "/regasm.log"));
			Assert.False(File.Exists(_설치.Data + "/3001/ANSWERPAPER.dat"));
		}

		[Fact]
		public void 이전_바로가기를_지우고_시험_바로가기를_만든다() {
			Assert.False(File.Exists(_설치.Desktop + "/이전 시험.lnk"));
			Assert.True(File.Exists(_설치.Desktop + "/메모장.lnk"));
			string text = File.ReadAllText(_설치.Desktop + 바로가기);
			Assert.Contains("TargetPath=" + _설치.App + "\\SmartA.exe", text);
			Assert.Contains("WorkingDirectory=" + _설치.App + "\n", text);
			Assert.Contains("@DIALOG.AcademyLogin.dll /exm", text);
			Assert.Equal(text, File.ReadAllText(_설치.Data + 바로가기));
		}
	}
}
