/*
 * Three plain data classes for test questions, each with a multiple-choice flag, four option
 * fields, an answer and a descriptive answer. They differ in detail: only QuestionModel and
 * FreeTestQuestion have Solution, QuestionModel spells its fields IsMCQ and DescriptiveAnswer, and
 * FreeTestQuestion stores Status as an int where the others use a string. Nothing here ties Answer
 * to one of the options or checks that the options are filled when the question is multiple
 * choice.
 */
using System;

namespace IXVALIN.DataModel
{
    public class TestQuestionModel
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public string Question { get; set; }
        public bool IsMcq { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Answer { get; set; }
        public string DescriptiveAns { get; set; }
        public DateTime AddedOn { get; set; }
        public string Status { get; set; }
    }

    public class QuestionModel
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public string Question { get; set; }
        public bool IsMCQ { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Answer { get; set; }
        public string DescriptiveAnswer { get; set; }
        public string Solution { get; set; }
        public DateTime AddedOn { get; set; }
        public string Status { get; set; }
    }

    public class FreeTestQuestion
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public string Question { get; set; }
        public bool IsMcq { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Answer { get; set; }
        public string DescriptiveAns { get; set; }
        public string Solution { get; set; }
        public DateTime AddedOn { get; set; }
        public int Status { get; set; }
    }
}
