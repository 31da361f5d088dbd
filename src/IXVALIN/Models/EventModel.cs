/*
 * Plain data classes for events, event certificates and student feedback. CertificateAndEventModel
 * puts one participant's name, email and college in a single object with the event's topic, type,
 * key and dates. No class here checks that FromDate comes before ToDate or that a rating falls in
 * any range.
 */
using System;

namespace IXVALIN.DataModel
{
    public class EventModel
    {
        public int Id { get; set; }
        public string EventType { get; set; }
        public string EventName { get; set; }
        public string SecretKey { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string OrganizedBy { get; set; }
        public DateTime EventDate { get; set; }
        public string EventLocation { get; set; }
        public string EventTopic { get; set; }
    }

    public class CertificateAndEventModel
    {
        public int Id { get; set; }
        public string EventTopic { get; set; }
        public string EventType { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string College { get; set; }
        /// <summary>
        /// Status is an int here but a string in FeedbackModel.
        /// </summary>
        public int Status { get; set; }
        public string SecretKey { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public DateTime EventDate { get; set; }
        /// <summary>
        /// Nothing here derives TotalDays from FromDate and ToDate, so whoever builds the object
        /// must set it.
        /// </summary>
        public int TotalDays { get; set; }
    }

    public class FeedbackModel
    {
        public int ID { get; set; }
        public string StudentID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Description { get; set; }
        public int star_count { get; set; }
        public DateTime AddedOn { get; set; }
        public string Status { get; set; }
        public int CourseID { get; set; }
    }
}
