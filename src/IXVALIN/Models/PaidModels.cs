/*
 * Plain data classes for paid material and wishlists: videos and notes each tied to a course and a
 * chapter, and a wishlist entry that carries the course's name, thumbnail and prices along with
 * the user and course ids.
 */
using System;

namespace IXVALIN.DataModel
{
    public class PaidVideo
    {
        public int Id { get; set; }
        public int CourseId { get; set; }
        public int ChapterId { get; set; }
        public string VideoTitle { get; set; }
        public string VideoDescription { get; set; }
        public string VideoPath { get; set; }
        public int Status { get; set; }
    }

    public class PaidNote
    {
        public int Id { get; set; }
        public int CourseId { get; set; }
        public int ChapterId { get; set; }
        /// <summary>
        /// ChapterName sits beside ChapterId, and nothing here keeps the two consistent.
        /// </summary>
        public string ChapterName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string NotesType { get; set; }
        public string NotesContent { get; set; }
        /// <summary>
        /// Status is a string here but an int in PaidVideo.
        /// </summary>
        public string Status { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class WishlistWithCourse
    {
        public int WishlistId { get; set; }
        public string UserId { get; set; }
        public int CourseId { get; set; }
        public string CourseName { get; set; }
        public string Thumbnail { get; set; }
        /// <summary>
        /// Both prices are decimal, and nothing here requires DiscountPrice to be below Price.
        /// </summary>
        public decimal Price { get; set; }
        public decimal DiscountPrice { get; set; }
        public string Status { get; set; }
    }
}
