/*
 * Describes a test by name, question count, duration, Marks, Total_Mark and a decimal negative
 * mark. Status is a string, while Level and Accuracy are ints.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class TestDetailsModel
    {
        public int TestID { get; set; }
        public string TestName { get; set; }
        public int Total_Questions { get; set; }
        public int Duration { get; set; }
        public int Marks { get; set; }
        public decimal Negative_Mark { get; set; }
        public int Total_Mark { get; set; }
        public DateTime AddedOn { get; set; }
        public string Status { get; set; }
        public int Level { get; set; }
        public int Accuracy { get; set; }
    }
}
