/*
 * Installs exam data and supporting files from the folder this program runs from, and shows the
 * progress on a small page. When the page loads it starts a BackgroundWorker that runs three steps
 * in order: DataBase_Setup, then Copy_DLL, then MakeShortcut. Each step runs only if the one
 * before it returned true. The worker reports progress percentages, and a 100 ms timer moves the
 * bar toward the latest target one step at a time. When the work succeeds, the confirm button is
 * enabled; clicking it launches the installed executable and then exits the application.
 */
using System;

using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Melralia.Academy.Exam.Util;

using IWshRuntimeLibrary;

namespace Academy {

	public class Page_Setup : UserControl {
		#region 멤버변수
		/// <summary>
		/// Folder holding the installed executable and its DLLs; Copy_DLL deletes, replaces and
		/// registers files here.
		/// </summary>
		private string		_APP_Path			;
		/// <summary>
		/// Data folder that is rebuilt from DATA.rar on every run; its previous contents are moved
		/// to _DB_Path_BackUp first.
		/// </summary>
		private string		_DB_Path			;
		private string		_DB_Path_BackUp		;
		/// <summary>
		/// Progress target for the timer. The timer calls PerformStep only while the bar's Value is
		/// below this number.
		/// </summary>
		private int			MaxStep				= 0;
		/// <summary>
		/// Starts true and becomes false when Finish.exm sits next to this program. It selects the
		/// launch arguments, the shortcut file name and the error message texts.
		/// </summary>
		private bool		IsExm				= true;
		private BackgroundWorker			backWork;
		private System.Windows.Forms.Timer	m_Timer;
		#endregion;

