/*
 * Holds one certificate application: the event topic and type, the applicant's contact numbers,
 * email and college, their experience and course interest, a SecretKey string and an integer
 * Status.
 */
using System.Web;

namespace IXVALIN.DataModel
{
    public class CertificateAppliedModel
    {
        public int Id { get; set; }
        public string EventTopic { get; set; }
        public string EventType { get; set; }
        public string Name { get; set; }
        public string ContactNumber { get; set; }
        public string WhatsappNumber { get; set; }
        public string Email { get; set; }
        public string College { get; set; }
        public string EventExperience { get; set; }
        public string InterestedCourse { get; set; }
        public string SecretKey { get; set; }
        public int Status { get; set; }

    }
}
