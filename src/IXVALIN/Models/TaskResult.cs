/*
 * Stores a student's result on one task. MarksObtained is a double, so fractional totals such as
 * 2.5 fit, while AttemptedQuestions stays a whole count.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXVALIN.DataModel
{
    public class TaskResultModel
    {
        public int ID { get; set; }
        public string StudentID { get; set; }
        public int TaskID { get; set; }
        public double MarksObtained { get; set; }
        public int AttemptedQuestions { get; set; }
        public DateTime AddedOn { get; set; }

    }
}
