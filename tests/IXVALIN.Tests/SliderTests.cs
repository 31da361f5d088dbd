/*
 * Replaces every slider row with one of Status 1 and one of Status 0, then checks that the
 * active-sliders endpoint returns only the first.
 */
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    public class SliderTests
    {
        [Fact]
        public async Task Only_active_sliders_come_back()
        {
            Service.Sql("DELETE FROM tbl_Slider; INSERT INTO tbl_Slider (Title, Picture, Status) VALUES ('Summer batch', 'summer.png', 1), ('Old offer', 'old.png', 0)");

            var (status, body) = await Service.Get("api/GetActiveSliders");

            Assert.Equal(HttpStatusCode.OK, status);
            // Assert.Single fails on zero or two items, so the Status 0 row must be filtered out.
            var slider = Assert.Single(body.EnumerateArray());
            Assert.Equal("Summer batch", slider.GetProperty("Title").GetString());
            Assert.Equal("summer.png", slider.GetProperty("Picture").GetString());
        }
    }
}
