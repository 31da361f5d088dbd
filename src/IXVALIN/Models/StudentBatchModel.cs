/*
 * Records a student's enrolment in a batch, with start, end and added dates, plus the training id
 * and name and the batch name for display. All three dates are non-nullable.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class StudentBatchModel
    {
        public int Id { get; set; }
        public int BatchId { get; set; }
        public string StudentId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime AddedOn { get; set; }
        public bool Status { get; set; }
        public string Training_name { get; set; }
        public int Trainingid { get; set; }
        public string Batch_Name { get; set; }
    }
}
