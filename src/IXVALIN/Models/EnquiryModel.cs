/*
 * Plain data classes for two kinds of enquiry: a short one with name, mobile, email and message,
 * and a reception enquiry that adds college, training, branch, year, purpose and three remarks.
 * Every field is a string, so nothing here checks phone numbers, emails or years.
 */
namespace IXVALIN.DataModel
{
    public class EnquiryModel
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
    }

    public class ReceptionEnquiryModel
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string CollegeName { get; set; }
        public string TrainingName { get; set; }
        public string Branch { get; set; }
        public string Year { get; set; }
        public string Purpose { get; set; }
        public string Remark1 { get; set; }
        public string Remark2 { get; set; }
        public string Remark3 { get; set; }
    }
}
