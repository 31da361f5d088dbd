/*
 * Pairs a category id with its name and carries nothing else.
 */
using System.Web;

namespace IXVALIN.DataModel
{
    public class CategoryModel
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }

    }
}
