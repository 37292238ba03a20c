using System;
using System.Diagnostics;

namespace Melralia.Academy.Exam.Util {

	/// <summary>
	/// Kill and WaitForExit errors for one process are swallowed, so the remaining processes are
	/// still stopped.
	/// </summary>
	public static class Manager {
		/// <summary> 이름이 같은 실행중인 프로세스를 모두 종료한다. </summary>
		public static void StopProcess(string processName, bool waitForExit) {
			foreach(Process proc in Process.GetProcessesByName(processName)) {
				try {
					proc.Kill();
					if(waitForExit) {
						proc.WaitForExit();
					}
				} catch {
				}
			}
		}
	}
}
