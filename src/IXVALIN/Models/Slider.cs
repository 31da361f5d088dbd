/*
 * Holds one slider entry: a numeric ID, a title, a picture string and a bool Status flag.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
namespace IXVALIN.DataModel
{
    public class Slider
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Picture { get; set; }

        public bool Status { get; set; }
    }
}
