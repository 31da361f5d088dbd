/*
 * Drives the running service over HTTP for student accounts and related features. Where no
 * endpoint creates a row, the test seeds it with Service.Sql, and it reads sent mail back with
 * Service.MailsTo. Each test makes its own addresses or keys from GUIDs, so rows and mails left by
 * other tests or earlier runs cannot satisfy its assertions. Register is the shared setup step: it
 * posts a full registration and fails the test unless the service answers 200. The final test
 * gathers refusal cases in one table and checks each status and message word for word.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    // Registration, passwords and codes, devices and due dates, enquiries, events and certificates, notifications,
    // colleges and feedback. Every mail address is new to each run, so each mail found was sent by this test.
    public class AccountTests
    {
        /// <summary>
        /// A GUID in N format gives 32 hex digits with no dashes, so each call yields an address
        /// that no earlier row or mail can share.
        /// </summary>
        static string NewEmail() => $"{Guid.NewGuid():N}@example.com";

        /// <summary>
        /// Only name, password and email vary; the other fields are fixed. Returns the body read as
        /// a JSON string, which callers compare with the service's success message.
        /// </summary>
        static async Task<string> Register(string email, string password = "s3cret", string name = "Kiran Rao")
        {
            var (status, body) = await Service.Post("api/RegisterStudent", new
            {
                Name = name, College = "City College", CourseBranch = "CSE", Year = "3",
                MobileNo = "9000000001", Password = password, EmailID = email, Gender = "M"
            });
            // Failing here stops the calling test before it relies on an account that may not
            // exist.
            Assert.Equal(HttpStatusCode.OK, status);
            return body.GetString();
        }

        [Fact]
        public async Task A_registered_student_is_found_by_email_and_mailed_the_login_without_the_password()
        {
            string email = NewEmail();

            // The name carries angle brackets so the mail check below can show they are
            // HTML-encoded rather than copied in raw.
            Assert.Equal("Student registered successfully.", await Register(email, name: "Kiran <Rao>"));

            // The lookup answers with an array; Assert.Single proves that the fresh address
            // matched exactly one user.
            var (status, users) = await Service.Get($"api/GetUserByEmail?email={email}");
            Assert.Equal(HttpStatusCode.OK, status);
            var user = Assert.Single(users.EnumerateArray());
            Assert.Equal("Kiran <Rao>", user.GetProperty("Name").GetString());
            // The registration field CourseBranch comes back under the column-style name
            // Course_Branch.
            Assert.Equal("CSE", user.GetProperty("Course_Branch").GetString());
            // Exactly one mail reaches the new address, so registration sends one message and no
            // other step here mails it.
            var mail = Assert.Single(Service.MailsTo(email));
            Assert.Contains("Subject: Registration Successful", mail);
            // &lt; and &gt; show that the name was encoded before it was placed in the HTML body.
            Assert.Contains("Hello <strong>Kiran &lt;Rao&gt;</strong>", mail);
            // The password passed to Register must not appear anywhere in the raw mail text.
            Assert.DoesNotContain("s3cret", mail);
        }

        [Fact]
        public async Task A_verification_code_is_mailed_not_returned_and_changes_the_password_once()
        {
            string email = NewEmail();
            await Register(email);
            // This is the update URL without a code, and the student id is the email address. The
            // loop below tries it bare and then with a wrong code before the real one.
            string update = $"api/UpdatePasswordByStudentId?studentId={email}&newPassword=n3w-pass";

            var (status, body) = await Service.Post($"api/SendVerificationCode?email={email}");

            Assert.Equal(HttpStatusCode.OK, status);
            // Only a message comes back, so the code itself has to be read from the mail.
            Assert.Equal("Verification code sent to your email.", body.GetString());
            // The address also holds the registration mail, so the single match is chosen by its
            // subject.
            string mail = Assert.Single(Service.MailsTo(email), m => m.Contains("Subject: Your Verification Code"));
            // Group 1 captures the digits inside the code's div. If the pattern is absent,
            // int.Parse throws and the test fails.
            int code = int.Parse(Regex.Match(mail, "<div class='verification-code'>(\\d+)</div>").Groups[1].Value);
            // code + 1 always differs from the real code. Both attempts must be refused with the
            // same message while the real code stays usable for the next step.
            foreach (string wrong in new[] { update, $"{update}&verificationCode={code + 1}" })
                Assert.Equal("Invalid verification code.", (await Service.Post(wrong)).Body.GetString());
            (status, body) = await Service.Post($"{update}&verificationCode={code}");
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("Password updated successfully.", body.GetString());
            // Repeating the accepted code returns 400, so a code changes the password only once.
            Assert.Equal(HttpStatusCode.BadRequest, (await Service.Post($"{update}&verificationCode={code}")).Status);
        }

        [Fact]
        public async Task Device_id_of_an_active_login_and_a_due_date()
        {
            string active = NewEmail(), inactive = NewEmail();
            // Login rows are inserted directly. Both users have a device id, but only the first
            // has Status 1 and only the first gets a due-date row.
            Service.Sql($@"INSERT INTO tbl_StudentLogin (studentid, Password, UserType, DeviceId, Status) VALUES ('{active}', 'p', 2, 'phone-1', 1), ('{inactive}', 'p', 2, 'phone-2', 0);
                INSERT INTO tbl_SMS_Student (email_id, due_date) VALUES ('{active}', '2027-01-15')");

            var (_, device) = await Service.Get($"api/GetDeviceID?studentId={active}");
            Assert.Equal("phone-1", device.GetProperty("DeviceId").GetString());
            // The second user's device exists, but Status 0 makes the service answer with a
            // message object instead of the id.
            var (_, none) = await Service.Get($"api/GetDeviceID?studentId={inactive}");
            Assert.Equal("Device not found or student inactive", none.GetProperty("Message").GetString());

            var (_, due) = await Service.Get($"GetDueDate?emailId={active}");
            // The due date is stored as a plain date and comes back serialized with a midnight
            // time part.
            Assert.Equal("2027-01-15T00:00:00", due.GetProperty("DueDate").GetString());
            var (_, noDue) = await Service.Get($"GetDueDate?emailId={inactive}");
            // No due-date row exists for this address, so the not-found message is expected.
            Assert.Equal("Student not found or due date not set", noDue.GetProperty("Message").GetString());
        }

        [Fact]
        public async Task An_enquiry_is_stored_and_mailed_to_the_admin_and_the_enquirer()
        {
            string email = NewEmail();
            // The admin address is shared by every run, so its mail count is taken first and the
            // check below compares against it.
            int adminMails = Service.MailsTo("admin@brightpath.example").Length;

            var (status, _) = await Service.Post("api/InsertEnquiry", new { Name = "Neha", Mobile = "9000000002", Email = email, Message = "Fees <b>now</b>?" });

            Assert.Equal(HttpStatusCode.OK, status);
            // The admin mail must quote the enquirer's address and the message with its tags
            // encoded.
            Assert.Contains(Service.MailsTo("admin@brightpath.example"), m => m.Contains(email) && m.Contains("Fees &lt;b&gt;now&lt;/b&gt;?"));
            // Exactly one new admin mail is sent per enquiry.
            Assert.Equal(adminMails + 1, Service.MailsTo("admin@brightpath.example").Length);
            // The enquirer receives one thank-you mail of their own.
            Assert.Contains("Subject: Thank You for Your Enquiry", Assert.Single(Service.MailsTo(email)));
        }

        [Fact]
        public async Task A_reception_enquiry_is_mailed_with_the_trainings_pdf_links()
        {
            string email = NewEmail();

            var (status, body) = await Service.Post("api/ReceptionEnquiry", new { FullName = "Rahul <Rao>", Email = email, PhoneNumber = "9000000003", TrainingName = "civil" });

            Assert.Equal(HttpStatusCode.OK, status);
            // The answer lists three links, and the first carries the file id configured for the
            // civil training.
            var links = body.GetProperty("pdfLinks").EnumerateArray().Select(l => l.GetString()).ToArray();
            Assert.Equal(3, links.Length);
            Assert.Contains("CIVIL_PDF_FILE_ID", links[0]);
            string mail = Assert.Single(Service.MailsTo(email));
            // The subject ends with the training name exactly as it was posted.
            Assert.Contains("Subject: Welcome to Brightpath | civil", mail);
            // The mail embeds the same file id inside a view link.
            Assert.Contains("https://drive.google.com/file/d/CIVIL_PDF_FILE_ID/view", mail);
            // The name is HTML-encoded in the greeting, as it is in the registration mail.
            Assert.Contains("Hi <strong>Rahul &lt;Rao&gt;</strong>", mail);
        }

        [Fact]
        public async Task A_certificate_applied_for_is_shown_with_its_event()
        {
            // The secret key is random, so the event lookup can only find the row inserted here.
            string email = NewEmail(), key = Guid.NewGuid().ToString("N");
            Service.Sql($@"INSERT INTO tbl_Event (EventType, EventName, SecretKey, FromDate, ToDate, EventDate, EventTopic)
                VALUES ('Workshop', 'AI Bootcamp', '{key}', '2026-11-02', '2026-11-04', '2026-11-02', 'Machine Learning')");

            var (_, ev) = await Service.Get($"api/GetEventBySecretKey?secretKey={key}");
            Assert.Equal("AI Bootcamp", ev.GetProperty("EventName").GetString());
            // The application names the event through the same secret key and topic.
            var (status, _) = await Service.Post("api/CertificateApplied/Insert", new
            {
                EventTopic = "Machine Learning", EventType = "Workshop", Name = "Kiran", ContactNumber = "9000000001",
                WhatsappNumber = "9000000001", Email = email, College = "CCE", SecretKey = key
            });
            Assert.Equal(HttpStatusCode.OK, status);

            var (_, details) = await Service.Get($"api/GetCertificateAndEventDetails?email={email}");
            var certificate = Assert.Single(details.EnumerateArray());
            Assert.Equal("Kiran", certificate.GetProperty("Name").GetString());
            // Certificate details are joined with the event, so event dates come back beside the
            // applicant's name.
            Assert.Equal("2026-11-04T00:00:00", certificate.GetProperty("ToDate").GetString());
            // TotalDays counts both ends: a FromDate two days before ToDate gives 3.
            Assert.Equal(3, certificate.GetProperty("TotalDays").GetInt32());
        }

        [Fact]
        public async Task Notifications_reach_their_batch_training_and_student_while_active_and_unexpired()
        {
            string student = NewEmail(), batch = Guid.NewGuid().ToString("N");
            // There are six rows, one per rule. The batch row has no expiry, the training row
            // expires far ahead, and the student row has no expiry. The expired student row, the
            // inactive batch row and the row for another student must all be left out.
            Service.Sql($@"INSERT INTO tbl_Notification (notification_receiver_type, notification_receiver_id, notification_title, expiry_date, status) VALUES
                ('Batch', '{batch}', 'For the batch', NULL, 1), ('Training', '{batch}-training', 'For the training', '2099-01-01', 1),
                ('Student', '{student}', 'For the student', NULL, 1), ('Student', '{student}', 'Expired', '2020-01-01', 1),
                ('Batch', '{batch}', 'Inactive', NULL, 0), ('Student', 'other@example.com', 'For another', NULL, 1)");

            // Batch, training and student ids are passed together, and the service must match each
            // receiver type to its own id.
            var (_, body) = await Service.Get($"api/GetNotificationsByReceiver?batchName={batch}&trainingName={batch}-training&studentId={student}");

            // Titles are sorted before comparing because the response order is not part of what is
            // tested.
            Assert.Equal(new[] { "For the batch", "For the student", "For the training" },
                body.EnumerateArray().Select(n => n.GetProperty("NotificationTitle").GetString()).OrderBy(t => t));
        }

        [Fact]
        public async Task Colleges_are_listed()
        {
            // All colleges are deleted first, so the listing holds exactly the one seeded row.
            Service.Sql("DELETE FROM tbl_College; INSERT INTO tbl_College (college_name, college_shortname, status) VALUES ('City College of Engineering', 'CCE', 1)");

            var (status, body) = await Service.Get("GetAllColleges");

            Assert.Equal(HttpStatusCode.OK, status);
            var college = Assert.Single(body.EnumerateArray());
            Assert.Equal("CCE", college.GetProperty("CollegeShortName").GetString());
            // Status 1 in the table is read back as a JSON boolean.
            Assert.True(college.GetProperty("Status").GetBoolean());
        }

        [Fact]
        public async Task Feedback_is_listed_for_its_own_course_only()
        {
            string student = NewEmail();
            // Rows for the two course ids are cleared so that earlier runs cannot add to the
            // single-item check.
            Service.Sql("DELETE FROM tbl_Feedback WHERE course_id IN (9401, 9402)");

            // This is a multipart body with a file part named file. Its file name reappears in the
            // stored image path.
            var image = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "kiran.png" } };
            await Service.Post($"api/AddFeedback?studentId={student}&name=Kiran&description=Great&star_count=5&courseid=9401", image);
            // The second feedback goes to another course and has no image, so it must not show up
            // in the listing below.
            await Service.Post($"api/AddFeedback?studentId={student}&name=Kiran&description=Other&star_count=2&courseid=9402");

            // Listing feedback is a POST with the course id in the query.
            var (status, body) = await Service.Post("api/GetActiveFeedbacks?courseId=9401");
            Assert.Equal(HttpStatusCode.OK, status);
            var feedback = Assert.Single(body.EnumerateArray());
            Assert.Equal("Great", feedback.GetProperty("Description").GetString());
            Assert.Equal(5, feedback.GetProperty("star_count").GetInt32());
            // The image path is built from the uploaded file name under the feedback uploads
            // folder.
            Assert.Equal("/Content/Uploads/FeedbackImages/kiran.png", feedback.GetProperty("Image").GetString());
        }

        [Fact]
        public async Task Missing_fields_and_unknown_students_are_refused_as_the_controller_words_it()
        {
            // Each Service call starts when the array is built, so these requests run concurrently
            // and are only awaited in order; no case may depend on another.
            var cases = new (Task<(HttpStatusCode, System.Text.Json.JsonElement)> Call, HttpStatusCode Status, string Message)[]
            {
                (Service.Post("api/InsertEnquiry", new { Name = "Neha", Email = "neha@example.com" }), HttpStatusCode.BadRequest, "Name, Mobile, and Email are required."),
                (Service.Post("api/RegisterStudent", new { Name = "No email", MobileNo = "1", Password = "p" }), HttpStatusCode.BadRequest, "Invalid input data."),
                (Service.Post("api/CertificateApplied/Insert", new { Name = "No email" }), HttpStatusCode.BadRequest, "Invalid input data."),
                (Service.Post("api/AddFeedback?studentId=&name=x&description=x&star_count=1&courseid=1"), HttpStatusCode.BadRequest, "StudentID and Name are required."),
                (Service.Post("api/UpdatePasswordByStudentId?studentId=nobody@example.com&newPassword=x&verificationCode=123456"), HttpStatusCode.BadRequest, "Invalid verification code."),
                (Service.Post("api/SendVerificationCode?email=nobody@example.com"), HttpStatusCode.NotFound, "Email not found."),
                (Service.Get("api/GetUserByEmail?email=nobody@example.com"), HttpStatusCode.NotFound, "No user found for the given email."),
                (Service.Get("api/GetEventBySecretKey?secretKey=no-such-key"), HttpStatusCode.NotFound, "No event found for the provided secret key."),
            };
            // Every error body here is a bare JSON string read with GetString. An address that was
            // never registered is refused by the password update with the same message as a wrong
            // code.
            foreach (var (call, expected, message) in cases)
            {
                var (status, body) = await call;
                Assert.Equal(expected, status);
                Assert.Equal(message, body.GetString());
            }
        }
    }
}
