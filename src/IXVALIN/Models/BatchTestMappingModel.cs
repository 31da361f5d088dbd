/*
 * Maps a test to a batch within a category and subcategory. It carries the category name for
 * display and a string Status.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class BatchTestMappingModel
    {
        public int Id { get; set; }
        public int Catid { get; set; }
        public string Category_Name { get; set; }
        public int Subcatid { get; set; }
        public int Testid { get; set; }
        public int Batchid { get; set; }
        public DateTime Addedon { get; set; }
        public string Status { get; set; }

    }
}
