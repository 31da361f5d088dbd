/*
 * Checks the free section's read endpoints, plus a free test's answer and result endpoints,
 * against rows seeded straight into the database. The constructor empties every free table and
 * re-seeds three subcategories before each test, so each list asserted is exactly what that test
 * inserted. Lists are compared as whole sequences with Service.Strings, so both membership and the
 * service's return order matter. The theory cases rely on the same cleared state for their
 * not-found answers.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    // The free section lists its active rows only; each test starts from empty free tables
    public class FreeSectionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every one of them.
        /// Subcategory 953 is seeded so that it owns only inactive rows.
        /// </summary>
        public FreeSectionTests()
        {
            Service.Sql(@"
                DELETE FROM tbl_Free_Video; DELETE FROM tbl_Free_Playlist; DELETE FROM tbl_Free_Notes; DELETE FROM tbl_Free_Test;
                DELETE FROM tbl_Free_TestQuestion; DELETE FROM tbl_Free_Answer; DELETE FROM tbl_Free_TestResult; DELETE FROM tbl_Free_Notification;
                DELETE FROM tbl_SubCategory WHERE Id IN (951, 952, 953);
                INSERT INTO tbl_SubCategory (Id, SubCategory_Name, SubCategory_Picture) VALUES (951, 'HTML', 'html.png'), (952, 'CSS', 'css.png'), (953, 'Retired', 'old.png');");
        }

        [Fact]
        public async Task Free_videos_all_active_their_subcategories_and_one_subcategorys_videos()
        {
            // There are four videos: two active ones in 951 and 952, one inactive in 951 and one
            // inactive in 953.
            Service.Sql(@"INSERT INTO tbl_Free_Video (Catid, Subcatid, title, url, status) VALUES
                (1, 951, 'Tags', 'tags.mp4', 1), (1, 952, 'Selectors', 'selectors.mp4', 1), (1, 951, 'Frames', 'frames.mp4', 0), (1, 953, 'Blink', 'blink.mp4', 0)");

            var (_, all) = await Service.Get("api/GetAllFreeActiveVideos");
            // Only the two status-1 videos come back, in insertion order.
            Assert.Equal(new[] { "Tags", "Selectors" }, Service.Strings(all, "Title"));
            var (_, subcategories) = await Service.Get("api/GetSubCategoriesInFreeVideos");
            // 953 has only an inactive video, so it is not listed; 951 appears once even though it
            // has two videos.
            Assert.Equal(new[] { "HTML", "CSS" }, Service.Strings(subcategories, "SubCategoryName"));
            var (_, html) = await Service.Get("api/GetFreeVideosBySubCategory?subCatId=951");
            // The inactive video in 951 is left out.
            Assert.Equal(new[] { "Tags" }, Service.Strings(html, "Title"));
        }

        [Fact]
        public async Task Active_playlists_and_a_playlists_active_videos()
        {
            // Playlist 962 is inactive. The video rows test each filter in turn: active in 961,
            // inactive in 961, and active in 962.
            Service.Sql(@"INSERT INTO tbl_Free_Playlist (Id, PlaylistName, Status) VALUES (961, 'Web basics', 1), (962, 'Archived', 0);
                INSERT INTO tbl_Free_Video (Catid, Subcatid, PlaylistId, title, status) VALUES (1, 951, 961, 'Tags', 1), (1, 952, 961, 'Old tags', 0), (1, 952, 962, 'Elsewhere', 1)");

            var (_, playlists) = await Service.Get("api/GetActivePlaylists");
            Assert.Equal(new[] { "Web basics" }, Service.Strings(playlists, "PlaylistName"));
            var (_, videos) = await Service.Get("api/GetVideosByPlaylistId?playlistId=961");
            // Only the active video of playlist 961 is returned; the other playlist's active video
            // stays out.
            Assert.Equal(new[] { "Tags" }, Service.Strings(videos, "Title"));
        }

        [Fact]
        public async Task Free_notes_with_status_one()
        {
            // There is one note of each status, and only the status-1 row should be returned.
            Service.Sql("INSERT INTO tbl_Free_Notes (Title, Filename, FileLink, Status) VALUES ('Cheatsheet', 'c.pdf', '/notes/c.pdf', 1), ('Draft', 'd.pdf', '/notes/d.pdf', 0)");

            var (status, notes) = await Service.Get("api/GetFreeNotesWithStatusOne");

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("/notes/c.pdf", Assert.Single(notes.EnumerateArray()).GetProperty("FileLink").GetString());
        }

        [Fact]
        public async Task A_free_test_taken_gets_new_ids_and_a_rank_among_the_tests_results()
        {
            // Test 972 is inactive and the second question of 971 is retired, so each list below
            // holds one entry.
            Service.Sql(@"INSERT INTO tbl_Free_Test (ID, Title, Total_Questions, test_level, Negative_Mark, Status) VALUES (971, 'HTML quiz', 1, 'Easy', 0.25, 1), (972, 'Draft quiz', 1, 'Easy', 0, 0);
                INSERT INTO tbl_Free_TestQuestion (testid, question, answer, status) VALUES (971, 'Tag for a link?', '<a>', 1), (971, 'Retired question', 'x', 0)");

            var (_, tests) = await Service.Get("api/GetFreeTestsWithStatusOne");
            // The Negative_Mark column is exposed as NegativeMark.
            Assert.Equal(0.25, Assert.Single(tests.EnumerateArray()).GetProperty("NegativeMark").GetDouble());
            var (_, questions) = await Service.Get("api/GetFreeTestQuestionsByTestId?testId=971");
            Assert.Equal(new[] { "Tag for a link?" }, Service.Strings(questions, "Question"));

            // Two answers are posted one after another by the same user.
            var (_, first) = await Service.Post("api/InsertFreeAnswer", new { UserId = "kiran", Ans = "<a>", QuestionId = 1, EntryDate = "2026-03-05T10:00:00", IsActive = true, TestId = 971 });
            var (_, second) = await Service.Post("api/InsertFreeAnswer", new { UserId = "kiran", Ans = "<p>", QuestionId = 1, EntryDate = "2026-03-05T10:01:00", IsActive = true, TestId = 971 });
            // The ids are consecutive, so each answer gets a new row with the next id rather than
            // replacing the first.
            Assert.Equal(first.GetProperty("FreeResultId").GetInt32() + 1, second.GetProperty("FreeResultId").GetInt32());
            int lastId = 0;
            // Two users submit results for test 971, scoring 0.75 and 1.
            foreach (var (user, marks) in new[] { ("kiran", 0.75m), ("neha", 1m) })
            {
                var (_, result) = await Service.Post("api/InserFreeTestResult", new { TestId = 971, TotalQue = 1, Attempted = 1, Marks = marks, Date = "2026-03-05T10:05:00", Status = true, UserId = user });
                // Each result id must be greater than the one before, starting from 0.
                Assert.True(result.GetProperty("freeTestResultId").GetInt32() > lastId);
                lastId = result.GetProperty("freeTestResultId").GetInt32();
            }

            // Only the queried user's row comes back, carrying its rank among all results for the
            // test.
            var (_, ranked) = await Service.Get("api/GetFreeTestResultByUserAndTest?userId=kiran&testId=971");
            var mine = Assert.Single(ranked.EnumerateArray());
            Assert.Equal(0.75m, mine.GetProperty("Marks").GetDecimal());
            // The rank is 2 because the other user's 1 mark beats 0.75.
            Assert.Equal(2, mine.GetProperty("Rank").GetInt32());
        }

        [Fact]
        public async Task Free_notifications_that_are_active_and_unexpired()
        {
            // The rows are active and unexpired, active but expired, and inactive; only the first
            // qualifies.
            Service.Sql(@"INSERT INTO tbl_Free_Notification (Notification_Title, Expiry_Date, Status) VALUES
                ('Live class Friday', '2099-01-01', 1), ('Last year', '2020-01-01', 1), ('Withdrawn', '2099-01-01', 0)");

            var (_, notifications) = await Service.Get("api/GetFreeActiveNotifications");

            Assert.Equal(new[] { "Live class Friday" }, Service.Strings(notifications, "NotificationTitle"));
        }

        /// <summary>
        /// Each case runs after the constructor's reset, so the empty tables produce the not-found
        /// answers. Only the first URL is refused, because its userId is empty.
        /// </summary>
        [Theory]
        [InlineData("api/GetFreeTestResultByUserAndTest?userId=&testId=971", HttpStatusCode.BadRequest, "Invalid UserId or TestId.")]
        [InlineData("api/GetFreeTestResultByUserAndTest?userId=kiran&testId=971", HttpStatusCode.NotFound, "No test results found for the given UserId and TestId.")]
        [InlineData("api/GetAllFreeActiveVideos", HttpStatusCode.NotFound, "No active videos found.")]
        [InlineData("api/GetFreeTestQuestionsByTestId?testId=971", HttpStatusCode.NotFound, "No test questions found for the given test ID with status = 1.")]
        [InlineData("api/GetVideosByPlaylistId?playlistId=961", HttpStatusCode.NotFound, "No videos found for the given Playlist ID.")]
        [InlineData("api/GetFreeActiveNotifications", HttpStatusCode.NotFound, "No active notifications found.")]
        public async Task Bad_ids_and_empty_lists_are_answered_as_the_controller_words_them(string url, HttpStatusCode expected, string message)
        {
            // Error bodies are bare JSON strings.
            var (status, body) = await Service.Get(url);

            Assert.Equal(expected, status);
            Assert.Equal(message, body.GetString());
        }
    }
}
