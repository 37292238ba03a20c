using System;
using System.Collections.Generic;

using Microsoft.Win32;

namespace Melralia.Academy.Exam.Util {

	/// <summary> SmartA가 레지스트리에 저장한 설정 </summary>
	public static class RepositoryHelper {
		private const string REGISTRY_KEY = @"HKEY_CURRENT_USER\Software\Melralia\Academy";

		public enum ITEM_KEY {
			수험정보_문제데이터경로
		}

		/// <summary> 설정값을 읽는다. 값이 없으면 예외를 던진다. </summary>
		public static string GetItemValue(ITEM_KEY key) {
			// The enum member's name is the registry value name, so renaming a member changes
			// which value is read.
			string value = Registry.GetValue(REGISTRY_KEY, key.ToString(), null) as string;
			// An empty string counts as missing.
			if(string.IsNullOrEmpty(value)) {
				throw new KeyNotFoundException(string.Format("설정값이 없습니다. ({0}\\{1})", REGISTRY_KEY, key));
			}
			return value;
		}
	}
}
