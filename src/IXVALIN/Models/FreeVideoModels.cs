/*
 * Plain data classes for free learning content: videos filed by category and subcategory, a
 * video-and-playlist record, and downloadable notes with a file name and link. The classes overlap
 * but can't be swapped for each other, because their field names and types differ.
 */
using System;

namespace IXVALIN.DataModel
{
    public class FreeVideo
    {
        public int Id { get; set; }
        public int CatId { get; set; }
        public int SubCatId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Tags { get; set; }
        public string Url { get; set; }
        public int Status { get; set; }
        public DateTime AddedOn { get; set; }
    }

    // The free videos of one subcategory: the same fields as FreeVideo
    public class VideoModel : FreeVideo
    {
    }

    public class FreeVideoandPlaylist
    {
        public int Id { get; set; }
        /// <summary>
        /// Catid and Subcatid differ only in letter case from FreeVideo's CatId and SubCatId.
        /// </summary>
        public int Catid { get; set; }
        public int Subcatid { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Tags { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Status is a bool here, where FreeVideo and FreeNote use an int.
        /// </summary>
        public bool Status { get; set; }
        public DateTime AddedOn { get; set; }
    }

    public class FreeNote
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string FileLink { get; set; }
        public int Status { get; set; }
        public DateTime AddedOn { get; set; }
    }
}
