/*
 * Plain data class for a registered user's profile: name, college, branch, year, contact details,
 * gender, profile photo and the time it was added.
 */
using System;

namespace IXVALIN.DataModel
{
    public class RegistrationModel
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public string College { get; set; }
        public string Course_Branch { get; set; }
        public string Year { get; set; }
        public string MobileNo { get; set; }
        public string EmailID { get; set; }
        public string Gender { get; set; }
        public string ProfilePhoto { get; set; }
        public DateTime AddedOn { get; set; }
    }
}
