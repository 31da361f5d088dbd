/*
 * Describes a college by full and short name, with a remark, a bool Status and an integer Sr.
 */
using System.Web;

namespace IXVALIN.DataModel
{
    public class CollegeModel
    {
        public string CollegeName { get; set; }
        public string CollegeShortName{ get; set; }
        public string Remark { get; set; }
        public bool Status { get; set; }
        public int Sr { get; set; }
    }
}
