/*
 * Carries one stored answer row for result views. It pairs an Id with user, question and test
 * keys, the Answer and TextAnswer strings, and the IsActive and IsText flags.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class AnswerModelForresult
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string Answer { get; set; }
        public int QuestionId { get; set; }
        public DateTime EntryDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsText { get; set; }
        public string TextAnswer { get; set; }
        public int TestId { get; set; }
    }
}
