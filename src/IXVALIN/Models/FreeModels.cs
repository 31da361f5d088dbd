/*
 * Gathers the data shapes for free notifications and tests, answers and results, paid courses,
 * chapters and tests, payments and transactions, student login and device replies, notifications,
 * registration, coupons and upcoming batches. Every type is a plain class with public get/set
 * properties and no methods. Values only enter through initializers or setters, and nothing checks
 * ranges or links ids across types. Several shapes repeat each other but use different field types
 * for Status, Marks or UserId. Copying between them therefore needs explicit conversion.
 */
using System;
using System.Web;
namespace IXVALIN.DataModel
{
    /// <summary>
    /// ExpiryDate is non-nullable here, so an unset expiry reads as DateTime.MinValue rather than
    /// null. NotificationModel instead uses DateTime? for the same field.
    /// </summary>
    public class FreeNotification
    {
        public int Id { get; set; }
        public string NotificationTitle { get; set; }
        public string NotificationDetails { get; set; }
        public DateTime AddedOn { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string NotificationThumbnail { get; set; }
        public bool Status { get; set; }
    }

    /// <summary>
    /// NegativeMark is a float, while PaidTest and TestDetailsModel use decimal for negative
    /// marking. Copying in either direction needs an explicit cast. Status is an int here.
    /// </summary>
    public class FreeTest
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int TotalQuestions { get; set; }
        public int Duration { get; set; }
        public string TestLevel { get; set; }
        public int Marks { get; set; }
        public float NegativeMark { get; set; }
        public int TotalMark { get; set; }
        public DateTime AddedOn { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// Has the same fields as AnswerModel, but the two are distinct types, so moving data between
    /// them means copying each property. Ans and TextAnswer stay null until set, and IsText starts
    /// false.
    /// </summary>
    public class Answer
    {
        public string UserId { get; set; }
        public string Ans { get; set; }
        public int QuestionId { get; set; }
        public DateTime EntryDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsText { get; set; }
        public string TextAnswer { get; set; }
        public int TestId { get; set; }
    }

    /// <summary>
    /// Marks is decimal, so fractional scores such as 7.5 are kept. Copying into TestResultModel's
    /// int Marks needs a cast, and (int)7.5m gives 7.
    /// </summary>
    public class TestResult
    {
        public int TestId { get; set; }
        public int TotalQue { get; set; }
        public int Attempted { get; set; }
        public decimal Marks { get; set; }
        public DateTime Date { get; set; }
        public bool Status { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>
    /// Adds a row Id and an integer Rank to TestResult's fields. Rank reads 0 until it is set.
    /// TestResultModel holds its rank as a string instead.
    /// </summary>
    public class TestResultWithRank
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public int TotalQue { get; set; }
        public int Attempted { get; set; }
        public decimal Marks { get; set; }
        public DateTime Date { get; set; }
        public bool Status { get; set; }
        public string UserId { get; set; }
        public int Rank { get; set; }

    }
}

// ANSWER
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Same property set as Answer above. No conversion exists between the two, so callers must map
    /// them by hand.
    /// </summary>
    public class AnswerModel
    {
        public string UserId { get; set; }
        public string Ans { get; set; }
        public int QuestionId { get; set; }
        public DateTime EntryDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsText { get; set; }
        public string TextAnswer { get; set; }
        public int TestId { get; set; }
    }
}

//PaidSectionModels

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Name and JobPost sit beside the course fields and share names with Instructor's properties.
    /// Status is an int here, while PaidCourseUsingSubCategory uses a bool.
    /// </summary>
    public class PaidCourse
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public string CourseName { get; set; }
        public string Thumbnail { get; set; }
        public string Details { get; set; }
        public int InstructorId { get; set; }
        public decimal Price { get; set; }
        public decimal DiscountPrice { get; set; }
        public string Specification { get; set; }
        public int Status { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Name { get; set; }
        public string JobPost { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    public class PaidChapter
    {
        public int Id { get; set; }
        public int CourseId { get; set; }
        public string ChapterName { get; set; }
        public int Status { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    public class ChapterInfo
    {
        public int ChapterId { get; set; }
        public string ChapterName { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Marks per question and negative marking are decimals, so a value like 0.25 is held exactly.
    /// TotalMarks is stored as given and is not computed from TotalQuestions and MarksPerQuestion.
    /// </summary>
    public class PaidTest
    {
        public int Id { get; set; }
        public int CourseId { get; set; }
        public int ChapterId { get; set; }
        public string TestName { get; set; }
        public int TotalQuestions { get; set; }
        public int DurationInMinutes { get; set; }
        public decimal MarksPerQuestion { get; set; }
        public decimal NegativeMarking { get; set; }
        public string TestLevel { get; set; }
        public decimal TotalMarks { get; set; }
        public int Status { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// A slimmer result shape with no id, date or status. Its Marks is decimal, whereas
    /// PaidTestResult keeps Marks as an int.
    /// </summary>
    public class paidTestResultModel
    {
        public int TestId { get; set; }
        public int TotalQue { get; set; }
        public int Attempted { get; set; }
        public decimal Marks { get; set; }
        public string UserId { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// UserId is an int here, unlike the string UserId on Answer and AnswerModel. A string id must
    /// be parsed first: int.Parse("42") gives 42, and a non-numeric string throws FormatException.
    /// </summary>
    public class PaidAnswer
    {
        public int UserId { get; set; }
        public string Ans { get; set; }
        public int QuestionId { get; set; }
        /// <summary>
        /// Through these initializers, a new PaidAnswer counts as active and as a non-text answer
        /// unless the caller sets otherwise.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool IsText { get; set; } = false;
        public string TextAnswer { get; set; }
        public int TestId { get; set; }
    }
}



namespace IXVALIN.DataModel
{
    /// <summary>
    /// Status is a string here. WorkingFrom and CreatedDate are non-nullable, so unset values read
    /// as DateTime.MinValue.
    /// </summary>
    public class Instructor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Specification { get; set; }
        public string JobPost { get; set; }
        public DateTime WorkingFrom { get; set; }
        public string ProfilePicture { get; set; }
        public string Details { get; set; }
        public string Status { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Matches TestResultModel2 field for field: integer Marks, string Status and string UserId.
    /// </summary>
    public class PaidTestResult
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public int TotalQue { get; set; }
        public int Attempted { get; set; }
        public int Marks { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string UserId { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// One user and course pair. Nothing in this type prevents the same pair from appearing twice.
    /// </summary>
    public class Wishlist
    {
        public string UserId { get; set; }
        public int CourseId { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    public class FreePlaylist
    {
        public int Id { get; set; }
        public string PlaylistName { get; set; }
        public bool Status { get; set; }
        public DateTime CreationDate { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Uses Id and SubCategoryPicture, whereas SubCategoryModel uses SubCategoryId and
    /// SubCategory_Picture. Mapping between the two must name each property explicitly.
    /// </summary>
    public class SubCategory
    {
        public int Id { get; set; }
        public string SubCategoryName { get; set; }
        public string SubCategoryPicture { get; set; }
        public bool Status { get; set; }
        public DateTime AddedOn { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Has the same course fields as PaidCourse except Name and JobPost. Its Status is bool rather
    /// than int, so copying needs an explicit rule.
    /// </summary>
    public class PaidCourseUsingSubCategory
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public string CourseName { get; set; }
        public string Thumbnail { get; set; }
        public string Details { get; set; }
        public int InstructorId { get; set; }
        public decimal Price { get; set; }
        public decimal DiscountPrice { get; set; }
        public string Specification { get; set; }
        public bool Status { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

// PaymentRequest model
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Combines payment fields with purchase fields such as ExpiryDate, ActiveStatus, CouponCode
    /// and DiscountAmount. PaymentAmount, DiscountAmount and CourseAmount are stored independently,
    /// and nothing here checks that they agree. Remark and Remarks are separate properties.
    /// </summary>
    public class PaymentRequest
    {
        public int CourseId { get; set; }
        public string PaymentId { get; set; }
        public decimal PaymentAmount { get; set; }
        public string UserId { get; set; }
        public string OrderId { get; set; }
        public string Other { get; set; }
        public string Info { get; set; }
        public string ShaKey { get; set; }
        public DateTime PaymentDate { get; set; }
        public string MobileNo { get; set; }
        public string PaymentStatus { get; set; }
        public int PurchasedCourseId { get; set; }
        public string Comment { get; set; }
        public string Remark { get; set; }
        public bool Status { get; set; }
        public DateTime ExpiryDate { get; set; }
        public bool ActiveStatus { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal CourseAmount { get; set; }
        public string CouponCode { get; set; }
        public string Remarks { get; set; }
        public DateTime PurchasedDate { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Shares PaymentRequest's fields up to Remark but has none of the purchase fields. Its Status
    /// is a string instead of a bool.
    /// </summary>
    public class TransactionRequest
    {
        public int CourseId { get; set; }
        public string PaymentId { get; set; }
        public decimal PaymentAmount { get; set; }
        public string UserId { get; set; }
        public string OrderId { get; set; }
        public string Other { get; set; }
        public string Info { get; set; }
        public string ShaKey { get; set; }
        public DateTime PaymentDate { get; set; }
        public string MobileNo { get; set; }
        public string PaymentStatus { get; set; }
        public int PurchasedCourseId { get; set; }
        public string Comment { get; set; }
        public string Remark { get; set; }
        public string Status { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Wraps a single course id, which reads 0 when not bound.
    /// </summary>
    public class CourseInfo
    {
        public int CourseId { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Shares its name with the empty IXVALIN.Models.StudentModel. Code that imports both
    /// namespaces must qualify the name, or the compiler reports an ambiguous reference.
    /// </summary>
    public class StudentModel
    {
        public string StudentId { get; set; }

        public string Password { get; set; }

        public string UserType { get; set; }

        public string DeviceId { get; set; }

        /// <summary>
        /// Nullable, so an absent login time is null rather than DateTime.MinValue.
        /// StudentLoginModel and LoginModel hold non-nullable login times instead.
        /// </summary>
        public DateTime? LastLogin { get; set; }

        public string Status { get; set; }
    }
}

namespace IXVALIN.DataModel
{
    public class StudentDeviceResponse
    {
        public string StudentId { get; set; }
        public string DeviceId { get; set; }
        public string Message { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    public class StudentDueDateResponse
    {
        public string EmailId { get; set; }
        public DateTime? DueDate { get; set; }
        public string Message { get; set; }
    }
}

//Notification

namespace IXVALIN.DataModel
{
    /// <summary>
    /// Targets receivers through a type string and an id string. ExpiryDate is nullable here but
    /// not on FreeNotification.
    /// </summary>
    public class NotificationModel
    {
        public int NotificationId { get; set; }
        public string NotificationReceiverType { get; set; }
        public string NotificationReceiverId { get; set; }
        public string NotificationTitle { get; set; }
        public string NotificationDetails { get; set; }
        public DateTime AddedOn { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string NotificationThumbnail { get; set; }
        public bool Status { get; set; }
    }
}
//Request
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Year and MobileNo are strings, so leading zeros and formatting are kept exactly as given.
    /// </summary>
    public class RegistrationRequest
    {
        public string Name { get; set; }
        public string College { get; set; }
        public string CourseBranch { get; set; }
        public string Year { get; set; }
        public string MobileNo { get; set; }
        public string Password { get; set; }
        public string EmailID { get; set; }
        public string Gender { get; set; }
        public string ProfilePhoto { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    /// <summary>
    /// UserType and Status are ints here, whereas StudentModel uses strings for both and LoginModel
    /// uses a bool Status.
    /// </summary>
    public class StudentLoginModel
    {
        public string StudentId { get; set; }
        public string Password { get; set; }
        public int UserType { get; set; }
        public string DeviceId { get; set; }
        public DateTime LastLogin { get; set; }
        public int Status { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Uses snake_case names. CouponResponse carries the same data in PascalCase, leaves out
    /// applicable_receiver_id and adds a Message.
    /// </summary>
    public class CouponModel
    {
        public int coupon_id { get; set; }
        public string coupon_code { get; set; }
        public DateTime expiry_date { get; set; }
        public string applicable_to { get; set; }
        public string applicable_receiver_id { get; set; }
        public string discount_in { get; set; }
        public decimal discount_value { get; set; }
        public string description { get; set; }
        public string remark { get; set; }
        public bool status { get; set; }
        public bool visibility { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    public class CouponResponse
    {
        public int CouponId { get; set; }
        public string CouponCode { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string ApplicableTo { get; set; }
        public string DiscountIn { get; set; }
        public decimal DiscountValue { get; set; }
        public string Description { get; set; }
        public string Remark { get; set; }
        public bool Status { get; set; }
        public bool Visibility { get; set; }
        public string Message { get; set; }
    }
}
namespace IXVALIN.DataModel
{
    /// <summary>
    /// Duration and Points are single strings, while Fee and Discount_Fee are decimals. StartFrom
    /// is non-nullable.
    /// </summary>
    public class UpcomingBatchModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Picture { get; set; }
        public string Duration { get; set; }
        public string Description { get; set; }
        public decimal Fee { get; set; }
        public decimal Discount_Fee { get; set; }
        public string Points { get; set; }
        public DateTime StartFrom { get; set; }
        public bool Status { get; set; }
        public string Link { get; set; }
    }
}
