/*
 * Defines plain data shapes for the Android API: placement listings, a user's course purchase with
 * payment details, a lookup request by email and course, upcoming batches, a student's video level
 * and live stream settings. None of these types carries any logic. Where rows are filled by name,
 * as the controller's DataTable helper does, each property name must match its column exactly,
 * including casing and underscores.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using IXVALIN.Models;
using System.Net.Mail;
using System.Web;

namespace IXVALIN.DataModel
{
    public class PlacementRecord
    {
        public int PlacementId { get; set; }
        public string StudentName { get; set; }
        public string ImageUrl { get; set; }
        public string CollegeName { get; set; }
        public string TrainingName { get; set; }
        public string CompanyName { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// Kept as text, so a name-mapped source column must also hold strings, not dates.
        /// </summary>
        public string CreatedDate { get; set; }
        public string Session { get; set; }
        public int CollegeId { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class UserTransactionModel
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public string College { get; set; }
        public string Course_Branch { get; set; }
        public string Year { get; set; }
        public string MobileNo { get; set; }
        public string EmailID { get; set; }
        public string payment_id { get; set; }
        /// <summary>
        /// When name mapping skips a DBNull cell, value types such as this decimal and the DateTime
        /// below keep their defaults of 0 and DateTime.MinValue.
        /// </summary>
        public decimal payment_amount { get; set; }
        public DateTime payment_date { get; set; }
        public string payment_status { get; set; }
        public int purchased_course_id { get; set; }
        public string comment { get; set; }       
        public string CourseName { get; set; }
    }

    public class UserTransactionRequest
    {
        public string EmailID { get; set; }
        public int CourseID { get; set; }
    }

    public class UpcommingBatchModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Picture { get; set; }
        public string Duration { get; set; }
        public string Description { get; set; }
        public decimal Fee { get; set; }
        public DateTime StartFrom { get; set; }
        public decimal Discount_Fee { get; set; }
        public string Points { get; set; }
        public string Link { get; set; }
        public bool Status { get; set; }
        public string Base64Image { get; set; }
    }

    public class StudentVideoLevel
    {
        public int Level { get; set; }
        public int batchid { get; set; }
        public int catid { get; set; }
        public int subcatid { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Held as a string, unlike the integer ids above, so a mapped column must supply text.
        /// </summary>
        public string StudentId { get; set; }
    }

    public class LiveSettingsModel
    {
        public int Id { get; set; }
        public int StreamType { get; set; }
    }
}
