/*
 * Plain data class for a gallery photo with its image link, category, uploader, active flag and a
 * DisplayOrder number; nothing here keeps DisplayOrder unique.
 */
using System;

namespace IXVALIN.DataModel
{
    public class PhotoGalleryModel
    {
        public int GalleryId { get; set; }
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string Category { get; set; }
        public string UploadedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsActive { get; set; }
        public int DisplayOrder { get; set; }
    }

    // The photos of one category: the same fields as PhotoGalleryModel
    public class PhotoGalleryCategoryModel : PhotoGalleryModel
    {
    }
}
