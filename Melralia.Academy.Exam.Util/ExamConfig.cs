namespace Melralia.Academy.Exam.Util {

	/// <summary> 시험정보 (ExamNumberInfo.xml) </summary>
	public class ExamConfig {
		/// <summary> 회차 (사전테스트는 TEST) </summary>
		public string 회차		{ get; set; }
		/// <summary> 급수명 </summary>
		public string 급수명		{ get; set; }
		/// <summary> 구분 (3: 세무회계 경진대회, 4: 병원회계 실무 경진대회) </summary>
		public string 구분		{ get; set; }
		/// <summary> 회사코드 (문제데이터 폴더명) </summary>
		public string 회사코드1	{ get; set; }
		/// <summary> 비대면 시험 여부 (1: 비대면) </summary>
		public string 비대면		{ get; set; }
	}
}
