/*
 * Covers the payment and transaction upserts, the purchased-course lookup, and coupon listing,
 * verification and pricing. It also covers the upcoming-batch lifecycle and three display lists,
 * mostly against rows seeded with Service.Sql. Payment and Transaction build bodies for course 991
 * in which only the id, the user and one changeable field vary. Posting the same id repeatedly
 * therefore reaches the insert, update and unchanged branches in turn. SeedCoupons replaces the
 * coupon table with six rows and is called first by each coupon test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace IXVALIN.Tests
{
    // Payments, transactions and coupons; upcoming batches, placements, the photo gallery and live settings
    public class PurchaseTests
    {
        /// <summary>
        /// Returns 32 hex digits without dashes, used for payment ids and unique addresses.
        /// </summary>
        static string NewId() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Reads the lower-case message property found in the success and not-found bodies.
        /// </summary>
        static string Message(JsonElement body) => body.GetProperty("message").GetString();

        /// <summary>
        /// Only the payment id, user and order id vary, so changing the order id is the only
        /// difference between an insert and an update.
        /// </summary>
        static object Payment(string paymentId, string email, string orderId) => new
        {
            CourseId = 991, PaymentId = paymentId, PaymentAmount = 2999, UserId = email, OrderId = orderId,
            PaymentDate = "2026-12-01T10:00:00", PaymentStatus = "success", PurchasedCourseId = 991, Status = true,
            ExpiryDate = "2027-12-01T00:00:00", ActiveStatus = true, DiscountAmount = 0, CourseAmount = 2999,
            PurchasedDate = "2026-12-01T10:00:00"
        };

        /// <summary>
        /// Only the comment varies between calls with the same payment id. Status here is a string,
        /// unlike the boolean in Payment.
        /// </summary>
        static object Transaction(string paymentId, string email, string comment) => new
        {
            CourseId = 991, PaymentId = paymentId, PaymentAmount = 2999, UserId = email, PaymentDate = "2026-12-01T10:00:00",
            PaymentStatus = "success", PurchasedCourseId = 991, Comment = comment, Status = "captured"
        };

        [Fact]
        public async Task A_payment_is_inserted_updated_then_found_up_to_date()
        {
            string id = NewId();

            // The same payment id is posted three times: as a new row, with a changed order id,
            // and then as an identical body.
            var (_, inserted) = await Service.Post("api/payment/AddOrUpdatePayment", Payment(id, "kiran@example.com", "order-1"));
            var (_, updated) = await Service.Post("api/payment/AddOrUpdatePayment", Payment(id, "kiran@example.com", "order-2"));
            var (_, same) = await Service.Post("api/payment/AddOrUpdatePayment", Payment(id, "kiran@example.com", "order-2"));

            Assert.Equal("Payment inserted successfully.", Message(inserted));
            Assert.Equal("Payment updated successfully.", Message(updated));
            // An identical repeat is recognised and left unchanged rather than counted as an
            // update.
            Assert.Equal("Payment already up-to-date.", Message(same));
        }

        [Fact]
        public async Task A_transaction_likewise_then_the_users_transactions_for_that_course()
        {
            string id = NewId(), email = $"{NewId()}@example.com";
            // Course 991 and a registration row for the new address are seeded so that the
            // transaction listing can join in the user's name and the course name.
            Service.Sql($@"DELETE FROM tbl_Paid_Course WHERE Id = 991;
                INSERT INTO tbl_Paid_Course (Id, CategoryId, SubCategoryId, CourseName, InstructorId, Price, DiscountPrice) VALUES (991, 1, 1, 'Cloud Computing', 1, 999, 799);
                INSERT INTO tbl_Registration (Name, EmailID, MobileNo, AddedOn) VALUES ('Neha', '{email}', '9000000002', NOW())");

            var (_, inserted) = await Service.Post("api/payment/AddOrUpdateTransaction", Transaction(id, email, "first"));
            var (_, updated) = await Service.Post("api/payment/AddOrUpdateTransaction", Transaction(id, email, "second"));
            var (_, same) = await Service.Post("api/payment/AddOrUpdateTransaction", Transaction(id, email, "second"));
            // These are the same three branches as for payments, driven by the comment.
            Assert.Equal(new[] { "Transaction inserted successfully.", "Transaction updated successfully.", "Transaction already up-to-date." },
                new[] { Message(inserted), Message(updated), Message(same) });

            // The listing is a POST with the email and course id in the query.
            var (status, transactions) = await Service.Post($"GetUserTransactions?EmailID={email}&CourseID=991");
            Assert.Equal(HttpStatusCode.OK, status);
            var transaction = Assert.Single(transactions.EnumerateArray());
            Assert.Equal("Neha", transaction.GetProperty("Name").GetString());
            // A single row carrying the latest comment shows that the update replaced the first
            // row rather than adding a second.
            Assert.Equal("second", transaction.GetProperty("comment").GetString());
            Assert.Equal("Cloud Computing", transaction.GetProperty("CourseName").GetString());
        }

        [Fact]
        public async Task Only_successful_active_unexpired_payments_count_as_courses_bought()
        {
            string email = $"{NewId()}@example.com";
            // Four payments go to one new address, and all but the first break exactly one rule.
            // Course 11 passes every rule, 12 has expired, 13 has active_status 0 and 14 has
            // status 0.
            Service.Sql($@"INSERT INTO tbl_Payment (courseid, payment_id, payment_amount, userid, payment_date, purchased_course_id, status, expiry_date, active_status, discount_amount, course_amount, purchased_date) VALUES
                (11, '{NewId()}', 1, '{email}', NOW(), 11, 1, '2099-01-01', 1, 0, 1, NOW()),
                (12, '{NewId()}', 1, '{email}', NOW(), 12, 1, '2020-01-01', 1, 0, 1, NOW()),
                (13, '{NewId()}', 1, '{email}', NOW(), 13, 1, '2099-01-01', 0, 0, 1, NOW()),
                (14, '{NewId()}', 1, '{email}', NOW(), 14, 0, '2099-01-01', 1, 0, 1, NOW())");

            var (status, courses) = await Service.Post($"api/GetCourseIdByEmail?email={email}");

            Assert.Equal(HttpStatusCode.OK, status);
            // Only course 11 comes back, as a plain number array.
            Assert.Equal(new[] { 11 }, courses.EnumerateArray().Select(c => c.GetInt32()));
            // An address with no payments gets 404.
            var (none, _) = await Service.Post($"api/GetCourseIdByEmail?email={NewId()}@example.com");
            Assert.Equal(HttpStatusCode.NotFound, none);
        }

        /// <summary>
        /// WELCOME10 applies to everyone, CCE500 to one college and ASHA20 to one email. The other
        /// three are EXPIRED, SECRET with visibility 0 and PAUSED with status 0. The table is
        /// emptied first so no other coupon can appear.
        /// </summary>
        static void SeedCoupons() => Service.Sql(@"DELETE FROM tbl_Coupon;
            INSERT INTO tbl_Coupon (coupon_code, expiry_date, applicable_to, applicable_receiver_id, discount_in, discount_value, status, visibility) VALUES
            ('WELCOME10', '2099-01-01', 'All', NULL, 'Percentage', 10, 1, 1), ('CCE500', '2099-01-01', 'College', 'CCE', 'Flat', 500, 1, 1),
            ('ASHA20', '2099-01-01', 'Email', 'asha@example.com', 'Percentage', 20, 1, 1), ('EXPIRED', '2020-01-01', 'All', NULL, 'Percentage', 50, 1, 1),
            ('SECRET', '2099-01-01', 'All', NULL, 'Flat', 5, 1, 0), ('PAUSED', '2099-01-01', 'All', NULL, 'Flat', 5, 0, 1)");

        [Fact]
        public async Task Coupons_for_all_are_the_active_visible_ones()
        {
            SeedCoupons();

            var (_, coupons) = await Service.Get("api/GetAllApplicableAllCoupons");

            // EXPIRED is expected alongside WELCOME10, so expiry does not remove a coupon from
            // this list. SECRET and PAUSED drop out on visibility and status, and CCE500 and
            // ASHA20 because they do not apply to All.
            Assert.Equal(new[] { "WELCOME10", "EXPIRED" }, coupons.EnumerateArray().Select(c => c.GetProperty("CouponCode").GetString()));
        }

        [Fact]
        public async Task A_coupon_verifies_for_all_or_its_own_college_or_email_only_and_not_when_expired()
        {
            SeedCoupons();

            // A college or email coupon verifies only when the matching college or email is in the
            // query. CCE500 fails with another college, and EXPIRED fails even though it applies
            // to all.
            foreach (var (query, valid) in new[]
            {
                ("couponCode=WELCOME10", true), ("couponCode=CCE500&college=CCE", true), ("couponCode=ASHA20&emailId=asha@example.com", true),
                ("couponCode=CCE500&college=XYZ", false), ("couponCode=EXPIRED", false)
            })
            {
                var (_, body) = await Service.Get($"api/VerifyCoupon?{query}");
                // The query is passed as the failure message so that a failing case names itself.
                Assert.True(valid == body.GetProperty("status").GetBoolean(), query);
            }
        }

        [Fact]
        public async Task The_discounted_price_takes_a_percentage_or_an_amount_off_never_below_zero()
        {
            SeedCoupons();

            // Worked cases: 10% off 2999 is 299.90, which leaves 2699.10. 500 off 1200 leaves 700.
            // 500 off 300 would be -200 and is floored at 0.
            foreach (var (query, price) in new[]
            {
                ("couponCode=WELCOME10&originalPrice=2999", 2699.10m), ("couponCode=CCE500&originalPrice=1200", 700m), ("couponCode=CCE500&originalPrice=300", 0m)
            })
            {
                var (_, body) = await Service.Get($"api/CalculateDiscountedPrice?{query}");
                Assert.Equal(price, body.GetProperty("discountedPrice").GetDecimal());
            }
            // An expired coupon gives status false and a null price rather than the unchanged
            // price.
            var (_, expired) = await Service.Get("api/CalculateDiscountedPrice?couponCode=EXPIRED&originalPrice=300");
            Assert.False(expired.GetProperty("status").GetBoolean());
            Assert.Equal(JsonValueKind.Null, expired.GetProperty("discountedPrice").ValueKind);
        }

        [Fact]
        public async Task An_upcoming_batch_is_added_read_updated_switched_off_listed_and_deleted()
        {
            // Id 0 marks a new batch. The picture arrives as Base64, and the answer returns the
            // saved path.
            var (_, added) = await Service.Post("AddUpcomingBatch", new
            {
                Id = 0, Title = "Java January", Duration = "3 months", Fee = 15000, StartFrom = "2027-01-10", Discount_Fee = 12000,
                Status = true, Base64Image = Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF })
            });
            string picture = added.GetProperty("imagePath").GetString();
            Assert.EndsWith(".jpg", picture);
            var (_, all) = await Service.Get("api/GetAllBatches");
            // The add answer carries no id, so the new batch is taken as the last one in the list;
            // this relies on the listing ending with the newest batch.
            int id = all.EnumerateArray().Last().GetProperty("Id").GetInt32();

            var (_, read) = await Service.Get($"getupcomingbatch/{id}");
            Assert.Equal(picture, read.GetProperty("data").GetProperty("Picture").GetString());

            // The update body has no image, and the check below shows that the stored picture path
            // is kept.
            await Service.Post("updateupcomingbatch", new { Id = id, Title = "Java February", Duration = "4 months", Fee = 16000, StartFrom = "2027-02-01", Discount_Fee = 13000, Status = true });
            var (_, updated) = await Service.Get($"getupcomingbatch/{id}");
            Assert.Equal("Java February", updated.GetProperty("data").GetProperty("Title").GetString());
            Assert.Equal(picture, updated.GetProperty("data").GetProperty("Picture").GetString());

            // The new status travels as a bare JSON false in the PUT body.
            var (_, switched) = await Service.Send(HttpMethod.Put, $"updateupcomingbatchstatus/{id}", false);
            Assert.True(switched.GetProperty("success").GetBoolean());
            var (_, listed) = await Service.Get("api/GetAllBatches");
            // The switched-off batch still appears in GetAllBatches, now with Status false.
            Assert.False(listed.EnumerateArray().Single(b => b.GetProperty("Id").GetInt32() == id).GetProperty("Status").GetBoolean());

            // After deletion, the lookup by id answers with the not-found message.
            var (_, deleted) = await Service.Send(HttpMethod.Delete, $"deletebatch/{id}");
            Assert.True(deleted.GetProperty("success").GetBoolean());
            var (_, gone) = await Service.Get($"getupcomingbatch/{id}");
            Assert.Equal("Batch not found.", Message(gone));
        }

        [Fact]
        public async Task Placements_come_in_display_order()
        {
            // Rows are inserted out of order, so only sorting by DisplayOrder can produce First
            // followed by Second.
            Service.Sql("DELETE FROM tbl_PlacementRecord; INSERT INTO tbl_PlacementRecord (StudentName, CompanyName, DisplayOrder) VALUES ('Second', 'Infosys', 2), ('First', 'TCS', 1)");

            var (_, placements) = await Service.Get("api/getPlacementRecords");

            Assert.Equal(new[] { "First", "Second" }, placements.EnumerateArray().Select(p => p.GetProperty("StudentName").GetString()));
        }

        [Fact]
        public async Task The_photo_gallery_shows_active_photos_by_category_and_all()
        {
            Service.Sql(@"DELETE FROM tbl_PhotoGallery; INSERT INTO tbl_PhotoGallery (Title, ImageUrl, Category, IsActive, DisplayOrder) VALUES
                ('Fest', '/gallery/fest.jpg', 'Events', 1, 1), ('Withdrawn', '/gallery/old.jpg', 'Events', 0, 2), ('Lab', '/gallery/lab.jpg', 'Campus', 1, 1)");

            // The category is a path segment, and the inactive Events photo is left out.
            var (_, events) = await Service.Get("api/photogallery/Events");
            Assert.Equal(new[] { "Fest" }, events.EnumerateArray().Select(p => p.GetProperty("Title").GetString()));
            var (_, all) = await Service.Get("api/allgetphotogallery");
            // The full list spans categories but still drops the inactive photo.
            Assert.Equal(new[] { "Fest", "Lab" }, all.EnumerateArray().Select(p => p.GetProperty("Title").GetString()));
        }

        [Fact]
        public async Task Live_stream_settings()
        {
            // The table is emptied so that the settings list holds exactly one row.
            Service.Sql("DELETE FROM tbl_LiveSettings; INSERT INTO tbl_LiveSettings (stream_type) VALUES (2)");

            var (_, settings) = await Service.Get("getLiveStreamsettings");

            Assert.True(settings.GetProperty("success").GetBoolean());
            // Settings come wrapped in success and data, and the stream_type column is exposed as
            // StreamType.
            Assert.Equal(2, Assert.Single(settings.GetProperty("data").EnumerateArray()).GetProperty("StreamType").GetInt32());
        }

        [Fact]
        public async Task Missing_coupon_code_non_positive_price_and_ids_are_refused()
        {
            // Each case gives a method, URL, optional body and the exact refusal text. The PUT
            // case sends true as its body so that only the id 0 is at fault.
            var cases = new (HttpMethod Method, string Url, object Body, string Message)[]
            {
                (HttpMethod.Get, "api/VerifyCoupon?couponCode=", null, "Coupon code is required."),
                (HttpMethod.Get, "api/CalculateDiscountedPrice?couponCode=&originalPrice=100", null, "Coupon code is required."),
                (HttpMethod.Get, "api/CalculateDiscountedPrice?couponCode=WELCOME10&originalPrice=0", null, "Original price must be greater than zero."),
                (HttpMethod.Delete, "deletebatch/0", null, "Invalid Batch ID."),
                (HttpMethod.Put, "updateupcomingbatchstatus/0", true, "Invalid batch ID."),
            };
            foreach (var (method, url, body, message) in cases)
            {
                var (status, answer) = await Service.Send(method, url, body);
                // Every case is a 400 whose body has a capitalised Message property; the two batch
                // messages differ in letter case.
                Assert.Equal(HttpStatusCode.BadRequest, status);
                Assert.Equal(message, answer.GetProperty("Message").GetString());
            }
        }
    }
}
