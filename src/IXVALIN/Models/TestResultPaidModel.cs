/*
 * Declares TestResultModel2, whose fields and types match PaidTestResult exactly: row Id, test id,
 * question counts, integer Marks, date, string Status and user id.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXVALIN.DataModel
{
    // For PaidTestResult

    public class TestResultModel2
    {
        public int Id { get; set; }

        public int TestId { get; set; }

        public int TotalQue { get; set; }

        public int Attempted { get; set; }

        public int Marks { get; set; }

        public DateTime Date { get; set; }

        public string Status { get; set; }

        public string UserId { get; set; }
    }
}
