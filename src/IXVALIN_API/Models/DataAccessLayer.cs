/*
 * Reads and writes student, batch, test, video, course, coupon, payment and gallery data in SQL
 * Server and hands it back as DataTables, model lists, single models, counts or flags. Apart from
 * the static ConvertDataTableToModel helper, each public method fills parameters from its
 * arguments, runs one named stored procedure or inline SQL statement, and maps the result. Two
 * routes reach the database. One passes SqlParameter arrays to the shared DBLayer field or to a
 * DBLayer created on the spot. The other opens a SqlConnection and SqlCommand inside the method
 * and disposes them before returning. Column mapping differs per method: a database NULL may
 * become a default, become null, or throw. RegisterStudent also sends an HTML welcome email after
 * a successful insert.
 */
using IXVALIN.DataModel;
using VALVIBEX.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace IXVALIN.Models
{
    /// <summary>
    /// The class holds only the DBLayer field and two connection strings read at construction, and
    /// carries nothing from one call to the next. Its methods can therefore be called in any order
    /// on one instance.
    /// </summary>
    public class DataAccessLayer
    {
        /// <summary>
        /// Shared DBLayer used by the methods that call db.ExecuteSelect, db.ExecuteNonQuery or
        /// db.ExecuteQuery. Several other methods build their own DBLayer locally instead. The
        /// methods that open a SqlConnection directly do not touch it.
        /// </summary>
        DBLayer db = new DBLayer();
        /// <summary>
        /// Primary connection string, read from the configuration entry named selrivel when the
        /// instance is created. If that entry is missing, the ConnectionStrings indexer returns
        /// null and reading ConnectionString throws, so constructing the class fails before any
        /// method runs.
        /// </summary>
        private readonly string connectionString = ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString;
        /// <summary>
        /// Second connection string, read the same way from its own configuration entry at
        /// construction. Only the placement-record, both photo-gallery and reception-enquiry
        /// methods use it, so those four reach a different database from the rest.
        /// </summary>
        private readonly string connectionLanletec = ConfigurationManager.ConnectionStrings["Lanletec"].ConnectionString;

        /// <summary>
        /// StudentLogin
        /// </summary>
        /// <returns></returns>
        public DataTable StudentLogin(string userid, string password, string deviceid)
        {
            // The student id, password and device id go to sp_StudentLogin unchanged. The
            // DataTable comes back uninspected, so the caller decides from its rows whether the
            // login matched.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@studentid",userid),
                new SqlParameter("@Password",password),
                  new SqlParameter("@Deviceid",deviceid)
            };

            DataTable dt = db.ExecuteSelect("sp_StudentLogin", param);
            return dt;
        }

        /// <summary>
        ///Get Student Batch 
        /// </summary>
        /// <returns></returns>
        public DataTable GetStudentBatch(string email)
        {
            // A single email parameter selects the user's batches through sp_GetBatchOfUser. The
            // raw table is returned, so its column names are whatever that procedure emits.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@email",email)
            };

            DataTable dt = db.ExecuteSelect("sp_GetBatchOfUser", param);
            return dt;
        }

        /// <summary>
        /// Generic row-to-object mapper. For each row it creates a fresh T with the parameterless
        /// constructor and copies each cell into the public property of the same name.
        /// GetTestResultByUserAndTest relies on it, so column names from that procedure must line
        /// up with TestResultModel property names.
        /// </summary>
        public static List<T> ConvertDataTableToModel<T>(DataTable dataTable) where T : new()
        {
            List<T> modelList = new List<T>();

            // Rows are visited in table order, so the list keeps the order the query produced. An
            // empty table yields an empty list, never null.
            foreach (DataRow row in dataTable.Rows)
            {
                T model = new T();

                // Properties are matched to columns by name. DataColumnCollection lookups ignore
                // case when the name is unambiguous, so a property Marks also picks up a column
                // named marks.
                foreach (PropertyInfo prop in typeof(T).GetProperties())
                {
                    // A property with no matching column, or whose cell is DBNull, is skipped and
                    // keeps the value new T() gave it. For example, 0 for an int property or null
                    // for a string property.
                    if (dataTable.Columns.Contains(prop.Name) && row[prop.Name] != DBNull.Value)
                    {
                        // Convert.ChangeType converts through IConvertible to the property's
                        // declared type. A decimal cell 42.0 into an int property becomes 42. A
                        // cell that cannot convert, or a Nullable<T> property type, makes
                        // ChangeType throw, and the whole call fails with no partial list.
                        prop.SetValue(model, Convert.ChangeType(row[prop.Name], prop.PropertyType));
                    }
                }

                modelList.Add(model);
            }

            return modelList;
        }


        /// <summary>
        /// Returns the rows sp_GetBatchTestMapping produces for one integer batch id, unchanged,
        /// for the caller to read by column name.
        /// </summary>
        public DataTable GetBatchTestMapping(int batchid)
        {
            SqlParameter[] param = new SqlParameter[]
           {
                new SqlParameter("@batchid",batchid)
           };

            DataTable dt = db.ExecuteSelect("sp_GetBatchTestMapping", param);
            return dt;
        }

        public DataTable GetBatchTestSubCategory(int? catid = null, int? batchid = null)
        {
            // A null catid is swapped for DBNull.Value so the procedure receives SQL NULL. batchid
            // is passed straight through, so a null batchid leaves the parameter's Value null,
            // which ADO.NET treats as an omitted argument rather than SQL NULL.
            SqlParameter[] param = new SqlParameter[]
           {
                new SqlParameter("@Catid",catid ?? (object)DBNull.Value),
                new SqlParameter("@Batchid",batchid)
           };

            DataTable dt = db.ExecuteSelect("sp_GetBatchTestSubCategory", param);
            return dt;
        }

        public DataTable GetTestsForBatchSubCategory(int? catid = null, int? batchid = null, int? subcatid = null)
        {
            // Same null treatment as the subcategory lookup: only catid is mapped to DBNull.Value.
            // batchid and subcatid go in as given, nulls included.
            SqlParameter[] param = new SqlParameter[]
           {
                new SqlParameter("@Catid",catid ?? (object)DBNull.Value),
                new SqlParameter("@Batchid",batchid),
                 new SqlParameter("@Subcatid",subcatid),
           };

            DataTable dt = db.ExecuteSelect("sp_GetTestsForBatchSubCategory", param);
            return dt;
        }

        /// <summary>
        /// Returns the raw question rows for one test. GetQuestionsByTestIdSol reads a different
        /// procedure and maps its rows to QuestionModel objects instead.
        /// </summary>
        public DataTable GetQuestionsByTestId(int testid)
        {
            SqlParameter[] param = new SqlParameter[]
           {
                new SqlParameter("@TestId",testid)
           };

            DataTable dt = db.ExecuteSelect("sp_GetQuestionsByTestId", param);
            return dt;
        }


        public DataTable GetAttendanceByDate(string studentid, DateTime fromDate, DateTime toDate)
        {
            // Both DateTime values are sent with their time-of-day parts intact. Whether rows
            // dated on toDate itself are included depends on how the procedure compares them.
            SqlParameter[] param = new SqlParameter[]
          {
               new SqlParameter("@studentid",studentid),
                new SqlParameter("@fromDate",fromDate),
                 new SqlParameter("@toDate",toDate),
          };

            DataTable dt = db.ExecuteSelect("sp_GetAttendanceBySudentIdandDate", param);
            return dt;
        }



        public DataTable GetUserByEmail(string email)
        {
            // The email goes to sp_GetUserByEmail as @EmailID, and the unshaped result table is
            // returned.
            SqlParameter[] param = new SqlParameter[]
           {
                new SqlParameter("@EmailID",email)
           };

            DataTable dt = db.ExecuteSelect("sp_GetUserByEmail", param);
            return dt;
        }


        public bool InsertEnquiry(EnquiryModel enquiry)
        {

            // All four enquiry fields are passed exactly as they are on the model, with no
            // null-to-DBNull substitution.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@Name", enquiry.Name),
                new SqlParameter("@Mobile", enquiry.Mobile),
                new SqlParameter("@Email", enquiry.Email),
                new SqlParameter("@Message", enquiry.Message)
            };

            int data = db.ExecuteNonQuery("sp_InsertEnquiry", param);
            // True only when DBLayer's ExecuteNonQuery result is positive. A result of zero or any
            // negative value maps to false.
            return data > 0;
        }

        public List<CategoryModel> GetCategoryNameAndIdByBatch(string batchId)
        {
            var categories = new List<CategoryModel>();

            // The batch id is typed as NVarChar here, so the string is sent as text and any
            // conversion to a numeric key happens inside the procedure.
            SqlParameter[] param =
            {
                new SqlParameter("@BatchId", SqlDbType.NVarChar) { Value = batchId }
            };

            DataTable dt = db.ExecuteSelect("GetCategoryNameAndIdByBatch", param);

            foreach (DataRow row in dt.Rows)
            {
                // Category_Id must be present and numeric, because Convert.ToInt32 throws on
                // DBNull. A NULL Category_Name only becomes an empty string through
                // DBNull.ToString.
                categories.Add(new CategoryModel
                {
                    CategoryId = Convert.ToInt32(row["Category_Id"]),
                    CategoryName = row["Category_Name"].ToString()
                });
            }

            return categories;
        }

        public List<SubCategoryModel> GetSubCategoryByBatchAndCategory(string batchId, int? catId)
        {
            var subCategories = new List<SubCategoryModel>();

            // A null catId is sent as SQL NULL, which lets the procedure choose how to treat a
            // missing category. The batch id is again sent as NVarChar text.
            SqlParameter[] param =
            {
                new SqlParameter("@BatchId", SqlDbType.NVarChar) { Value = batchId },
                new SqlParameter("@CategoryId", SqlDbType.Int) { Value = catId ?? (object)DBNull.Value }
            };

            DataTable dt = db.ExecuteSelect("GetSubCategoryByBatchAndCategory", param);

            foreach (DataRow row in dt.Rows)
            {
                // The subcategory id comes from the column named Id. The name and picture columns
                // turn into empty strings when NULL.
                subCategories.Add(new SubCategoryModel
                {
                    SubCategoryId = Convert.ToInt32(row["Id"]),
                    SubCategoryName = row["SubCategory_Name"].ToString(),
                    SubCategory_Picture = row["SubCategory_Picture"].ToString()
                });
            }

            return subCategories;
        }

        public List<VideoBatchModel> GetVideoBatchDetailsByBatchCatSubCat(string batchId, int subcatId, int? catId, string userId)
        {
            var videoList = new List<VideoBatchModel>();

            // userId null and userId empty both become SQL NULL, so the procedure cannot tell an
            // empty string from an absent user. subcatId is non-nullable and always sent as a
            // value.
            SqlParameter[] param =
            {
                new SqlParameter("@BatchId", SqlDbType.NVarChar) { Value = batchId },
                new SqlParameter("@CategoryId", SqlDbType.Int) { Value = catId ?? (object)DBNull.Value },
                new SqlParameter("@SubCategoryId", SqlDbType.Int) { Value = subcatId },
                new SqlParameter("@UserId", SqlDbType.NVarChar) { Value = string.IsNullOrEmpty(userId) ? (object)DBNull.Value : userId }
            };

            DataTable dt = db.ExecuteSelect("GetVideoBatchDetailsByBatchCatSubCat", param);

            foreach (DataRow row in dt.Rows)
            {
                // NULL handling differs per column. A row with added_on NULL, total_clicks NULL,
                // Level 3 and CurrentLevel NULL gives AddedOn null, TotalClicks 0, Level 3 and
                // CurrentLevel null. NULL text columns become empty strings.
                videoList.Add(new VideoBatchModel
                {
                    Title = row["title"]?.ToString(),
                    Description = row["description"]?.ToString(),
                    Tags = row["tags"]?.ToString(),
                    Url = row["url"]?.ToString(),
                    Status = row["status"]?.ToString(),
                    AddedOn = row["added_on"] != DBNull.Value ? Convert.ToDateTime(row["added_on"]) : (DateTime?)null,
                    TotalClicks = row["total_clicks"] == DBNull.Value ? 0 : Convert.ToInt32(row["total_clicks"]),
                    Level = row["Level"] == DBNull.Value ? 0 : Convert.ToInt32(row["Level"]),
                    CurrentLevel = row["CurrentLevel"] != DBNull.Value ? Convert.ToInt32(row["CurrentLevel"]) : (int?)null
                });
            }

            return videoList;
        }

        public List<EbookBatchModel> GetEbookBatchDetailsByBatch(string batchId)
        {
            var ebooks = new List<EbookBatchModel>();

            SqlParameter[] param =
            {
                new SqlParameter("@BatchId", SqlDbType.NVarChar) { Value = batchId }
            };

            DataTable dt = db.ExecuteSelect("GetEbookBatchDetailsByBatch", param);

            foreach (DataRow row in dt.Rows)
            {
                // Every non-text column is converted strictly. A NULL in id, addedon or
                // totalDownloads makes Convert throw and abandons the whole list, while NULL text
                // cells become empty strings.
                ebooks.Add(new EbookBatchModel
                {
                    Id = Convert.ToInt32(row["id"]),
                    BatchId = row["batchid"].ToString(),
                    Title = row["title"].ToString(),
                    Description = row["description"].ToString(),
                    Filename = row["filename"].ToString(),
                    FileLink = row["filelink"].ToString(),
                    Status = row["status"].ToString(),
                    AddedOn = Convert.ToDateTime(row["addedon"]),
                    TotalDownloads = Convert.ToInt32(row["totalDownloads"])
                });
            }

            return ebooks;
        }

        

        public List<StudentInternalResultModel> GetStudentInternalResults(string batchId, string studentId)
        {
            var results = new List<StudentInternalResultModel>();

            // Both ids are sent as NVarChar text, so the batch id travels as a string here even
            // where other methods treat batch ids as integers.
            SqlParameter[] param =
            {
        new SqlParameter("@BatchId", SqlDbType.NVarChar) { Value = batchId },
        new SqlParameter("@StudentId", SqlDbType.NVarChar) { Value = studentId }
    };

            DataTable dt = db.ExecuteSelect("GetStudentInternalResults", param);

            foreach (DataRow row in dt.Rows)
            {
                // Id, InternalTestId, TotalMarks and MarksObtained are converted with
                // Convert.ToInt32, so NULLs there throw. A decimal mark such as 7.5 would be
                // rounded to the nearest even integer, giving 8.
                results.Add(new StudentInternalResultModel
                {
                    Id = Convert.ToInt32(row["id"]),
                    InternalTestId = Convert.ToInt32(row["InternalTestId"]),
                    BatchId = row["BatchId"].ToString(),
                    StudentId = row["StudentId"].ToString(),
                    TotalMarks = Convert.ToInt32(row["TotalMarks"]),
                    MarksObtained = Convert.ToInt32(row["MarksObtained"]),
                    Status = row["Status"].ToString(),
                    TestName = row["TestName"].ToString()
                });
            }

            return results;
        }
        public bool InsertTestResult(TestResultModel model)
        {
            try
            {
                // Each parameter carries an explicit SqlDbType, so a value that does not fit the
                // declared type fails when the command runs, not when the array is built.
                SqlParameter[] param =
                {
            new SqlParameter("@TestId", SqlDbType.Int) { Value = model.TestId },
            new SqlParameter("@TotalQue", SqlDbType.Int) { Value = model.TotalQue },
            new SqlParameter("@Attempted", SqlDbType.Int) { Value = model.Attempted },
            new SqlParameter("@Marks", SqlDbType.Int) { Value = model.Marks },
            new SqlParameter("@Date", SqlDbType.DateTime) { Value = model.Date },
            new SqlParameter("@Status", SqlDbType.NVarChar) { Value = model.Status },
            new SqlParameter("@UserId", SqlDbType.NVarChar) { Value = model.UserId }
        };

                // The insert counts as successful only when DBLayer reports a positive number of
                // affected rows.
                int result = db.ExecuteNonQuery("InsertTestResult", param);
                return result > 0;
            }
            catch (Exception ex)
            {
                // Any exception, from building parameters to running the procedure, is reduced to
                // a console line and false. Callers see the same result for a database error as
                // for zero affected rows.
                Console.WriteLine("Error while inserting test result: " + ex.Message);
                return false;
            }
        }
        public bool InsertAnswer(AnswerModel model)
        {
            try
            {
                // Parameters are built inside the try, so a failure here also lands in the catch
                // and yields false rather than an exception.
                SqlParameter[] param =
                {
                    new SqlParameter("@UserId", SqlDbType.NVarChar) { Value = model.UserId },
                    new SqlParameter("@Ans", SqlDbType.NVarChar) { Value = model.Ans },
                    new SqlParameter("@QuestionId", SqlDbType.Int) { Value = model.QuestionId },
                    new SqlParameter("@EntryDate", SqlDbType.DateTime) { Value = model.EntryDate },
                    new SqlParameter("@IsActive", SqlDbType.Bit) { Value = model.IsActive },
                    new SqlParameter("@IsText", SqlDbType.Bit) { Value = model.IsText },
                    new SqlParameter("@TextAnswer", SqlDbType.NVarChar) { Value = model.TextAnswer ?? (object)DBNull.Value },
                    new SqlParameter("@TestId", SqlDbType.Int) { Value = model.TestId }
                };

                int result = db.ExecuteNonQuery("InsertAnswer", param);
                return result > 0;
            }
            catch (Exception ex)
            {
                // As with InsertTestResult, the error is only written to the console and the
                // method reports false.
                Console.WriteLine("Error while inserting answer: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// get test result  by user and test Id
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="testId"></param>
        /// <returns></returns>
        public List<TestResultModel> GetTestResultByUserAndTest(string userId, int testId)
        {
            // The untyped SqlParameter constructor lets ADO.NET infer the types: NVarChar for the
            // string user id, Int for the test id.
            SqlParameter[] param =
           {
                    new SqlParameter("@UserId", userId),
                    new SqlParameter("@TestId", testId)
                };

            DataTable dt = db.ExecuteSelect("GetTestResultByUserAndTest", param);
            // Mapping goes through ConvertDataTableToModel, so any TestResultModel property
            // without a same-named column keeps its default, and unmatched columns are ignored.
            var result = ConvertDataTableToModel<TestResultModel>(dt);
            return result;
        }

        public List<PracticeTaskModel> GetPracticeTasksByBatchId(int batchId)
        {
            var tasks = new List<PracticeTaskModel>();
            string query = "sp_get_practice_tasks_by_batchid";

            SqlParameter[] param = new SqlParameter[]
            {
        new SqlParameter("@batchid", batchId)
            };

            // A new DBLayer is created for this call instead of using the shared field. Both are
            // constructed the same way, so the choice affects only the instance used.
            DBLayer dbLayer = new DBLayer();
            DataTable dt = dbLayer.ExecuteSelect(query, param);
            foreach (DataRow row in dt.Rows)
            {
                // Each row must carry non-null id, marks, task_date and Total_Question values, or
                // the Convert calls throw. Total_Question lands in the model property
                // total_Question.
                tasks.Add(new PracticeTaskModel
                {
                    Id = Convert.ToInt32(row["id"]),
                    Title = row["title"].ToString(),
                    Details = row["details"].ToString(),
                    Marks = Convert.ToInt32(row["marks"]),
                    TaskDate = Convert.ToDateTime(row["task_date"]),
                    FileName = row["filename"].ToString(),
                    total_Question = Convert.ToInt32(row["Total_Question"])
                });
            }

            return tasks;
        }


        public TaskResultModel GetTaskResultByStudentAndTask(string studentId, int taskId)
        {
            // result stays null unless the procedure returns at least one row, so callers must
            // handle a null TaskResultModel when the student has no result for the task.
            TaskResultModel result = null;

            string query = "sp_get_task_result_by_student_and_task";

            SqlParameter[] param = new SqlParameter[]
            {
        new SqlParameter("@StudentID", studentId),
        new SqlParameter("@TaskID", taskId)
            };

            DBLayer dbLayer = new DBLayer();
            DataTable dt = dbLayer.ExecuteSelect(query, param);

            if (dt.Rows.Count > 0)
            {
                // Only the first row is read. Any further rows for the same student and task are
                // ignored.
                DataRow row = dt.Rows[0];
                result = new TaskResultModel
                {
                    ID = Convert.ToInt32(row["ID"]),
                    StudentID = row["StudentID"].ToString(),
                    TaskID = Convert.ToInt32(row["TaskID"]),
                    MarksObtained = Convert.ToDouble(row["MarksObtained"]),
                    AttemptedQuestions = Convert.ToInt32(row["AttemptedQuestions"]),
                    AddedOn = Convert.ToDateTime(row["AddedOn"])
                };
            }

            return result;
        }


        public int RegisterStudent(RegistrationRequest request, StudentLoginModel studentLogin)
        {
            string query = "sp_register_student";

            // @AddedOn is the server's local DateTime.Now at the moment of the call. @DeviceId is
            // always SQL NULL at registration. Profile, login and status fields all come from the
            // two argument objects.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@Name", request.Name),
                new SqlParameter("@College", request.College),
                new SqlParameter("@CourseBranch", request.CourseBranch),
                new SqlParameter("@Year", request.Year),
                new SqlParameter("@MobileNo", request.MobileNo),
                new SqlParameter("@EmailID", request.EmailID),
                new SqlParameter("@Gender", request.Gender),
                new SqlParameter("@ProfilePhoto", request.ProfilePhoto),
                new SqlParameter("@AddedOn", DateTime.Now),
                new SqlParameter("@StudentId", studentLogin.StudentId),
                new SqlParameter("@Password", studentLogin.Password),
                new SqlParameter("@UserType", studentLogin.UserType),
                new SqlParameter("@DeviceId", DBNull.Value),
                new SqlParameter("@LastLogin", studentLogin.LastLogin),
                new SqlParameter("@Status", studentLogin.Status)
            };

            DBLayer dbLayer = new DBLayer();
            // The registration row is written before any email work. If sending later fails, the
            // stored registration stands.
            int result = dbLayer.ExecuteNonQuery(query, param);

            // Check if the registration was successful
            if (result > 0) // 'result > 0' typically indicates success
            {
                // Send email
                try
                {
                    // MailMessage is disposed at the end of the block, which releases its body and
                    // recipient data after Send.
                    using (MailMessage mail = new MailMessage())
                    {
                        mail.From = new MailAddress("noreply@learning-portal.example");
                        // MailAddressCollection.Add throws for a null, empty or malformed EmailID.
                        // That exception is caught below, so it only suppresses the email.
                        mail.To.Add(request.EmailID);
                        mail.Subject = "Registration Successful";
                        // Interpolated verbatim string. Doubled braces produce literal CSS braces,
                        // and doubled quotes produce one quote inside HTML attributes. Only the
                        // single-brace holes are filled: the encoded name, the student id and the
                        // current year.
                        string emailBody = $@"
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
            padding: 20px 10px;
        }}
        .email-header h1 {{
            margin: 0;
            font-size: 36px;
            font-weight: bold;
        }}
        .email-header p {{
            margin: 5px 0 0;
            font-size: 16px;
            font-style: italic;
        }}
        .email-body {{
            padding: 20px;
            line-height: 1.6;
            color: #333;
        }}
        .email-body p {{
            margin: 0 0 10px;
        }}
        .email-card {{
            background-color: #f7f7f7;
            border: 1px solid #ddd;
            border-radius: 8px;
            padding: 20px;
            margin: 20px 0;
        }}
        .email-footer {{
            text-align: center;
            padding: 20px;
            background-color: #f4f4f4;
            color: #555;
            font-size: 14px;
        }}
        .email-footer a {{
            color: #0069d9;
            text-decoration: none;
        }}
        .social-icons img {{
            width: 24px;
            height: 24px;
            margin: 0 5px;
        }}
    </style>
</head>
<body>
    <div class=""email-container"">
        <!-- Header -->
        <div class=""email-header"">
            <h1>Welcome to SelriVel</h1>
            <p>Powered by Lanletec</p>
        </div>

        <!-- Body -->
        <div class=""email-body"">
            <p>Hello <strong>{HttpUtility.HtmlEncode(request.Name)}</strong>,</p>
            <p>Thank you for registering with us. We are delighted to have you onboard!</p>

            <!-- Card -->
            <div class=""email-card"">
                <h3 style=""margin: 0 0 10px;"">Your Login Details</h3>
                <p><strong>Username:</strong> {studentLogin.StudentId}</p>
                <p><strong>Password:</strong> the one you chose when registering</p>
            </div>

            <p>Please keep your credentials safe and secure. If you have any questions, feel free to contact us.</p>
            <p>Best Regards,</p>
            <p>The Lanletec Team</p>
        </div>

        <!-- Footer -->
        <div class=""email-footer"">
            <p>&copy; {DateTime.Now.Year} Lanletec Technology Pvt. Ltd. All rights reserved.</p>
            <p>Address: 12 Sample Road, Example City 000000</p>
            <p>Contact: +00-0000000000 | 
                <a href=""https://www.learning-portal.example"">www.learning-portal.example</a>
            </p>
            <div class=""social-icons"">
                <a href=""https://www.youtube.com/exampletraining"">
                    <img src=""https://www.learning-portal.example/Content/socialmedia/yt1.png"" alt=""YouTube""/>
                </a>
                <a href=""https://www.instagram.com/exampletraining"">
                    <img src=""https://www.learning-portal.example/Content/socialmedia/insta1.png"" alt=""Instagram""/>
                </a>
                <a href=""https://www.facebook.com/exampletraining"">
                    <img src=""https://www.learning-portal.example/Content/socialmedia/fb1.png"" alt=""Facebook""/>
                </a>
                <a href=""https://www.linkedin.com/company/exampletraining/"">
                    <img src=""https://www.learning-portal.example/Content/socialmedia/Link1.png"" alt=""LinkedIn""/>
                </a>
                <a href=""https://twitter.com/exampletraining"">
                    <img src=""https://www.learning-portal.example/Content/socialmedia/Twitter1.png"" alt=""Twitter""/>
                </a>
            </div>
        </div>
    </div>
</body>
</html>

                                                 ";
                        // The fully built HTML, with the registrant's name HTML-encoded so markup
                        // characters in it show as text, becomes the message body.
                        mail.Body = emailBody;
                        // IsBodyHtml tells mail clients to render the markup instead of showing
                        // the raw tags.
                        mail.IsBodyHtml = true;

                        // Host and port are fixed in the constructor. The SmtpClient is disposed
                        // once Send returns or throws.
                        using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                        {
                            // The sender account's password is read from the appSettings key
                            // SelrivelMailPassword each time an email is sent, so it can change in
                            // configuration without a code edit.
                            smtp.Credentials = new NetworkCredential("noreply@learning-portal.example", ConfigurationManager.AppSettings["SelrivelMailPassword"]);
                            // EnableSsl has SmtpClient secure the session with TLS before it
                            // authenticates. It must be set before Send to take effect.
                            smtp.EnableSsl = true;
                            smtp.Send(mail);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Log email error, but do not interrupt the response
                    Console.WriteLine("Error while sending email: " + ex.Message);
                }
            }
            // Returns the count from the insert regardless of whether the email succeeded.
            return result;
        }
        public EventModel GetEventBySecretKey(string secretKey)
        {
            // eventModel stays null when no event has the given secret key, so a null result means
            // no match.
            EventModel eventModel = null;

            string query = "sp_get_event_by_secretkey";

            SqlParameter[] param = new SqlParameter[]
            {
        new SqlParameter("@SecretKey", secretKey)
            };

            DBLayer dbLayer = new DBLayer();
            DataTable dt = dbLayer.ExecuteSelect(query, param);

            if (dt.Rows.Count > 0)
            {
                // Only the first row is mapped. Every date column is converted strictly, so a NULL
                // FromDate, ToDate or EventDate throws.
                DataRow row = dt.Rows[0];
                eventModel = new EventModel
                {
                    Id = Convert.ToInt32(row["Id"]),
                    EventType = row["EventType"].ToString(),
                    EventName = row["EventName"].ToString(),
                    SecretKey = row["SecretKey"].ToString(),
                    FromDate = Convert.ToDateTime(row["FromDate"]),
                    ToDate = Convert.ToDateTime(row["ToDate"]),
                    OrganizedBy = row["OrganizedBy"].ToString(),
                    EventDate = Convert.ToDateTime(row["EventDate"]),
                    EventLocation = row["EventLocation"].ToString(),
                    EventTopic = row["EventTopic"].ToString()
                };
            }

            return eventModel;
        }

        public int InsertCertificateApplied(CertificateAppliedModel model)
        {
            string query = "sp_InsertCertificateApplied"; // Stored procedure name

            // Opens its own connection from the selrivel entry, read again on each call, rather
            // than going through DBLayer.
            using (SqlConnection connection = new SqlConnection(
                ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // AddWithValue infers each SQL type from the runtime .NET type of the value,
                    // so a string property is sent as NVarChar.
                    command.Parameters.AddWithValue("@EventTopic", model.EventTopic);
                    command.Parameters.AddWithValue("@EventType", model.EventType);
                    command.Parameters.AddWithValue("@Name", model.Name);
                    command.Parameters.AddWithValue("@ContactNumber", model.ContactNumber);
                    command.Parameters.AddWithValue("@WhatsappNumber", model.WhatsappNumber);
                    command.Parameters.AddWithValue("@Email", model.Email);
                    command.Parameters.AddWithValue("@College", model.College);
                    // These three optional fields are mapped from null to DBNull.Value so the
                    // procedure receives SQL NULL for them. The fields above are sent exactly as
                    // the model holds them.
                    command.Parameters.AddWithValue("@EventExperience", (object)model.EventExperience ?? DBNull.Value);
                    command.Parameters.AddWithValue("@InterestedCourse", (object)model.InterestedCourse ?? DBNull.Value);
                    command.Parameters.AddWithValue("@SecretKey", (object)model.SecretKey ?? DBNull.Value);

                    // The connection opens only after all parameters are set. The using blocks
                    // close it once ExecuteNonQuery returns or throws.
                    connection.Open();
                   // Returns ExecuteNonQuery's raw count. SqlCommand reports -1 when the procedure
                   // suppresses row counts, so callers should not read a non-positive value as
                   // failure without knowing the procedure.
                   return command.ExecuteNonQuery();
                    
                }
            }
        }

        public List<NotificationModel> GetNotificationsByReceiver(
            string batchName,
            string trainingName,
            string studentId)
        {
            var notifications = new List<NotificationModel>();
            using (SqlConnection connection = new SqlConnection(
                ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand command = new SqlCommand("GetNotificationsByReceiver", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // Each filter that is null becomes SQL NULL, so any combination of batch,
                    // training and student can be left out and the procedure decides how NULL
                    // filters match.
                    command.Parameters.AddWithValue("@BatchName", batchName ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@TrainingName", trainingName ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@StudentId", studentId ?? (object)DBNull.Value);
                  
                        connection.Open();

                    // The reader is in a using block and is closed before the connection is
                    // disposed.
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            notifications.Add(new NotificationModel
                            {
                                NotificationReceiverType = reader["notification_receiver_type"].ToString(),
                                NotificationReceiverId = reader["notification_receiver_id"].ToString(),
                                NotificationTitle = reader["notification_title"].ToString(),
                                NotificationDetails = reader["notification_details"].ToString(),
                                AddedOn = Convert.ToDateTime(reader["added_on"]),
                                ExpiryDate = reader["expiry_date"] == DBNull.Value
                                  ? (DateTime?)null
                                  : Convert.ToDateTime(reader["expiry_date"]),
                                NotificationThumbnail = reader["notification_thumbnail"].ToString(),
                                Status = Convert.ToBoolean(reader["status"])
                            });
                        }
                    }
                }
            }

            return notifications;
        }

        public List<CertificateAndEventModel> GetCertificateAndEventDetailsByEmail(string email)
        {
            var result = new List<CertificateAndEventModel>();

            try
            {
                using (SqlConnection conn = new SqlConnection(
                          ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
                {
                    // The command and reader here are not in their own using blocks. Disposing the
                    // connection at the end of the outer block closes them along with it.
                    SqlCommand cmd = new SqlCommand("GetCertificateAndEventDetailsByEmail", conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@Email", email));

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        var model = new CertificateAndEventModel
                        {
                            Id = reader.GetInt32(reader.GetOrdinal("id")),
                            EventTopic = reader.GetString(reader.GetOrdinal("event_topic")),
                            EventType = reader.GetString(reader.GetOrdinal("event_type")),
                            Name = reader.GetString(reader.GetOrdinal("name")),
                            Email = reader.GetString(reader.GetOrdinal("email")),
                            College = reader.GetString(reader.GetOrdinal("college")),
                            Status = reader.GetInt32(reader.GetOrdinal("status")),
                            SecretKey = reader.GetString(reader.GetOrdinal("secret_key")),
                            FromDate = reader.GetDateTime(reader.GetOrdinal("FromDate")),
                            ToDate = reader.GetDateTime(reader.GetOrdinal("ToDate")),
                            EventDate = reader.GetDateTime(reader.GetOrdinal("EventDate")),
                            TotalDays = reader.GetInt32(reader.GetOrdinal("TotalDays")),
                           
                        };

                        result.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new Exception with a fixed message and the original
                // as InnerException, so callers must inspect InnerException for the database
                // detail.
                throw new Exception("Error fetching certificate and event details", ex);
            }

            return result;
        }

        public List<CollegeModel> GetAllColleges()
        {
            var result = new List<CollegeModel>();

            try
            {
                // Reads from the connection string named SMS, looked up on each call, rather than
                // from either field set at construction.
                using (SqlConnection conn = new SqlConnection(
                          ConfigurationManager.ConnectionStrings["SMS"].ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand("GetAllColleges", conn);
                    cmd.CommandType = CommandType.StoredProcedure;

                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        var model = new CollegeModel
                        {
                            CollegeName = reader.IsDBNull(reader.GetOrdinal("college_name")) ? null : reader.GetString(reader.GetOrdinal("college_name")),
                            CollegeShortName = reader.IsDBNull(reader.GetOrdinal("college_shortname")) ? null : reader.GetString(reader.GetOrdinal("college_shortname")),
                            Status = !reader.IsDBNull(reader.GetOrdinal("status")) && reader.GetBoolean(reader.GetOrdinal("status")),
                            Sr = reader.GetInt32(reader.GetOrdinal("sr"))
                        };
                        result.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped the same way as in the certificate lookup, with a fixed
                // message and the original exception kept as InnerException.
                throw new Exception("Error fetching college details", ex);
            }

            return result;
        }

        public bool InsertFeedback(FeedbackModel feedback)
        {
            var query = "sp_insert_feedback";
            // Image and Description are the only optional fields mapped to DBNull.Value. The
            // remaining values, including star_count and AddedOn, are sent as the model holds
            // them.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@StudentID", feedback.StudentID),
                new SqlParameter("@Name", feedback.Name),
                new SqlParameter("@Image", (object)feedback.Image ?? DBNull.Value),
                new SqlParameter("@Description", (object)feedback.Description ?? DBNull.Value),
                new SqlParameter("@star_count", feedback.star_count),
                new SqlParameter("@AddedOn", feedback.AddedOn),
                new SqlParameter("@Status", feedback.Status),
                new SqlParameter("@CourseID", feedback.CourseID)
            };

            DBLayer dBLayer = new DBLayer();
            int rowsAffected = dBLayer.ExecuteNonQuery(query, param);

            // True only when the DBLayer call reports at least one affected row.
            return rowsAffected > 0;
        }

        public List<FeedbackModel> GetActiveFeedbacks(int courseId)
        {
            var feedbacks = new List<FeedbackModel>();

            var query = "sp_get_active_feedbacks";
            DBLayer dBLayer = new DBLayer();
            SqlParameter[] param = new SqlParameter[]
            {
        new SqlParameter("@CourseID", courseId)
            };
            // Every column below is read defensively. NULL numbers become 0, NULL text becomes an
            // empty string and a NULL AddedOn becomes DateTime.MinValue, so no NULL in this result
            // can throw.
            DataTable dt = dBLayer.ExecuteSelect(query, param);
            foreach (DataRow row in dt.Rows)
            {
                feedbacks.Add(new FeedbackModel
                {
                    ID = row["ID"] != DBNull.Value ? Convert.ToInt32(row["ID"]) : 0,
                    StudentID = row["StudentID"] != DBNull.Value ? row["StudentID"].ToString() : string.Empty,
                    Name = row["Name"] != DBNull.Value ? row["Name"].ToString() : string.Empty,
                    Image = row["Image"] != DBNull.Value ? row["Image"].ToString() : string.Empty,
                    Description = row["Description"] != DBNull.Value ? row["Description"].ToString() : string.Empty,
                    star_count = row["star_count"] != DBNull.Value ? Convert.ToInt32(row["star_count"]) : 0,
                    CourseID = row["course_id"] != DBNull.Value ? Convert.ToInt32(row["course_id"]) : 0,
                    AddedOn = row["AddedOn"] != DBNull.Value ? Convert.ToDateTime(row["AddedOn"]) : DateTime.MinValue,
                    Status = row["Status"] != DBNull.Value ? row["Status"].ToString() : string.Empty
                });
            }
            return feedbacks;
        }
        public List<QuestionModel> GetQuestionsByTestIdSol(int testId)
        {
            var query = "sp_get_questions_by_testid";
            DBLayer dBLayer = new DBLayer();
            // Looks up questions by test id through sp_get_questions_by_testid, not the procedure
            // used by GetQuestionsByTestId, and maps each row to a QuestionModel.
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@testId", testId) };
            DataTable dt = dBLayer.ExecuteSelect(query, param);

            var questions = new List<QuestionModel>();
            foreach (DataRow row in dt.Rows)
            {
                questions.Add(new QuestionModel
                {
                    Id = Convert.ToInt32(row["id"]),
                    TestId = Convert.ToInt32(row["testid"]),
                    Question = row["question"].ToString(),
                    IsMCQ = Convert.ToBoolean(row["ismcq"]),
                    Option1 = row["option1"].ToString(),
                    Option2 = row["option2"].ToString(),
                    Option3 = row["option3"].ToString(),
                    Option4 = row["option4"].ToString(),
                    Answer = row["answer"].ToString(),
                    DescriptiveAnswer = row["descriptiveans"].ToString(),
                    Solution = row["solution"].ToString(),
                    AddedOn = Convert.ToDateTime(row["addedon"]),
                    Status = row["status"].ToString()
                });
            }
            return questions;
        }

        public List<AnswerModelForresult> GetAnswersByTestAndStudent(int testId, string studentId)
        {
            var query = "sp_get_answers_by_test_and_student";
            DBLayer dBLayer = new DBLayer();
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@testId", testId),
                new SqlParameter("@studentId", studentId)
            };
            DataTable dt = dBLayer.ExecuteSelect(query, param);

            var answers = new List<AnswerModelForresult>();
            foreach (DataRow row in dt.Rows)
            {
                // The stored answer text sits in the column Ans and becomes the Answer property.
                // TextAnswer becomes an empty string when NULL, so callers cannot tell NULL from
                // an empty reply.
                answers.Add(new AnswerModelForresult
                {
                    Id = Convert.ToInt32(row["id"]),
                    UserId = row["userid"].ToString(),
                    Answer = row["Ans"].ToString(),
                    QuestionId = Convert.ToInt32(row["questionid"]),
                    EntryDate = Convert.ToDateTime(row["Entrydate"]),
                    IsActive = Convert.ToBoolean(row["IsActive"]),
                    IsText = Convert.ToBoolean(row["IsText"]),
                    TextAnswer = row["TextAnswer"].ToString(),
                    TestId = Convert.ToInt32(row["testid"])
                });
            }
            return answers;
        }

        public DataTable GetResultsAndTestDetails(int batchId)
        {
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@BatchId", batchId)
            };

            // Returns the combined results-and-test rows for a batch as a raw DataTable. Column
            // names are set by sp_GetResultsAndTestDetails.
            DataTable dt = db.ExecuteSelect("sp_GetResultsAndTestDetails", param);

            return dt;
        }

        public List<FreeVideo> GetFreeVideosWithStatusOne()
        {

            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetVideosWithStatusOne";
            // The procedure takes no arguments, so an empty parameter array is passed to match the
            // two-argument ExecuteSelect.
            SqlParameter[] param = new SqlParameter[]
            {
               
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName,param);
            var result = new List<FreeVideo>();

            foreach (DataRow row in dt.Rows)
            {
                // Status is converted to int here, while some other video models read status as a
                // boolean. The SQL column type must be numeric or convertible for Convert.ToInt32.
                result.Add(new FreeVideo
                {
                    Id = Convert.ToInt32(row["id"]),
                    CatId = Convert.ToInt32(row["Catid"]),
                    SubCatId = Convert.ToInt32(row["Subcatid"]),
                    Title = row["title"].ToString(),
                    Description = row["description"].ToString(),
                    Tags = row["tags"].ToString(),
                    Url = row["url"].ToString(),
                    Status = Convert.ToInt32(row["status"]),
                    AddedOn = Convert.ToDateTime(row["added_on"])
                });
            }

            return result;
        }

        public List<SubCategoryModelForFreeVideos> GetSubCategoriesInFreeVideos()
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetSubCategoriesInFreeVideos";
            // Again an empty array, because the procedure lists subcategories without any filter.
            SqlParameter[] param = new SqlParameter[]
            {
               
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName,param);
            var result = new List<SubCategoryModelForFreeVideos>();

            foreach (DataRow row in dt.Rows)
            {
                // SubCategoryId is read from a column named SubCategoryId, unlike
                // GetSubCategoryByBatchAndCategory, which reads the id from Id.
                result.Add(new SubCategoryModelForFreeVideos
                {
                    SubCategoryId = Convert.ToInt32(row["SubCategoryId"]),
                    SubCategoryName = row["SubCategory_Name"].ToString(),
                    SubCategoryPicture = row["SubCategory_Picture"].ToString(),
                    Status = Convert.ToInt32(row["Status"]),
                    AddedOn = Convert.ToDateTime(row["AddedOn"])
                });
            }

            return result;
        }


        public List<VideoModel> GetVideosBySubCategory(int subCatId)
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetVideosBySubCategory";
            // Only the subcategory id is sent. Each returned row must have non-null id, Catid,
            // Subcatid, status and added_on, or the conversions throw.
            SqlParameter[] param = new SqlParameter[]
            {
               new SqlParameter("@Subcatid", subCatId)
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName, param);
            var result = new List<VideoModel>();

            foreach (DataRow row in dt.Rows)
            {
                result.Add(new VideoModel
                {
                    Id = Convert.ToInt32(row["id"]),
                    CatId = Convert.ToInt32(row["Catid"]),
                    SubCatId = Convert.ToInt32(row["Subcatid"]),
                    Title = row["title"].ToString(),
                    Description = row["description"].ToString(),
                    Tags = row["tags"].ToString(),
                    Url = row["url"].ToString(),
                    Status = Convert.ToInt32(row["status"]),
                    AddedOn = Convert.ToDateTime(row["added_on"])
                });
            }

            return result;
        }

        public List<FreeNote> GetFreeNotesWithStatusOne()
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetFreeNotesWithStatusOne";
            // Takes no filters; the result is exactly what sp_Free_GetFreeNotesWithStatusOne
            // selects.
            SqlParameter[] param = new SqlParameter[]
            {
               
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName, param);
            var result = new List<FreeNote>();

            foreach (DataRow row in dt.Rows)
            {
                result.Add(new FreeNote
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Title = row["Title"].ToString(),
                    Description = row["Description"].ToString(),
                    Filename = row["Filename"].ToString(),
                    FileLink = row["FileLink"].ToString(),
                    Status = Convert.ToInt32(row["Status"]),
                    AddedOn = Convert.ToDateTime(row["AddedOn"])
                });
            }

            return result;
        }

        public List<FreeTest> GetFreeTestsWithStatusOne()
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetFreeTestsWithStatusOne";
            SqlParameter[] param = new SqlParameter[]
            {
               
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName, param);
            var result = new List<FreeTest>();

            foreach (DataRow row in dt.Rows)
            {
                // Total_Questions, Negative_Mark and Total_Mark feed TotalQuestions, NegativeMark
                // and TotalMark. Any NULL among the numeric or date columns throws and abandons
                // the list.
                result.Add(new FreeTest
                {
                    ID = Convert.ToInt32(row["ID"]),
                    Title = row["Title"].ToString(),
                    TotalQuestions = Convert.ToInt32(row["Total_Questions"]),
                    Duration = Convert.ToInt32(row["Duration"]),
                    TestLevel = row["test_level"].ToString(),
                    Marks = Convert.ToInt32(row["Marks"]),
                    NegativeMark = Convert.ToSingle(row["Negative_Mark"]),
                    TotalMark = Convert.ToInt32(row["Total_Mark"]),
                    AddedOn = Convert.ToDateTime(row["AddedOn"]),
                    Status = Convert.ToInt32(row["Status"])
                });
            }

            return result;
        }

        public List<FreeTestQuestion> GetTestQuestionsByTestId(int testId)
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_GetTestQuestionsByTestId";
            // Questions for one free test. Each row maps to a FreeTestQuestion whose status is an
            // int, unlike QuestionModel, whose status is text.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@TestId",testId)
            };
            DataTable dt = dBLayer.ExecuteSelect(procedureName, param);
            var result = new List<FreeTestQuestion>();

            foreach (DataRow row in dt.Rows)
            {
                result.Add(new FreeTestQuestion
                {
                    Id = Convert.ToInt32(row["id"]),
                    TestId = Convert.ToInt32(row["testid"]),
                    Question = row["question"].ToString(),
                    IsMcq = Convert.ToBoolean(row["ismcq"]),
                    Option1 = row["option1"].ToString(),
                    Option2 = row["option2"].ToString(),
                    Option3 = row["option3"].ToString(),
                    Option4 = row["option4"].ToString(),
                    Answer = row["answer"].ToString(),
                    DescriptiveAns = row["descriptiveans"].ToString(),
                    Solution = row["solution"].ToString(),
                    AddedOn = Convert.ToDateTime(row["addedon"]),
                    Status = Convert.ToInt32(row["status"])
                });
            }

            return result;
        }
        public int InsertfreeAnswer(Answer answer)
        {
            DBLayer dBLayer = new DBLayer();
            string procedureName = "sp_Free_InsertAnswer";
            // Ans and TextAnswer are mapped from null to DBNull.Value. The ids, flags and
            // EntryDate are sent as the Answer object holds them.
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@UserId", answer.UserId),
                new SqlParameter("@Ans", answer.Ans ?? (object)DBNull.Value),
                new SqlParameter("@QuestionId", answer.QuestionId),
                new SqlParameter("@EntryDate", answer.EntryDate),
                new SqlParameter("@IsActive", answer.IsActive),
                new SqlParameter("@IsText", answer.IsText),
                new SqlParameter("@TextAnswer", answer.TextAnswer ?? (object)DBNull.Value),
                new SqlParameter("@TestId", answer.TestId)
            };

            // ExecuteScalar yields the first column of the first row the procedure selects.
            // Convert.ToInt32 turns a null into 0, but a DBNull or non-numeric value throws.
            var result = dBLayer.ExecuteScalar(procedureName, param);
            return Convert.ToInt32(result);
        }
        public int InsertFreeTestResult(TestResult testResult)
        {
            string query = "sp_Free_InsertTestResult";

            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@TestId", testResult.TestId),
                new SqlParameter("@TotalQue", testResult.TotalQue),
                new SqlParameter("@Attempted", testResult.Attempted),
                new SqlParameter("@Marks", testResult.Marks),
                new SqlParameter("@Date", testResult.Date),
                new SqlParameter("@Status", testResult.Status),
                new SqlParameter("@UserId", testResult.UserId)
            };
            DBLayer dBLayer = new DBLayer();
            // Same scalar pattern as InsertfreeAnswer. The returned int is whatever single value
            // sp_Free_InsertTestResult selects, or 0 when the scalar is null.
            object result = dBLayer.ExecuteScalar(query, param);
            return Convert.ToInt32(result);
        }
        public List<TestResultWithRank> GetFreeTestResultByUserAndTest(string userId, int testId)
        {
            string query = "sp_Free_GetTestResultByUserAndTest";

            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@UserId", userId),
                new SqlParameter("@TestId", testId)
            };
            DBLayer dBLayer = new DBLayer();
            DataTable dt = dBLayer.ExecuteSelect(query, param);

            var list = new List<TestResultWithRank>();

            foreach (DataRow row in dt.Rows)
            {
                // Rank comes from the procedure's rank column. Marks is read as decimal and Status
                // as a boolean, unlike the int Marks and string Status in the paid and internal
                // results.
                list.Add(new TestResultWithRank
                {
                    Id = Convert.ToInt32(row["id"]),
                    TestId = Convert.ToInt32(row["testid"]),
                    TotalQue = Convert.ToInt32(row["totalque"]),
                    Attempted = Convert.ToInt32(row["attempted"]),
                    Marks = Convert.ToDecimal(row["marks"]),
                    Date = Convert.ToDateTime(row["date"]),
                    Status = Convert.ToBoolean(row["status"]),
                    UserId = row["userid"].ToString(),
                    Rank = Convert.ToInt32(row["rank"])
                });
            }

            return list;
        }
        
