/*
 * Checks setup outcomes that need a fresh 설치 each: ExamConfig values edited through the 실행
 * callback, files placed beside the installer such as Finish.exm, a missing company folder, a
 * failed backup, reinstalling into the same data folder and a missing registry path. Each test
 * disposes its 설치 so the temporary tree and side files are removed.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Melralia.Academy.Exam.Util;
using Xunit;

namespace Academy.Tests {

	/// <summary> 시험정보와 설치 프로그램 옆의 파일에 따라 달라지는 작업 </summary>
	public class 작업_테스트 {
		/// <summary>
		/// Expected tail of SmartA's command line; tests append " /exm" unless Finish.exm sits
		/// beside the installer.
		/// </summary>
		private const string 인자 = " /cpa /sdb /dbi:1 /sbi:DIALOG.EXMLogin.BusinessDialog@DIALOG.AcademyLogin.dll";

		[Theory]
		[InlineData("3", "85", false, "제85회 almenix 세무회계 경진대회.lnk")]
		[InlineData("4", "85", false, "제85회 병원회계 실무 경진대회.lnk")]
		[InlineData("1", "TEST", false, "사전테스트 FAT 2급 자격시험.lnk")]
		[InlineData("1", "85", true, "(기출용)제85회 FAT 2급 자격시험.lnk")]
		public void 바로가기_이름은_구분과_회차와_기출용을_따른다(string 구분, string 회차, bool 기출용, string 이름) {
			using(설치 설치 = new 설치()) {
				if(기출용) {
					설치.옆파일("Finish.exm");
				}
				// The callback edits the loaded ExamConfig before the form is shown; for example
				// 구분 "3" with 회차 "85" must give "제85회 almenix 세무회계 경진대회.lnk".
				설치.실행(시험 => { 시험.구분 = 구분; 시험.회차 = 회차; });
				// The shortcut holds /exm exactly when Finish.exm is absent.
				Assert.Equal(!기출용, File.ReadAllText(설치.Desktop + "/" + 이름).Contains("/exm"));
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void 확인은_SmartA를_시험_인자로_실행한다(bool 기출용) {
			using(설치 설치 = new 설치()) {
				if(기출용) {
					설치.옆파일("Finish.exm");
				}
				설치.실행();
				Assert.Equal(설치.App + 인자 + (기출용 ? "" : " /exm") + "\n", 설치.확인_클릭());
			}
		}

		[Fact]
		public void 비대면_시험은_브라우저를_바꾸고_유의사항을_보인_뒤_실행한다() {
			using(설치 설치 = new 설치()) {
				설치.옆파일("FORM.SuperPlus.Browser_비대면.dll", "비대면");
				설치.파일(설치.App + "/FORM.SuperPlus.Browser.dll", "대면");
				설치.실행(시험 => 시험.비대면 = "1");
				Assert.Equal("비대면", File.ReadAllText(설치.App + "/FORM.SuperPlus.Browser.dll"));

				bool 유의사항 = false;
				// The Timer ticks on the UI thread while 확인_클릭 pumps DoEvents, so it can find the
				// notice by form name and press OK, letting SmartA start.
				using(Timer timer = new Timer()) {
					timer.Tick += (s, e) => {
						Form dlg = Application.OpenForms["dlg유의사항_비대면"];
						if(dlg != null) {
							유의사항 = true;
							dlg.AcceptButton.PerformClick();
						}
					};
					timer.Start();
					Assert.EndsWith("/exm\n", 설치.확인_클릭());
				}
				Assert.True(유의사항);
			}
		}

		[Fact]
		public void 문제데이터에_회사코드_폴더가_없으면_설치를_멈춘다() {
			using(설치 설치 = new 설치()) {
				// Company code 9999 has no folder in the problem data, so setup stops after
				// placing the 3001 data but before Setup.dll, leaving 확인 disabled.
				설치.실행(시험 => 시험.회사코드1 = "9999");
				Assert.True(File.Exists(설치.Data + "/3001/EXAM/Q01.dat"));
				Assert.False(File.Exists(설치.Data + "/Setup.dll"));
				Assert.False(설치.확인.Enabled);
			}
		}

		[Fact]
		public void 백업하지_못하면_문제데이터_폴더를_지우지_않고_설치를_멈춘다() {
			using(설치 설치 = new 설치())
			using(Timer timer = new Timer()) {
				설치.파일(설치.Data + "/current.dat");
				// A file at the backup path makes backing up fail; the timer closes any window
				// other than the main form and records that one appeared.
				설치.파일(설치.Backup, "지우지 못한 백업");
				bool 오류 = false;
				timer.Tick += (s, e) => {
					foreach(Form form in Application.OpenForms) {
						if(form != 설치.Form) {
							오류 = true;
							form.Invoke((MethodInvoker)form.Close);
							break;
						}
					}
				};
				timer.Start();
				설치.실행();
				Assert.True(File.Exists(설치.Data + "/current.dat"));
				Assert.False(설치.확인.Enabled);
				Assert.True(오류);
			}
		}

		[Fact]
		public void 이전과_같은_폴더에_설치해도_옆_폴더의_파일은_남는다() {
			using(설치 설치 = new 설치()) {
				설치.파일(설치.Root + "/new/REPORT/report.txt", "보고서");
				// Points the old data path at the new Data folder itself.
				Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Melralia\Academy", "수험정보_문제데이터경로", 설치.Data);
				설치.실행();
				Assert.Equal("보고서", File.ReadAllText(설치.Root + "/new/REPORT/report.txt"));
			}
		}

		[Fact]
		public void 문제데이터경로_설정이_없으면_예외를_던진다() {
			// CreateSubKey opens or creates the key, and false keeps DeleteValue from throwing
			// when the value is already absent.
			Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Melralia\Academy").DeleteValue("수험정보_문제데이터경로", false);
			Assert.Throws<KeyNotFoundException>(() => RepositoryHelper.GetItemValue(RepositoryHelper.ITEM_KEY.수험정보_문제데이터경로));
		}
	}
}
