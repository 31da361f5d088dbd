/*
 * Stores a student's marks on an internal test. BatchId is a string here, unlike the int BatchId
 * on StudentBatchModel, and both marks fields are whole numbers.
 */
using System.Web;

namespace IXVALIN.DataModel
{
    public class StudentInternalResultModel
    {
        public int Id { get; set; }
        public int InternalTestId { get; set; }
        public string BatchId { get; set; }
        public string StudentId { get; set; }
        public int TotalMarks { get; set; }
        public int MarksObtained { get; set; }
        public string Status { get; set; }
        public string TestName { get; set; }
    }
}
