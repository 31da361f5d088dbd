/*
 * Describes an internal test by id, name, description, remarks and topic. It holds no marks and no
 * student data.
 */
using System.Web;

namespace IXVALIN.DataModel
{
    public class CombinedResultModel
    {
        public int InternalTestId { get; set; }
        public string TestName { get; set; }
        public string Description { get; set; }
        public string Remarks { get; set; }

        public string TestTopic { get; set; }
    }
}
