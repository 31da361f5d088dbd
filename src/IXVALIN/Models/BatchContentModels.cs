/*
 * Plain data classes for a batch's study content: a practice task with its marks, date, attached
 * file and question count, and an ebook with its batch, file, link, status and download count.
 * They hold values only, and nothing here checks, fills or saves them.
 */
using System;

namespace IXVALIN.DataModel
{
    public class PracticeTaskModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }
        public int Marks { get; set; }
        public DateTime TaskDate { get; set; }
        public string FileName { get; set; }
        public int total_Question { get; set; }
    }

    public class EbookBatchModel
    {
        public int Id { get; set; }
        public string BatchId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string FileLink { get; set; }
        public string Status { get; set; }
        public DateTime AddedOn { get; set; }
        public int TotalDownloads { get; set; }
    }
}