		#region 디자이너 코드
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Stays disabled until the worker completes successfully, so the target cannot be launched
		/// from a half-finished install.
		/// </summary>
		private Button		_BT_Next;
		private ProgressBar	_progressBar;
		private Label		_TXT_State;
		private Label		_TXT_Message;
		private Label		_TXT_ERROR;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this._BT_Next = new Button();
			this._progressBar = new ProgressBar();
			this._TXT_State = new Label();
			this._TXT_Message = new Label();
			this._TXT_ERROR = new Label();
			this.SuspendLayout();
			// 
			// _BT_Next
			// 
			this._BT_Next.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._BT_Next.Enabled = false;
			this._BT_Next.Location = new Point(308, 129);
			this._BT_Next.Name = "_BT_Next";
			this._BT_Next.Size = new Size(119, 25);
			this._BT_Next.TabIndex = 0;
			this._BT_Next.Text = "확   인";
			this._BT_Next.UseVisualStyleBackColor = true;
			this._BT_Next.Click += new EventHandler(this._BT_Next_Click);
			// 
			// _progressBar
			// 
			this._progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._progressBar.Location = new Point(15, 39);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new Size(412, 25);
			this._progressBar.Step = 1;
			this._progressBar.TabIndex = 4;
			// 
			// _TXT_State
			// 
			this._TXT_State.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._TXT_State.Location = new Point(18, 14);
			this._TXT_State.Name = "_TXT_State";
			this._TXT_State.Size = new Size(407, 23);
			this._TXT_State.TabIndex = 5;
			this._TXT_State.Text = "상태메시지";
			// 
			// _TXT_Message
			// 
			this._TXT_Message.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._TXT_Message.Location = new Point(142, 74);
			this._TXT_Message.Name = "_TXT_Message";
			this._TXT_Message.Size = new Size(285, 45);
			this._TXT_Message.TabIndex = 6;
			this._TXT_Message.Text = "설치가 완료되었습니다.\r\n\r\n[확인]버튼을 누르면 프로그램이 자동실행됩니다.";
			this._TXT_Message.Visible = false;
			// 
			// _TXT_ERROR
			// 
			this._TXT_ERROR.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._TXT_ERROR.Location = new Point(9, 133);
			this._TXT_ERROR.Name = "_TXT_ERROR";
			this._TXT_ERROR.Size = new Size(329, 21);
			this._TXT_ERROR.TabIndex = 7;
			this._TXT_ERROR.Text = "오류내용";
			this._TXT_ERROR.Visible = false;
			// 
			// Page_Setup
			// 
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._TXT_State);
			this.Controls.Add(this._TXT_Message);
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._BT_Next);
			this.Controls.Add(this._TXT_ERROR);
			this.Name = "Page_Setup";
			this.Size = new Size(442, 166);
			this.Load += new EventHandler(this.Page_Setup_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region 초기화	
		/// <summary>
		/// The three paths are stored before InitializeComponent runs; nothing reads them until the
		/// Load event fires.
		/// </summary>
		public Page_Setup(string app_Path, string db_Path,string db_path_backup) {
			_APP_Path		= app_Path;
			_DB_Path		= db_Path;
			_DB_Path_BackUp = db_path_backup;

			// Worker-thread code passes this delegate to Control.Invoke, so the error label is
			// only written on the UI thread.
			myErrorReport	= new ErrorReport(ErrorReportMethod);

			InitializeComponent();
		}

		/// <summary>
		/// ErrorReport delegate
		/// </summary>
		public delegate void ErrorReport(string message);
		public ErrorReport myErrorReport;
		public void ErrorReportMethod(string message) {
			this._TXT_ERROR.Text = message;
		}

		/// <summary> Load시 필요기능을 동작 </summary>
		private void Page_Setup_Load(object sender, EventArgs e) {
			// A Finish.exm marker in the startup folder switches the whole install into the
			// non-/exm mode.
			if(System.IO.File.Exists(Application.StartupPath + "\\Finish.exm")) {
				IsExm = false;
			}

			m_Timer = new System.Windows.Forms.Timer();
			// With Step = 1 and a 100 ms tick, the bar rises by about 10 units per second. A jump
			// from 20 to 30 therefore takes roughly one second.
			m_Timer.Interval = 100;
			m_Timer.Tick += new EventHandler(timer_Tick);
			m_Timer.Start();


			//백그라운드 작업
			backWork = new BackgroundWorker();
			// Progress reporting is required because every step reports through ReportProgress,
			// and that call throws unless this flag is set.
			backWork.WorkerReportsProgress = true;
			backWork.DoWork				 += new DoWorkEventHandler(backWork_DoWork);
			backWork.RunWorkerCompleted	 += new RunWorkerCompletedEventHandler(backWork_RunWorkerCompleted);
	
			backWork.ProgressChanged		 += new ProgressChangedEventHandler(backWork_ProgressChanged);
			// Handlers are attached before the worker is started, so the first report at 10 is not
			// missed.
			backWork.RunWorkerAsync();
		}

		private void timer_Tick(object sender, EventArgs e) {
			if(_progressBar.Value < MaxStep) {
				_progressBar.PerformStep();
			}
		}


		#endregion;

		#region 이벤트 처리

		/// <summary>
		/// SmartA 파일이 있는지 확인 후 SmartA실행.
		/// </summary>
		private void _BT_Next_Click(object sender, EventArgs e) {
			// When the executable is missing, only a message is shown, and the code still reaches
			// Application.Exit below.
			if(!System.IO.File.Exists(_APP_Path + "\\SmartA.exe")) {
				if(IsExm) {
					MessageBox.Show("아이플러스 아카데미 버젼이 최신이 아닙니다.\n감독관에게 문의하십시요.\n\n(오류 : SmartA.exe 파일이 없습니다.)", "설치오류");
				} else {
					MessageBox.Show("아이플러스 아카데미 버젼이 최신이 아닙니다.\n재설치 및 업데이트를 하십시요.\n\n(오류 : SmartA.exe 파일이 없습니다.)", "설치오류");
				}
			} else {
				//비대면 여부에 따른 유의사항 팝업창!!
				ExamConfig examConfig = ((MainForm)this.Parent)._ExamConfig;

				// When 비대면 is "1", a modal notice dialog must be closed before the process is
				// launched.
				if(examConfig.비대면 == "1") {
					//비대면 체크시
					dlg유의사항_비대면 _dlg = new dlg유의사항_비대면();
					_dlg.ShowDialog();
				}

				// SmartA 실행
				ProcessStartInfo procInfo = new ProcessStartInfo(_APP_Path + "\\SmartA.exe");
				if(IsExm) {
					// These arguments must match the ones MakeShortcut writes into the desktop
					// shortcut; /exm is present only when IsExm is true.
					procInfo.Arguments = "/cpa /sdb /dbi:1 /sbi:DIALOG.EXMLogin.BusinessDialog@DIALOG.AcademyLogin.dll /exm ";
				} else {
					procInfo.Arguments = " /cpa /sdb /dbi:1 /sbi:DIALOG.EXMLogin.BusinessDialog@DIALOG.AcademyLogin.dll ";
				}
				procInfo.UseShellExecute = false;
				// The launched process's output is redirected, but nothing here reads it before
				// the installer exits.
				procInfo.RedirectStandardOutput = true;
				procInfo.WorkingDirectory = _APP_Path;
				procInfo.CreateNoWindow = true;

				try {
					Process.Start(procInfo);
				} catch(Win32Exception) {
					MessageBox.Show("  문제데이터화일(TAT1, TAT2, FAT1, FAT2).exe에서 \n  마우스 우클릭하여 관리자권한으로 실행하여 설치하여 주십시오.", "실행오류", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
				} catch(Exception) {
					MessageBox.Show("  실행에 실패하였습니다.\n  감독관에게 문의하시기 바랍니다.", "실행오류", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			// Exit runs on every path: after a launch, after a failed launch, and when the
			// executable is missing.
			Application.Exit();
		}

		#endregion;

		#region 백그라운드 작업
		private void backWork_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// A negative percentage (Copy_DLL sends -1) only updates the status text. For a value
			// of 0 or more, the bar first jumps to the old target and then the target moves. For
			// example, reports of 20 then 30 set Value to 20, and the timer then walks the bar up
			// to 30.
			if(e.ProgressPercentage >= 0) {
				_progressBar.Value	= MaxStep;
				MaxStep				= e.ProgressPercentage;
			}
			_TXT_State.Text = e.UserState.ToString();
		}

		private void backWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Only a true result enables the button and shows the completion message; otherwise
			// the button stays disabled.
			if((bool)e.Result == true) {
				_BT_Next.Enabled	= true;
				_TXT_State.Text		= "정상적으로 설치 되었습니다";
				_TXT_Message.Visible = true;
			}
			backWork.Dispose();
			m_Timer.Stop();
			// The bar is forced to its Maximum whether or not the work succeeded, and the timer is
			// stopped so it no longer steps.
			_progressBar.Value	= _progressBar.Maximum;
			_BT_Next.Focus();
		}

		private void backWork_DoWork(object sender, DoWorkEventArgs e) {
			bool returnValue = false;

			backWork.ReportProgress(10, "설치 준비중...");

			#region SDB_Server 프로세스가 실행 중이면 종료시킨다.

			// The process named SDB_Server is stopped before any data files are touched.
			Manager.StopProcess("SDB_Server", false);

			#endregion
			// The && chain short-circuits: shortcuts are made only after the data and DLL steps
			// succeed, and e.Result stays false otherwise.
			if(DataBase_Setup()) {
				if(Copy_DLL()) {
					returnValue = MakeShortcut();
				}
			}

			e.Result = returnValue;
		}
		#endregion;

		#region private support 함수
		private bool DataBase_Setup() {
			bool returnValue = false;
			try {
				// Runs on the worker thread. Progress goes through ReportProgress, and the error
				// label is reached only through Invoke in the catch block below.
				backWork.ReportProgress(20, System.IO.Path.GetFullPath(_DB_Path + "\\..") + "\\ 폴더 생성중...");
				ExamConfig ExamInfo = ((MainForm)this.Parent)._ExamConfig;
				#region DB폴더의 구조를 문제데이터의 압축파일을 풀기전에 문제데이터 최상위 폴더에 동일한 구조로 생성

				try {
					string strNewDbPath1 = "";
					// The previous data path is read from stored settings. The folder tree under
					// its parent is mirrored under the parent of _DB_Path.
					string strOldDbPath1 = RepositoryHelper.GetItemValue(RepositoryHelper.ITEM_KEY.수험정보_문제데이터경로);
					// Lists every directory below the old parent, recursively, and iterates them
					// in turn.
					string[] dirs = Directory.GetDirectories(System.IO.Path.GetFullPath(strOldDbPath1 + @"\.."), ".", SearchOption.AllDirectories);
					foreach(string dir in dirs) {
						DirectoryInfo diSource = new DirectoryInfo(System.IO.Path.GetFullPath(dir));
						// A folder is mirrored when its upper-cased path lacks "DATA" or contains
						// "DATA_EXT". For example, ...\CONFIG and ...\DATA_EXT are copied, while
						// ...\DATA is skipped because DATA.rar refills it.
						if(!dir.ToUpper().Contains("DATA") || dir.ToUpper().Contains("DATA_EXT")) {
							// Swaps the old parent prefix for the new parent. For example, with
							// old C:\A\DB and new D:\B\DB, C:\A\CFG becomes D:\B\CFG.
							strNewDbPath1 = System.IO.Path.GetFullPath(dir.Replace(System.IO.Path.GetFullPath(strOldDbPath1 + @"\.."), System.IO.Path.GetFullPath(_DB_Path + "\\..")));
							if(!Directory.Exists(strNewDbPath1))
								Directory.CreateDirectory(strNewDbPath1);
							else
								setFolderAttributes(strNewDbPath1);

							try {
								foreach(FileInfo fiSource in diSource.GetFiles()) {
									try {
										// The existing target file is deleted only when the target
										// and source folders differ. When both paths name the same
										// folder, the delete is skipped and the copy fails quietly
										// instead of destroying the source.
										if(File.Exists(strNewDbPath1 + "\\" + fiSource.Name) && string.Compare(strNewDbPath1, diSource.FullName, true) != 0)
											File.Delete(strNewDbPath1 + "\\" + fiSource.Name);
										File.Copy(fiSource.FullName, strNewDbPath1 + "\\" + fiSource.Name);
									} catch {
									}
								}
							} catch {
							}
						}
					}
				} catch {
				}
				#endregion

				backWork.ReportProgress(30, _DB_Path_BackUp + "\\ 백업폴더 삭제중...");
				#region 백업폴더 삭제
				try {
					if(Directory.Exists(_DB_Path_BackUp)) {
						// Attributes are cleared throughout the backup tree before deleting,
						// because read-only files would make the deletes fail.
						setFolderAttributes(_DB_Path_BackUp);
						DirectoryInfo subdi = new DirectoryInfo(_DB_Path_BackUp);

						if(subdi.Exists) {
							DirectoryInfo diDestination = new DirectoryInfo(_DB_Path_BackUp);
							FileInfo[] fis1 = diDestination.GetFiles();
							foreach(FileInfo fi in fis1) {
								try {
									File.Delete(fi.FullName);
								} catch(Exception) {
								}
							}
							string[] dirs = Directory.GetDirectories(_DB_Path_BackUp);
							foreach(string dir in dirs) {
								diDestination = new DirectoryInfo(dir);
								FileInfo[] fis = diDestination.GetFiles();
								foreach(FileInfo fi in fis) {
									try {
										File.Delete(fi.FullName);
									} catch(Exception) {
									}
								}
							}
							// Files at the top level and one level down were deleted one by one,
							// each ignoring its own errors; this recursive delete then removes
							// everything that remains.
							subdi.Delete(true);
						}
					}
				} catch {
				}
				#endregion

				backWork.ReportProgress(40, _DB_Path_BackUp + "\\ 폴더 백업중...");
				// Directory.Move fails if the destination exists, which is why the old backup was
				// removed above. After the move, _DB_Path no longer exists.
				if(Directory.Exists(_DB_Path))
					Directory.Move(_DB_Path, _DB_Path_BackUp);

				backWork.ReportProgress(45, _DB_Path + "\\ 폴더 삭제중...");
				#region 문제데이터 폴더 내부 파일 삭제
				try {
					// After a successful move this branch is skipped. It only clears a data folder
					// that is still present, for example when the backup path was missing.
					if(Directory.Exists(_DB_Path)) {
						setFolderAttributes(_DB_Path);
						DirectoryInfo subdi = new DirectoryInfo(_DB_Path);

						if(subdi.Exists) {
							DirectoryInfo diDestination = new DirectoryInfo(_DB_Path);
							FileInfo[] fis1 = diDestination.GetFiles();
							foreach(FileInfo fi in fis1) {
								try {
									File.Delete(fi.FullName);
								} catch(Exception) {
								}
							}
							string[] dirs = Directory.GetDirectories(_DB_Path);
							foreach(string dir in dirs) {
								diDestination = new DirectoryInfo(dir);
								FileInfo[] fis = diDestination.GetFiles();
								foreach(FileInfo fi in fis) {
									try {
										File.Delete(fi.FullName);
									} catch(Exception) {
									}
								}
							}
							subdi.Delete(true);
						}
					}

					if(!Directory.Exists(_DB_Path))
						Directory.CreateDirectory(_DB_Path);
				} catch {
					// Whether clearing succeeded or threw, the data folder must exist before
					// extraction.
					if(!Directory.Exists(_DB_Path))
						Directory.CreateDirectory(_DB_Path);
				}
				#endregion

				backWork.ReportProgress(70, _DB_Path + "\\ 파일 복사중...");
				#region 새로날라온 파일 풀기

				// 자식프로세스 만들기
				ProcessStartInfo procInfo = new ProcessStartInfo("UnRAR.exe");
				// "x -o+" extracts with full paths and overwrites existing files. The trailing
				// backslash is trimmed because "path\" followed by a quote would escape the
				// closing quote. A null path becomes an empty string.
				procInfo.Arguments = string.Format("x -o+ DATA.rar \"{0}\"", (_DB_Path ?? "").TrimEnd('\\'));
				procInfo.UseShellExecute = false;
				procInfo.RedirectStandardOutput = true;
				// DATA.rar is resolved against this program's startup folder, not against
				// _DB_Path.
				procInfo.WorkingDirectory = Application.StartupPath;
				procInfo.CreateNoWindow = true;

				// 실행
				Process proc = Process.Start(procInfo);
				// output를 읽는다.
				proc.StandardOutput.ReadToEnd();
				// 실행 종료를 기다린다.
				proc.WaitForExit();
				// 닫는다.
				proc.Close();
				#endregion

				#region 새로받은 문제들이 실제 존재하는지를 체크..

				// Success depends only on a folder named by 회사코드1 existing under _DB_Path after
				// extraction. A failed unpack leaves it missing and returns false.
				if(System.IO.Directory.Exists(string.Format(@"{0}\{1}", _DB_Path, ExamInfo.회사코드1)))
					returnValue = true;

				#endregion
			} catch(Exception ex) {
				// Invoke runs the delegate on the label's UI thread, putting only the message on
				// the label; the message box shows the full exception.
				this._TXT_ERROR.Invoke(this.myErrorReport, ex.Message);
				MessageBox.Show(ex.ToString());
			}

			return returnValue;
		}

		private bool Copy_DLL() {
			bool returnValue = false;
			// The exam settings are read from the parent form up front; the 비대면 flag chooses which
			// browser DLL is copied below.
			ExamConfig ExamInfo = ((MainForm)this.Parent)._ExamConfig;
			try {
				#region 이전에 받은 설치파일들 삭제
				// DIALOG.AcademyLogin.dll and the two other files are removed from the application
				// folder. Later steps put fresh copies back.
				string[] strFileNames = new string[] {
                      "DIALOG.AcademyLogin.dll",
                      "Melralia.Academy.Exam.Util.dll",
                      "ExamNumberInfo.xml"
                  };
				foreach(string strFileName in strFileNames) {
					try {
						if(System.IO.File.Exists(System.IO.Path.Combine(_APP_Path, strFileName))) {
							System.IO.File.Delete(System.IO.Path.Combine(_APP_Path, strFileName));
						}
					} catch {
					}
				}
				#endregion

				#region 기존 폼파일 수정
				try {
					string strDestFileName = "FORM.SABM0117.dll";
					System.IO.FileInfo File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					System.IO.FileInfo DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					// A form DLL is replaced only when both the source copy and the installed copy
					// exist, so files missing from the application folder are never added.
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0103.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0104.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0107.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0109.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0112.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					strDestFileName = "FORM.SADM0113.dll";
					File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDestFileName));
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					if(File2.Exists && DestFile2.Exists) {
						DestFile2.Delete();
						File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDestFileName));
					}

					string strDel2FileName		= "FORM.SuperPlus.Browser.dll";
					string strDel2FileName_Dae	= "FORM.SuperPlus.Browser_비대면.dll";
					DestFile2 = new System.IO.FileInfo(System.IO.Path.Combine(_APP_Path, strDel2FileName));
					// With 비대면 "1", the variant DLL is copied under its own name and then renamed
					// to the standard name, so the installed file keeps one fixed name in either
					// mode.
					if(ExamInfo.비대면 == "1") {
						File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDel2FileName_Dae));
						if(File2.Exists && DestFile2.Exists) {
							DestFile2.Delete();
							File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDel2FileName_Dae));
							System.IO.File.Move(System.IO.Path.Combine(_APP_Path, strDel2FileName_Dae), System.IO.Path.Combine(_APP_Path, strDel2FileName));
						}
					} else {
						File2 = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strDel2FileName));
						if(File2.Exists && DestFile2.Exists) {
							DestFile2.Delete();
							File2.CopyTo(System.IO.Path.Combine(_APP_Path, strDel2FileName));
						}
					}
				} catch {
				}



				#endregion

				#region 신규 Melralia.Academy파일 처리
				DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
				// Files matching DIALOG.Academy*.dll overwrite their counterparts in the
				// application folder. This restores DIALOG.AcademyLogin.dll, which was deleted
				// above and is needed by regasm below.
				foreach(FileInfo fiSource in di.GetFiles("DIALOG.Academy*.dll")) {
					// A -1 percentage changes only the status text, leaving the bar target
					// unchanged.
					backWork.ReportProgress(-1, string.Format(@"복사중 : {0}", fiSource.Name));
					fiSource.CopyTo(System.IO.Path.Combine(_APP_Path, fiSource.Name), true);
				}
				#endregion

				#region KteMain.cfg 파일 처리

				FileInfo fiData = new FileInfo(System.IO.Path.Combine(Application.StartupPath, @"KteMain.cfg"));
				backWork.ReportProgress(-1, string.Format(@"복사중 : {0}", fiData.Name));
				// KteMain.cfg has no existence check; if it is missing, CopyTo throws and the
				// whole step returns false.
				fiData.CopyTo(System.IO.Path.Combine(_DB_Path, "KteMain.cfg"), true);

				#endregion
				
				#region
				string strNewAddressPath = _APP_Path + "\\newaddress\\";
				if(!Directory.Exists(strNewAddressPath)) {
					Directory.CreateDirectory(strNewAddressPath);
				}

				// Every .mdb file in the startup folder is copied into the newaddress subfolder,
				// overwriting existing copies.
				foreach(FileInfo fiSource in di.GetFiles("*.mdb")) {
					backWork.ReportProgress(-1, string.Format(@"복사중 : {0}", fiSource.Name));
					fiSource.CopyTo(System.IO.Path.Combine(strNewAddressPath, fiSource.Name), true);
				}
				#endregion

				#region 하이드파일 처리

				strFileNames = new string[] {
                      "Melralia.Framework.Compress.dll",
                      "Melralia.Academy.Exam.Util.dll",
                      "ExamNumberInfo.xml"
                  };
				foreach(string strFileName in strFileNames) {
					fiData = new FileInfo(System.IO.Path.Combine(Application.StartupPath, strFileName));
					if(System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, strFileName))) {
						backWork.ReportProgress(-1, string.Format(@"복사중 : {0}", fiData.Name));

						// These files are copied only when absent at the destination. Two of them
						// were deleted at the start of this method, so they are always refreshed,
						// while Melralia.Framework.Compress.dll keeps any installed copy.
						if(System.IO.File.Exists(System.IO.Path.Combine(_APP_Path, strFileName)) == false) {
							fiData.CopyTo(System.IO.Path.Combine(_APP_Path, strFileName), true);
						}
					}
				}

				if(System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, @"Finish.exm")))
				{
					fiData = new FileInfo(System.IO.Path.Combine(Application.StartupPath, @"Finish.exm"));
					// The Finish.exm marker is also copied into the data folder whenever it exists
					// in the startup folder.
					fiData.CopyTo(System.IO.Path.Combine(_DB_Path, @"Finish.exm"), true);
				}

				#endregion

				#region 콤포넌트 등록. FOR lOOP시간이 약간 걸림

				// The regasm.exe found in the application folder registers DIALOG.AcademyLogin.dll
				// silently (/s). Output is read to the end before WaitForExit so the child cannot
				// block on a full output pipe.
				ProcessStartInfo procInfo = new ProcessStartInfo(_APP_Path + @"\regasm.exe");
				procInfo.Arguments = @"/s DIALOG.AcademyLogin.dll";
				procInfo.UseShellExecute = false;
				procInfo.RedirectStandardOutput = true;
				procInfo.WorkingDirectory = _APP_Path;
				procInfo.CreateNoWindow = true;

				// 실행
				Process proc = Process.Start(procInfo);
				// output를 읽는다.
				proc.StandardOutput.ReadToEnd();
				// 실행 종료를 기다린다.
				proc.WaitForExit();
				// 닫는다.
				proc.Close();

				#endregion
				// An empty Setup.dll is created in the data folder.
				System.IO.File.Create(_DB_Path + "\\Setup.dll");
				// Success is recorded before the cleanup below, so an exception raised there still
				// leaves this method returning true.
				returnValue = true;

				#region 백업된 폴더 ANSWERPAPER.dat파일 삭제
				// For each subfolder, ANSWERPAPER.dat is deleted from its parent. With
				// _DB_Path\X\Y this removes the file from _DB_Path and from X, but not from Y.
				string[] dirs1 = Directory.GetDirectories(_DB_Path, ".", SearchOption.AllDirectories);
				foreach(string dir in dirs1) {
					try {
						if(System.IO.File.Exists(dir + @"\..\ANSWERPAPER.dat")) File.Delete(dir + @"\..\ANSWERPAPER.dat");
					} catch {
					}
				}
				#endregion
			} catch(Exception ex) {
				MessageBox.Show(ex.ToString());

				this._TXT_ERROR.Invoke(this.myErrorReport, ex.Message);
			}

			return returnValue;
		}

		private bool MakeShortcut() {
			// Starts as true and becomes false only when an exception reaches the outer catch.
			bool IsReturn = true;
			try {
				#region 바탕화면을 보고 아이플러스 버젼의 아이콘 경로가 아닌 아이콘 삭제

				// Old desktop shortcuts are removed before the new one is created, so repeat
				// installs do not pile up icons.
				CheckDesktopIcon();
				#endregion

				#region 바로가기 생성
				IWshRuntimeLibrary.WshShellClass objWS = new WshShellClass();
				ExamConfig ExamInfo = ((MainForm)this.Parent)._ExamConfig;

				string strSource = string.Format(@"{0}\제{1}회 {2} 자격시험.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), ExamInfo.회차, ExamInfo.급수명);
				string strSource1 = string.Format(@"{0}\제{1}회 {2} 자격시험.lnk", _DB_Path, ExamInfo.회차, ExamInfo.급수명);
				// 구분 "3" and "4" get their own names. Otherwise 회차 "TEST" gets the pre-test name,
				// and any other value keeps the default. For example, 회차 "12" and 급수명 "X" give
				// "제12회 X 자격시험.lnk".
				if(ExamInfo.구분 == "3") {
					strSource = string.Format(@"{0}\제{1}회 almenix 세무회계 경진대회.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), ExamInfo.회차);
					strSource1 = string.Format(@"{0}\제{1}회 almenix 세무회계 경진대회.lnk", _DB_Path, ExamInfo.회차);
				} else if(ExamInfo.구분 == "4") {
					strSource = string.Format(@"{0}\제{1}회 병원회계 실무 경진대회.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), ExamInfo.회차);
					strSource1 = string.Format(@"{0}\제{1}회 병원회계 실무 경진대회.lnk", _DB_Path, ExamInfo.회차);
				} else {
					if(ExamInfo.회차 == "TEST") {
						strSource = string.Format(@"{0}\사전테스트 {1} 자격시험.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), ExamInfo.급수명);
						strSource1 = string.Format(@"{0}\사전테스트 {1} 자격시험.lnk", _DB_Path, ExamInfo.급수명);
					}
				}

				// In non-/exm mode this name overrides every choice made above, including the 구분
				// and TEST names.
				if(!IsExm) {
					strSource = string.Format(@"{0}\(기출용)제{1}회 {2} 자격시험.lnk", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), ExamInfo.회차, ExamInfo.급수명);
					strSource1 = string.Format(@"{0}\(기출용)제{1}회 {2} 자격시험.lnk", _DB_Path, ExamInfo.회차, ExamInfo.급수명);
				}
				IWshRuntimeLibrary.IWshShortcut sc = (IWshRuntimeLibrary.IWshShortcut)objWS.CreateShortcut(strSource);

				sc.TargetPath = _APP_Path + "\\SmartA.exe";
				sc.WorkingDirectory = _APP_Path;
				// Unlike the file name, the description is not changed for TEST or non-/exm mode.
				sc.Description = string.Format(@"제{0}회 {1} 자격시험", ExamInfo.회차, ExamInfo.급수명);
				if(ExamInfo.구분 == "3") {
					sc.Description = string.Format(@"제{0}회 almenix 세무회계 경진대회", ExamInfo.회차);
				} else if(ExamInfo.구분 == "4") {
					sc.Description = string.Format(@"제{0}회 병원회계 실무 경진대회", ExamInfo.회차);
				}

				if(IsExm) {
					sc.Arguments = string.Format(@"/cpa /sdb /dbi:1 /sbi:DIALOG.EXMLogin.BusinessDialog@DIALOG.AcademyLogin.dll /exm ");
				} else {
					sc.Arguments = string.Format(@"/cpa /sdb /dbi:1 /sbi:DIALOG.EXMLogin.BusinessDialog@DIALOG.AcademyLogin.dll");
				}
				sc.IconLocation = Application.ExecutablePath;

				// The shortcut is saved only if the target executable exists; otherwise no file is
				// written and the copy below is skipped.
				if(System.IO.File.Exists(_APP_Path + "\\SmartA.exe"))
					sc.Save();

				try {
					if(System.IO.File.Exists(strSource)) {
						// File.Copy does not overwrite, so an existing copy in the data folder
						// raises an error, which is ignored here.
						System.IO.File.Copy(strSource, strSource1);
					}
				} catch {
				}

				#endregion

			} catch(Exception ex) {
				MessageBox.Show(ex.ToString());
				this._TXT_ERROR.Invoke(this.myErrorReport, ex.Message);
				IsReturn = false;
			}
			return IsReturn;
		}

		private void CheckDesktopIcon() {
			#region 바로가기 생성
			DirectoryInfo DI = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));

			// Each desktop shortcut is opened through the shell library, and it is deleted when
			// its target path, compared in lower case, contains either of the two folder markers.
			foreach(FileInfo curFile in DI.GetFiles("*.lnk")) {
				IWshRuntimeLibrary.WshShellClass objWS = new WshShellClass();

				try {
					IWshRuntimeLibrary.IWshShortcut sc = (IWshRuntimeLibrary.IWshShortcut)objWS.CreateShortcut(curFile.FullName);
					if(sc.TargetPath.ToLower().Contains("iplus_academy") || sc.TargetPath.ToLower().Contains("iplus_cpa")) {
						File.Delete(curFile.FullName);
					}
				} catch(Exception ex) {
					// A shortcut that cannot be read shows a message, and the loop continues with
					// the next file.
					MessageBox.Show(ex.ToString());
				}
			}
			#endregion
		}
		#endregion

		#region 현재폴더 내의 파일을 보고 속성을 노말로 처리
		/// <summary>
		/// Recursively sets Normal on every file below strDir, so read-only or hidden files can be
		/// deleted or overwritten; the directories' own attributes are left unchanged.
		/// </summary>
		private void setFolderAttributes(string strDir) {
			string[] strFiles	= Directory.GetFiles(strDir);
			foreach(string strFile in strFiles) {
				File.SetAttributes(strFile, FileAttributes.Normal);
			}

			string[] strDirs = Directory.GetDirectories(strDir);
			foreach(string dir1 in strDirs) {
				setFolderAttributes(dir1);
			}
		}
		#endregion

		#region 명령어 실행
		/// <summary>
		/// Each string is written to a hidden cmd process as one input line. Closing stdin ends
		/// cmd's input so it exits, and then its whole standard output is returned as one string.
		/// </summary>
		private string ExecuteCommandOrder(string[] orders) {
			ProcessStartInfo info = new ProcessStartInfo();
			Process p = new Process();

			info.FileName = "cmd";
			info.WindowStyle = ProcessWindowStyle.Hidden;
			info.CreateNoWindow = true;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardInput = true;
			info.RedirectStandardError = true;

			p.EnableRaisingEvents = false;
			p.StartInfo = info;
			p.Start();


			foreach(string order in orders) {
				p.StandardInput.Write(order + Environment.NewLine);
			}
			p.StandardInput.Close();

			string o = p.StandardOutput.ReadToEnd();

			p.WaitForExit();
			p.Close();

			return o;
		}



		#endregion;
	}
}
