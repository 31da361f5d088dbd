/*
 * Subcategory row for free videos. Status is an int here while SubCategory uses a bool, so moving
 * values between them needs a conversion rule.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXVALIN.DataModel
{
    public class SubCategoryModelForFreeVideos
    {
        public int SubCategoryId { get; set; }

        public string SubCategoryName { get; set; }

        public string SubCategoryPicture { get; set; }

        public int Status { get; set; }

        public DateTime AddedOn { get; set; }
    }
}
