/*
 * Serves the HTTP API of a student training platform through ASP.NET Web API. Nearly every action
 * checks its query or body input, calls a DataAccessLayer method, and maps the outcome to a status
 * code: usually 400 for missing input, 404 for a null or empty result, and 500 carrying the
 * exception message on failure. Actions that receive a DataTable turn it into a typed list with
 * DataAccessLayer.ConvertDataTableToModel. Enquiry, reception and verification actions build HTML
 * mail bodies and send them through Gmail's SMTP server on port 587 with TLS, reading the account
 * passwords from app settings. Password reset takes two calls in order: SendVerificationCode
 * stores a code in a static dictionary, and UpdatePasswordByStudentId must present that code
 * before any password changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Http;
using IXVALIN.Models;
using Newtonsoft.Json;
using System.Web.Hosting;
using System.Security.Cryptography;
using System.Text;


namespace IXVALIN.Controllers
{
    /// <summary>
    /// Web API builds a new controller instance for each request, so the two DataAccessLayer fields
    /// live for one request only. The static code dictionary, in contrast, is shared by every
    /// request in the process and lasts until the application restarts.
    /// </summary>
    public class LoginController : ApiController
    {
        /// <summary>
        /// Nearly every action here reads and writes through this instance. Only the device lookup
        /// and the due-date lookup use the db field instead.
        /// </summary>
        DataAccessLayer data = new DataAccessLayer();
        /// <summary>
        /// Only GetStudentDevice and GetDueDate read through this second instance. Anything they
        /// need from the data layer must be reachable from a DataAccessLayer created the same way.
        /// </summary>
        private readonly DataAccessLayer db = new DataAccessLayer();
        // The last code mailed to each email by SendVerificationCode, until it changes that student's password
        private static readonly ConcurrentDictionary<string, int> verificationCodes = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns the batches of one student, looked up by email. The row count is not checked, so
        /// an email with no rows still gets 200 with whatever the conversion produces, unlike the
        /// email lookup further down, which answers 404.
        /// </summary>
        [Route("api/GetStudentBatch")]
        public HttpResponseMessage GetStudentBatch(string email)
        {
            DataTable dt = data.GetStudentBatch(email);
            // This static helper turns the columns of each row into StudentBatchModel properties.
            // Every DataTable in this controller becomes a typed list through it.
            var list = DataAccessLayer.ConvertDataTableToModel<DataModel.StudentBatchModel>(dt);
            return Request.CreateResponse(HttpStatusCode.OK, list);

        }
        /// <summary>
        /// Lists the tests mapped to one batch as BatchTestMappingModel rows. No try/catch is used,
        /// so a data-layer exception goes to Web API's default error handling instead of a custom
        /// 500 message.
        /// </summary>
        [Route("api/GetBatchTestMapping")]
        public HttpResponseMessage GetBatchTestMapping(int batchid)
        {
            DataTable dt = data.GetBatchTestMapping(batchid);
            var list = DataAccessLayer.ConvertDataTableToModel<DataModel.BatchTestMappingModel>(dt);
            return Request.CreateResponse(HttpStatusCode.OK, list);
        }
        /// <summary>
        /// Both filters are optional. A missing query value arrives as null and is passed through
        /// unchanged, so the data layer decides how a null category or a null batch narrows the
        /// query.
        /// </summary>
        [Route("api/GetBatchTestSubCategory")]
        public HttpResponseMessage GetBatchTestSubCategory(int? catid = null, int? batchid = null)
        {
            DataTable dt = data.GetBatchTestSubCategory(catid, batchid);
            var list = DataAccessLayer.ConvertDataTableToModel<DataModel.BatchTestSubCategoryModel>(dt);
            return Request.CreateResponse(HttpStatusCode.OK, list);
        }
        /// <summary>
        /// Adds a subcategory filter to the batch/category pair. All three ids may be null and
        /// reach GetTestsForBatchSubCategory exactly as bound, and the rows become TestDetailsModel
        /// items.
        /// </summary>
        [Route("api/GetTestsForBatchSubCategory")]
        [HttpGet]
        public HttpResponseMessage GetTestsForBatchSubCategory(int? catid = null, int? batchid = null, int? subcatid = null)
        {
            DataTable dt = data.GetTestsForBatchSubCategory(catid, batchid, subcatid);
            var list = DataAccessLayer.ConvertDataTableToModel<DataModel.TestDetailsModel>(dt);
            return Request.CreateResponse(HttpStatusCode.OK, list);
        }
        [HttpGet]
        [Route("api/GetQuestionsByTestId")]
        public HttpResponseMessage GetQuestionsByTestId(int testid)
        {
            // Any failure in the query or in the conversion is caught, and its message comes back
            // as a plain string with 500.
            try
            {
                DataTable dt = data.GetQuestionsByTestId(testid);
                List<DataModel.TestQuestionModel> list = Models.DataAccessLayer.ConvertDataTableToModel<DataModel.TestQuestionModel>(dt);
                return Request.CreateResponse(HttpStatusCode.OK, list);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// The route has no "api/" prefix, so this action is served at /GetAttendanceByDate. Both
        /// dates bind from the query string and go unchanged to the range query.
        /// CreateErrorResponse wraps the failure message in an HttpError object, not a bare string.
        /// </summary>
        [HttpGet]
        [Route("GetAttendanceByDate")]
        public HttpResponseMessage GetAttendanceByDate(string studentid, DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataTable dt = data.GetAttendanceByDate(studentid, fromDate, toDate);
                List<DataModel.AttendanceModel> attendanceData = Models.DataAccessLayer.ConvertDataTableToModel<DataModel.AttendanceModel>(dt);
                return Request.CreateResponse(HttpStatusCode.OK, attendanceData);
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// An empty email is rejected before any database call.
        /// </summary>
        [HttpGet]
        [Route("api/GetUserByEmail")]
        public HttpResponseMessage GetUserByEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Email cannot be empty.");

            DataTable dt = data.GetUserByEmail(email);
            // The row count is checked before conversion, so an unknown email gets 404 with no
            // conversion attempted. Every matching row is returned, so several registrations
            // sharing one email would all appear in the list.
            if (dt.Rows.Count == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound, "No user found for the given email.");

            var studentList = DataAccessLayer.ConvertDataTableToModel<DataModel.RegistrationModel>(dt);
            return Request.CreateResponse(HttpStatusCode.OK, studentList);
        }

        /// <summary>
        /// Stores a public enquiry, then mails an alert to a fixed inbox and a thank-you to the
        /// enquirer. The response is 200 whenever the insert succeeds, and only its message text
        /// says whether both mails went out.
        /// </summary>
        [HttpPost]
        [Route("api/InsertEnquiry")]
        public HttpResponseMessage InsertEnquiry([FromBody] DataModel.EnquiryModel enquiry)
        {
            // Message is the one enquiry field not required here. It is still passed through
            // HtmlEncode below, and a null value is written into the mail as empty text.
            if (enquiry == null || string.IsNullOrEmpty(enquiry.Name) ||
                string.IsNullOrEmpty(enquiry.Mobile) || string.IsNullOrEmpty(enquiry.Email))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                    "Name, Mobile, and Email are required.");
            }

            try
            {
                // The insert runs before any mail is attempted, so a mail failure never undoes the
                // stored enquiry.
                bool isInserted = data.InsertEnquiry(enquiry);
                if (isInserted)
                {
                    // Send email notification to a specific recipient
                    string recipientEmail = "admin@brightpath.example";
                    // The subject is fixed, so every admin alert arrives under the same title
                    // whatever the enquiry says.
                    string subject = "New Enquiry Received";
                    // In this verbatim interpolated string, each doubled brace in the CSS is an
                    // escape that writes a single brace. Each user field goes through
                    // WebUtility.HtmlEncode, so markup typed into the form shows as text and
                    // cannot change the mail's layout.
                    string body = $@"
<!DOCTYPE html>
<html>
<head>
    <style>
        body {{
            font-family: Arial, sans-serif;
            background-color: #f4f4f9;
            margin: 0;
            padding: 0;
        }}
        .email-container {{
            max-width: 600px;
            margin: 20px auto;
            background: #ffffff;
            padding: 20px;
            border-radius: 10px;
            box-shadow: 0px 4px 6px rgba(0, 0, 0, 0.1);
            border: 1px solid #dddddd;
        }}
        .header {{
            font-size: 20px;
            font-weight: bold;
            color: #333;
            text-align: center;
            padding-bottom: 10px;
            border-bottom: 2px solid #0066cc;
        }}
        .content {{
            margin: 20px 0;
            line-height: 1.6;
            color: #555;
        }}
        .footer {{
            text-align: center;
            font-size: 12px;
            color: #aaa;
            margin-top: 20px;
        }}
        .highlight {{
            font-weight: bold;
            color: #0066cc;
        }}
    </style>
</head>
<body>
    <div class='email-container'>
        <div class='header'>New Enquiry Received</div>
        <div class='content'>
            <p>Hello Admin,</p>
            <p>A new enquiry has been received with the following details:</p>
            <ul>
                <li><strong>Name:</strong> <span class='highlight'>{WebUtility.HtmlEncode(enquiry.Name)}</span></li>
                <li><strong>Mobile:</strong> <span class='highlight'>{WebUtility.HtmlEncode(enquiry.Mobile)}</span></li>
                <li><strong>Email:</strong> <span class='highlight'>{WebUtility.HtmlEncode(enquiry.Email)}</span></li>
                <li><strong>Message:</strong> <span class='highlight'>{WebUtility.HtmlEncode(enquiry.Message)}</span></li>
            </ul>
        </div>
        <div class='footer'>
            This email was sent automatically by Brightpath Academy Pvt. Ltd.
        </div>
    </div>
</body>
</html>";


                    // SendEmail catches its own exceptions and reports them as false, so a mail
                    // problem here never reaches the outer catch.
                    bool emailsSent = SendEmail(recipientEmail, subject, body);

                    // Send confirmation email to the enquirer
                    string confirmationSubject = "Thank You for Your Enquiry";
                    // Uses the same escaping rules as the admin template. Only the enquirer's name
                    // is inserted, and it is encoded; the rest of the mail is fixed content.
                    string confirmationBody = $@"
<!DOCTYPE html>
<html>
<head>
    <style>
        body {{
            font-family: Arial, sans-serif;
            background-color: #f9f9f9;
            margin: 0;
            padding: 0;
        }}
        .email-container {{
            max-width: 600px;
            margin: 20px auto;
            background: #ffffff;
            padding: 20px;
            border-radius: 10px;
            box-shadow: 0px 4px 6px rgba(0, 0, 0, 0.1);
            border: 1px solid #dddddd;
        }}
        .header {{
            font-size: 24px;
            font-weight: bold;
            color: #0066cc;
            text-align: center;
            margin-bottom: 20px;
        }}
        .content {{
            margin: 20px 0;
            line-height: 1.8;
            color: #444;
            text-align: center;
        }}
        .content p {{
            margin: 10px 0;
        }}
        .button {{
            display: inline-block;
            margin: 20px 0;
            padding: 10px 20px;
            background-color: #0066cc;
            color: #ffffff;
            text-decoration: none;
            border-radius: 5px;
            font-size: 16px;
        }}
        .footer {{
            text-align: center;
            font-size: 14px;
            color: #555;
            margin-top: 30px;
        }}
        .email-footer {{
            margin-top: 20px;
            font-size: 12px;
            line-height: 1.6;
            color: #666;
            text-align: center;
        }}
        .email-footer a {{
            color: #0066cc;
            text-decoration: none;
        }}
        .email-footer .social-icons {{
            margin-top: 10px;
        }}
        .email-footer .social-icons a {{
            margin: 0 5px;
            display: inline-block;
        }}
        .email-footer .social-icons img {{
            width: 28px;
            height: 28px;
        }}
    </style>
</head>
<body>
    <div class='email-container'>
        <div class='header'>Thank You for Your Enquiry!</div>
        <div class='content'>
            <p>Dear <strong>{WebUtility.HtmlEncode(enquiry.Name)}</strong>,</p>
            <p>Thank you for reaching out to <strong>Brightpath Academy Pvt. Ltd.</strong>!</p>
            <p>
                We have received your enquiry and will get back to you as soon as possible. 
                In the meantime, feel free to explore more about us through our website or social media.
            </p>
            <a class='button' href='https://www.brightpath.example'>Visit Our Website</a>
        </div>
        <div class='email-footer'>
            <p><strong>Brightpath Academy Pvt. Ltd.</strong><br>
            <a href='mailto:info@brightpath.example'>info@brightpath.example</a> |
            <a href='https://www.brightpath.example'>www.brightpath.example</a></p>
            <p><strong>Contact:</strong> +91-0000000000</p>
            <p><strong>Address:</strong> Plot No-1, Sample Road, Example City 000000</p>
            <div class='social-icons'>
                <a href='https://www.youtube.com/brightpath'>
                    <img src='https://www.brightpath.example/Content/socialmedia/you.png' alt='YouTube'/>
                </a>
                <a href='https://www.instagram.com/brightpath'>
                    <img src='https://www.brightpath.example/Content/socialmedia/insta.png' alt='Instagram'/>
                </a>
                <a href='https://www.facebook.com/brightpath'>
                    <img src='https://www.brightpath.example/Content/socialmedia/fb.png' alt='Facebook'/>
                </a>
                <a href='https://twitter.com/brightpath'>
                    <img src='https://www.brightpath.example/Content/socialmedia/twitter.png' alt='Twitter'/>
                </a>
            </div>
        </div>
    </div>
</body>
</html>";


                    // The compound & does not short-circuit, so the confirmation is sent even when
                    // the admin alert failed. emailsSent ends true only when both sends returned
                    // true; for example, true & false gives false.
                    emailsSent &= SendEmail(enquiry.Email, confirmationSubject, confirmationBody);

                    // A mail failure changes only the wording of the message; the status stays 200
                    // because the enquiry row already exists.
                    return Request.CreateResponse(HttpStatusCode.OK, emailsSent
                        ? "Enquiry inserted successfully and email notifications sent."
                        : "Enquiry inserted successfully, but email notifications failed.");
                }
                else
                {
                    // The insert returned false without throwing. No mail is attempted in this
                    // case.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,
                        "Failed to insert enquiry.");
                }
            }
            catch (Exception ex)
            {
                // Covers exceptions from the data layer or from building the mail bodies. Failures
                // inside SendEmail never reach this catch.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Sends one HTML message from the no-reply sender through Gmail SMTP with TLS. Any
        /// exception, from a malformed recipient address to an authentication refusal, is written
        /// to the console and turned into false, so callers learn only whether the send succeeded.
        /// </summary>
        private bool SendEmail(string recipientEmail, string subject, string body)
        {
            try
            {
                // The nested using blocks dispose the message and the SMTP client after the
                // synchronous Send, whether it returns or throws.
                using (MailMessage mailMessage = new MailMessage())
                {
                    mailMessage.From = new MailAddress("noreply@brightpath.example");
                    mailMessage.To.Add(recipientEmail);
                    mailMessage.Subject = subject;
                    mailMessage.Body = body;
                    mailMessage.IsBodyHtml = true;

                    using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                    {
                        // The account password is read from app settings at send time and is not
                        // stored in code.
                        smtp.Credentials = new System.Net.NetworkCredential("noreply@brightpath.example", ConfigurationManager.AppSettings["BrightpathNoreplyMailPassword"]);
                        smtp.EnableSsl = true;
                        smtp.Send(mailMessage);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception detail goes only to the console. The caller receives just false
                // and cannot tell a bad address from a server refusal.
                Console.WriteLine("Failed to send email: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Rejects an empty batch id with 400 and answers 404 when the returned list has no
        /// entries. Otherwise it returns the category name/id pairs for that batch.
        /// </summary>
        [HttpGet]
        [Route("api/GetCategoryByBatch")]
        public HttpResponseMessage GetCategoryByBatch(string batchId)
        {
            if (string.IsNullOrEmpty(batchId))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Batch ID cannot be empty.");
            }

            var categories = data.GetCategoryNameAndIdByBatch(batchId);

            if (categories.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No categories found for the given batch ID.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, categories);
        }


        /// <summary>
        /// catId is optional and reaches the data layer as null when omitted. A null result and an
        /// empty list both map to 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetSubCategoryByBatchAndCategory")]
        public HttpResponseMessage GetSubCategoryByBatchAndCategory(string batchId, int? catId = null)
        {
            if (string.IsNullOrEmpty(batchId))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Batch ID cannot be empty.");
            }

            var subCategories = data.GetSubCategoryByBatchAndCategory(batchId, catId);

            if (subCategories == null || subCategories.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No subcategories found for the given batch ID and category ID.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, subCategories);
        }

        /// <summary>
        /// subcatId is required and must be positive, so 0 or a negative value gets 400 before any
        /// query. catId and userId are optional and passed through as null when absent.
        /// </summary>
        [HttpGet]
        [Route("api/GetVideoBatchDetailsByBatchCatSubCat")]
        public HttpResponseMessage GetVideoBatchDetailsByBatchCatSubCat(string batchId, int subcatId, int? catId = null, string userId = null)
        {
            if (string.IsNullOrEmpty(batchId))
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Batch ID cannot be empty.");

            if (subcatId <= 0)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid Subcategory ID.");

            var results = data.GetVideoBatchDetailsByBatchCatSubCat(batchId, subcatId, catId, userId);

            if (results.Count == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound, "No video batch details found for the given parameters.");

            return Request.CreateResponse(HttpStatusCode.OK, results);
        }

        /// <summary>
        /// Same shape as the category lookup: an empty id gets 400, no entries gets 404, otherwise
        /// the ebook rows come back with 200.
        /// </summary>
        [HttpGet]
        [Route("api/GetEbookBatchDetailsByBatch")]
        public HttpResponseMessage GetEbookBatchDetailsByBatch(string batchId)
        {
            if (string.IsNullOrEmpty(batchId))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Batch ID cannot be empty.");
            }

            var results = data.GetEbookBatchDetailsByBatch(batchId);

            if (results.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No ebook batch details found for the given batch ID.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, results);
        }


        /// <summary>
        /// The two ids are checked separately, so the 400 message names whichever one is missing;
        /// batchId is checked first.
        /// </summary>
        [HttpGet]
        [Route("api/GetStudentInternalResults")]
        public HttpResponseMessage GetStudentInternalResults(string batchId, string studentId)
        {
            if (string.IsNullOrEmpty(batchId))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Batch ID cannot be empty.");
            }

            if (string.IsNullOrEmpty(studentId))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Student ID cannot be empty.");
            }

            var results = data.GetStudentInternalResults(batchId, studentId);

            if (results.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No results found for the given batch ID and student ID.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, results);
        }

        /// <summary>
        /// The body must be present; a JSON body that does not bind leaves the model null and gets
        /// 400. There is no try/catch, so a data-layer exception falls to Web API's default
        /// handling, and a false result becomes 500.
        /// </summary>
        [HttpPost]
        [Route("api/testresult")]
        public HttpResponseMessage InsertTestResult([FromBody] DataModel.TestResultModel model)
        {
            if (model == null)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid data.");
            }

            bool result = data.InsertTestResult(model);

            if (result)
            {
                return Request.CreateResponse(HttpStatusCode.OK, "Test result inserted successfully.");
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, "Error occurred while inserting test result.");
            }
        }

        /// <summary>
        /// Stores one answer for a batch test. The method name InsertAnswer is overloaded further
        /// down, with a different model type and route, for free tests.
        /// </summary>
        [HttpPost]
        [Route("api/answer")]
        public HttpResponseMessage InsertAnswer([FromBody] DataModel.AnswerModel model)
        {
            if (model == null)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid data.");
            }

            bool result = data.InsertAnswer(model);

            if (result)
            {
                return Request.CreateResponse(HttpStatusCode.OK, "Answer inserted successfully.");
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, "Error occurred while inserting the answer.");
            }
        }
        /// <summary>
        /// An empty userId and a testId of 0 or less share one 400 response. Both null and empty
        /// result lists map to 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestResultByUserAndTest")]
        public HttpResponseMessage GetTestResultByUserAndTest(string userId, int testId)
        {
            if (string.IsNullOrEmpty(userId) || testId <= 0)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid UserId or TestId.");
            }

            var testResults = data.GetTestResultByUserAndTest(userId, testId);

            if (testResults == null || testResults.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No test results found for the given UserId and TestId.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, testResults);
        }

        /// <summary>
        /// Rejects non-positive batch ids before the query. Null and empty task lists both give
        /// 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetPracticeTaskDetails")]
        public HttpResponseMessage GetPracticeTaskDetails(int batchId)
        {
            if (batchId <= 0)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid BatchId.");
            }

            var practiceTasks = data.GetPracticeTasksByBatchId(batchId);

            if (practiceTasks == null || practiceTasks.Count == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No practice tasks found for the given BatchId.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, practiceTasks);
        }

        /// <summary>
        /// A single task result object comes back. Null means no row matched, which gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetTaskResultDetails")]
        public HttpResponseMessage GetTaskResultDetails(string studentId, int taskId)
        {
            if (string.IsNullOrEmpty(studentId) || taskId <= 0)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid parameters.");
            }

            var taskResult = data.GetTaskResultByStudentAndTask(studentId, taskId);

            if (taskResult == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, "No task result found for the given parameters.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, taskResult);
        }

        /// <summary>
        /// Creates the registration and its login record in one data-layer call. EmailID, MobileNo
        /// and Password are all required.
        /// </summary>
        [HttpPost]
        [Route("api/RegisterStudent")]
        public HttpResponseMessage RegisterStudent([FromBody] DataModel.RegistrationRequest request)
        {
            if (request == null || string.IsNullOrEmpty(request.EmailID) ||
                string.IsNullOrEmpty(request.MobileNo) || string.IsNullOrEmpty(request.Password))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid input data.");
            }

            try
            {


                // Prepare login model
                var loginModel = new DataModel.StudentLoginModel
                {
                    StudentId = request.EmailID,
                    Password = request.Password,
                    UserType = 2,
                    DeviceId = null,
                    LastLogin = DateTime.Now,
                    Status = 1
                };
                // The login record uses the email as StudentId, user type 2, status 1, the current
                // server time as last login, and no device yet. A result above 0 counts as
                // success; 0 or a negative value is treated as failure with 500.
                int result = data.RegisterStudent(request, loginModel);

                if (result > 0)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, "Student registered successfully.");
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, "Failed to register student.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// The secret key arrives in the query string. A null event gives 404, and an exception
        /// gives 500 with its message.
        /// </summary>
        [HttpGet]
        [Route("api/GetEventBySecretKey")]
        public HttpResponseMessage GetEventBySecretKey(string secretKey)
        {
            if (string.IsNullOrEmpty(secretKey))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Secret key is required.");
            }

            try
            {
                var eventDetails = data.GetEventBySecretKey(secretKey);

                if (eventDetails == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No event found for the provided secret key.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, eventDetails);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Name and Email are required. The returned affected-row count decides the outcome, so 0
        /// rows means failure with 500.
        /// </summary>
        [HttpPost]
        [Route("api/CertificateApplied/Insert")]
        public HttpResponseMessage InsertCertificateApplied([FromBody] DataModel.CertificateAppliedModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.Name) || string.IsNullOrEmpty(model.Email))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid input data.");
            }

            try
            {
                int rowsAffected = data.InsertCertificateApplied(model);

                if (rowsAffected > 0)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, "Data inserted successfully.");
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, "Failed to insert data.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// All three filters are optional. The list is returned with 200 as is, even when empty,
        /// because no count check is made here.
        /// </summary>
        [HttpGet]
        [Route("api/GetNotificationsByReceiver")]
        public HttpResponseMessage GetNotificationsByReceiver(string batchName = null, string trainingName = null, string studentId = null)
        {
            try
            {
                var notifications = data.GetNotificationsByReceiver(batchName, trainingName, studentId);
                return Request.CreateResponse(HttpStatusCode.OK, notifications);
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// The email is not pre-checked here, so an empty value goes to the data layer as is. A
        /// null or empty result becomes 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetCertificateAndEventDetails")]
        public HttpResponseMessage GetCertificateAndEventDetails(string email)
        {
            try
            {
                var certificateAndEvents = data.GetCertificateAndEventDetailsByEmail(email);

                if (certificateAndEvents == null || certificateAndEvents.Count == 0)
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No data found for the provided email.");

                return Request.CreateResponse(HttpStatusCode.OK, certificateAndEvents);
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The route has no "api/" prefix, so this is served at /GetAllColleges. An empty college
        /// list gives 404, not an empty array.
        /// </summary>
        [HttpGet]
        [Route("GetAllColleges")]
        public HttpResponseMessage GetAllColleges()
        {
            try
            {
                var colleges = data.GetAllColleges();

                if (colleges == null || colleges.Count == 0)
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No colleges found.");

                return Request.CreateResponse(HttpStatusCode.OK, colleges);
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }


        /// <summary>
        /// The text fields bind from the query string, while the optional image arrives as a
        /// multipart form part named "file". That part is read from the System.Web request object,
        /// so the action depends on System.Web hosting.
        /// </summary>
        [HttpPost]
        [Route("api/AddFeedback")]
        public async Task<HttpResponseMessage> AddFeedback(string studentId, string name, string description, int star_count, int courseid)
        {
            if (string.IsNullOrEmpty(studentId) || string.IsNullOrEmpty(name))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "StudentID and Name are required.");
            }

            // MapPath turns the app-relative upload folder into a physical path, and the folder is
            // created on first use.
            string uploadPath = System.Web.HttpContext.Current.Server.MapPath("~/Content/Uploads/FeedbackImages");

            if (!Directory.Exists(uploadPath))
            {
                Directory.CreateDirectory(uploadPath);
            }

            string imagePath = null;
            System.Web.HttpPostedFile file = System.Web.HttpContext.Current.Request.Files["file"];
            if (file != null)
            {
                // Path.GetFileName keeps only the last segment of the name the client sent, so a
                // name such as "C:\pics\a.png" is saved as "a.png" in the upload folder. Two
                // uploads with the same name resolve to the same path.
                var filename = Path.GetFileName(file.FileName);
                var fullPath = Path.Combine(uploadPath, filename);
                file.SaveAs(fullPath);

                // The record stores a site-relative URL for the image, not the physical path it
                // was saved to.
                imagePath = $"/Content/Uploads/FeedbackImages/{filename}";
            }

            // The server sets AddedOn to its own clock and Status to the string "1". Image stays
            // null when no file part was sent.
            var feedbackModel = new DataModel.FeedbackModel
            {
                StudentID = studentId,
                Name = name,
                Image = imagePath,
                Description = description,
                star_count = star_count,
                AddedOn = DateTime.Now,
                Status = "1",
                CourseID = courseid
            };
            bool isInserted = data.InsertFeedback(feedbackModel);

            if (isInserted)
            {
                return Request.CreateResponse(HttpStatusCode.OK, "Feedback added successfully.");
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, "Failed to add feedback.");
            }
        }

        /// <summary>
        /// Marked HttpPost although it only reads. courseId still binds from the query string, so
        /// clients must POST with ?courseId=. A null or empty list gives 404.
        /// </summary>
        [HttpPost]
        [Route("api/GetActiveFeedbacks")]
        public HttpResponseMessage GetActiveFeedbacks(int courseId)
        {
            try
            {
                var feedbacks = data.GetActiveFeedbacks(courseId);
                if (feedbacks == null || feedbacks.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No active feedbacks found for this course.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, feedbacks);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, $"Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Invalid ids are rejected inside the try, and both queries then run before any emptiness
        /// check.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestDetails")]
        public HttpResponseMessage GetTestDetails(int testId, string studentId)
        {
            try
            {
                if (testId <= 0 || string.IsNullOrEmpty(studentId))
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid TestID or StudentID.");
                }


                var questions = data.GetQuestionsByTestIdSol(testId);
                var answers = data.GetAnswersByTestAndStudent(testId, studentId);

                // Only an empty question list gives 404. The answers may be null or empty and are
                // returned as they are, next to the questions, in one anonymous object.
                if (questions == null || questions.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No questions found for the given TestID.");
                }

                var result = new
                {
                    Questions = questions,
                    Answers = answers
                };

                return Request.CreateResponse(HttpStatusCode.OK, result);

            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, $"Error: {ex.Message}");
            }
        }

        /// <summary>
        /// The route attribute sets the URL, so clients call api/GetTestByBatchID even though the
        /// method name differs. Zero rows gives 404 before any conversion.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestByBatchID")]
        public HttpResponseMessage GetResultsAndTestDetails(int batchId)
        {
            try
            {
                DataTable dt = data.GetResultsAndTestDetails(batchId);

                if (dt.Rows.Count == 0)
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No results found for the given BatchId.");

                List<DataModel.CombinedResultModel> resultList = Models.DataAccessLayer.ConvertDataTableToModel<DataModel.CombinedResultModel>(dt);

                return Request.CreateResponse(HttpStatusCode.OK, resultList);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The list from the data layer is turned into a DataTable and then back into a FreeVideo
        /// list. The table's Rows.Count supplies the emptiness check that decides 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetAllFreeActiveVideos")]
        public HttpResponseMessage GetActiveVideos()
        {
            try
            {
                List<DataModel.FreeVideo> dt = data.GetFreeVideosWithStatusOne();
                // An empty list produces a table with columns and no rows, which leads to the 404
                // below.
                DataTable dt1 = ConvertToDataTable(dt);
                if (dt1.Rows.Count == 0)
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No active videos found.");

                List<DataModel.FreeVideo> videos = Models.DataAccessLayer.ConvertDataTableToModel<DataModel.FreeVideo>(dt1);
                return Request.CreateResponse(HttpStatusCode.OK, videos);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Builds a DataTable whose columns match T's public properties, in the order reflection
        /// returns them, with one row per item. An empty list gives a table with columns but no
        /// rows; a null list throws when the foreach starts.
        /// </summary>
        public static DataTable ConvertToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            // Get all the properties by using reflection
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (var prop in properties)
            {
                // Setting column names as property names
                dataTable.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in items)
            {
                // The values array follows the property order, so Rows.Add places each value in
                // the column created for that property.
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    // inserting property values to data table rows
                    values[i] = properties[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }

            // Return the data table
            return dataTable;
        }

        /// <summary>
        /// Checks with Any(), so any IEnumerable the data layer returns works. Null and empty both
        /// give 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetSubCategoriesInFreeVideos")]
        public HttpResponseMessage GetSubCategoriesInFreeVideos()
        {
            try
            {
                var subCategories = data.GetSubCategoriesInFreeVideos();

                if (subCategories == null || !subCategories.Any())
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No subcategories found in free videos.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, subCategories);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// subCatId is a required int from the query string. No rows for it gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeVideosBySubCategory")]
        public HttpResponseMessage GetVideosBySubCategory(int subCatId)
        {
            try
            {
                var videos = data.GetVideosBySubCategory(subCatId);

                if (videos == null || !videos.Any())
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No videos found for the given SubCategory.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, videos);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Returns the free notes the data layer selects. Null or an empty sequence gives 404, with
        /// a message that says "status = 1".
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeNotesWithStatusOne")]
        public HttpResponseMessage GetFreeNotesWithStatusOne()
        {
            try
            {
                var notes = data.GetFreeNotesWithStatusOne();

                if (notes == null || !notes.Any())
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No free notes found with status = 1.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, notes);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Same pattern for free tests. The 404 message mentions status 1, but any filtering on
        /// status is done in the data layer.
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeTestsWithStatusOne")]
        public HttpResponseMessage GetFreeTestsWithStatusOne()
        {
            try
            {
                var tests = data.GetFreeTestsWithStatusOne();

                if (tests == null || !tests.Any())
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No free tests found with status = 1.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, tests);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Serves free-test questions under the api/GetFreeTestQuestionsByTestId route. An empty
        /// result gives 404, and errors give 500 with the message.
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeTestQuestionsByTestId")]
        public HttpResponseMessage GetTestQuestionsByTestId(int testId)
        {
            try
            {
                var questions = data.GetTestQuestionsByTestId(testId);

                if (questions == null || !questions.Any())
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No test questions found for the given test ID with status = 1.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, questions);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }


        /// <summary>
        /// Overload of InsertAnswer, told apart by parameter type and route. It returns the id
        /// produced by InsertfreeAnswer together with a message, wrapped in an anonymous object.
        /// </summary>
        [HttpPost]
        [Route("api/InsertFreeAnswer")]
        public HttpResponseMessage InsertAnswer([FromBody] DataModel.Answer answer)
        {
            try
            {
                if (answer == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid data.");
                }
                int freeResultId = data.InsertfreeAnswer(answer);
                return Request.CreateResponse(HttpStatusCode.OK, new { FreeResultId = freeResultId, message = "Answer inserted successfully." });

            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Overload of InsertTestResult for free tests, on the route spelled
        /// api/InserFreeTestResult. The new result id is returned in a property named
        /// freeTestResultId.
        /// </summary>
        [HttpPost]
        [Route("api/InserFreeTestResult")]
        public HttpResponseMessage InsertTestResult([FromBody] DataModel.TestResult testResult)
        {
            try
            {
                if (testResult == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid data.");
                }
                int freeTestResultId = data.InsertFreeTestResult(testResult);
                return Request.CreateResponse(HttpStatusCode.OK, new { freeTestResultId = freeTestResultId, message = "Test result inserted successfully." });
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Validation happens inside the try, so a 400 is returned before the query runs. Null and
        /// empty results both give 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeTestResultByUserAndTest")]
        public HttpResponseMessage GetFreeTestResultByUserAndTest(string userId, int testId)
        {
            try
            {
                if (string.IsNullOrEmpty(userId) || testId <= 0)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid UserId or TestId.");
                }

                var result = data.GetFreeTestResultByUserAndTest(userId, testId);

                if (result == null || result.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No test results found for the given UserId and TestId.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Returns the free notifications the data layer treats as active; null or empty gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetFreeActiveNotifications")]
        public HttpResponseMessage GetFreeActiveNotifications()
        {
            try
            {
                var notifications = data.GetFreeActiveNotifications();

                if (notifications == null || notifications.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No active notifications found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, notifications);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Ok sends 200 with the slider list even when it is empty. InternalServerError(ex) hands
        /// the exception to Web API, whose error-detail policy decides how much of it reaches the
        /// client.
        /// </summary>
        [HttpGet]
        [Route("api/GetActiveSliders")]
        public IHttpActionResult GetActiveSliders()
        {
            try
            {
                var sliders = data.GetActiveSliders();
                return Ok(sliders);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// A null or empty list of active paid courses gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetActivePaidCourses")]
        public HttpResponseMessage GetActivePaidCourses()
        {
            try
            {
                var courses = data.GetActivePaidCourses();

                if (courses == null || courses.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No active paid courses found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, courses);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// courseId is taken from the path segment in the route template, not from the query
        /// string.
        /// </summary>
        [HttpGet]
        [Route("api/GetChaptersByCourseId/{courseId}")]
        public HttpResponseMessage GetChaptersByCourseId(int courseId)
        {
            try
            {
                var chapters = data.GetChaptersByCourseId(courseId);

                if (chapters == null || chapters.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No chapters found for the given course ID.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, chapters);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Both ids come from path segments in the order courseId, then chapterId. An empty video
        /// list gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetVideosByCourseAndChapter/{courseId}/{chapterId}")]
        public HttpResponseMessage GetVideosByCourseAndChapter(int courseId, int chapterId)
        {
            try
            {
                var videos = data.GetVideosByCourseAndChapter(courseId, chapterId);

                if (videos == null || videos.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No videos found for the given course and chapter.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, videos);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// A single course object comes back; null means not found and gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetCourseDetails/{courseId}")]
        public HttpResponseMessage GetCourseDetails(int courseId)
        {
            try
            {
                var course = data.GetCourseDetails(courseId);

                if (course == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "Course not found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, course);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Served under api/GetTestChaptersByCourse and backed by GetChaptersByCourse. That
        /// data-layer call is separate from GetChaptersByCourseId, which serves the video chapters
        /// above.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestChaptersByCourse/{courseId}")]
        public HttpResponseMessage GetChaptersByCourse(int courseId)
        {
            try
            {
                var chapters = data.GetChaptersByCourse(courseId);

                if (chapters == null || chapters.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No chapters found for the given course.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, chapters);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// chapterId comes from the path. An empty list of tests for that chapter gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestsByChapter/{chapterId}")]
        public HttpResponseMessage GetTestsByChapter(int chapterId)
        {
            try
            {
                var tests = data.GetTestsByChapter(chapterId);

                if (tests == null || tests.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No tests found for the given chapter.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, tests);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// Returns 201 Created when the data layer reports an insert, and 400 when it returns
        /// false.
        /// </summary>
        [HttpPost]
        [Route("api/InsertPaidTestResult")]
        public HttpResponseMessage InsertPaidTestResult([FromBody] DataModel.paidTestResultModel testResult)
        {
            try
            {
                bool isInserted = data.InsertPaidTestResult(testResult);

                if (isInserted)
                {
                    return Request.CreateResponse(HttpStatusCode.Created, "Test result inserted successfully.");
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Failed to insert test result.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// No [FromBody] is written, but Web API binds a complex type such as PaidAnswer from the
        /// body by default. A missing body leaves it null, which gives 400.
        /// </summary>
        [HttpPost]
        [Route("api/InsertPaidAnswer")]
        public HttpResponseMessage InsertPaidAnswer(DataModel.PaidAnswer answer)
        {
            try
            {
                if (answer == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid data.");
                }

                bool isInserted = data.InsertPaidAnswer(answer);

                if (isInserted)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, "Answer inserted successfully.");
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, "Failed to insert the answer.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// id comes from the path. A null instructor gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetInstructorById/{id}")]
        public HttpResponseMessage GetInstructorById(int id)
        {
            try
            {
                var instructor = data.GetInstructorById(id);

                if (instructor == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "Instructor not found for the given ID.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, instructor);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// Backed by GetNotesChapterByCourseId. An empty list for the course gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetNotesByCourseId/{courseId}")]
        public HttpResponseMessage GetNotesByCourseId(int courseId)
        {
            try
            {
                var notes = data.GetNotesChapterByCourseId(courseId);

                if (notes == null || notes.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No notes found for the given course.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, notes);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Both ids come from the path, and the notes are filtered by course and chapter together.
        /// </summary>
        [HttpGet]
        [Route("api/GetNotesByCourseAndChapter/{courseId}/{chapterId}")]
        public HttpResponseMessage GetNotesByCourseAndChapter(int courseId, int chapterId)
        {
            try
            {
                var notes = data.GetNotesByCourseAndChapter(courseId, chapterId);

                if (notes == null || notes.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No notes found for the given course and chapter.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, notes);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// userId is an int from the path here, while the other test-result lookups take a string
        /// userId from the query string.
        /// </summary>
        [HttpGet]
        [Route("api/GetTestResultByTestAndUser/{testId}/{userId}")]
        public HttpResponseMessage GetTestResultByTestAndUser(int testId, int userId)
        {
            try
            {
                var testResults = data.GetTestResultByTestAndUser(testId, userId);

                if (testResults == null || testResults.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No test results found for the given test and user.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, testResults);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// Returns 201 on success. A false result falls through to the 500 response below without
        /// an else branch.
        /// </summary>
        [HttpPost]
        [Route("api/AddToWishlist")]
        public HttpResponseMessage AddToWishlist([FromBody] DataModel.Wishlist wishlist)
        {
            try
            {
                // Call the method to insert the wishlist item
                bool isInserted = data.InsertWishlist(wishlist);

                if (isInserted)
                {
                    return Request.CreateResponse(HttpStatusCode.Created, "Wishlist item added successfully.");
                }

                return Request.CreateResponse(HttpStatusCode.InternalServerError, "Failed to add the wishlist item.");
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// The route template ends with a slash, and userId comes from the query string. The
        /// console lines only trace the request and do not affect the response.
        /// </summary>
        [HttpGet]
        [Route("api/GetWishlistWithCourses/")]
        public HttpResponseMessage GetWishlistWithCourses(string userId)
        {
            try
            {
                Console.WriteLine($"Fetching wishlist for user: {userId}");

                // Fetch the wishlist with courses for the given user
                var wishlistItems = data.GetWishlistWithCourseDetails(userId);

                // Null and empty wishlists both give 404, logged to the console first.
                if (wishlistItems == null || !wishlistItems.Any())
                {
                    Console.WriteLine("No wishlist items found.");
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No wishlist items found for the given user.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, wishlistItems);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// Reads every active playlist. Null or empty gives 404, and exceptions are logged to the
        /// console before the 500 response.
        /// </summary>
        [HttpGet]
        [Route("api/GetActivePlaylists")]
        public HttpResponseMessage GetActivePlaylists()
        {
            try
            {
                Console.WriteLine("Fetching active playlists.");

                // Fetch active playlists
                var activePlaylists = data.GetActivePlaylists();

                if (activePlaylists == null || !activePlaylists.Any())
                {
                    Console.WriteLine("No active playlists found.");
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No active playlists found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, activePlaylists);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// playlistId is an int from the query string. The lookup is traced on the console before
        /// the data call.
        /// </summary>
        [HttpGet]
        [Route("api/GetVideosByPlaylistId")]
        public HttpResponseMessage GetVideosByPlaylistId(int playlistId)
        {
            try
            {
                Console.WriteLine($"Fetching videos for Playlist ID: {playlistId}");

                // Fetch videos by playlist ID
                var videos = data.GetVideosByPlaylistId(playlistId);

                if (videos == null || !videos.Any())
                {
                    Console.WriteLine("No videos found for the given Playlist ID.");
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No videos found for the given Playlist ID.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, videos);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// Returns every subcategory, with the same console tracing and the same 404 on empty.
        /// </summary>
        [HttpGet]
        [Route("api/GetAllSubcategories")]
        public HttpResponseMessage GetAllSubcategories()
        {
            try
            {
                Console.WriteLine("Fetching all subcategories.");

                // Fetch all subcategories
                var subcategories = data.GetAllSubcategories();

                if (subcategories == null || !subcategories.Any())
                {
                    Console.WriteLine("No subcategories found.");
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No subcategories found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, subcategories);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// subCategoryId is an int from the query string. Courses are fetched for that subcategory,
        /// and an empty result gives 404.
        /// </summary>
        [HttpGet]
        [Route("api/GetPaidCoursesBySubCategoryId")]
        public HttpResponseMessage GetPaidCoursesBySubCategoryId(int subCategoryId)
        {
            try
            {
                Console.WriteLine($"Fetching paid courses for SubCategory ID: {subCategoryId}");

                // Fetch paid courses by SubCategory ID
                var courses = data.GetPaidCoursesBySubCategoryId(subCategoryId);

                if (courses == null || !courses.Any())
                {
                    Console.WriteLine("No courses found for the given SubCategory ID.");
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No courses found for the given SubCategory ID.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, courses);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Second step of the password reset. studentId is used as the key into the shared code
        /// dictionary, whose keys are the emails stored by SendVerificationCode, so it must match
        /// that email apart from letter case.
        /// </summary>
        [HttpPost]
        [Route("api/UpdatePasswordByStudentId")]
        public HttpResponseMessage UpdatePasswordByStudentId(string studentId, string newPassword, int? verificationCode = null)
        {
            if (string.IsNullOrEmpty(studentId) || string.IsNullOrEmpty(newPassword))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Student ID and new password are required.");
            }

            int sentCode;
            // A missing entry and a wrong code get the same 400. verificationCode is int?, so a
            // request without it compares null with an int, which is never equal; for example, a
            // stored 482913 and no code is rejected.
            if (!verificationCodes.TryGetValue(studentId, out sentCode) || sentCode != verificationCode)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid verification code.");
            }

            try
            {
                // The password is written only after the code check has passed.
                int rowsAffected = data.UpdatePasswordByStudentId(studentId, newPassword);

                if (rowsAffected > 0)
                {
                    // The code is removed only when a row changed, so it cannot be used again
                    // after a successful reset. If 0 rows change, the code stays and the call can
                    // be retried.
                    verificationCodes.TryRemove(studentId, out sentCode);
                    return Request.CreateResponse(HttpStatusCode.OK, "Password updated successfully.");
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "Student ID not found.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// First step of the password reset. It confirms the email is registered, generates a
        /// six-digit code, mails it, and then records it for UpdatePasswordByStudentId.
        /// </summary>
        [HttpPost]
        [Route("api/SendVerificationCode")]
        public HttpResponseMessage SendVerificationCode(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Email is required.");
            }

            try
            {
                // An unknown email gets 404 before any code is generated or sent.
                var emailExists = data.CheckIfEmailExists(email);
                if (!emailExists)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "Email not found.");
                }

                int verificationCode;
                // Four bytes from the cryptographic generator form an unsigned int. Modulo 899999
                // gives 0 to 899998, and adding 100000 gives 100000 to 999998, always six digits.
                // For example, 1000000 % 899999 = 100001, which gives code 200001.
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    byte[] randomBytes = new byte[4];
                    rng.GetBytes(randomBytes);
                    verificationCode = 100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999);
                }

                // The mail is sent before the code is stored. If SendVerificationEmail throws, the
                // catch returns 500, no new code is recorded, and any earlier code for that email
                // stays valid.
                SendVerificationEmail(email, verificationCode);
                // The indexer overwrites any earlier entry, so only the most recently sent code is
                // accepted. The dictionary compares keys ignoring case.
                verificationCodes[email] = verificationCode;

                return Request.CreateResponse(HttpStatusCode.OK, "Verification code sent to your email.");
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Unlike SendEmail, this method has no try/catch. SMTP and address errors pass to
        /// SendVerificationCode, which turns them into a 500 response.
        /// </summary>
        private void SendVerificationEmail(string email, int code)
        {
            using (MailMessage mail = new MailMessage())
            {
                mail.From = new MailAddress("noreply@brightpath.example");
                mail.To.Add(email);
                mail.Subject = "Your Verification Code";
                mail.Body = $@"
<!DOCTYPE html>
<html>
<head>
    <style>
        body {{
            font-family: Arial, sans-serif;
            background-color: #f4f4f4;
            margin: 0;
            padding: 0;
        }}
        .email-container {{
            max-width: 600px;
            margin: 20px auto;
            background: #fff;
            border-radius: 8px;
            box-shadow: 0 2px 10px rgba(0, 0, 0, 0.1);
            overflow: hidden;
        }}
        .email-header {{
            background-color: #0069d9;
            color: #fff;
            text-align: center;
            padding: 20px;
        }}
        .email-header h1 {{
            margin: 0;
            font-size: 24px;
        }}
        .email-body {{
            padding: 20px;
            line-height: 1.6;
            color: #333;
        }}
        .verification-code {{
            font-size: 24px;
            font-weight: bold;
            color: #0069d9;
            text-align: center;
            margin: 20px 0;
        }}
        .email-footer {{
            text-align: center;
            padding: 20px;
            background-color: #f4f4f4;
            color: #555;
            font-size: 14px;
        }}
    </style>
</head>
<body>
    <div class='email-container'>
        <div class='email-header'>
            <h1>Your Verification Code</h1>
        </div>
        <div class='email-body'>
            <p>Dear User,</p>
            <p>Thank you for using our service. Below is your verification code:</p>
            <div class='verification-code'>{code}</div>
            <p>Please use this code to complete your verification process. If you did not request this code, please ignore this email.</p>
            <p>Best Regards,<br>LearnDesk Team</p>
        </div>
        <div class='email-footer'>
            <p>&copy; {DateTime.Now.Year} Brightpath Academy Pvt. Ltd. All rights reserved.</p>
        </div>
    </div>
</body>
</html>";

                mail.IsBodyHtml = true;

                // Uses the same host, port, TLS setting and no-reply account as SendEmail.
                using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                {
                    smtp.Credentials = new System.Net.NetworkCredential(
                        "noreply@brightpath.example",
                        ConfigurationManager.AppSettings["BrightpathNoreplyMailPassword"]
                    );
                    smtp.EnableSsl = true;
                    smtp.Send(mail);
                }
            }
        }
        /// <summary>
        /// A POST that reads the email from the query string. A null or empty list of course ids
        /// gives 404.
        /// </summary>
        [HttpPost]
        [Route("api/GetCourseIdByEmail")]
        public HttpResponseMessage GetCourseIdByEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Email is required.");
            }

            try
            {
                var courseIds = data.GetCourseIdsByEmail(email);

                if (courseIds != null && courseIds.Count > 0)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, courseIds);
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No courses found for the provided email.");
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Whitespace-only ids are rejected here, a stricter check than the IsNullOrEmpty used
        /// elsewhere. A missing device still answers 200, with DeviceId null and an explanatory
        /// message.
        /// </summary>
        [HttpGet]
        [Route("api/GetDeviceID")]
        public IHttpActionResult GetStudentDevice(string studentId)
        {
            if (string.IsNullOrWhiteSpace(studentId))
                return BadRequest("Invalid Student Id");

            string deviceId = db.GetDeviceId(studentId);

            if (string.IsNullOrEmpty(deviceId))
            {
                return Ok(new DataModel.StudentDeviceResponse
                {
                    StudentId = studentId,
                    DeviceId = null,
                    Message = "Device not found or student inactive"
                });
            }

            return Ok(new DataModel.StudentDeviceResponse
            {
                StudentId = studentId,
                DeviceId = deviceId,
                Message = "Success"
            });
        }

        /// <summary>
        /// Served at /GetDueDate, without the api prefix. A null due date is reported as 200 with
        /// DueDate null and a message, not as 404.
        /// </summary>
        [HttpGet]
        [Route("GetDueDate")]
        public IHttpActionResult GetDueDate(string emailId)
        {
            if (string.IsNullOrWhiteSpace(emailId))
                return BadRequest("Invalid Email Id");

            DateTime? dueDate = db.GetDueDateByEmail(emailId);

            if (dueDate == null)
            {
                return Ok(new DataModel.StudentDueDateResponse
                {
                    EmailId = emailId,
                    DueDate = null,
                    Message = "Student not found or due date not set"
                });
            }

            return Ok(new DataModel.StudentDueDateResponse
            {
                EmailId = emailId,
                DueDate = dueDate,
                Message = "Success"
            });
        }

        /// <summary>
        /// The data layer returns an action code: 1 for insert, 2 for update, 3 when nothing
        /// changed. Any other value gives 400; for example, 0 gives "No action performed".
        /// </summary>
        [HttpPost]
        [Route("api/payment/AddOrUpdatePayment")]
        public IHttpActionResult AddOrUpdatePayment([FromBody] DataModel.PaymentRequest payment)
        {
            try
            {
                int action = data.AddOrUpdatePayment(payment);

                if (action == 1)
                    return Ok(new { message = "Payment inserted successfully." });

                if (action == 2)
                    return Ok(new { message = "Payment updated successfully." });

                if (action == 3)
                    return Ok(new { message = "Payment already up-to-date." });
                return BadRequest("No action performed. Check input data.");
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }


        /// <summary>
        /// A null body gets 400 before any database call. The action codes are read the same way as
        /// for payments.
        /// </summary>
        [HttpPost]
        [Route("api/payment/AddOrUpdateTransaction")]
        public IHttpActionResult AddOrUpdateTransaction([FromBody] DataModel.TransactionRequest request)
        {
            if (request == null)
                return BadRequest("Invalid request.");

            try
            {
                int action = data.AddOrUpdateTransaction(request);

                if (action == 1)
                    return Ok(new { message = "Transaction inserted successfully." });

                if (action == 2)
                    return Ok(new { message = "Transaction updated successfully." });

                if (action == 3)
                    return Ok(new { message = "Transaction already up-to-date." });

                return BadRequest("No action performed.");
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the coupons that apply to everyone. Failures come back as 400 with the exception
        /// message.
        /// </summary>
        [HttpGet]
        [Route("api/GetAllApplicableAllCoupons")]
        public IHttpActionResult GetAllApplicableAllCoupons()
        {
            try
            {
                var coupons = data.GetAllCouponsForAll();

                // An empty result still gives 200, with a one-item list whose only set field is
                // Message, so clients receive a non-empty array either way.
                if (coupons == null || !coupons.Any())
                    return Ok(new List<DataModel.CouponResponse>
            {
                new DataModel.CouponResponse
                {
                    Message = "No coupons available for 'All'"
                }
            });

                // Copies the snake_case fields of each data row into CouponResponse properties,
                // and marks each item with Message "Success".
                var result = coupons.Select(c => new DataModel.CouponResponse
                {
                    CouponId = c.coupon_id,
                    CouponCode = c.coupon_code,
                    ExpiryDate = c.expiry_date,
                    ApplicableTo = c.applicable_to,
                    DiscountIn = c.discount_in,
                    DiscountValue = c.discount_value,
                    Description = c.description,
                    Remark = c.remark,
                    Status = c.status,
                    Visibility = c.visibility,
                    Message = "Success"
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// The four context values are optional and passed through as null. A null coupon means the
        /// code is invalid or does not apply; that is reported as 200 with status false, while
        /// exceptions become 400.
        /// </summary>
        [HttpGet]
        [Route("api/VerifyCoupon")]
        public IHttpActionResult VerifyCoupon(
    string couponCode,
    string college = null,
    string course = null,
    string branchYear = null,
    string emailId = null)
        {
            if (string.IsNullOrWhiteSpace(couponCode))
                return BadRequest("Coupon code is required.");

            try
            {
                var coupon = data.VerifyCoupon(couponCode, college, course, branchYear, emailId);

                if (coupon == null)
                {
                    return Ok(new
                    {
                        status = false,
                        message = "Invalid coupon or not applicable for the provided value."
                    });
                }

                return Ok(new
                {
                    status = true,
                    coupon = coupon,
                    message = "Coupon is valid."
                });
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }



        /// <summary>
        /// Rejects an empty coupon code and any price of 0 or less; for example, originalPrice=0
        /// gives 400.
        /// </summary>
        [HttpGet]
        [Route("api/CalculateDiscountedPrice")]
        public IHttpActionResult CalculateDiscountedPrice(string couponCode, decimal originalPrice)
        {
            if (string.IsNullOrWhiteSpace(couponCode))
                return BadRequest("Coupon code is required.");

            if (originalPrice <= 0)
                return BadRequest("Original price must be greater than zero.");

            try
            {
                var result = data.CalculateDiscountedPrice(couponCode, originalPrice);

                // The data layer signals "no discount applied" with a null price. Its message is
                // passed through, and status is set to false.
                if (result.discountedPrice == null)
                {
                    return Ok(new
                    {
                        status = false,
                        discountedPrice = result.discountedPrice,
                        message = result.message
                    });
                }

                // Value is non-null here because of the check above, so the response carries a
                // plain decimal.
                return Ok(new
                {
                    status = true,
                    discountedPrice = result.discountedPrice.Value,
                    message = result.message
                });
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Returns the batch list with 200 even when it is empty. Exceptions become 400 with their
        /// message.
        /// </summary>
        [HttpGet]
        [Route("api/GetAllBatches")]
        public IHttpActionResult GetAllBatches()
        {
            try
            {
                var batches = data.GetAllUpBatches();
                return Ok(batches);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
        /// <summary>
        /// An empty list gives NotFound with no body. Exceptions go to InternalServerError.
        /// </summary>
        [HttpGet]
        [Route("api/getPlacementRecords")]
        public IHttpActionResult GetPlacementRecords()
        {
            try
            {
                var records = data.GetPlacementRecords();
                if (records.Count == 0)
                    return NotFound();

                return Ok(records);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }
        /// <summary>
        /// A POST with query parameters on the prefix-less /GetUserTransactions route. Both values
        /// must be present, and CourseID must be positive.
        /// </summary>
        [HttpPost]
        [Route("GetUserTransactions")]
        public HttpResponseMessage GetUserTransactions(string EmailID, int CourseID)
        {
            try
            {
                if (string.IsNullOrEmpty(EmailID) || CourseID <= 0)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "EmailID and CourseID are required.");
                }

                var result = data.GetUserTransactions(EmailID, CourseID);

                if (result == null || result.Count == 0)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No transactions found.");
                }

                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, "Error: " + ex.Message);
            }
        }

        /// <summary>
        /// category comes from the path. A null or empty gallery gives a 404 with no body.
        /// </summary>
        [HttpGet]
        [Route("api/photogallery/{category}")]
        public IHttpActionResult GetPhotoGalleryByCategory(string category)
        {
            var photoGalleryModel = data.GetAllPhotogalleryByCategory(category);
            if (photoGalleryModel == null || photoGalleryModel.Count == 0)
            {
                return NotFound();
            }

            return Ok(photoGalleryModel);
        }
        /// <summary>
        /// Returns every photo with 200, including when the list is empty.
        /// </summary>
        [HttpGet]
        [Route("api/allgetphotogallery")]
        public IHttpActionResult GetAllPhotos()
        {
            var photoGalleryModel = data.GetAllPhotos();
            return Ok(photoGalleryModel);
        }

        /// <summary>
        /// When Base64Image is set, the image is decoded and saved, and Picture is replaced by the
        /// file's public URL before the data layer is called. Invalid base64 makes FromBase64String
        /// throw, which becomes 500. A result of 0 still answers 200, with success false.
        /// </summary>
        [HttpPost]
        [Route("AddUpcomingBatch")]
        public async Task<IHttpActionResult> AddOrUpdateBatch([FromBody] DataModel.UpcommingBatchModel model)
        {
            if (model == null)
                return BadRequest("Invalid data.");

            try
            {
                // ✅ Handle Base64 image if present
                if (!string.IsNullOrEmpty(model.Base64Image))
                {
                    string folderPath = @"C:\Inetpub\vhosts\data.learndesk.example\Content\Uploads\Batches\";

                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);

                    // A new GUID names each file, so uploads never overwrite each other. The
                    // extension is always .jpg, whatever the decoded bytes contain.
                    string fileName = Guid.NewGuid().ToString() + ".jpg";
                    string filePath = Path.Combine(folderPath, fileName);

                    byte[] imageBytes = Convert.FromBase64String(model.Base64Image);
                    // The file is written before the database call, so it exists on disk even when
                    // the save later affects no rows.
                    File.WriteAllBytes(filePath, imageBytes);

                    // Picture is replaced only when a new image was sent; otherwise the caller's
                    // Picture value is passed through unchanged.
                    model.Picture = "https://data.learndesk.example/content/uploads/Batches/" + fileName;
                }

                // ✅ Call DataAccess layer
                int result = await data.AddOrUpdateBatchAsync(model);

                if (result > 0)
                    return Ok(new { success = true, message = "Batch saved successfully!", imagePath = model.Picture });
                else
                    return Ok(new { success = false, message = "No changes were made." });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Ids of 0 or less get 400. A result of 0 rows answers 200 with success false, not 404.
        /// </summary>
        [HttpDelete]
        [Route("deletebatch/{id}")]
        public async Task<IHttpActionResult> DeleteUpBatch(int id)
        {
            if (id <= 0)
                return BadRequest("Invalid Batch ID.");

            try
            {
                int result = await data.DeleteUpBatchAsync(id);

                if (result > 0)
                    return Ok(new { success = true, message = "Batch deleted successfully!" });
                else
                    return Ok(new { success = false, message = "Batch not found or already deleted." });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }


        /// <summary>
        /// Follows the same image steps as AddOrUpdateBatch but writes to a separate folder and
        /// saves through UpdateBatchAsync. 0 rows gives 200 with success false.
        /// </summary>
        [HttpPost]
        [Route("updateupcomingbatch")]
        public async Task<IHttpActionResult> UpdateBatch([FromBody] DataModel.UpcommingBatchModel model)
        {
            if (model == null)
                return BadRequest("Invalid batch data.");

            try
            {
                // ✅ Handle Base64 image if present
                if (!string.IsNullOrEmpty(model.Base64Image))
                {
                    string folderPath = @"C:\Inetpub\vhosts\data.learndesk.example\Content\Uploads\UpdatedBatches\";

                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);

                    string fileName = Guid.NewGuid().ToString() + ".jpg";
                    string filePath = Path.Combine(folderPath, fileName);

                    byte[] imageBytes = Convert.FromBase64String(model.Base64Image);
                    File.WriteAllBytes(filePath, imageBytes);

                    model.Picture = "https://data.learndesk.example/content/uploads/UpdatedBatches/" + fileName;
                }

                // ✅ Update in DB via DataAccessLayer
                int result = await data.UpdateBatchAsync(model);

                if (result > 0)
                {
                    return Ok(new
                    {
                        success = true,
                        message = "Batch updated successfully!",
                        imagePath = model.Picture
                    });
                }
                else
                {
                    return Ok(new { success = false, message = "No batch was updated." });
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }
        [HttpGet]
        [Route("getupcomingbatch/{id}")]
        public async Task<IHttpActionResult> GetBatchById(int id)
        {
            try
            {
                // The data layer returns a collection. Only its first element is sent back as
                // data; an empty collection answers 200 with success false.
                var result = await data.GetUpBatchesAsync(id);

                if (result == null || !result.Any())
                    return Ok(new { success = false, message = "Batch not found." });

                return Ok(new
                {
                    success = true,
                    data = result.FirstOrDefault() // single batch
                });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// id comes from the path. status is the raw JSON boolean body, for example the text true,
        /// bound through [FromBody].
        /// </summary>
        [HttpPut]
        [Route("updateupcomingbatchstatus/{id}")]
        public async Task<IHttpActionResult> UpdateBatchStatus(int id, [FromBody] bool status)
        {
            if (id <= 0)
                return BadRequest("Invalid batch ID.");

            try
            {
                int result = await data.UpdateBatchStatusAsync(id, status);

                if (result > 0)
                    return Ok(new { success = true, message = "Batch status updated successfully!" });
                else
                    return Ok(new { success = false, message = "No record updated. Check the batch ID." });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Saves a reception enquiry, picks training PDF links by the training name, and mails them
        /// to the enquirer. A mail failure does not undo the save, and the response still reports
        /// status true.
        /// </summary>
        [HttpPost]
        [Route("api/ReceptionEnquiry")]
        public IHttpActionResult InsertReceptionEnquiry([FromBody] DataModel.ReceptionEnquiryModel model)
        {
            if (model == null)
                return BadRequest("Invalid enquiry data.");

            try
            {
                string msg;

                // The data layer fills msg with its reason, which is returned with 400 when the
                // row was not saved.
                bool saved = data.InsertReceptionEnquiry(model, out msg);

                if (!saved)
                    return Content(System.Net.HttpStatusCode.BadRequest,
                                   new { status = false, message = msg });

                //-------------------------------
                // PDF LINKS
                //-------------------------------
                string civilPdf = "CIVIL_PDF_FILE_ID";   // Civil
                string ecPdf = "EC_PDF_FILE_ID";   // EC-EE
                string ecEePdf = "EC_EE_PDF_FILE_ID";   // EC-EE
                string itPdf = "IT_PDF_FILE_ID";   // IT
                string csPdf = "CS_PDF_FILE_ID";   // CS
                                                                      //-------------------------------
                                                                      // BUILD PDF MAIL BODY
                                                                      //-------------------------------
                string trainingPdf = "https://drive.google.com/file/d/{0}/preview";
                List<string> pdfLinks = new List<string>();

                // Add course-specific PDF
                switch (model.TrainingName?.Trim().ToLower())
                {
                    // Names are compared after trimming and lowercasing, so " CS-IT " matches this
                    // group. A null TrainingName gives a null switch value, which matches no case
                    // and goes to default.
                    case "summer-training-cs-it":
                    case "cs":
                    case "it":
                    case "cs-it":
                        pdfLinks.Add(string.Format(trainingPdf, ecPdf));
                        break;

                    case "summer-training-civil":
                    case "civil":
                        pdfLinks.Add(string.Format(trainingPdf, civilPdf));
                        break;

                    case "electronics":
                    case"ec":
                    case"ece":
                    case "ee":
                    case "electrical":
                    case "summer-training-ec-ee":
                        pdfLinks.Add(string.Format(trainingPdf, ecEePdf));
                        break;

                    // Each branch, including default, adds exactly one link, so every enquiry gets
                    // three links: the course link first, then the two added after the switch.
                    default:
                        pdfLinks.Add(string.Format(trainingPdf, ecPdf));
                        break;
                }

                // Always include IT + CS
                pdfLinks.Add(string.Format(trainingPdf, itPdf));
                pdfLinks.Add(string.Format(trainingPdf, csPdf));
                string pdfBody = string.Join("", pdfLinks.Select(link =>
                {
                    string id = link.Split('/')[5];
                    string viewUrl = link.Replace("/preview", "/view");

                    return $@"
<div style='
    background:#ffffff;
    padding:16px;
    border-radius:12px;
    border:1px solid #e6e6e6;
    margin-bottom:20px;
    box-shadow:0 3px 12px rgba(0,0,0,0.07);
    text-align:center;'>

    <a href='{viewUrl}' target='_blank'>
        <img src=""https://drive.google.com/thumbnail?id={id}&sz=w800""
             style='width:100%;max-width:520px;border-radius:10px;'>
    </a>

    <div style='margin-top:10px;'>
        <a href='{viewUrl}'
           style='
               display:inline-block;
               background:#0d6efd;
               color:#fff;
               padding:10px 22px;
               text-decoration:none;
               font-size:15px;
               font-weight:600;
               border-radius:8px;'>
            View / Download PDF
        </a>
    </div>
</div>";
                }));

                //-------------------------------
                // FINAL PROFESSIONAL EMAIL TEMPLATE
                //-------------------------------
                string body = $@"
<div style='font-family:Arial,Helvetica,sans-serif;color:#333;background:#f5f7fa;padding:30px;'>

    <div style='max-width:650px;margin:auto;background:#ffffff;border-radius:12px;padding:30px;border:1px solid #e6e6e6;'>

        <h2 style='color:#0d6efd;font-size:24px;margin-top:0;text-align:center;'>
            Welcome to Brightpath
        </h2>

        <p style='font-size:16px;line-height:1.6;'>
            Hi <strong>{WebUtility.HtmlEncode(model.FullName)}</strong>,
        </p>

        <p style='font-size:16px;line-height:1.6;'>
            Thank you for showing interest in our 
            <strong style='color:#0d6efd;'>{WebUtility.HtmlEncode(model.TrainingName)}</strong> program.
        </p>

        <p style='font-size:16px;line-height:1.6;margin-bottom:25px;'>
            Please find your training resources below:
        </p>

        {pdfBody}

        <p style='font-size:15px;line-height:1.6;margin-top:30px;'>
            For more details, visit:<br>
            <a href='https://www.brightpath.example' style='color:#0d6efd;font-weight:bold;'>www.brightpath.example</a>
        </p>

        <p style='margin-top:30px;font-size:15px;line-height:1.6;'>
            Best Regards,<br>
            <strong>Brightpath Academy Pvt. Ltd.</strong>
        </p>
    </div>

    <p style='text-align:center;font-size:12px;color:#7a7a7a;margin-top:20px;'>
        This is an automated email. Please do not reply.
    </p>

</div>";

                //-------------------------------
                // SEND EMAIL
                //-------------------------------
                bool emailSent = false;

                // This inner try separates mail failures from the save. emailSent becomes true
                // only after Send returns.
                try
                {
                    using (var mail = new System.Net.Mail.MailMessage())
                    {
                        mail.From = new System.Net.Mail.MailAddress(
                            "training@brightpath.example",
                            "Brightpath Academy"
                        );

                        // An empty or malformed address throws here, inside the inner try, so it
                        // shows only as the "email sending failed" message.
                        mail.To.Add(model.Email);
                        mail.Subject = $"Welcome to Brightpath | {model.TrainingName}";
                        mail.Body = body;
                        mail.IsBodyHtml = true;

                        using (var smtp = new System.Net.Mail.SmtpClient("smtp.gmail.com", 587))
                        {
                            // Uses a separate sender account and its own app-settings password,
                            // not the no-reply account used by the other mails.
                            smtp.Credentials = new System.Net.NetworkCredential(
                                "training@brightpath.example",
                                ConfigurationManager.AppSettings["BrightpathTrainingMailPassword"]
                            );

                            smtp.EnableSsl = true;
                            smtp.Send(mail);
                            emailSent = true;
                        }
                    }
                }
                catch (Exception mailEx)
                {
                    Console.WriteLine("Failed to send email: " + mailEx.Message);
                }

                // pdfLinks goes back to the client in its preview form, alongside the outcome of
                // the mail.
                return Ok(new
                {
                    status = true,
                    message = emailSent
                        ? "Enquiry saved & email sent successfully!"
                        : "Enquiry saved, but email sending failed.",
                    pdfLinks = pdfLinks
                });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }
        /// <summary>
        /// Returns 200 with the data layer's boolean as success, so a false insert is not an HTTP
        /// error. Only exceptions give 500.
        /// </summary>
        [HttpPost]
        [Route("insertstudentvideolevel")]
        public async Task<IHttpActionResult> InsertStudentVideoLevel([FromBody] DataModel.StudentVideoLevel model)
        {
            if (model == null)
                return BadRequest("Invalid JSON. Model is null.");

            try
            {
                bool result = await data.InsertStudentVideoLevelAsync(model);
                return Ok(new { success = result });
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

        }

        /// <summary>
        /// Controller nested inside LoginController, with its own DataAccessLayer instance. Its
        /// single action reports missing live-stream settings as 200 with success false.
        /// </summary>
        public class LiveSettingsController : ApiController
        {
            private readonly DataAccessLayer data = new DataAccessLayer();

            [HttpGet]
            [Route("getLiveStreamsettings")]
            public async Task<IHttpActionResult> GetLiveSettings()
            {
                try
                {
                    var result = await data.GetLiveSettingsAsync();
                    // Null and an empty list are both reported as "No settings found" rather than
                    // 404.
                    if (result == null || result.Count == 0)
                        return Ok(new { success = false, message = "No settings found." });

                    return Ok(new { success = true, data = result });
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }
        }

    }


}
