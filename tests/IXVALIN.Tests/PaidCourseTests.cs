/*
 * Exercises the paid-course read endpoints and the answer, result and wishlist writes against
 * fixed ids of 981 and 982. The constructor deletes every paid course and the rows keyed to 981 in
 * the other paid tables. It then seeds one subcategory, one instructor, the two courses and two
 * chapters, so each test begins from the same known catalogue. Tests add videos, notes or a test
 * on top of that seed. The theory expects 404 with exact message text for ids that are absent.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    // Paid courses 981 (active) and 982 (inactive) of subcategory 981, taught by instructor 981
    public class PaidCourseTests
    {
        /// <summary>
        /// This runs before each test. All paid courses are removed, so the active-course list can
        /// only hold the seeded one; the other tables are cleared only for the ids this class uses.
        /// </summary>
        public PaidCourseTests()
        {
            Service.Sql(@"
                DELETE FROM tbl_Paid_Course; DELETE FROM tbl_Paid_Instructor WHERE Id = 981; DELETE FROM tbl_SubCategory WHERE Id = 981;
                DELETE FROM tbl_Paid_Chapter WHERE CourseId = 981; DELETE FROM tbl_Paid_Video WHERE CourseId = 981;
                DELETE FROM tbl_Paid_Notes WHERE CourseId = 981; DELETE FROM tbl_Paid_Test WHERE CourseId = 981;
                DELETE FROM tbl_Paid_Answer WHERE testid = 981; DELETE FROM tbl_Paid_TestResult WHERE testid = 981;
                DELETE FROM tbl_Paid_Wishlist WHERE UserId = '981';
                INSERT INTO tbl_SubCategory (Id, SubCategory_Name) VALUES (981, 'Machine Learning');
                INSERT INTO tbl_Paid_Instructor (Id, Name, JobPost, WorkingFrom) VALUES (981, 'Dr. Iyer', 'Senior Data Scientist', '2015-06-01');
                INSERT INTO tbl_Paid_Course (Id, CategoryId, SubCategoryId, CourseName, Thumbnail, InstructorId, Price, DiscountPrice, Status) VALUES
                    (981, 1, 981, 'Machine Learning A-Z', 'ml.png', 981, 4999, 2999, 1), (982, 1, 981, 'Retired course', 'old.png', 981, 999, 499, 0);
                INSERT INTO tbl_Paid_Chapter (Id, CourseId, ChapterName) VALUES (981, 981, 'Regression'), (982, 981, 'Clustering');");
        }

        [Fact]
        public async Task The_catalogue_lists_active_courses_details_with_the_instructor_and_a_subcategorys_courses()
        {
            var (_, active) = await Service.Get("api/GetActivePaidCourses");
            // Course 982 has Status 0, so only 981 is listed.
            Assert.Equal(new[] { "Machine Learning A-Z" }, Service.Strings(active, "CourseName"));

            // Details come joined with the instructor row, so the instructor's name and job post
            // sit beside the course prices.
            var (_, details) = await Service.Get("api/GetCourseDetails/981");
            Assert.Equal("Dr. Iyer", details.GetProperty("Name").GetString());
            Assert.Equal("Senior Data Scientist", details.GetProperty("JobPost").GetString());
            // The discount price is returned as a number: the seeded 2999.
            Assert.Equal(2999m, details.GetProperty("DiscountPrice").GetDecimal());

            var (_, subcategories) = await Service.Get("api/GetAllSubcategories");
            // Other subcategories may exist, so only membership is checked.
            Assert.Contains("Machine Learning", Service.Strings(subcategories, "SubCategoryName"));
            var (_, bySubcategory) = await Service.Get("api/GetPaidCoursesBySubCategoryId?subCategoryId=981");
            // This listing does not filter by status, so the inactive course 982 appears after
            // 981.
            Assert.Equal(new[] { "Machine Learning A-Z", "Retired course" }, Service.Strings(bySubcategory, "CourseName"));
        }

        [Fact]
        public async Task A_courses_chapters_a_chapters_videos_and_an_instructor()
        {
            // Each chapter gets one video, so filtering by both course and chapter must return a
            // single path.
            Service.Sql("INSERT INTO tbl_Paid_Video (CourseId, ChapterId, VideoTitle, VideoPath) VALUES (981, 981, 'Linear regression', '/videos/lr.mp4'), (981, 982, 'K-means', '/videos/km.mp4')");

            var (_, chapters) = await Service.Get("api/GetChaptersByCourseId/981");
            // Chapters come back in insertion order.
            Assert.Equal(new[] { "Regression", "Clustering" }, Service.Strings(chapters, "ChapterName"));
            // The route takes the course id and then the chapter id; both are 981 here.
            var (_, videos) = await Service.Get("api/GetVideosByCourseAndChapter/981/981");
            Assert.Equal(new[] { "/videos/lr.mp4" }, Service.Strings(videos, "VideoPath"));
            var (_, instructor) = await Service.Get("api/GetInstructorById/981");
            Assert.Equal("Dr. Iyer", instructor.GetProperty("Name").GetString());
        }

        [Fact]
        public async Task Notes_by_course_with_chapter_names_and_by_chapter()
        {
            // There is one note per chapter, each of a different type.
            Service.Sql("INSERT INTO tbl_Paid_Notes (CourseId, ChapterId, Title, NotesType, NotesContent) VALUES (981, 981, 'LR notes', 'text', 'y = mx + c'), (981, 982, 'K-means notes', 'pdf', '/notes/km.pdf')");

            var (_, byCourse) = await Service.Get("api/GetNotesByCourseId/981");
            // Notes listed by course carry the name of their chapter.
            Assert.Equal(new[] { "Regression", "Clustering" }, Service.Strings(byCourse, "ChapterName"));
            // For course 981 and chapter 982, only the second chapter's note is returned.
            var (_, byChapter) = await Service.Get("api/GetNotesByCourseAndChapter/981/982");
            Assert.Equal(new[] { "/notes/km.pdf" }, Service.Strings(byChapter, "NotesContent"));
        }

        [Fact]
        public async Task A_paid_test_taken_is_read_back_for_that_test_and_user()
        {
            // The test row is inserted directly for chapter 981, with NegativeMarking 0.25.
            Service.Sql("INSERT INTO tbl_Paid_Test (Id, CourseId, ChapterId, TestName, TotalQuestions, NegativeMarking, TotalMarks) VALUES (981, 981, 981, 'Regression test', 10, 0.25, 10)");

            // Only chapters that have a test are listed, so Clustering, which has none, is absent.
            var (_, testChapters) = await Service.Get("api/GetTestChaptersByCourse/981");
            Assert.Equal(new[] { "Regression" }, Service.Strings(testChapters, "ChapterName"));
            var (_, tests) = await Service.Get("api/GetTestsByChapter/981");
            Assert.Equal(0.25m, Assert.Single(tests.EnumerateArray()).GetProperty("NegativeMarking").GetDecimal());

            // The answer post sends UserId as a number and is accepted with 200.
            var (answerStatus, _) = await Service.Post("api/InsertPaidAnswer", new { UserId = 981, Ans = "B", QuestionId = 1, TestId = 981 });
            Assert.Equal(HttpStatusCode.OK, answerStatus);
            // The result post sends UserId as a string and answers 201 Created.
            var (resultStatus, _) = await Service.Post("api/InsertPaidTestResult", new { TestId = 981, TotalQue = 10, Attempted = 9, Marks = 7, UserId = "981" });
            Assert.Equal(HttpStatusCode.Created, resultStatus);

            // The route takes the test id and then the user id.
            var (_, results) = await Service.Get("api/GetTestResultByTestAndUser/981/981");
            var result = Assert.Single(results.EnumerateArray());
            Assert.Equal(7, result.GetProperty("Marks").GetInt32());
            Assert.Equal(9, result.GetProperty("Attempted").GetInt32());
        }

        [Fact]
        public async Task A_wishlist_is_read_back_with_its_courses()
        {
            // User '981' had its wishlist cleared in the constructor, so exactly one item is
            // expected.
            var (status, _) = await Service.Post("api/AddToWishlist", new { UserId = "981", CourseId = 981 });
            Assert.Equal(HttpStatusCode.Created, status);

            // Each wishlist item comes joined with its course's name, thumbnail and price.
            var (_, wishlist) = await Service.Get("api/GetWishlistWithCourses?userId=981");

            var item = Assert.Single(wishlist.EnumerateArray());
            Assert.Equal("Machine Learning A-Z", item.GetProperty("CourseName").GetString());
            Assert.Equal("ml.png", item.GetProperty("Thumbnail").GetString());
            Assert.Equal(4999m, item.GetProperty("Price").GetDecimal());
        }

        /// <summary>
        /// Each URL puts the id 999999, which the seed never creates, in the position being tested.
        /// </summary>
        [Theory]
        [InlineData("api/GetCourseDetails/999999", "Course not found.")]
        [InlineData("api/GetChaptersByCourseId/999999", "No chapters found for the given course ID.")]
        [InlineData("api/GetVideosByCourseAndChapter/981/999999", "No videos found for the given course and chapter.")]
        [InlineData("api/GetInstructorById/999999", "Instructor not found for the given ID.")]
        [InlineData("api/GetNotesByCourseId/999999", "No notes found for the given course.")]
        [InlineData("api/GetTestChaptersByCourse/999999", "No chapters found for the given course.")]
        [InlineData("api/GetTestsByChapter/999999", "No tests found for the given chapter.")]
        [InlineData("api/GetTestResultByTestAndUser/981/999999", "No test results found for the given test and user.")]
        [InlineData("api/GetWishlistWithCourses?userId=nobody", "No wishlist items found for the given user.")]
        public async Task Unknown_ids_get_404_with_the_controllers_message(string url, string message)
        {
            // The 404 body is a bare JSON string.
            var (status, body) = await Service.Get(url);

            Assert.Equal(HttpStatusCode.NotFound, status);
            Assert.Equal(message, body.GetString());
        }
    }
}
