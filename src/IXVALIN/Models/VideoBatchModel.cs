/*
 * Describes a video by title, description, tags and URL. CurrentLevel and AddedOn are nullable so
 * they can stay unset, while Level and TotalClicks read 0 by default.
 */
using System;
using System.Web;

namespace IXVALIN.DataModel
{
    public class VideoBatchModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Tags { get; set; }
        public string Url { get; set; }
        public string Status { get; set; }
        public int Level { get; set; }
        public int? CurrentLevel { get; set; }
        public DateTime? AddedOn { get; set; }
        public int TotalClicks { get; set; }

    }
}
