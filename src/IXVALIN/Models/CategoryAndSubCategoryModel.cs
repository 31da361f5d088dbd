/*
 * Holds a subcategory's id, name and picture string. It is a lighter shape than SubCategory, with
 * no Status or AddedOn.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace IXVALIN.DataModel
{
    public class SubCategoryModel
    {
        public int SubCategoryId { get; set; }
        public string SubCategoryName { get; set; }
        public string SubCategory_Picture { get; set; }
    }
}
