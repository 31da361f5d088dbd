/*
 * Holds one attendance record for a student on a date. Present and absent are separate bools, so
 * both can be true or both false.
 */
namespace IXVALIN.DataModel
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;

    public class AttendanceModel
    {

        public int id { get; set; }
        public string studentid { get; set; }
        public DateTime date { get; set; }
        public bool present { get; set; }
        public bool absent { get; set; }

    }
}
