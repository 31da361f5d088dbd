/*
 * Declares an empty StudentModel in IXVALIN.Models and a LoginModel in IXVALIN.DataModel.
 * LoginModel holds Last_Login as a non-nullable DateTime and Status as a bool.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Web;
using System.Security.Cryptography;

namespace IXVALIN.Models
{
    public class StudentModel
    {
    }
}
namespace IXVALIN.DataModel
{
    public class LoginModel
    {
        public string StudentId { get; set; }
        public string Password { get; set; }
        public int UserType { get; set; }
        public string DeviceId { get; set; }
        public DateTime Last_Login { get; set; }
        public bool Status { get; set; }
    }
}
