/*
 * Exercises the endpoints that serve one student's batch, checking each against rows written
 * straight into the database. The constructor runs before every test, since xUnit builds a new
 * instance per test, so each test starts from the same seeded training, two batches, two
 * categories and two subcategories and adds only the rows it needs. Several tests follow the
 * drill-down a client makes, from a batch to its categories, subcategories, tests or videos, then
 * to questions or the student's own progress. The theory at the end covers the status codes and
 * messages returned for empty, zero or unknown ids.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    // A student's batch: batch 910 of training 91, its tests, content and results
    public class StudentBatchTests
    {
        /// <summary>
        /// The setup SQL repeats this address as a literal rather than using the constant, so both
        /// must stay equal or old rows for the student survive between tests.
        /// </summary>
        const string Student = "meera@example.com";

        public StudentBatchTests()
        {
            // Every table the tests write to is cleared by these fixed ids, the 9100 to 9199 test
            // range or the student's address before the shared rows are inserted again. This lets
            // any test run after any other without leftovers changing a count or a Single
            // assertion.
            Service.Sql(@"
                DELETE FROM tbl_Training WHERE Id = 91; DELETE FROM tbl_Batch WHERE Id IN (910, 911);
                DELETE FROM tbl_StudentBatch WHERE StudentId = 'meera@example.com';
                DELETE FROM tbl_Category WHERE Category_Id IN (91, 92); DELETE FROM tbl_SubCategory WHERE Id IN (91, 92);
                DELETE FROM tbl_Test WHERE TestID BETWEEN 9100 AND 9199; DELETE FROM tbl_TestQuestion WHERE testid BETWEEN 9100 AND 9199;
                DELETE FROM tbl_BatchTestMapping WHERE Batchid = 910; DELETE FROM tbl_Answer WHERE testid = 9100;
                DELETE FROM tbl_TestResult WHERE testid = 9100; DELETE FROM tbl_Attendance WHERE studentid = 'meera@example.com';
                DELETE FROM tbl_BatchVideo WHERE batchid = 910; DELETE FROM tbl_StudentVideoLevel WHERE batchid = 910;
                DELETE FROM tbl_BatchEbook WHERE batchid = 910; DELETE FROM tbl_InternalTest WHERE BatchId = 910;
                DELETE FROM tbl_InternalResult WHERE BatchId = 910; DELETE FROM tbl_PracticeTask WHERE batchid = 910;
                DELETE FROM tbl_TaskResult WHERE StudentID = 'meera@example.com';
                INSERT INTO tbl_Training (Id, Training_name) VALUES (91, 'Data Science');
                INSERT INTO tbl_Batch (Id, Trainingid, Batch_Name) VALUES (910, 91, 'DS-March'), (911, 91, 'DS-April');
                INSERT INTO tbl_Category (Category_Id, Category_Name) VALUES (91, 'Statistics'), (92, 'Python');
                INSERT INTO tbl_SubCategory (Id, SubCategory_Name, SubCategory_Picture) VALUES (91, 'Probability', 'prob.png'), (92, 'Pandas', 'pandas.png');");
        }

        [Fact]
        public async Task A_student_sees_her_batches_with_training_and_batch_names()
        {
            // The second row gives batch 911, which exists, to another student, so a single result
            // proves the endpoint filters by the email and not just by a successful join.
            Service.Sql("INSERT INTO tbl_StudentBatch (BatchId, StudentId) VALUES (910, 'meera@example.com'), (911, 'someone.else@example.com')");

            var (status, body) = await Service.Get($"api/GetStudentBatch?email={Student}");

            Assert.Equal(HttpStatusCode.OK, status);
            var batch = Assert.Single(body.EnumerateArray());
            Assert.Equal(910, batch.GetProperty("BatchId").GetInt32());
            Assert.Equal("DS-March", batch.GetProperty("Batch_Name").GetString());
            Assert.Equal("Data Science", batch.GetProperty("Training_name").GetString());
        }

        [Fact]
        public async Task Batch_tests_lead_from_mapping_to_subcategories_tests_and_questions()
        {
            // Subcategory 91 of category 91 gets two tests and subcategory 92 of category 92 gets
            // one, and only test 9100 has a question.
            Service.Sql(@"
                INSERT INTO tbl_Test (TestID, TestName) VALUES (9100, 'Dice'), (9101, 'Cards'), (9102, 'DataFrames');
                INSERT INTO tbl_BatchTestMapping (Catid, Subcatid, Testid, Batchid) VALUES (91, 91, 9100, 910), (91, 91, 9101, 910), (92, 92, 9102, 910);
                INSERT INTO tbl_TestQuestion (testid, question, option1, option2, answer) VALUES (9100, 'P(six)?', '1/6', '1/2', '1/6');");

            var (_, mapping) = await Service.Get("api/GetBatchTestMapping?batchid=910");
            // One name comes back per mapping row in insertion order, so Statistics appears twice
            // for its two tests rather than once per category.
            Assert.Equal(new[] { "Statistics", "Statistics", "Python" }, mapping.EnumerateArray().Select(m => m.GetProperty("Category_Name").GetString()));

            var (_, subcategories) = await Service.Get("api/GetBatchTestSubCategory?batchid=910&catid=91");
            var probability = Assert.Single(subcategories.EnumerateArray());
            Assert.Equal("Probability", probability.GetProperty("SubCategory_Name").GetString());
            // The count arrives as the string "2": the two mapping rows of subcategory 91, with
            // catid=91 keeping subcategory 92 out.
            Assert.Equal("2", probability.GetProperty("Test_Count").GetString());

            var (_, tests) = await Service.Get("api/GetTestsForBatchSubCategory?batchid=910&catid=91&subcatid=91");
            // Only the two tests mapped to subcategory 91 come back, in the order they were
            // inserted.
            Assert.Equal(new[] { "Dice", "Cards" }, tests.EnumerateArray().Select(t => t.GetProperty("TestName").GetString()));

            var (_, questions) = await Service.Get("api/GetQuestionsByTestId?testid=9100");
            Assert.Equal("P(six)?", Assert.Single(questions.EnumerateArray()).GetProperty("Question").GetString());
        }

        [Fact]
        public async Task Attendance_is_kept_to_the_date_range()
        {
            // The four rows fall on the day before the range, its first day, its last day and the
            // day after it; the last-day row is the only absence.
            Service.Sql(@"INSERT INTO tbl_Attendance (studentid, date, present, absent) VALUES
                ('meera@example.com', '2026-02-28', 1, 0), ('meera@example.com', '2026-03-01', 1, 0),
                ('meera@example.com', '2026-03-31', 0, 1), ('meera@example.com', '2026-04-01', 1, 0)");

            var (status, body) = await Service.Get($"GetAttendanceByDate?studentid={Student}&fromDate=2026-03-01&toDate=2026-03-31");

            Assert.Equal(HttpStatusCode.OK, status);
            var days = body.EnumerateArray().ToArray();
            // Both bounds are inclusive, and the dates come back as date-time strings at midnight.
            Assert.Equal(new[] { "2026-03-01T00:00:00", "2026-03-31T00:00:00" }, days.Select(d => d.GetProperty("date").GetString()));
            // The absent column stored as 1 is returned as JSON true for the last day of the
            // range.
            Assert.True(days[1].GetProperty("absent").GetBoolean());
        }

        [Fact]
        public async Task Batch_content_leads_from_categories_to_videos_with_the_level_reached_and_ebooks()
        {
            // Both videos belong to category and subcategory 92 with levels 1 and 2, and the ebook
            // hangs on the batch alone; no level row exists yet for the student because the
            // constructor cleared them.
            Service.Sql(@"
                INSERT INTO tbl_BatchVideo (batchid, Catid, Subcatid, title, url, Level) VALUES (910, 92, 92, 'Series', 'series.mp4', 1), (910, 92, 92, 'Joins', 'joins.mp4', 2);
                INSERT INTO tbl_BatchEbook (batchid, title, filename, filelink) VALUES (910, 'Pandas handbook', 'pandas.pdf', '/ebooks/pandas.pdf');");

            var (_, categories) = await Service.Get("api/GetCategoryByBatch?batchId=910");
            // Category 91 exists too, but only category 92 has videos for this batch, and a single
            // Python entry comes back.
            Assert.Equal("Python", Assert.Single(categories.EnumerateArray()).GetProperty("CategoryName").GetString());
            var (_, subcategories) = await Service.Get("api/GetSubCategoryByBatchAndCategory?batchId=910&catId=92");
            Assert.Equal(92, Assert.Single(subcategories.EnumerateArray()).GetProperty("SubCategoryId").GetInt32());

            // The userId parameter is what ties the returned CurrentLevel to this student.
            const string videos = "api/GetVideoBatchDetailsByBatchCatSubCat?batchId=910&subcatId=92&catId=92&userId=meera@example.com";
            var (_, before) = await Service.Get(videos);
            Assert.Equal(new[] { "Series", "Joins" }, before.EnumerateArray().Select(v => v.GetProperty("Title").GetString()));
            // Before any level is saved, every video carries CurrentLevel as JSON null rather than
            // leaving the property out.
            Assert.All(before.EnumerateArray(), v => Assert.Equal(System.Text.Json.JsonValueKind.Null, v.GetProperty("CurrentLevel").ValueKind));

            // The anonymous object is sent as a JSON body, and the reply is an object with a
            // success flag.
            var (status, saved) = await Service.Post("insertstudentvideolevel",
                new { Level = 2, batchid = 910, catid = 92, subcatid = 92, StartDate = "2026-03-01", StudentId = Student });
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.True(saved.GetProperty("success").GetBoolean());
            var (_, after) = await Service.Get(videos);
            // One saved level for the student's batch, category and subcategory shows as 2 on both
            // videos, the level 1 video included, so the level belongs to the subcategory and not
            // to a single video.
            Assert.All(after.EnumerateArray(), v => Assert.Equal(2, v.GetProperty("CurrentLevel").GetInt32()));

            var (_, ebooks) = await Service.Get("api/GetEbookBatchDetailsByBatch?batchId=910");
            Assert.Equal("/ebooks/pandas.pdf", Assert.Single(ebooks.EnumerateArray()).GetProperty("FileLink").GetString());
        }

        [Fact]
        public async Task Internal_results_and_the_batch_tests_that_have_results()
        {
            // Two internal tests exist for the batch, but only the first has a result for the
            // student.
            Service.Sql(@"
                INSERT INTO tbl_InternalTest (InternalTestId, BatchId, TestName, TestTopic) VALUES (9101, 910, 'Mid term', 'Regression'), (9102, 910, 'Final', 'Clustering');
                INSERT INTO tbl_InternalResult (InternalTestId, BatchId, StudentId, TotalMarks, MarksObtained, Status) VALUES (9101, 910, 'meera@example.com', 50, 41, 'Pass');");

            // The result row carries the test's name, so it is joined with the internal test; the
            // test without a result gives no row.
            var (_, results) = await Service.Get($"api/GetStudentInternalResults?batchId=910&studentId={Student}");
            var result = Assert.Single(results.EnumerateArray());
            Assert.Equal("Mid term", result.GetProperty("TestName").GetString());
            Assert.Equal(41, result.GetProperty("MarksObtained").GetInt32());

            // Of the two internal tests only the one with a result comes back, identified here by
            // its topic.
            var (_, tests) = await Service.Get("api/GetTestByBatchID?batchId=910");
            Assert.Equal("Regression", Assert.Single(tests.EnumerateArray()).GetProperty("TestTopic").GetString());
        }

        [Fact]
        public async Task A_test_taken_is_ranked_among_its_results_and_shown_with_the_students_answers()
        {
            // The constructor removed the earlier questions of test 9100, so this is its only
            // question and the only one with a solution.
            Service.Sql(@"INSERT INTO tbl_TestQuestion (testid, question, option1, option2, answer, solution) VALUES (9100, 'P(head)?', '1/2', '1/3', '1/2', 'Two faces')");

            // Ans matches the correct option of the question just inserted.
            var (answerStatus, _) = await Service.Post("api/answer",
                new { UserId = Student, Ans = "1/2", QuestionId = 1, EntryDate = "2026-03-05T10:00:00", IsActive = true, IsText = false, TestId = 9100 });
            Assert.Equal(HttpStatusCode.OK, answerStatus);
            // The student scores 1 and a second user scores 2 on the same test, both posted
            // through the endpoint.
            foreach (var (user, marks) in new[] { (Student, 1), ("arjun@example.com", 2) })
            {
                var (status, _) = await Service.Post("api/testresult",
                    new { TestId = 9100, TotalQue = 1, Attempted = 1, Marks = marks, Date = "2026-03-05T10:05:00", Status = "Completed", UserId = user });
                Assert.Equal(HttpStatusCode.OK, status);
            }

            var (_, results) = await Service.Get($"api/GetTestResultByUserAndTest?userId={Student}&testId=9100");
            var mine = Assert.Single(results.EnumerateArray());
            Assert.Equal(1, mine.GetProperty("Marks").GetInt32());
            // Only the student's row is returned, yet its rank, a string, is "2" because the other
            // user's higher mark ranks first.
            Assert.Equal("2", mine.GetProperty("rank").GetString());

            var (_, details) = await Service.Get($"api/GetTestDetails?testId=9100&studentId={Student}");
            // The details are one object holding a Questions list with solutions and an Answers
            // list with the student's posted answers.
            Assert.Equal("Two faces", Assert.Single(details.GetProperty("Questions").EnumerateArray()).GetProperty("Solution").GetString());
            Assert.Equal("1/2", Assert.Single(details.GetProperty("Answers").EnumerateArray()).GetProperty("Answer").GetString());
        }

        [Fact]
        public async Task Practice_tasks_and_a_task_result()
        {
            // The task is worth 20 marks with 8 questions, and the student's result has a
            // fractional 17.5 marks with 7 questions attempted.
            Service.Sql(@"
                INSERT INTO tbl_PracticeTask (id, batchid, title, marks, task_date, Total_Question) VALUES (9101, 910, 'Cleaning data', 20, '2026-03-10', 8);
                INSERT INTO tbl_TaskResult (StudentID, TaskID, MarksObtained, AttemptedQuestions) VALUES ('meera@example.com', 9101, 17.5, 7);");

            var (_, tasks) = await Service.Get("api/GetPracticeTaskDetails?batchId=910");
            var task = Assert.Single(tasks.EnumerateArray());
            Assert.Equal("Cleaning data", task.GetProperty("Title").GetString());
            // The endpoint names this property total_Question, a lowercase t unlike the column,
            // and the assertion depends on that exact spelling.
            Assert.Equal(8, task.GetProperty("total_Question").GetInt32());

            var (status, result) = await Service.Get($"api/GetTaskResultDetails?studentId={Student}&taskId=9101");
            Assert.Equal(HttpStatusCode.OK, status);
            // This endpoint answers with a single object rather than a list, and the fraction
            // survives as a double.
            Assert.Equal(17.5, result.GetProperty("MarksObtained").GetDouble());
        }

        /// <summary>
        /// Each row gives a URL with an empty, zero or unseeded id (999999 is never inserted), the
        /// expected status and the exact message text.
        /// </summary>
        [Theory]
        [InlineData("api/GetCategoryByBatch?batchId=", HttpStatusCode.BadRequest, "Batch ID cannot be empty.")]
        [InlineData("api/GetVideoBatchDetailsByBatchCatSubCat?batchId=910&subcatId=0", HttpStatusCode.BadRequest, "Invalid Subcategory ID.")]
        [InlineData("api/GetStudentInternalResults?batchId=910&studentId=", HttpStatusCode.BadRequest, "Student ID cannot be empty.")]
        [InlineData("api/GetPracticeTaskDetails?batchId=0", HttpStatusCode.BadRequest, "Invalid BatchId.")]
        [InlineData("api/GetTestDetails?testId=9100&studentId=", HttpStatusCode.BadRequest, "Invalid TestID or StudentID.")]
        [InlineData("api/GetCategoryByBatch?batchId=999999", HttpStatusCode.NotFound, "No categories found for the given batch ID.")]
        [InlineData("api/GetEbookBatchDetailsByBatch?batchId=999999", HttpStatusCode.NotFound, "No ebook batch details found for the given batch ID.")]
        [InlineData("api/GetTestByBatchID?batchId=999999", HttpStatusCode.NotFound, "No results found for the given BatchId.")]
        [InlineData("api/GetTaskResultDetails?studentId=meera@example.com&taskId=999999", HttpStatusCode.NotFound, "No task result found for the given parameters.")]
        public async Task Empty_and_unknown_ids_are_answered_with_the_controllers_message(string url, HttpStatusCode expected, string message)
        {
            var (status, body) = await Service.Get(url);

            Assert.Equal(expected, status);
            // The error body must be a JSON string, since Service.Send parses every non-empty body
            // as JSON and GetString only reads a string value.
            Assert.Equal(message, body.GetString());
        }
    }
}
