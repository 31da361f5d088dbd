/*
 * Carries one user's aggregate test totals for a batch; it computes nothing itself.
 */
namespace IXVALIN.DataModel
{
	public class StudentBatchOverallPerformanceModel
	{
		public string UserId { get; set; }
		public int BatchId { get; set; }
		public int TotalTests { get; set; }
		public int TotalMarks { get; set; }
		/// <summary>
		/// Decimal, unlike TotalMarks, so obtained marks may be fractional.
		/// </summary>
		public decimal TotalMarksObtained { get; set; }
		public decimal Percentage { get; set; }
	}
}