public List<FreeNotification> GetFreeActiveNotifications()
        {
            string Query = "sp_Free_GetActiveNotifications";

            DBLayer dBLayer = new DBLayer();
            // Calls the ExecuteSelect overload that takes only a procedure name, because this
            // procedure has no parameters.
            DataTable dt = dBLayer.ExecuteSelect(Query);

            List<FreeNotification> notifications = new List<FreeNotification>();

            foreach (DataRow row in dt.Rows)
            {
                notifications.Add(new FreeNotification
                {
                    Id = Convert.ToInt32(row["Id"]),
                    NotificationTitle = row["Notification_Title"].ToString(),
                    NotificationDetails = row["Notification_Details"].ToString(),
                    AddedOn = Convert.ToDateTime(row["Added_On"]),
                    ExpiryDate = Convert.ToDateTime(row["Expiry_Date"]),
                    NotificationThumbnail = row["Notification_Thumbnail"].ToString(),
                    Status = Convert.ToBoolean(row["Status"])
                });
            }


            return notifications;
        }

        public IEnumerable<Slider> GetActiveSliders()
        {
            var sliders = new List<Slider>();
            using (SqlConnection conn =new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                // Inline SQL, with no parameters, that returns only sliders whose Status column
                // equals 1.
                string query = "SELECT [ID], [Title], [Picture], [Status] FROM [tbl_Slider] WHERE [Status] = 1";
                SqlCommand cmd = new SqlCommand(query, conn);
                conn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sliders.Add(new Slider
                        {
                            ID = (int)reader["ID"],
                            Title = reader["Title"].ToString(),
                            Picture = reader["Picture"].ToString(),
                            Status = (bool)reader["Status"]
                        });
                    }
                }
            }
            return sliders;
        }

        public List<PaidCourse> GetActivePaidCourses()
        {
            var courses = new List<PaidCourse>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetActivePaidCourses", conn))
                {
                    // No parameters are sent. The rows come back as sp_Paid_GetActivePaidCourses
                    // selects them, and each must have non-null numeric, decimal and date columns.
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            PaidCourse course = new PaidCourse
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CategoryId = Convert.ToInt32(reader["CategoryId"]),
                                SubCategoryId = Convert.ToInt32(reader["SubCategoryId"]),
                                CourseName = reader["CourseName"].ToString(),
                                Thumbnail = reader["Thumbnail"].ToString(),
                                Details = reader["Details"].ToString(),
                                InstructorId = Convert.ToInt32(reader["InstructorId"]),
                                Price = Convert.ToDecimal(reader["Price"]),
                                DiscountPrice = Convert.ToDecimal(reader["DiscountPrice"]),
                                Specification = reader["Specification"].ToString(),
                                Status = Convert.ToInt32(reader["Status"]),
                                CreatedDate = Convert.ToDateTime(reader["CreatedDate"])
                            };

                            courses.Add(course);
                        }
                    }
                }
            }

            return courses;
        }

        public List<PaidChapter> GetChaptersByCourseId(int courseId)
        {
            var chapters = new List<PaidChapter>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetChaptersByCourseId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The course id is the only filter; the chapter list keeps the procedure's row
                    // order.
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            PaidChapter chapter = new PaidChapter
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CourseId = Convert.ToInt32(reader["CourseId"]),
                                ChapterName = reader["ChapterName"].ToString(),
                                Status = Convert.ToInt32(reader["Status"])
                            };

                            chapters.Add(chapter);
                        }
                    }
                }
            }

            return chapters;
        }

        public List<PaidVideo> GetVideosByCourseAndChapter(int courseId, int chapterId)
        {
            var videos = new List<PaidVideo>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetVideosByCourseAndChapter", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Both ids are required and non-nullable, so this always asks for one chapter
                    // within one course.
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    cmd.Parameters.AddWithValue("@ChapterId", chapterId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            PaidVideo video = new PaidVideo
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CourseId = Convert.ToInt32(reader["CourseId"]),
                                ChapterId = Convert.ToInt32(reader["ChapterId"]),
                                VideoTitle = reader["VideoTitle"].ToString(),
                                VideoDescription = reader["VideoDescription"].ToString(),
                                VideoPath = reader["VideoPath"].ToString(),
                                Status = Convert.ToInt32(reader["Status"])
                            };

                            videos.Add(video);
                        }
                    }
                }
            }

            return videos;
        }
        public PaidCourse GetCourseDetails(int courseId)
        {
            PaidCourse course = null;

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetCourseDetailsById", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row is read, and null is returned when the course id
                        // matches nothing.
                        if (reader.Read())
                        {
                            course = new PaidCourse
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CategoryId = Convert.ToInt32(reader["CategoryId"]),
                                SubCategoryId = Convert.ToInt32(reader["SubCategoryId"]),
                                CourseName = reader["CourseName"].ToString(),
                                Thumbnail = reader["Thumbnail"].ToString(),
                                Details = reader["Details"].ToString(),
                                InstructorId = Convert.ToInt32(reader["InstructorId"]),
                                Price = Convert.ToDecimal(reader["Price"]),
                                DiscountPrice = Convert.ToDecimal(reader["DiscountPrice"]),
                                Specification = reader["Specification"].ToString(),
                                Status = Convert.ToInt32(reader["Status"]),
                                CreatedDate = Convert.ToDateTime(reader["CreatedDate"]),
                                Name = reader["Name"].ToString(),
                                JobPost = reader["JobPost"].ToString()
                            };
                        }
                    }
                }
            }

            return course;
        }

        public List<ChapterInfo> GetChaptersByCourse(int courseId)
        {
            var chapters = new List<ChapterInfo>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                // Reads chapters through the test-chapter procedure, so it may list a different
                // set from GetChaptersByCourseId, which uses sp_Paid_GetChaptersByCourseId.
                using (SqlCommand cmd = new SqlCommand("sp_paid_GetTestChaptersByCourse", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            chapters.Add(new ChapterInfo
                            {
                                ChapterId = Convert.ToInt32(reader["ChapterId"]),
                                ChapterName = reader["ChapterName"].ToString()
                            });
                        }
                    }
                }
            }

            return chapters;
        }
        public List<PaidTest> GetTestsByChapter(int chapterId)
        {
            var tests = new List<PaidTest>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetTestsByChapter", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ChapterId", chapterId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // MarksPerQuestion, NegativeMarking and TotalMarks are decimals, so
                            // fractional values such as 0.25 negative marking are kept.
                            tests.Add(new PaidTest
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CourseId = Convert.ToInt32(reader["CourseId"]),
                                ChapterId = Convert.ToInt32(reader["ChapterId"]),
                                TestName = reader["TestName"].ToString(),
                                TotalQuestions = Convert.ToInt32(reader["TotalQuestions"]),
                                DurationInMinutes = Convert.ToInt32(reader["DurationInMinutes"]),
                                MarksPerQuestion = Convert.ToDecimal(reader["MarksPerQuestion"]),
                                NegativeMarking = Convert.ToDecimal(reader["NegativeMarking"]),
                                TestLevel = reader["TestLevel"].ToString(),
                                TotalMarks = Convert.ToDecimal(reader["TotalMarks"]),
                                Status = Convert.ToInt32(reader["Status"])
                            });
                        }
                    }
                }
            }

            return tests;
        }
        public bool InsertPaidTestResult(paidTestResultModel testResult)
        {
            // Uses the connectionString field rather than reading configuration again. The
            // reader-free command is not in its own using block but is released with the
            // connection.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand("sp_paid_InsertTestResult", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                // Only five values are sent. Test date and status are left to
                // sp_paid_InsertTestResult.
                cmd.Parameters.AddWithValue("@TestId", testResult.TestId);
                cmd.Parameters.AddWithValue("@TotalQue", testResult.TotalQue);
                cmd.Parameters.AddWithValue("@Attempted", testResult.Attempted);
                cmd.Parameters.AddWithValue("@Marks", testResult.Marks);
                cmd.Parameters.AddWithValue("@UserId", testResult.UserId);

                conn.Open();
                int rows = cmd.ExecuteNonQuery();
                // Closing before returning is redundant with the using block, which would close
                // the connection anyway. Removing either leaves behaviour unchanged.
                conn.Close();
                // True only for a positive count. SqlCommand returns -1 when the procedure
                // suppresses row counts, which this line would report as false.
                return rows > 0;
            }
        }

        public bool InsertPaidAnswer(PaidAnswer answer)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_InsertPaidAnswer", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("@UserId", answer.UserId);
                    // Both Ans and TextAnswer treat an empty string the same as null and send SQL
                    // NULL. InsertAnswer, by contrast, passes an empty string through.
                    cmd.Parameters.AddWithValue("@Ans", string.IsNullOrEmpty(answer.Ans) ? (object)DBNull.Value : answer.Ans);
                    cmd.Parameters.AddWithValue("@QuestionId", answer.QuestionId);
                    // No entry date is sent, unlike InsertAnswer, so any timestamp for a paid
                    // answer comes from the procedure.
                    cmd.Parameters.AddWithValue("@IsActive", answer.IsActive);
                    cmd.Parameters.AddWithValue("@IsText", answer.IsText);
                    cmd.Parameters.AddWithValue("@TextAnswer", string.IsNullOrEmpty(answer.TextAnswer) ? (object)DBNull.Value : answer.TextAnswer);
                    cmd.Parameters.AddWithValue("@TestId", answer.TestId);

                    conn.Open();
                    int rows = cmd.ExecuteNonQuery();
                    conn.Close();
                    return rows > 0;
                }
            }
        }

        public Instructor GetInstructorById(int id)
        {
            Instructor instructor = null;

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetInstructorById", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Id", id);

                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row is mapped; null is returned when no instructor has
                        // this id. Both dates are converted strictly and throw on NULL.
                        if (reader.Read())
                        {
                            instructor = new Instructor
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                Name = reader["Name"].ToString(),
                                Specification = reader["Specification"].ToString(),
                                JobPost = reader["JobPost"].ToString(),
                                WorkingFrom = Convert.ToDateTime(reader["WorkingFrom"]),
                                ProfilePicture = reader["ProfilePicture"].ToString(),
                                Details = reader["Details"].ToString(),
                                Status = reader["Status"].ToString(),
                                CreatedDate = Convert.ToDateTime(reader["CreatedDate"])
                            };
                        }
                    }
                }
            }

            return instructor;
        }
        public List<PaidNote> GetNotesChapterByCourseId(int courseId)
        {
            var result = new List<PaidNote>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetNotesChapterByCourseId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // This procedure's rows carry no Id or CourseId, so those PaidNote
                            // properties keep their defaults, and ChapterName is filled instead.
                            result.Add(new PaidNote
                            {
                                ChapterId = Convert.ToInt32(reader["ChapterId"]),
                                ChapterName = reader["ChapterName"].ToString(),
                                Title = reader["Title"].ToString(),
                                Description = reader["Description"].ToString(),
                                NotesType = reader["NotesType"].ToString(),
                                NotesContent = reader["NotesContent"].ToString(),
                                Status = reader["Status"].ToString(),
                                CreatedDate = Convert.ToDateTime(reader["CreatedDate"])
                            });
                        }
                    }
                }
            }

            return result;
        }

        public List<PaidNote> GetNotesByCourseAndChapter(int courseId, int chapterId)
        {
            var result = new List<PaidNote>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetNotesByCourseAndChapter", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CourseId", courseId);
                    cmd.Parameters.AddWithValue("@ChapterId", chapterId);
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Here Id and CourseId are filled but ChapterName is not, so the two
                            // note methods produce PaidNote objects populated differently.
                            result.Add(new PaidNote
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                CourseId = Convert.ToInt32(reader["CourseId"]),
                                ChapterId = Convert.ToInt32(reader["ChapterId"]),
                                Title = reader["Title"].ToString(),
                                Description = reader["Description"].ToString(),
                                NotesType = reader["NotesType"].ToString(),
                                NotesContent = reader["NotesContent"].ToString(),
                                Status = reader["Status"].ToString(),
                                CreatedDate = Convert.ToDateTime(reader["CreatedDate"])
                            });
                        }
                    }
                }
            }

            return result;
        }

        public List<PaidTestResult> GetTestResultByTestAndUser(int testId, int userId)
        {
            var resultList = new List<PaidTestResult>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetTestResultByTestAndUser", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The user id is an int here, although the row's userid is kept as a string in
                    // the result model.
                    cmd.Parameters.AddWithValue("@TestId", testId);
                    cmd.Parameters.AddWithValue("@UserId", userId);

                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            resultList.Add(new PaidTestResult
                            {
                                Id = Convert.ToInt32(reader["id"]),
                                TestId = Convert.ToInt32(reader["testid"]),
                                TotalQue = Convert.ToInt32(reader["totalque"]),
                                Attempted = Convert.ToInt32(reader["attempted"]),
                                Marks = Convert.ToInt32(reader["marks"]),
                                Date = Convert.ToDateTime(reader["date"]),
                                Status = reader["status"].ToString(),
                                UserId = reader["userid"].ToString()
                            });
                        }
                    }
                }
            }

            return resultList;
        }

        public bool InsertWishlist(Wishlist wishlist)
        {
            bool isInserted = false;

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_InsertWishlist", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@UserId", wishlist.UserId);
                    cmd.Parameters.AddWithValue("@CourseId", wishlist.CourseId);

                    conn.Open();
                    int rowsAffected = cmd.ExecuteNonQuery();
                    // isInserted is true only for a positive count. It stays false if the
                    // procedure reports zero or -1 for suppressed counts.
                    isInserted = rowsAffected > 0;
                }
            }

            return isInserted;
        }
        public List<WishlistWithCourse> GetWishlistWithCourseDetails(string userId)
        {
            List<WishlistWithCourse> wishlist = new List<WishlistWithCourse>();

            using (SqlConnection conn = new SqlConnection( ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetWishlistWithCourseDetails", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // userId is a string here, while InsertWishlist passes whatever type
                    // Wishlist.UserId holds.
                    cmd.Parameters.AddWithValue("@UserId", userId);

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            wishlist.Add(new WishlistWithCourse
                            {
                                WishlistId = Convert.ToInt32(reader["WishlistId"]),
                                UserId = reader["UserId"].ToString(),
                                CourseId = Convert.ToInt32(reader["CourseId"]),
                                CourseName = reader["CourseName"].ToString(),
                                Thumbnail = reader["Thumbnail"].ToString(),
                                Price = Convert.ToDecimal(reader["Price"]),
                                DiscountPrice = Convert.ToDecimal(reader["DiscountPrice"]),
                                Status = reader["Status"].ToString()
                            });
                        }
                    }
                }
            }

            return wishlist;
        }
        public List<FreePlaylist> GetActivePlaylists()
        {
            var playlists = new List<FreePlaylist>();


            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // The object initializer sets CommandType to StoredProcedure; without it the name
                // would be sent as plain SQL text.
                SqlCommand cmd = new SqlCommand("sp_Free_GetActivePlaylists", conn)
                {
                    CommandType = CommandType.StoredProcedure
                };

                conn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        playlists.Add(new FreePlaylist
                        {
                            Id = Convert.ToInt32(reader["Id"]),
                            PlaylistName = reader["PlaylistName"].ToString(),
                            Status = Convert.ToBoolean(reader["Status"]),
                            CreationDate = Convert.ToDateTime(reader["CreationDate"])
                        });
                    }
                }
            }

            return playlists;
        }

        public List<FreeVideoandPlaylist> GetVideosByPlaylistId(int playlistId)
        {
            var videos = new List<FreeVideoandPlaylist>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand("sp_Free_GetVideosByPlaylistId", conn)
                { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@PlaylistId", playlistId);
                conn.Open();

                // The reader is not in a using block. It is closed when the enclosing connection
                // is disposed, after the loop finishes.
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var item = new FreeVideoandPlaylist
                    {
                        Id = Convert.ToInt32(reader["id"]),
                        Catid = Convert.ToInt32(reader["Catid"]),
                        Subcatid = Convert.ToInt32(reader["Subcatid"]),
                        Title = reader["title"].ToString(),
                        Description = reader["description"].ToString(),
                        Tags = reader["tags"].ToString(),
                        Url = reader["url"].ToString(),
                        Status = Convert.ToBoolean(reader["status"]),
                        AddedOn = Convert.ToDateTime(reader["added_on"])
                    };
                    videos.Add(item);
                }
            }
            return videos;
        }





        public List<SubCategory> GetAllSubcategories()
        {
            var list = new List<SubCategory>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // No parameters are sent; every row sp_GetAllSubcategories returns becomes a
                // SubCategory.
                SqlCommand cmd = new SqlCommand("sp_GetAllSubcategories", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var item = new SubCategory
                    {
                        Id = Convert.ToInt32(reader["id"]),
                        SubCategoryName = reader["SubCategory_Name"].ToString(),
                        SubCategoryPicture = reader["SubCategory_Picture"].ToString(),
                        Status = Convert.ToBoolean(reader["Status"]),
                        AddedOn = Convert.ToDateTime(reader["AddedOn"])
                    };
                    list.Add(item);
                }
            }
            return list;
        }


        public List<PaidCourseUsingSubCategory> GetPaidCoursesBySubCategoryId(int subCategoryId)
        {
            var courses = new List<PaidCourseUsingSubCategory>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand("sp_Paid_GetPaidCoursesBySubCategoryId", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // The subcategory id is the only filter. Status here is a boolean, unlike
                // PaidCourse, whose Status is an int.
                cmd.Parameters.AddWithValue("@SubCategoryId", subCategoryId);

                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var course = new PaidCourseUsingSubCategory
                    {
                        Id = Convert.ToInt32(reader["Id"]),
                        CategoryId = Convert.ToInt32(reader["CategoryId"]),
                        SubCategoryId = Convert.ToInt32(reader["SubCategoryId"]),
                        CourseName = reader["CourseName"].ToString(),
                        Thumbnail = reader["Thumbnail"].ToString(),
                        Details = reader["Details"].ToString(),
                        InstructorId = Convert.ToInt32(reader["InstructorId"]),
                        Price = Convert.ToDecimal(reader["Price"]),
                        DiscountPrice = Convert.ToDecimal(reader["DiscountPrice"]),
                        Specification = reader["Specification"].ToString(),
                        Status = Convert.ToBoolean(reader["Status"]),
                        CreatedDate = Convert.ToDateTime(reader["CreatedDate"])
                    };
                    courses.Add(course);
                }
            }
            return courses;
        }

        public int UpdatePasswordByStudentId(string studentId, string newPassword)
        {
            string Query = "sp_UpdateStudentPassword";
            // Sends the student id and new password unchanged and returns DBLayer's count. Callers
            // decide what a zero means.
            SqlParameter[] param = {
            new SqlParameter("@StudentId", studentId),
            new SqlParameter("@NewPassword", newPassword)
        };
            return db.ExecuteNonQuery(Query, param);
        }

        public bool CheckIfEmailExists(string email)
        {
            // The parameter is compared with the studentid column, so this reports whether any
            // login row's student id equals the given string. COUNT(1) always yields exactly one
            // row, so ExecuteScalar never comes back null here.
            string query = "SELECT COUNT(1) FROM tbl_StudentLogin WHERE studentid = @Email";
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@Email", email);
                conn.Open();
                // Convert.ToInt32 turns the single count into an int; any count above zero gives
                // true.
                int count = Convert.ToInt32(cmd.ExecuteScalar());
                return count > 0;
            }
          
        }
        public List<int> GetCourseIdsByEmail(string email)
        {
            var courseIds = new List<int>();
            using (SqlConnection conn = new SqlConnection(connectionString) )
            {
                using (SqlCommand cmd = new SqlCommand("sp_Paid_GetCourseIdsByEmail", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Email", email);

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Reads column 0 with GetInt32, so the procedure's first column must
                            // be a non-null SQL int, or the read throws.
                            courseIds.Add(reader.GetInt32(0)); // Assuming courseid is the first column
                        }
                    }
                }
            }

            return courseIds;
        }

        public DataTable GetAllProducts()
        {
            // Inline SELECT * returns every column of tbl_product, so the DataTable's shape
            // follows the table definition directly.
            string query = "SELECT * FROM tbl_product";
            // Passes null rather than an empty parameter array to DBLayer.ExecuteQuery.
            return db.ExecuteQuery(query, null);
        }

        public string GetDeviceId(string studentId)
        {
            string deviceId = null;

            // The local SqlConnection is named db, which hides the DBLayer field of the same name
            // for the rest of this method.
            using (SqlConnection db = new SqlConnection (connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetStudentDeviceId", db))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@StudentId", studentId);
                    db.Open();
                    object result = cmd.ExecuteScalar();
                    // null is returned both when no row comes back, where ExecuteScalar gives
                    // null, and when the stored device id is NULL, where it gives DBNull.
                    if (result != null && result != DBNull.Value)
                    {
                        deviceId = result.ToString();
                       
                    }
                }
            }

            return deviceId;
        }

        public DateTime? GetDueDateByEmail(string emailId)
        {
            // The connection string named SMS is read on each call, so this lookup runs against
            // the same database as GetAllColleges.
            string cs = ConfigurationManager.ConnectionStrings["SMS"].ConnectionString;

            using (SqlConnection conn = new SqlConnection(cs))
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetDueDateByEmail", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@EmailId", emailId);
                    conn.Open();
                    object result = cmd.ExecuteScalar();
                    // An absent row and a NULL due date both come back as null. Any other value
                    // must be convertible by Convert.ToDateTime, or the call throws.
                    return result != null && result != DBNull.Value ? Convert.ToDateTime(result) : (DateTime?)null;
                }
            }
        }

        public int AddOrUpdatePayment(PaymentRequest payment)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("SP_AddOrUpdatePayment", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // Twenty-two fields are sent. Optional text fields are mapped from null to
                // DBNull.Value, while ids, amounts, dates and statuses are sent as the
                // PaymentRequest holds them.
                cmd.Parameters.AddWithValue("@courseid", payment.CourseId);
                cmd.Parameters.AddWithValue("@payment_id", payment.PaymentId);
                cmd.Parameters.AddWithValue("@payment_amount", payment.PaymentAmount);
                cmd.Parameters.AddWithValue("@userid", payment.UserId);
                cmd.Parameters.AddWithValue("@orderid", payment.OrderId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@other", payment.Other ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@info", payment.Info ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@sha_key", payment.ShaKey ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@payment_date", payment.PaymentDate);
                cmd.Parameters.AddWithValue("@mobile_no", payment.MobileNo ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@payment_status", payment.PaymentStatus);
                cmd.Parameters.AddWithValue("@purchased_course_id", payment.PurchasedCourseId);
                cmd.Parameters.AddWithValue("@comment", payment.Comment ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@remark", payment.Remark ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@status", payment.Status);
                cmd.Parameters.AddWithValue("@expiry_date", payment.ExpiryDate);
                cmd.Parameters.AddWithValue("@active_status", payment.ActiveStatus);
                cmd.Parameters.AddWithValue("@discount_amount", payment.DiscountAmount);
                cmd.Parameters.AddWithValue("@course_amount", payment.CourseAmount);
                cmd.Parameters.AddWithValue("@coupon_code", payment.CouponCode ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@remarks", payment.Remarks ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@purchased_date", payment.PurchasedDate);

                con.Open();
                // The return value is the first column of the first row the procedure selects,
                // converted to int. No row gives null and so 0, while a DBNull scalar would make
                // Convert.ToInt32 throw.
                object result = cmd.ExecuteScalar();
                return result != null ? Convert.ToInt32(result) : 0;
            }
        }
        public int AddOrUpdateTransaction(TransactionRequest request)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("SP_AddOrUpdateTransactionDetails", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // Sends the same first fifteen fields as AddOrUpdatePayment, without expiry,
                // discount, coupon or purchase-date values, to the transaction-details procedure.
                cmd.Parameters.AddWithValue("@courseid", request.CourseId);
                cmd.Parameters.AddWithValue("@payment_id", request.PaymentId);
                cmd.Parameters.AddWithValue("@payment_amount", request.PaymentAmount);
                cmd.Parameters.AddWithValue("@userid", request.UserId);
                cmd.Parameters.AddWithValue("@orderid", request.OrderId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@other", request.Other ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@info", request.Info ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@sha_key", request.ShaKey ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@payment_date", request.PaymentDate);
                cmd.Parameters.AddWithValue("@mobile_no", request.MobileNo ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@payment_status", request.PaymentStatus);
                cmd.Parameters.AddWithValue("@purchased_course_id", request.PurchasedCourseId);
                cmd.Parameters.AddWithValue("@comment", request.Comment ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@remark", request.Remark ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@status", request.Status);

                con.Open();
                object result = cmd.ExecuteScalar();
                // Same scalar handling as AddOrUpdatePayment: null yields 0, and any other value
                // is converted to int.
                return result != null ? Convert.ToInt32(result) : 0;
            }
        }

        public List<CouponModel> GetAllCouponsForAll()
        {
            var list = new List<CouponModel>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("sp_GetAllCouponsByApplicableAll", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Every coupon column is converted strictly, so a NULL expiry_date,
                    // discount_value, status or visibility throws. NULL text only becomes an empty
                    // string.
                    list.Add(new CouponModel
                    {
                        coupon_id = Convert.ToInt32(reader["coupon_id"]),
                        coupon_code = reader["coupon_code"].ToString(),
                        expiry_date = Convert.ToDateTime(reader["expiry_date"]),
                        applicable_to = reader["applicable_to"].ToString(),
                        discount_in = reader["discount_in"].ToString(),
                        discount_value = Convert.ToDecimal(reader["discount_value"]),
                        description = reader["description"].ToString(),
                        remark = reader["remark"].ToString(),
                        status = Convert.ToBoolean(reader["status"]),
                        visibility = Convert.ToBoolean(reader["visibility"])
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Only the coupon code is essential. The other four criteria are optional, and each is
        /// sent as SQL NULL when omitted, so the procedure decides how an absent criterion affects
        /// the match.
        /// </summary>
        public CouponModel VerifyCoupon(
    string couponCode,
    string college = null,
    string course = null,
    string branchYear = null,
    string emailId = null)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("sp_VerifyCoupon", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@CouponCode", couponCode ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@College", college ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@Course", course ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@BranchYear", branchYear ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@EmailID", emailId ?? (object)DBNull.Value);

                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                // Only the first row is used. Returning from inside the using blocks still
                // disposes the command and connection, which also closes the reader.
                if (reader.Read())
                {
                    return new CouponModel
                    {
                        coupon_id = Convert.ToInt32(reader["coupon_id"]),
                        coupon_code = reader["coupon_code"].ToString(),
                        expiry_date = Convert.ToDateTime(reader["expiry_date"]),
                        applicable_to = reader["applicable_to"].ToString(),
                        discount_in = reader["discount_in"].ToString(),
                        discount_value = Convert.ToDecimal(reader["discount_value"]),
                        description = reader["description"].ToString(),
                        remark = reader["remark"].ToString(),
                        status = Convert.ToBoolean(reader["status"]),
                        visibility = Convert.ToBoolean(reader["visibility"])
                    };
                }
            }

            // Reached when the procedure returns no row, so null means the coupon did not verify
            // for these criteria.
            return null;
        }

        /// <summary>
        /// Returns a pair: the price from the procedure, null when it sends NULL, and the
        /// procedure's message. If no row comes back at all, the pair is null with a fixed error
        /// message.
        /// </summary>
        public (decimal? discountedPrice, string message) CalculateDiscountedPrice(string couponCode, decimal originalPrice)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("sp_CalculateDiscountedPrice", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@CouponCode", couponCode);
                cmd.Parameters.AddWithValue("@OriginalPrice", originalPrice);

                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // A NULL FinalPrice yields a null price with the procedure's own message. For
                    // example, a row of FinalPrice NULL and some Message gives (null, that
                    // message).
                    decimal? finalPrice = reader["FinalPrice"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(reader["FinalPrice"]);
                    string message = reader["Message"].ToString();
                    return (finalPrice, message);
                }
            }

            return (null, "Error calculating price");
        }

        public List<UpcomingBatchModel> GetAllUpBatches()
        {
            List<UpcomingBatchModel> upBatchList = new List<UpcomingBatchModel>();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // The command and reader are not wrapped individually; disposing the connection at
                // the end of the block closes both.
                SqlCommand cmd = new SqlCommand("sp_GetAllUpBatches", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    UpcomingBatchModel upBatch = new UpcomingBatchModel
                    {
                        Id = Convert.ToInt32(reader["Id"]),
                        Title = reader["Title"].ToString(),
                        Picture = reader["Picture"].ToString(),
                        Duration = reader["Duration"].ToString(),
                        Description = reader["Description"].ToString(),
                        Fee = Convert.ToDecimal(reader["Fee"]),
                        Discount_Fee = Convert.ToDecimal(reader["Discount_Fee"]),
                        Points = reader["Points"].ToString(),
                        StartFrom = Convert.ToDateTime(reader["StartFrom"]),
                        Status = Convert.ToBoolean(reader["Status"]),
                        Link = reader["link"].ToString(),
                       
                    };

                    upBatchList.Add(upBatch);
                }
            }

            return upBatchList;
        }

  
            public List<PlacementRecord> GetPlacementRecords()
            {
                var records = new List<PlacementRecord>();

                // Uses the second connection string field, so placement records come from a
                // different database from most other methods.
                using (SqlConnection con = new SqlConnection(connectionLanletec))
                {
                    using (SqlCommand cmd = new SqlCommand("SP_GetPlacementRecords", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        con.Open();

                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            records.Add(new PlacementRecord
                            {
                                PlacementId = Convert.ToInt32(reader["PlacementId"]),
                                StudentName = reader["StudentName"].ToString(),
                                ImageUrl = reader["ImageUrl"].ToString(),
                                CollegeName = reader["CollegeName"].ToString(),
                                TrainingName = reader["TrainingName"].ToString(),
                                CompanyName = reader["CompanyName"].ToString(),
                                Position = reader["Position"].ToString(),
                                CreatedDate = reader["CreatedDate"].ToString(),
                                Session = reader["session"].ToString(),
                                CollegeId = Convert.ToInt32(reader["CollegeId"]),
                                DisplayOrder = Convert.ToInt32(reader["DisplayOrder"])
                            });
                        }
                    }
                }

                return records;
            }



        public List<UserTransactionModel> GetUserTransactions(string email, int courseId)
        {
            var result = new List<UserTransactionModel>();

            string procName = "sp_GetUserWithTransactionsByEmail";

            // Both the email and the course id go to the procedure, which returns the user's
            // details joined with their transactions.
            SqlParameter[] param =
            {
        new SqlParameter("@EmailID", email),
        new SqlParameter("@CourseID", courseId)
    };

            DataTable dt = db.ExecuteSelect(procName, param);

            foreach (DataRow row in dt.Rows)
            {
                result.Add(new UserTransactionModel
                {
                    UserID = row["UserID"] != DBNull.Value ? Convert.ToInt32(row["UserID"]) : 0,
                    Name = row["Name"]?.ToString(),
                    College = row["College"]?.ToString(),
                    Course_Branch = row["Course_Branch"]?.ToString(),
                    Year = row["Year"]?.ToString(),
                    MobileNo = row["MobileNo"]?.ToString(),
                    EmailID = row["EmailID"]?.ToString(),
                    payment_id = row["payment_id"]?.ToString(),
                    payment_amount = row["payment_amount"] != DBNull.Value ? Convert.ToDecimal(row["payment_amount"]) : 0,
                    payment_date = row["payment_date"] != DBNull.Value ? Convert.ToDateTime(row["payment_date"]) : DateTime.MinValue,
                    payment_status = row["payment_status"]?.ToString(),
                    purchased_course_id = row["purchased_course_id"] != DBNull.Value ? Convert.ToInt32(row["purchased_course_id"]) : 0,
                    comment = row["comment"]?.ToString(),
                    CourseName = row["CourseName"]?.ToString()
                });
            }

            return result;
        }


        public List<PhotoGalleryCategoryModel> GetAllPhotogalleryByCategory(string category)
        {
            var galleryList = new List<PhotoGalleryCategoryModel>();

            // Reads from the second connection string field, like the placement records.
            using (SqlConnection con = new SqlConnection(connectionLanletec))
            {
                using (SqlCommand cmd = new SqlCommand("SP_GetPhotoGalleryByCategory", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The category string is passed as given; a null category leaves the parameter
                    // without a value instead of sending SQL NULL.
                    cmd.Parameters.AddWithValue("@Category", category);

                    con.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        galleryList.Add(new PhotoGalleryCategoryModel
                        {
                            GalleryId = Convert.ToInt32(reader["GalleryId"]),
                            Title = reader["Title"].ToString(),
                            ImageUrl = reader["ImageUrl"].ToString(),
                            Category = reader["Category"].ToString(),
                            UploadedBy = reader["UploadedBy"].ToString(),
                            CreatedDate = Convert.ToDateTime(reader["CreatedDate"]),
                            IsActive = Convert.ToBoolean(reader["IsActive"]),
                            DisplayOrder = Convert.ToInt32(reader["DisplayOrder"])
                        });
                    }
                }
            }

            return galleryList;
        }

        public List<PhotoGalleryModel> GetAllPhotos()
        {
            var galleryList = new List<PhotoGalleryModel>();

            // Same column mapping as the category version, but the procedure takes no filter and
            // returns every gallery row it selects.
            using (SqlConnection con = new SqlConnection(connectionLanletec))
            {
                using (SqlCommand cmd = new SqlCommand("SP_GetAllPhotoGallery", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    con.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        galleryList.Add(new PhotoGalleryModel
                        {
                            GalleryId = Convert.ToInt32(reader["GalleryId"]),
                            Title = reader["Title"].ToString(),
                            ImageUrl = reader["ImageUrl"].ToString(),
                            Category = reader["Category"].ToString(),
                            UploadedBy = reader["UploadedBy"].ToString(),
                            CreatedDate = Convert.ToDateTime(reader["CreatedDate"]),
                            IsActive = Convert.ToBoolean(reader["IsActive"]),
                            DisplayOrder = Convert.ToInt32(reader["DisplayOrder"])
                        });
                    }
                }
            }

            return galleryList;
        }

        public async Task<int> AddOrUpdateBatchAsync(UpcommingBatchModel model)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_AddOrUpdateBatch", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The Id is always sent. Nullable text fields become SQL NULL, and Fee,
                    // Discount_Fee, StartFrom and Status are sent as the model holds them.
                    cmd.Parameters.AddWithValue("@Id", model.Id);
                    cmd.Parameters.AddWithValue("@Title", model.Title ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Picture", model.Picture ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Duration", model.Duration ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Description", model.Description ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Fee", model.Fee);
                    cmd.Parameters.AddWithValue("@StartFrom", model.StartFrom);
                    cmd.Parameters.AddWithValue("@Discount_Fee", model.Discount_Fee);
                    cmd.Parameters.AddWithValue("@Points", model.Points ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Link", model.Link ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Status", model.Status);

                    // Open connection asynchronously
                    await con.OpenAsync();

                    // Execute non-query asynchronously and return result
                    return await cmd.ExecuteNonQueryAsync();

                }
            }
        }

        public async Task<int> DeleteUpBatchAsync(int id)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_DeleteUpBatch", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Deletes by id alone and returns the affected-row count, or -1 if the
                    // procedure suppresses counts.
                    cmd.Parameters.AddWithValue("@Id", id);

                    await con.OpenAsync();
                    int result = await cmd.ExecuteNonQueryAsync(); // Return the number of rows affected
                    return result;
                }
            }
        }
       

        public async Task<int> UpdateBatchAsync(UpcommingBatchModel model)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_UpdateUpBatch", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("@Id", model.Id);
                    cmd.Parameters.AddWithValue("@Title", model.Title ?? (object)DBNull.Value);
                    // Picture treats an empty string like null and sends SQL NULL.
                    // AddOrUpdateBatchAsync maps only null, so the two methods send different
                    // values for an empty picture.
                    cmd.Parameters.AddWithValue("@Picture",string.IsNullOrEmpty(model.Picture)?(object)DBNull.Value: model.Picture);
                    cmd.Parameters.AddWithValue("@Duration", model.Duration ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Description", model.Description ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Fee", model.Fee);
                    cmd.Parameters.AddWithValue("@StartFrom", model.StartFrom);
                    cmd.Parameters.AddWithValue("@Discount_Fee", model.Discount_Fee);
                    cmd.Parameters.AddWithValue("@Points", model.Points ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Link", model.Link ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@Status", model.Status);

                    await con.OpenAsync();
                    int rowsAffected = await cmd.ExecuteNonQueryAsync();
                    return rowsAffected;
                }
            }
        }
        public async Task<List<UpcommingBatchModel>> GetUpBatchesAsync(int? id = null)
        {
            List<UpcommingBatchModel> batches = new List<UpcommingBatchModel>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetUpBatchesbyId", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // A null id is sent as SQL NULL, so sp_GetUpBatchesbyId decides whether that
                    // means all batches or none.
                    cmd.Parameters.AddWithValue("@Id", id.HasValue ? (object)id.Value : DBNull.Value);

                    await con.OpenAsync();
                    using (SqlDataReader dr = await cmd.ExecuteReaderAsync())
                    {
                        // ReadAsync is awaited row by row, and each UpcommingBatchModel is built
                        // from the current row before the next read.
                        while (await dr.ReadAsync())
                        {
                            batches.Add(new UpcommingBatchModel
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Title = dr["Title"].ToString(),
                                Picture = dr["Picture"].ToString(),
                                Duration = dr["Duration"].ToString(),
                                Description = dr["Description"].ToString(),
                                Fee = Convert.ToDecimal(dr["Fee"]),
                                StartFrom = Convert.ToDateTime(dr["StartFrom"]),
                                Discount_Fee = Convert.ToDecimal(dr["Discount_Fee"]),
                                Points = dr["Points"].ToString(),
                                Link = dr["Link"].ToString(),
                                Status = Convert.ToBoolean(dr["Status"])
                            });
                        }
                    }
                }
            }
            return batches;
        }

        public async Task<int> UpdateBatchStatusAsync(int id, bool status)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_UpdateBatchStatus", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Id", id);
                    // The boolean status is inferred by AddWithValue as an SQL bit.
                    cmd.Parameters.AddWithValue("@Status", status);

                    await con.OpenAsync();
                    return await cmd.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Reports the outcome through the out message as well as the return value. C# requires
        /// message to be assigned on both the success and the failure path.
        /// </summary>
        public bool InsertReceptionEnquiry(ReceptionEnquiryModel model, out string message)
        {
            try
            {
                using (SqlConnection con = new SqlConnection(connectionLanletec))
                {
                    using (SqlCommand cmd = new SqlCommand("sp_Insert_Enquiry", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Every optional text field is mapped from null to DBNull.Value, so any
                        // subset of the enquiry can be left empty.
                        cmd.Parameters.AddWithValue("@FullName", model.FullName ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Email", model.Email ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@PhoneNumber", model.PhoneNumber ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@CollegeName", model.CollegeName ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@TrainingName", model.TrainingName ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Branch", model.Branch ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Year", model.Year ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Purpose", model.Purpose ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Remark1", model.Remark1 ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Remark2", model.Remark2 ?? (object)DBNull.Value);
                        cmd.Parameters.AddWithValue("@Remark3", model.Remark3 ?? (object)DBNull.Value);

                        con.Open();
                        // The affected-row count is discarded, so success here means only that the
                        // call did not throw.
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                }
                message = "Enquiry inserted successfully.";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is returned to the caller inside message, prefixed with
                // Error:, instead of being rethrown.
                message = "Error: " + ex.Message;
                return false;
            }
        }

        public async Task<bool> InsertStudentVideoLevelAsync(StudentVideoLevel model)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_InsertStudentVideoLevel", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Level, the three ids, the start date and the student id are sent as given,
                    // with no null mapping.
                    cmd.Parameters.AddWithValue("@Level", model.Level);
                    cmd.Parameters.AddWithValue("@batchid", model.batchid);
                    cmd.Parameters.AddWithValue("@catid", model.catid);
                    cmd.Parameters.AddWithValue("@subcatid", model.subcatid);
                    cmd.Parameters.AddWithValue("@StartDate", model.StartDate);
                    cmd.Parameters.AddWithValue("@StudentId", model.StudentId);

                    await con.OpenAsync();
                    int rows = await cmd.ExecuteNonQueryAsync();
                    // True only for a positive count from the procedure.
                    return rows > 0;
                }
            }
        }

        public async Task<List<LiveSettingsModel>> GetLiveSettingsAsync()
        {
            List<LiveSettingsModel> list = new List<LiveSettingsModel>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("sp_GetLiveSettings", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    await con.OpenAsync();
                    using (SqlDataReader dr = await cmd.ExecuteReaderAsync())
                    {
                        while (await dr.ReadAsync())
                        {
                            list.Add(new LiveSettingsModel
                            {
                                Id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]),
                                StreamType = dr["stream_type"] == DBNull.Value ? 0 : Convert.ToInt32(dr["stream_type"])
                            });
                        }
                    }
                }
            }

            return list;
        }
    }
}
