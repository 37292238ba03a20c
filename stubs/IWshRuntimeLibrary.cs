// Windows Script Host 바로가기 객체(COM 라이브러리 IWshRuntimeLibrary)의 대역.
// Mono는 COM을 불러올 수 없으므로 Page_Setup이 부르는 멤버만 두고,
// 바로가기는 "이름=값" 줄로 된 글 파일로 저장하고 다시 읽는다.
using System;
using System.IO;

namespace IWshRuntimeLibrary {

	public interface IWshShortcut {
		string TargetPath		{ get; set; }
		string WorkingDirectory	{ get; set; }
		string Description		{ get; set; }
		string Arguments		{ get; set; }
		string IconLocation		{ get; set; }
		void Save();
	}

	public class WshShellClass {
		/// <summary> 바로가기를 만든다. 파일이 있으면 저장된 값을 읽어온다. </summary>
		public object CreateShortcut(string PathLink) {
			WshShortcut shortcut = new WshShortcut(PathLink);
			if(File.Exists(PathLink)) {
				foreach(string line in File.ReadAllLines(PathLink)) {
					string[] item = line.Split(new char[] { '=' }, 2);
					if(item.Length == 2) {
						typeof(IWshShortcut).GetProperty(item[0]).SetValue(shortcut, item[1]);
					}
				}
			}
			return shortcut;
		}
	}

	class WshShortcut : IWshShortcut {
		private string _FullName;

		public string TargetPath		{ get; set; } = "";
		public string WorkingDirectory	{ get; set; } = "";
		public string Description		{ get; set; } = "";
		public string Arguments			{ get; set; } = "";
		public string IconLocation		{ get; set; } = "";

		public WshShortcut(string fullName) {
			_FullName = fullName;
		}

		public void Save() {
			// Writes name=value text lines, unlike Windows Script Host, which saves a binary shell
			// link.
			File.WriteAllLines(_FullName, new string[] {
				"TargetPath=" + TargetPath,
				"WorkingDirectory=" + WorkingDirectory,
				"Description=" + Description,
				"Arguments=" + Arguments,
				"IconLocation=" + IconLocation
			});
		}
	}
}
