/*
 * Repeats the batch-test mapping keys and adds the subcategory name and picture. Test_Count is a
 * string, so numeric use needs parsing: int.Parse("3") gives 3.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class BatchTestSubCategoryModel
    {
        public int Id { get; set; }
        public int Catid { get; set; }
        public int Subcatid { get; set; }
        public string SubCategory_Name { get; set; }
        public string SubCategory_Picture { get; set; }
        public int Testid { get; set; }
        public int Batchid { get; set; }
        public DateTime Addedon { get; set; }
        public string Status { get; set; }
        public string Test_Count { get; set; }

    }
}
