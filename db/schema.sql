-- The IXVALIN database, for MariaDB: the tables and the stored procedures that DataAccessLayer calls.

CREATE TABLE tbl_Slider (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200),
    Picture VARCHAR(500),
    Status BOOLEAN NOT NULL DEFAULT 1
);

-- Colleges and students' due dates (the SMS connection)

CREATE TABLE tbl_College (
    sr INT AUTO_INCREMENT PRIMARY KEY,
    college_name VARCHAR(200),
    college_shortname VARCHAR(50),
    status BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE tbl_SMS_Student (
    sr INT AUTO_INCREMENT PRIMARY KEY,
    email_id VARCHAR(200) NOT NULL,
    due_date DATETIME NULL
);

-- Students: the registration and its login (student id = email)

CREATE TABLE tbl_Registration (
    UserID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200),
    College VARCHAR(200),
    Course_Branch VARCHAR(100),
    Year VARCHAR(20),
    MobileNo VARCHAR(20),
    EmailID VARCHAR(200) NOT NULL,
    Gender VARCHAR(20),
    ProfilePhoto VARCHAR(500),
    AddedOn DATETIME NOT NULL
);

CREATE TABLE tbl_StudentLogin (
    studentid VARCHAR(200) PRIMARY KEY,
    Password VARCHAR(200) NOT NULL,
    UserType INT NOT NULL,
    DeviceId VARCHAR(200) NULL,
    LastLogin DATETIME NULL,
    Status INT NOT NULL DEFAULT 1
);

-- Trainings, batches and the students in them

CREATE TABLE tbl_Training (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Training_name VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_Batch (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Trainingid INT NOT NULL,
    Batch_Name VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_StudentBatch (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    BatchId INT NOT NULL,
    StudentId VARCHAR(200) NOT NULL,
    StartDate DATETIME NULL,
    EndDate DATETIME NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Attendance (
    id INT AUTO_INCREMENT PRIMARY KEY,
    studentid VARCHAR(200) NOT NULL,
    date DATE NOT NULL,
    present INT NOT NULL DEFAULT 0,
    absent INT NOT NULL DEFAULT 0
);

-- Categories and subcategories of videos, tests and courses

CREATE TABLE tbl_Category (
    Category_Id INT AUTO_INCREMENT PRIMARY KEY,
    Category_Name VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_SubCategory (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SubCategory_Name VARCHAR(200) NOT NULL,
    SubCategory_Picture VARCHAR(500),
    Status INT NOT NULL DEFAULT 1,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Batch tests: the tests, their questions, the batches they are given to, answers and results

CREATE TABLE tbl_Test (
    TestID INT AUTO_INCREMENT PRIMARY KEY,
    TestName VARCHAR(200) NOT NULL,
    Total_Questions INT NOT NULL DEFAULT 0,
    Duration INT NOT NULL DEFAULT 0,
    Marks INT NOT NULL DEFAULT 0,
    Negative_Mark DECIMAL(6,2) NOT NULL DEFAULT 0,
    Total_Mark INT NOT NULL DEFAULT 0,
    Level INT NOT NULL DEFAULT 0,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_TestQuestion (
    id INT AUTO_INCREMENT PRIMARY KEY,
    testid INT NOT NULL,
    question TEXT NOT NULL,
    ismcq BOOLEAN NOT NULL DEFAULT 1,
    option1 VARCHAR(500),
    option2 VARCHAR(500),
    option3 VARCHAR(500),
    option4 VARCHAR(500),
    answer VARCHAR(500),
    descriptiveans TEXT,
    solution TEXT,
    addedon DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_BatchTestMapping (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Catid INT NOT NULL,
    Subcatid INT NOT NULL,
    Testid INT NOT NULL,
    Batchid INT NOT NULL,
    Addedon DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Answer (
    id INT AUTO_INCREMENT PRIMARY KEY,
    userid VARCHAR(200) NOT NULL,
    Ans VARCHAR(500),
    questionid INT NOT NULL,
    Entrydate DATETIME NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    IsText BOOLEAN NOT NULL DEFAULT 0,
    TextAnswer TEXT,
    testid INT NOT NULL
);

CREATE TABLE tbl_TestResult (
    id INT AUTO_INCREMENT PRIMARY KEY,
    testid INT NOT NULL,
    totalque INT NOT NULL,
    attempted INT NOT NULL,
    marks INT NOT NULL,
    date DATETIME NOT NULL,
    status VARCHAR(50),
    userid VARCHAR(200) NOT NULL
);

-- Batch content: videos with the level each student has reached, ebooks, internal tests and practice tasks

CREATE TABLE tbl_BatchVideo (
    id INT AUTO_INCREMENT PRIMARY KEY,
    batchid INT NOT NULL,
    Catid INT NOT NULL,
    Subcatid INT NOT NULL,
    title VARCHAR(200) NOT NULL,
    description TEXT,
    tags VARCHAR(500),
    url VARCHAR(500),
    status INT NOT NULL DEFAULT 1,
    added_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    total_clicks INT NOT NULL DEFAULT 0,
    Level INT NOT NULL DEFAULT 0
);

CREATE TABLE tbl_StudentVideoLevel (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Level INT NOT NULL,
    batchid INT NOT NULL,
    catid INT NOT NULL,
    subcatid INT NOT NULL,
    StartDate DATETIME NOT NULL,
    StudentId VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_BatchEbook (
    id INT AUTO_INCREMENT PRIMARY KEY,
    batchid INT NOT NULL,
    title VARCHAR(200) NOT NULL,
    description TEXT,
    filename VARCHAR(200),
    filelink VARCHAR(500),
    status INT NOT NULL DEFAULT 1,
    addedon DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    totalDownloads INT NOT NULL DEFAULT 0
);

CREATE TABLE tbl_InternalTest (
    InternalTestId INT AUTO_INCREMENT PRIMARY KEY,
    BatchId INT NOT NULL,
    TestName VARCHAR(200) NOT NULL,
    Description TEXT,
    Remarks VARCHAR(500),
    TestTopic VARCHAR(200)
);

CREATE TABLE tbl_InternalResult (
    id INT AUTO_INCREMENT PRIMARY KEY,
    InternalTestId INT NOT NULL,
    BatchId INT NOT NULL,
    StudentId VARCHAR(200) NOT NULL,
    TotalMarks INT NOT NULL,
    MarksObtained INT NOT NULL,
    Status VARCHAR(50)
);

CREATE TABLE tbl_PracticeTask (
    id INT AUTO_INCREMENT PRIMARY KEY,
    batchid INT NOT NULL,
    title VARCHAR(200) NOT NULL,
    details TEXT,
    marks INT NOT NULL DEFAULT 0,
    task_date DATETIME NOT NULL,
    filename VARCHAR(200),
    Total_Question INT NOT NULL DEFAULT 0
);

CREATE TABLE tbl_TaskResult (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    StudentID VARCHAR(200) NOT NULL,
    TaskID INT NOT NULL,
    MarksObtained DECIMAL(8,2) NOT NULL,
    AttemptedQuestions INT NOT NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Enquiries, events and certificates, notifications and feedback

CREATE TABLE tbl_Enquiry (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL,
    Mobile VARCHAR(20) NOT NULL,
    Email VARCHAR(200) NOT NULL,
    Message TEXT,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_ReceptionEnquiry (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    FullName VARCHAR(200),
    Email VARCHAR(200),
    PhoneNumber VARCHAR(20),
    CollegeName VARCHAR(200),
    TrainingName VARCHAR(200),
    Branch VARCHAR(100),
    Year VARCHAR(20),
    Purpose VARCHAR(500),
    Remark1 VARCHAR(500),
    Remark2 VARCHAR(500),
    Remark3 VARCHAR(500),
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Event (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    EventType VARCHAR(100),
    EventName VARCHAR(200),
    SecretKey VARCHAR(100) NOT NULL,
    FromDate DATETIME NOT NULL,
    ToDate DATETIME NOT NULL,
    OrganizedBy VARCHAR(200),
    EventDate DATETIME NOT NULL,
    EventLocation VARCHAR(200),
    EventTopic VARCHAR(200)
);

CREATE TABLE tbl_CertificateApplied (
    id INT AUTO_INCREMENT PRIMARY KEY,
    event_topic VARCHAR(200),
    event_type VARCHAR(100),
    name VARCHAR(200) NOT NULL,
    contact_number VARCHAR(20),
    whatsapp_number VARCHAR(20),
    email VARCHAR(200) NOT NULL,
    college VARCHAR(200),
    event_experience TEXT,
    interested_course VARCHAR(200),
    secret_key VARCHAR(100),
    status INT NOT NULL DEFAULT 0,
    added_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Notification (
    notification_id INT AUTO_INCREMENT PRIMARY KEY,
    notification_receiver_type VARCHAR(20) NOT NULL,
    notification_receiver_id VARCHAR(200) NOT NULL,
    notification_title VARCHAR(200) NOT NULL,
    notification_details TEXT,
    added_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    expiry_date DATETIME NULL,
    notification_thumbnail VARCHAR(500),
    status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Feedback (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    StudentID VARCHAR(200) NOT NULL,
    Name VARCHAR(200) NOT NULL,
    Image VARCHAR(500),
    Description TEXT,
    star_count INT NOT NULL DEFAULT 0,
    course_id INT NOT NULL,
    AddedOn DATETIME NOT NULL,
    Status INT NOT NULL DEFAULT 1
);

-- Free section: videos in playlists, notes, tests with their questions, answers and results, notifications

CREATE TABLE tbl_Free_Playlist (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PlaylistName VARCHAR(200) NOT NULL,
    Status INT NOT NULL DEFAULT 1,
    CreationDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Free_Video (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Catid INT NOT NULL,
    Subcatid INT NOT NULL,
    PlaylistId INT NULL,
    title VARCHAR(200) NOT NULL,
    description TEXT,
    tags VARCHAR(500),
    url VARCHAR(500),
    status INT NOT NULL DEFAULT 1,
    added_on DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Free_Notes (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200) NOT NULL,
    Description TEXT,
    Filename VARCHAR(200),
    FileLink VARCHAR(500),
    Status INT NOT NULL DEFAULT 1,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Free_Test (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200) NOT NULL,
    Total_Questions INT NOT NULL DEFAULT 0,
    Duration INT NOT NULL DEFAULT 0,
    test_level VARCHAR(50),
    Marks INT NOT NULL DEFAULT 0,
    Negative_Mark DECIMAL(6,2) NOT NULL DEFAULT 0,
    Total_Mark INT NOT NULL DEFAULT 0,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Free_TestQuestion (
    id INT AUTO_INCREMENT PRIMARY KEY,
    testid INT NOT NULL,
    question TEXT NOT NULL,
    ismcq BOOLEAN NOT NULL DEFAULT 1,
    option1 VARCHAR(500),
    option2 VARCHAR(500),
    option3 VARCHAR(500),
    option4 VARCHAR(500),
    answer VARCHAR(500),
    descriptiveans TEXT,
    solution TEXT,
    addedon DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Free_Answer (
    id INT AUTO_INCREMENT PRIMARY KEY,
    userid VARCHAR(200) NOT NULL,
    Ans VARCHAR(500),
    questionid INT NOT NULL,
    Entrydate DATETIME NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    IsText BOOLEAN NOT NULL DEFAULT 0,
    TextAnswer TEXT,
    testid INT NOT NULL
);

CREATE TABLE tbl_Free_TestResult (
    id INT AUTO_INCREMENT PRIMARY KEY,
    testid INT NOT NULL,
    totalque INT NOT NULL,
    attempted INT NOT NULL,
    marks DECIMAL(8,2) NOT NULL,
    date DATETIME NOT NULL,
    status BOOLEAN NOT NULL DEFAULT 1,
    userid VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_Free_Notification (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Notification_Title VARCHAR(200) NOT NULL,
    Notification_Details TEXT,
    Added_On DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Expiry_Date DATETIME NOT NULL,
    Notification_Thumbnail VARCHAR(500),
    Status INT NOT NULL DEFAULT 1
);

-- Paid courses: instructors, courses, chapters, videos, notes, tests with answers and results, wishlists

CREATE TABLE tbl_Paid_Instructor (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL,
    Specification VARCHAR(500),
    JobPost VARCHAR(200),
    WorkingFrom DATETIME NOT NULL,
    ProfilePicture VARCHAR(500),
    Details TEXT,
    Status INT NOT NULL DEFAULT 1,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Paid_Course (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CategoryId INT NOT NULL,
    SubCategoryId INT NOT NULL,
    CourseName VARCHAR(200) NOT NULL,
    Thumbnail VARCHAR(500),
    Details TEXT,
    InstructorId INT NOT NULL,
    Price DECIMAL(10,2) NOT NULL,
    DiscountPrice DECIMAL(10,2) NOT NULL,
    Specification VARCHAR(500),
    Status INT NOT NULL DEFAULT 1,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Paid_Chapter (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CourseId INT NOT NULL,
    ChapterName VARCHAR(200) NOT NULL,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Paid_Video (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CourseId INT NOT NULL,
    ChapterId INT NOT NULL,
    VideoTitle VARCHAR(200) NOT NULL,
    VideoDescription TEXT,
    VideoPath VARCHAR(500),
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Paid_Notes (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CourseId INT NOT NULL,
    ChapterId INT NOT NULL,
    Title VARCHAR(200) NOT NULL,
    Description TEXT,
    NotesType VARCHAR(50),
    NotesContent TEXT,
    Status INT NOT NULL DEFAULT 1,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbl_Paid_Test (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CourseId INT NOT NULL,
    ChapterId INT NOT NULL,
    TestName VARCHAR(200) NOT NULL,
    TotalQuestions INT NOT NULL DEFAULT 0,
    DurationInMinutes INT NOT NULL DEFAULT 0,
    MarksPerQuestion DECIMAL(6,2) NOT NULL DEFAULT 0,
    NegativeMarking DECIMAL(6,2) NOT NULL DEFAULT 0,
    TestLevel VARCHAR(50),
    TotalMarks DECIMAL(8,2) NOT NULL DEFAULT 0,
    Status INT NOT NULL DEFAULT 1
);

CREATE TABLE tbl_Paid_Answer (
    id INT AUTO_INCREMENT PRIMARY KEY,
    userid INT NOT NULL,
    Ans VARCHAR(500),
    questionid INT NOT NULL,
    Entrydate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    IsText BOOLEAN NOT NULL DEFAULT 0,
    TextAnswer TEXT,
    testid INT NOT NULL
);

CREATE TABLE tbl_Paid_TestResult (
    id INT AUTO_INCREMENT PRIMARY KEY,
    testid INT NOT NULL,
    totalque INT NOT NULL,
    attempted INT NOT NULL,
    marks INT NOT NULL,
    date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    status INT NOT NULL DEFAULT 1,
    userid VARCHAR(200) NOT NULL
);

CREATE TABLE tbl_Paid_Wishlist (
    WishlistId INT AUTO_INCREMENT PRIMARY KEY,
    UserId VARCHAR(200) NOT NULL,
    CourseId INT NOT NULL,
    AddedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Purchases: payments (what gives a user a course), transactions and coupons

CREATE TABLE tbl_Payment (
    id INT AUTO_INCREMENT PRIMARY KEY,
    courseid INT NOT NULL,
    payment_id VARCHAR(100) NOT NULL UNIQUE,
    payment_amount DECIMAL(10,2) NOT NULL,
    userid VARCHAR(200) NOT NULL,
    orderid VARCHAR(100),
    other VARCHAR(500),
    info VARCHAR(500),
    sha_key VARCHAR(500),
    payment_date DATETIME NOT NULL,
    mobile_no VARCHAR(20),
    payment_status VARCHAR(50),
    purchased_course_id INT NOT NULL,
    comment VARCHAR(500),
    remark VARCHAR(500),
    status BOOLEAN NOT NULL,
    expiry_date DATETIME NOT NULL,
    active_status BOOLEAN NOT NULL,
    discount_amount DECIMAL(10,2) NOT NULL,
    course_amount DECIMAL(10,2) NOT NULL,
    coupon_code VARCHAR(50),
    remarks VARCHAR(500),
    purchased_date DATETIME NOT NULL
);

CREATE TABLE tbl_TransactionDetails (
    id INT AUTO_INCREMENT PRIMARY KEY,
    courseid INT NOT NULL,
    payment_id VARCHAR(100) NOT NULL UNIQUE,
    payment_amount DECIMAL(10,2) NOT NULL,
    userid VARCHAR(200) NOT NULL,
    orderid VARCHAR(100),
    other VARCHAR(500),
    info VARCHAR(500),
    sha_key VARCHAR(500),
    payment_date DATETIME NOT NULL,
    mobile_no VARCHAR(20),
    payment_status VARCHAR(50),
    purchased_course_id INT NOT NULL,
    comment VARCHAR(500),
    remark VARCHAR(500),
    status VARCHAR(50)
);

CREATE TABLE tbl_Coupon (
    coupon_id INT AUTO_INCREMENT PRIMARY KEY,
    coupon_code VARCHAR(50) NOT NULL UNIQUE,
    expiry_date DATETIME NOT NULL,
    applicable_to VARCHAR(20) NOT NULL,
    applicable_receiver_id VARCHAR(200),
    discount_in VARCHAR(20) NOT NULL,
    discount_value DECIMAL(10,2) NOT NULL,
    description VARCHAR(500),
    remark VARCHAR(500),
    status BOOLEAN NOT NULL DEFAULT 1,
    visibility BOOLEAN NOT NULL DEFAULT 1
);

-- Upcoming batches, live stream settings, products

CREATE TABLE tbl_UpBatch (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200),
    Picture VARCHAR(500),
    Duration VARCHAR(100),
    Description TEXT,
    Fee DECIMAL(10,2) NOT NULL,
    Discount_Fee DECIMAL(10,2) NOT NULL,
    Points TEXT,
    StartFrom DATETIME NOT NULL,
    Link VARCHAR(500),
    Status BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE tbl_LiveSettings (
    id INT AUTO_INCREMENT PRIMARY KEY,
    stream_type INT NOT NULL
);

CREATE TABLE tbl_product (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL,
    Price DECIMAL(10,2) NOT NULL
);

-- Placements and the photo gallery (the Lanletec connection)

CREATE TABLE tbl_PlacementRecord (
    PlacementId INT AUTO_INCREMENT PRIMARY KEY,
    StudentName VARCHAR(200) NOT NULL,
    ImageUrl VARCHAR(500),
    CollegeName VARCHAR(200),
    TrainingName VARCHAR(200),
    CompanyName VARCHAR(200),
    Position VARCHAR(200),
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    session VARCHAR(50),
    CollegeId INT NOT NULL DEFAULT 0,
    DisplayOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE tbl_PhotoGallery (
    GalleryId INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200),
    ImageUrl VARCHAR(500) NOT NULL,
    Category VARCHAR(100) NOT NULL,
    UploadedBy VARCHAR(200),
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    DisplayOrder INT NOT NULL DEFAULT 0
);

-- Stored procedures. A parameter's name hides a column of the same name, so columns are read through their table's alias.

DELIMITER //

-- Students

CREATE PROCEDURE sp_StudentLogin(IN studentid VARCHAR(200), IN Password VARCHAR(200), IN Deviceid VARCHAR(200))
BEGIN
    UPDATE tbl_StudentLogin l SET l.DeviceId = Deviceid, l.LastLogin = NOW()
    WHERE l.studentid = studentid AND l.Password = Password AND l.Status = 1;
    SELECT l.studentid, l.UserType, l.DeviceId, l.LastLogin, l.Status FROM tbl_StudentLogin l
    WHERE l.studentid = studentid AND l.Password = Password AND l.Status = 1;
END //

CREATE PROCEDURE sp_register_student(IN Name VARCHAR(200), IN College VARCHAR(200), IN CourseBranch VARCHAR(100),
    IN Year VARCHAR(20), IN MobileNo VARCHAR(20), IN EmailID VARCHAR(200), IN Gender VARCHAR(20),
    IN ProfilePhoto VARCHAR(500), IN AddedOn DATETIME, IN StudentId VARCHAR(200), IN Password VARCHAR(200),
    IN UserType INT, IN DeviceId VARCHAR(200), IN LastLogin DATETIME, IN Status INT)
BEGIN
    INSERT INTO tbl_StudentLogin (studentid, Password, UserType, DeviceId, LastLogin, Status)
    VALUES (StudentId, Password, UserType, DeviceId, LastLogin, Status);
    INSERT INTO tbl_Registration (Name, College, Course_Branch, Year, MobileNo, EmailID, Gender, ProfilePhoto, AddedOn)
    VALUES (Name, College, CourseBranch, Year, MobileNo, EmailID, Gender, ProfilePhoto, AddedOn);
END //

CREATE PROCEDURE sp_GetUserByEmail(IN EmailID VARCHAR(200))
BEGIN
    SELECT r.UserID, r.Name, r.College, r.Course_Branch, r.Year, r.MobileNo, r.EmailID, r.Gender, r.ProfilePhoto, r.AddedOn
    FROM tbl_Registration r WHERE r.EmailID = EmailID;
END //

CREATE PROCEDURE sp_UpdateStudentPassword(IN StudentId VARCHAR(200), IN NewPassword VARCHAR(200))
BEGIN
    UPDATE tbl_StudentLogin l SET l.Password = NewPassword WHERE l.studentid = StudentId;
END //

CREATE PROCEDURE sp_GetStudentDeviceId(IN StudentId VARCHAR(200))
BEGIN
    SELECT l.DeviceId FROM tbl_StudentLogin l WHERE l.studentid = StudentId AND l.Status = 1;
END //

CREATE PROCEDURE sp_GetDueDateByEmail(IN EmailId VARCHAR(200))
BEGIN
    SELECT s.due_date FROM tbl_SMS_Student s WHERE s.email_id = EmailId;
END //

CREATE PROCEDURE GetAllColleges()
BEGIN
    SELECT c.college_name, c.college_shortname, c.status, c.sr FROM tbl_College c ORDER BY c.sr;
END //

-- Batches

CREATE PROCEDURE sp_GetBatchOfUser(IN email VARCHAR(200))
BEGIN
    SELECT sb.Id, sb.BatchId, sb.StudentId, sb.StartDate, sb.EndDate, sb.AddedOn, sb.Status,
        t.Training_name, b.Trainingid, b.Batch_Name
    FROM tbl_StudentBatch sb
    JOIN tbl_Batch b ON b.Id = sb.BatchId
    JOIN tbl_Training t ON t.Id = b.Trainingid
    WHERE sb.StudentId = email
    ORDER BY sb.Id;
END //

CREATE PROCEDURE sp_GetAttendanceBySudentIdandDate(IN studentid VARCHAR(200), IN fromDate DATETIME, IN toDate DATETIME)
BEGIN
    SELECT a.id, a.studentid, a.date, a.present, a.absent FROM tbl_Attendance a
    WHERE a.studentid = studentid AND a.date BETWEEN DATE(fromDate) AND DATE(toDate)
    ORDER BY a.date;
END //

CREATE PROCEDURE sp_GetBatchTestMapping(IN batchid INT)
BEGIN
    SELECT m.Id, m.Catid, c.Category_Name, m.Subcatid, m.Testid, m.Batchid, m.Addedon, m.Status
    FROM tbl_BatchTestMapping m
    LEFT JOIN tbl_Category c ON c.Category_Id = m.Catid
    WHERE m.Batchid = batchid
    ORDER BY m.Id;
END //

-- One row a subcategory of the batch's tests, with how many of them fall in it
CREATE PROCEDURE sp_GetBatchTestSubCategory(IN Catid INT, IN Batchid INT)
BEGIN
    SELECT s.Id, m.Catid, m.Subcatid, s.SubCategory_Name, s.SubCategory_Picture, m.Batchid,
        COUNT(m.Testid) AS Test_Count
    FROM tbl_BatchTestMapping m
    JOIN tbl_SubCategory s ON s.Id = m.Subcatid
    WHERE m.Batchid = Batchid AND (Catid IS NULL OR m.Catid = Catid)
    GROUP BY s.Id, s.SubCategory_Name, s.SubCategory_Picture
    ORDER BY s.Id;
END //

CREATE PROCEDURE sp_GetTestsForBatchSubCategory(IN Catid INT, IN Batchid INT, IN Subcatid INT)
BEGIN
    SELECT t.TestID, t.TestName, t.Total_Questions, t.Duration, t.Marks, t.Negative_Mark, t.Total_Mark,
        t.AddedOn, t.Status, t.Level
    FROM tbl_BatchTestMapping m
    JOIN tbl_Test t ON t.TestID = m.Testid
    WHERE m.Batchid = Batchid AND m.Subcatid = Subcatid AND (Catid IS NULL OR m.Catid = Catid)
    ORDER BY t.TestID;
END //

CREATE PROCEDURE sp_GetQuestionsByTestId(IN TestId INT)
BEGIN
    SELECT q.id, q.testid, q.question, q.ismcq, q.option1, q.option2, q.option3, q.option4, q.answer,
        q.descriptiveans, q.addedon, q.status
    FROM tbl_TestQuestion q WHERE q.testid = TestId ORDER BY q.id;
END //

CREATE PROCEDURE sp_get_questions_by_testid(IN testId INT)
BEGIN
    SELECT q.id, q.testid, q.question, q.ismcq, q.option1, q.option2, q.option3, q.option4, q.answer,
        q.descriptiveans, q.solution, q.addedon, q.status
    FROM tbl_TestQuestion q WHERE q.testid = testId ORDER BY q.id;
END //

CREATE PROCEDURE InsertAnswer(IN UserId VARCHAR(200), IN Ans VARCHAR(500), IN QuestionId INT, IN EntryDate DATETIME,
    IN IsActive BOOLEAN, IN IsText BOOLEAN, IN TextAnswer TEXT, IN TestId INT)
BEGIN
    INSERT INTO tbl_Answer (userid, Ans, questionid, Entrydate, IsActive, IsText, TextAnswer, testid)
    VALUES (UserId, Ans, QuestionId, EntryDate, IsActive, IsText, TextAnswer, TestId);
END //

CREATE PROCEDURE sp_get_answers_by_test_and_student(IN testId INT, IN studentId VARCHAR(200))
BEGIN
    SELECT a.id, a.userid, a.Ans, a.questionid, a.Entrydate, a.IsActive, a.IsText, a.TextAnswer, a.testid
    FROM tbl_Answer a WHERE a.testid = testId AND a.userid = studentId ORDER BY a.id;
END //

CREATE PROCEDURE InsertTestResult(IN TestId INT, IN TotalQue INT, IN Attempted INT, IN Marks INT, IN Date DATETIME,
    IN Status VARCHAR(50), IN UserId VARCHAR(200))
BEGIN
    INSERT INTO tbl_TestResult (testid, totalque, attempted, marks, date, status, userid)
    VALUES (TestId, TotalQue, Attempted, Marks, Date, Status, UserId);
END //

-- The user's results of the test, each with its rank among all results of that test by marks
CREATE PROCEDURE GetTestResultByUserAndTest(IN UserId VARCHAR(200), IN TestId INT)
BEGIN
    SELECT ranked.* FROM (
        SELECT r.id, r.testid, r.totalque, r.attempted, r.marks, r.date, r.status, r.userid,
            RANK() OVER (ORDER BY r.marks DESC) AS `rank`
        FROM tbl_TestResult r WHERE r.testid = TestId
    ) ranked
    WHERE ranked.userid = UserId;
END //

CREATE PROCEDURE GetCategoryNameAndIdByBatch(IN BatchId VARCHAR(50))
BEGIN
    SELECT DISTINCT c.Category_Id, c.Category_Name
    FROM tbl_BatchVideo v JOIN tbl_Category c ON c.Category_Id = v.Catid
    WHERE v.batchid = BatchId
    ORDER BY c.Category_Id;
END //

CREATE PROCEDURE GetSubCategoryByBatchAndCategory(IN BatchId VARCHAR(50), IN CategoryId INT)
BEGIN
    SELECT DISTINCT s.Id, s.SubCategory_Name, s.SubCategory_Picture
    FROM tbl_BatchVideo v JOIN tbl_SubCategory s ON s.Id = v.Subcatid
    WHERE v.batchid = BatchId AND (CategoryId IS NULL OR v.Catid = CategoryId)
    ORDER BY s.Id;
END //

-- CurrentLevel: the level last stored for this user in the video's batch, category and subcategory
CREATE PROCEDURE GetVideoBatchDetailsByBatchCatSubCat(IN BatchId VARCHAR(50), IN CategoryId INT, IN SubCategoryId INT,
    IN UserId VARCHAR(200))
BEGIN
    SELECT v.title, v.description, v.tags, v.url, v.status, v.added_on, v.total_clicks, v.Level,
        (SELECT l.Level FROM tbl_StudentVideoLevel l
         WHERE l.StudentId = UserId AND l.batchid = v.batchid AND l.catid = v.Catid AND l.subcatid = v.Subcatid
         ORDER BY l.id DESC LIMIT 1) AS CurrentLevel
    FROM tbl_BatchVideo v
    WHERE v.batchid = BatchId AND v.Subcatid = SubCategoryId AND (CategoryId IS NULL OR v.Catid = CategoryId)
    ORDER BY v.Level, v.id;
END //

CREATE PROCEDURE sp_InsertStudentVideoLevel(IN Level INT, IN batchid INT, IN catid INT, IN subcatid INT,
    IN StartDate DATETIME, IN StudentId VARCHAR(200))
BEGIN
    INSERT INTO tbl_StudentVideoLevel (Level, batchid, catid, subcatid, StartDate, StudentId)
    VALUES (Level, batchid, catid, subcatid, StartDate, StudentId);
END //

CREATE PROCEDURE GetEbookBatchDetailsByBatch(IN BatchId VARCHAR(50))
BEGIN
    SELECT e.id, e.batchid, e.title, e.description, e.filename, e.filelink, e.status, e.addedon, e.totalDownloads
    FROM tbl_BatchEbook e WHERE e.batchid = BatchId ORDER BY e.id;
END //

CREATE PROCEDURE GetStudentInternalResults(IN BatchId VARCHAR(50), IN StudentId VARCHAR(200))
BEGIN
    SELECT r.id, r.InternalTestId, r.BatchId, r.StudentId, r.TotalMarks, r.MarksObtained, r.Status, t.TestName
    FROM tbl_InternalResult r JOIN tbl_InternalTest t ON t.InternalTestId = r.InternalTestId
    WHERE r.BatchId = BatchId AND r.StudentId = StudentId
    ORDER BY r.id;
END //

-- The batch's internal tests that have results
CREATE PROCEDURE sp_GetResultsAndTestDetails(IN BatchId INT)
BEGIN
    SELECT t.InternalTestId, t.TestName, t.Description, t.Remarks, t.TestTopic
    FROM tbl_InternalTest t
    WHERE t.BatchId = BatchId AND EXISTS (SELECT 1 FROM tbl_InternalResult r WHERE r.InternalTestId = t.InternalTestId)
    ORDER BY t.InternalTestId;
END //

CREATE PROCEDURE sp_get_practice_tasks_by_batchid(IN batchid INT)
BEGIN
    SELECT p.id, p.title, p.details, p.marks, p.task_date, p.filename, p.Total_Question
    FROM tbl_PracticeTask p WHERE p.batchid = batchid ORDER BY p.task_date, p.id;
END //

CREATE PROCEDURE sp_get_task_result_by_student_and_task(IN StudentID VARCHAR(200), IN TaskID INT)
BEGIN
    SELECT r.ID, r.StudentID, r.TaskID, r.MarksObtained, r.AttemptedQuestions, r.AddedOn
    FROM tbl_TaskResult r WHERE r.StudentID = StudentID AND r.TaskID = TaskID
    ORDER BY r.ID DESC;
END //

-- Enquiries, events, certificates, notifications, feedback

CREATE PROCEDURE sp_InsertEnquiry(IN Name VARCHAR(200), IN Mobile VARCHAR(20), IN Email VARCHAR(200), IN Message TEXT)
BEGIN
    INSERT INTO tbl_Enquiry (Name, Mobile, Email, Message) VALUES (Name, Mobile, Email, Message);
END //

CREATE PROCEDURE sp_Insert_Enquiry(IN FullName VARCHAR(200), IN Email VARCHAR(200), IN PhoneNumber VARCHAR(20),
    IN CollegeName VARCHAR(200), IN TrainingName VARCHAR(200), IN Branch VARCHAR(100), IN Year VARCHAR(20),
    IN Purpose VARCHAR(500), IN Remark1 VARCHAR(500), IN Remark2 VARCHAR(500), IN Remark3 VARCHAR(500))
BEGIN
    INSERT INTO tbl_ReceptionEnquiry (FullName, Email, PhoneNumber, CollegeName, TrainingName, Branch, Year, Purpose,
        Remark1, Remark2, Remark3)
    VALUES (FullName, Email, PhoneNumber, CollegeName, TrainingName, Branch, Year, Purpose, Remark1, Remark2, Remark3);
END //

CREATE PROCEDURE sp_get_event_by_secretkey(IN SecretKey VARCHAR(100))
BEGIN
    SELECT e.Id, e.EventType, e.EventName, e.SecretKey, e.FromDate, e.ToDate, e.OrganizedBy, e.EventDate,
        e.EventLocation, e.EventTopic
    FROM tbl_Event e WHERE e.SecretKey = SecretKey;
END //

CREATE PROCEDURE sp_InsertCertificateApplied(IN EventTopic VARCHAR(200), IN EventType VARCHAR(100), IN Name VARCHAR(200),
    IN ContactNumber VARCHAR(20), IN WhatsappNumber VARCHAR(20), IN Email VARCHAR(200), IN College VARCHAR(200),
    IN EventExperience TEXT, IN InterestedCourse VARCHAR(200), IN SecretKey VARCHAR(100))
BEGIN
    INSERT INTO tbl_CertificateApplied (event_topic, event_type, name, contact_number, whatsapp_number, email, college,
        event_experience, interested_course, secret_key)
    VALUES (EventTopic, EventType, Name, ContactNumber, WhatsappNumber, Email, College, EventExperience,
        InterestedCourse, SecretKey);
END //

-- TotalDays counts the event's first and last day
CREATE PROCEDURE GetCertificateAndEventDetailsByEmail(IN Email VARCHAR(200))
BEGIN
    SELECT c.id, c.event_topic, c.event_type, c.name, c.email, c.college, c.status, c.secret_key,
        e.FromDate, e.ToDate, e.EventDate, CAST(DATEDIFF(e.ToDate, e.FromDate) + 1 AS INT) AS TotalDays
    FROM tbl_CertificateApplied c JOIN tbl_Event e ON e.SecretKey = c.secret_key
    WHERE c.email = Email
    ORDER BY c.id;
END //

-- Active, unexpired notifications addressed to the batch, the training or the student
CREATE PROCEDURE GetNotificationsByReceiver(IN BatchName VARCHAR(200), IN TrainingName VARCHAR(200), IN StudentId VARCHAR(200))
BEGIN
    SELECT n.notification_id, n.notification_receiver_type, n.notification_receiver_id, n.notification_title,
        n.notification_details, n.added_on, n.expiry_date, n.notification_thumbnail, n.status
    FROM tbl_Notification n
    WHERE n.status = 1 AND (n.expiry_date IS NULL OR n.expiry_date >= NOW())
        AND ((n.notification_receiver_type = 'Batch' AND n.notification_receiver_id = BatchName)
          OR (n.notification_receiver_type = 'Training' AND n.notification_receiver_id = TrainingName)
          OR (n.notification_receiver_type = 'Student' AND n.notification_receiver_id = StudentId))
    ORDER BY n.added_on DESC, n.notification_id DESC;
END //

CREATE PROCEDURE sp_insert_feedback(IN StudentID VARCHAR(200), IN Name VARCHAR(200), IN Image VARCHAR(500),
    IN Description TEXT, IN star_count INT, IN AddedOn DATETIME, IN Status INT, IN CourseID INT)
BEGIN
    INSERT INTO tbl_Feedback (StudentID, Name, Image, Description, star_count, course_id, AddedOn, Status)
    VALUES (StudentID, Name, Image, Description, star_count, CourseID, AddedOn, Status);
END //

CREATE PROCEDURE sp_get_active_feedbacks(IN CourseID INT)
BEGIN
    SELECT f.ID, f.StudentID, f.Name, f.Image, f.Description, f.star_count, f.course_id, f.AddedOn, f.Status
    FROM tbl_Feedback f WHERE f.course_id = CourseID AND f.Status = 1
    ORDER BY f.AddedOn DESC, f.ID DESC;
END //

-- Free section: "WithStatusOne" and "Active" are the rows whose status is 1

CREATE PROCEDURE sp_Free_GetVideosWithStatusOne()
BEGIN
    SELECT v.id, v.Catid, v.Subcatid, v.title, v.description, v.tags, v.url, v.status, v.added_on
    FROM tbl_Free_Video v WHERE v.status = 1 ORDER BY v.id;
END //

CREATE PROCEDURE sp_Free_GetSubCategoriesInFreeVideos()
BEGIN
    SELECT s.Id AS SubCategoryId, s.SubCategory_Name, s.SubCategory_Picture, s.Status, s.AddedOn
    FROM tbl_SubCategory s
    WHERE EXISTS (SELECT 1 FROM tbl_Free_Video v WHERE v.Subcatid = s.Id AND v.status = 1)
    ORDER BY s.Id;
END //

CREATE PROCEDURE sp_Free_GetVideosBySubCategory(IN Subcatid INT)
BEGIN
    SELECT v.id, v.Catid, v.Subcatid, v.title, v.description, v.tags, v.url, v.status, v.added_on
    FROM tbl_Free_Video v WHERE v.Subcatid = Subcatid AND v.status = 1 ORDER BY v.id;
END //

CREATE PROCEDURE sp_Free_GetActivePlaylists()
BEGIN
    SELECT p.Id, p.PlaylistName, p.Status, p.CreationDate FROM tbl_Free_Playlist p WHERE p.Status = 1 ORDER BY p.Id;
END //

CREATE PROCEDURE sp_Free_GetVideosByPlaylistId(IN PlaylistId INT)
BEGIN
    SELECT v.id, v.Catid, v.Subcatid, v.title, v.description, v.tags, v.url, v.status, v.added_on
    FROM tbl_Free_Video v WHERE v.PlaylistId = PlaylistId AND v.status = 1 ORDER BY v.id;
END //

CREATE PROCEDURE sp_Free_GetFreeNotesWithStatusOne()
BEGIN
    SELECT n.Id, n.Title, n.Description, n.Filename, n.FileLink, n.Status, n.AddedOn
    FROM tbl_Free_Notes n WHERE n.Status = 1 ORDER BY n.Id;
END //

CREATE PROCEDURE sp_Free_GetFreeTestsWithStatusOne()
BEGIN
    SELECT t.ID, t.Title, t.Total_Questions, t.Duration, t.test_level, t.Marks, t.Negative_Mark, t.Total_Mark,
        t.AddedOn, t.Status
    FROM tbl_Free_Test t WHERE t.Status = 1 ORDER BY t.ID;
END //

CREATE PROCEDURE sp_Free_GetTestQuestionsByTestId(IN TestId INT)
BEGIN
    SELECT q.id, q.testid, q.question, q.ismcq, q.option1, q.option2, q.option3, q.option4, q.answer,
        q.descriptiveans, q.solution, q.addedon, q.status
    FROM tbl_Free_TestQuestion q WHERE q.testid = TestId AND q.status = 1 ORDER BY q.id;
END //

-- Answers the new answer's id
CREATE PROCEDURE sp_Free_InsertAnswer(IN UserId VARCHAR(200), IN Ans VARCHAR(500), IN QuestionId INT, IN EntryDate DATETIME,
    IN IsActive BOOLEAN, IN IsText BOOLEAN, IN TextAnswer TEXT, IN TestId INT)
BEGIN
    INSERT INTO tbl_Free_Answer (userid, Ans, questionid, Entrydate, IsActive, IsText, TextAnswer, testid)
    VALUES (UserId, Ans, QuestionId, EntryDate, IsActive, IsText, TextAnswer, TestId);
    SELECT LAST_INSERT_ID();
END //

-- Answers the new result's id
CREATE PROCEDURE sp_Free_InsertTestResult(IN TestId INT, IN TotalQue INT, IN Attempted INT, IN Marks DECIMAL(8,2),
    IN Date DATETIME, IN Status BOOLEAN, IN UserId VARCHAR(200))
BEGIN
    INSERT INTO tbl_Free_TestResult (testid, totalque, attempted, marks, date, status, userid)
    VALUES (TestId, TotalQue, Attempted, Marks, Date, Status, UserId);
    SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE sp_Free_GetTestResultByUserAndTest(IN UserId VARCHAR(200), IN TestId INT)
BEGIN
    SELECT ranked.* FROM (
        SELECT r.id, r.testid, r.totalque, r.attempted, r.marks, r.date, r.status, r.userid,
            RANK() OVER (ORDER BY r.marks DESC) AS `rank`
        FROM tbl_Free_TestResult r WHERE r.testid = TestId
    ) ranked
    WHERE ranked.userid = UserId;
END //

CREATE PROCEDURE sp_Free_GetActiveNotifications()
BEGIN
    SELECT n.Id, n.Notification_Title, n.Notification_Details, n.Added_On, n.Expiry_Date, n.Notification_Thumbnail, n.Status
    FROM tbl_Free_Notification n WHERE n.Status = 1 AND n.Expiry_Date >= NOW()
    ORDER BY n.Added_On DESC, n.Id DESC;
END //

-- Paid courses

CREATE PROCEDURE sp_Paid_GetActivePaidCourses()
BEGIN
    SELECT c.Id, c.CategoryId, c.SubCategoryId, c.CourseName, c.Thumbnail, c.Details, c.InstructorId, c.Price,
        c.DiscountPrice, c.Specification, c.Status, c.CreatedDate
    FROM tbl_Paid_Course c WHERE c.Status = 1 ORDER BY c.Id;
END //

CREATE PROCEDURE sp_Paid_GetCourseDetailsById(IN CourseId INT)
BEGIN
    SELECT c.Id, c.CategoryId, c.SubCategoryId, c.CourseName, c.Thumbnail, c.Details, c.InstructorId, c.Price,
        c.DiscountPrice, c.Specification, c.Status, c.CreatedDate, i.Name, i.JobPost
    FROM tbl_Paid_Course c LEFT JOIN tbl_Paid_Instructor i ON i.Id = c.InstructorId
    WHERE c.Id = CourseId;
END //

CREATE PROCEDURE sp_GetAllSubcategories()
BEGIN
    SELECT s.Id AS id, s.SubCategory_Name, s.SubCategory_Picture, s.Status, s.AddedOn FROM tbl_SubCategory s ORDER BY s.Id;
END //

CREATE PROCEDURE sp_Paid_GetPaidCoursesBySubCategoryId(IN SubCategoryId INT)
BEGIN
    SELECT c.Id, c.CategoryId, c.SubCategoryId, c.CourseName, c.Thumbnail, c.Details, c.InstructorId, c.Price,
        c.DiscountPrice, c.Specification, c.Status, c.CreatedDate
    FROM tbl_Paid_Course c WHERE c.SubCategoryId = SubCategoryId ORDER BY c.Id;
END //

CREATE PROCEDURE sp_Paid_GetChaptersByCourseId(IN CourseId INT)
BEGIN
    SELECT c.Id, c.CourseId, c.ChapterName, c.Status FROM tbl_Paid_Chapter c WHERE c.CourseId = CourseId ORDER BY c.Id;
END //

CREATE PROCEDURE sp_Paid_GetVideosByCourseAndChapter(IN CourseId INT, IN ChapterId INT)
BEGIN
    SELECT v.Id, v.CourseId, v.ChapterId, v.VideoTitle, v.VideoDescription, v.VideoPath, v.Status
    FROM tbl_Paid_Video v WHERE v.CourseId = CourseId AND v.ChapterId = ChapterId ORDER BY v.Id;
END //

CREATE PROCEDURE sp_Paid_GetInstructorById(IN Id INT)
BEGIN
    SELECT i.Id, i.Name, i.Specification, i.JobPost, i.WorkingFrom, i.ProfilePicture, i.Details, i.Status, i.CreatedDate
    FROM tbl_Paid_Instructor i WHERE i.Id = Id;
END //

CREATE PROCEDURE sp_Paid_GetNotesChapterByCourseId(IN CourseId INT)
BEGIN
    SELECT n.ChapterId, c.ChapterName, n.Title, n.Description, n.NotesType, n.NotesContent, n.Status, n.CreatedDate
    FROM tbl_Paid_Notes n JOIN tbl_Paid_Chapter c ON c.Id = n.ChapterId
    WHERE n.CourseId = CourseId
    ORDER BY n.ChapterId, n.Id;
END //

CREATE PROCEDURE sp_Paid_GetNotesByCourseAndChapter(IN CourseId INT, IN ChapterId INT)
BEGIN
    SELECT n.Id, n.CourseId, n.ChapterId, n.Title, n.Description, n.NotesType, n.NotesContent, n.Status, n.CreatedDate
    FROM tbl_Paid_Notes n WHERE n.CourseId = CourseId AND n.ChapterId = ChapterId ORDER BY n.Id;
END //

-- The course's chapters that have tests
CREATE PROCEDURE sp_paid_GetTestChaptersByCourse(IN CourseId INT)
BEGIN
    SELECT c.Id AS ChapterId, c.ChapterName FROM tbl_Paid_Chapter c
    WHERE c.CourseId = CourseId AND EXISTS (SELECT 1 FROM tbl_Paid_Test t WHERE t.ChapterId = c.Id)
    ORDER BY c.Id;
END //

CREATE PROCEDURE sp_Paid_GetTestsByChapter(IN ChapterId INT)
BEGIN
    SELECT t.Id, t.CourseId, t.ChapterId, t.TestName, t.TotalQuestions, t.DurationInMinutes, t.MarksPerQuestion,
        t.NegativeMarking, t.TestLevel, t.TotalMarks, t.Status
    FROM tbl_Paid_Test t WHERE t.ChapterId = ChapterId ORDER BY t.Id;
END //

CREATE PROCEDURE sp_Paid_InsertPaidAnswer(IN UserId INT, IN Ans VARCHAR(500), IN QuestionId INT, IN IsActive BOOLEAN,
    IN IsText BOOLEAN, IN TextAnswer TEXT, IN TestId INT)
BEGIN
    INSERT INTO tbl_Paid_Answer (userid, Ans, questionid, IsActive, IsText, TextAnswer, testid)
    VALUES (UserId, Ans, QuestionId, IsActive, IsText, TextAnswer, TestId);
END //

CREATE PROCEDURE sp_paid_InsertTestResult(IN TestId INT, IN TotalQue INT, IN Attempted INT, IN Marks INT, IN UserId VARCHAR(200))
BEGIN
    INSERT INTO tbl_Paid_TestResult (testid, totalque, attempted, marks, userid)
    VALUES (TestId, TotalQue, Attempted, Marks, UserId);
END //

CREATE PROCEDURE sp_Paid_GetTestResultByTestAndUser(IN TestId INT, IN UserId INT)
BEGIN
    SELECT r.id, r.testid, r.totalque, r.attempted, r.marks, r.date, r.status, r.userid
    FROM tbl_Paid_TestResult r WHERE r.testid = TestId AND r.userid = UserId ORDER BY r.id;
END //

CREATE PROCEDURE sp_Paid_InsertWishlist(IN UserId VARCHAR(200), IN CourseId INT)
BEGIN
    INSERT INTO tbl_Paid_Wishlist (UserId, CourseId) VALUES (UserId, CourseId);
END //

CREATE PROCEDURE sp_Paid_GetWishlistWithCourseDetails(IN UserId VARCHAR(200))
BEGIN
    SELECT w.WishlistId, w.UserId, w.CourseId, c.CourseName, c.Thumbnail, c.Price, c.DiscountPrice, c.Status
    FROM tbl_Paid_Wishlist w JOIN tbl_Paid_Course c ON c.Id = w.CourseId
    WHERE w.UserId = UserId
    ORDER BY w.WishlistId;
END //

-- Purchases

-- The courses the user has bought: only successful (status 1), active payments that have not expired count
CREATE PROCEDURE sp_Paid_GetCourseIdsByEmail(IN Email VARCHAR(200))
BEGIN
    SELECT DISTINCT p.courseid FROM tbl_Payment p
    WHERE p.userid = Email AND p.status = 1 AND p.active_status = 1 AND p.expiry_date >= NOW()
    ORDER BY p.courseid;
END //

-- Answers 1 when it inserts, 2 when it updates the payment with that payment_id, 3 when that payment already holds these values
CREATE PROCEDURE SP_AddOrUpdatePayment(IN courseid INT, IN payment_id VARCHAR(100), IN payment_amount DECIMAL(10,2),
    IN userid VARCHAR(200), IN orderid VARCHAR(100), IN other VARCHAR(500), IN info VARCHAR(500), IN sha_key VARCHAR(500),
    IN payment_date DATETIME, IN mobile_no VARCHAR(20), IN payment_status VARCHAR(50), IN purchased_course_id INT,
    IN comment VARCHAR(500), IN remark VARCHAR(500), IN status BOOLEAN, IN expiry_date DATETIME, IN active_status BOOLEAN,
    IN discount_amount DECIMAL(10,2), IN course_amount DECIMAL(10,2), IN coupon_code VARCHAR(50), IN remarks VARCHAR(500),
    IN purchased_date DATETIME)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM tbl_Payment p WHERE p.payment_id = payment_id) THEN
        INSERT INTO tbl_Payment (courseid, payment_id, payment_amount, userid, orderid, other, info, sha_key, payment_date,
            mobile_no, payment_status, purchased_course_id, comment, remark, status, expiry_date, active_status,
            discount_amount, course_amount, coupon_code, remarks, purchased_date)
        VALUES (courseid, payment_id, payment_amount, userid, orderid, other, info, sha_key, payment_date, mobile_no,
            payment_status, purchased_course_id, comment, remark, status, expiry_date, active_status, discount_amount,
            course_amount, coupon_code, remarks, purchased_date);
        SELECT 1;
    ELSEIF EXISTS (SELECT 1 FROM tbl_Payment p WHERE p.payment_id = payment_id
            AND p.courseid <=> courseid AND p.payment_amount <=> payment_amount AND p.userid <=> userid
            AND p.orderid <=> orderid AND p.other <=> other AND p.info <=> info AND p.sha_key <=> sha_key
            AND p.payment_date <=> payment_date AND p.mobile_no <=> mobile_no AND p.payment_status <=> payment_status
            AND p.purchased_course_id <=> purchased_course_id AND p.comment <=> comment AND p.remark <=> remark
            AND p.status <=> status AND p.expiry_date <=> expiry_date AND p.active_status <=> active_status
            AND p.discount_amount <=> discount_amount AND p.course_amount <=> course_amount
            AND p.coupon_code <=> coupon_code AND p.remarks <=> remarks AND p.purchased_date <=> purchased_date) THEN
        SELECT 3;
    ELSE
        UPDATE tbl_Payment p SET p.courseid = courseid, p.payment_amount = payment_amount, p.userid = userid,
            p.orderid = orderid, p.other = other, p.info = info, p.sha_key = sha_key, p.payment_date = payment_date,
            p.mobile_no = mobile_no, p.payment_status = payment_status, p.purchased_course_id = purchased_course_id,
            p.comment = comment, p.remark = remark, p.status = status, p.expiry_date = expiry_date,
            p.active_status = active_status, p.discount_amount = discount_amount, p.course_amount = course_amount,
            p.coupon_code = coupon_code, p.remarks = remarks, p.purchased_date = purchased_date
        WHERE p.payment_id = payment_id;
        SELECT 2;
    END IF;
END //

-- Answers 1 when it inserts, 2 when it updates the transaction with that payment_id, 3 when it already holds these values
CREATE PROCEDURE SP_AddOrUpdateTransactionDetails(IN courseid INT, IN payment_id VARCHAR(100),
    IN payment_amount DECIMAL(10,2), IN userid VARCHAR(200), IN orderid VARCHAR(100), IN other VARCHAR(500),
    IN info VARCHAR(500), IN sha_key VARCHAR(500), IN payment_date DATETIME, IN mobile_no VARCHAR(20),
    IN payment_status VARCHAR(50), IN purchased_course_id INT, IN comment VARCHAR(500), IN remark VARCHAR(500),
    IN status VARCHAR(50))
BEGIN
    IF NOT EXISTS (SELECT 1 FROM tbl_TransactionDetails t WHERE t.payment_id = payment_id) THEN
        INSERT INTO tbl_TransactionDetails (courseid, payment_id, payment_amount, userid, orderid, other, info, sha_key,
            payment_date, mobile_no, payment_status, purchased_course_id, comment, remark, status)
        VALUES (courseid, payment_id, payment_amount, userid, orderid, other, info, sha_key, payment_date, mobile_no,
            payment_status, purchased_course_id, comment, remark, status);
        SELECT 1;
    ELSEIF EXISTS (SELECT 1 FROM tbl_TransactionDetails t WHERE t.payment_id = payment_id
            AND t.courseid <=> courseid AND t.payment_amount <=> payment_amount AND t.userid <=> userid
            AND t.orderid <=> orderid AND t.other <=> other AND t.info <=> info AND t.sha_key <=> sha_key
            AND t.payment_date <=> payment_date AND t.mobile_no <=> mobile_no AND t.payment_status <=> payment_status
            AND t.purchased_course_id <=> purchased_course_id AND t.comment <=> comment AND t.remark <=> remark
            AND t.status <=> status) THEN
        SELECT 3;
    ELSE
        UPDATE tbl_TransactionDetails t SET t.courseid = courseid, t.payment_amount = payment_amount, t.userid = userid,
            t.orderid = orderid, t.other = other, t.info = info, t.sha_key = sha_key, t.payment_date = payment_date,
            t.mobile_no = mobile_no, t.payment_status = payment_status, t.purchased_course_id = purchased_course_id,
            t.comment = comment, t.remark = remark, t.status = status
        WHERE t.payment_id = payment_id;
        SELECT 2;
    END IF;
END //

-- The registered user with that email and their transactions for that course
CREATE PROCEDURE sp_GetUserWithTransactionsByEmail(IN EmailID VARCHAR(200), IN CourseID INT)
BEGIN
    SELECT r.UserID, r.Name, r.College, r.Course_Branch, r.Year, r.MobileNo, r.EmailID, t.payment_id, t.payment_amount,
        t.payment_date, t.payment_status, t.purchased_course_id, t.comment, c.CourseName
    FROM tbl_Registration r
    JOIN tbl_TransactionDetails t ON t.userid = r.EmailID AND t.courseid = CourseID
    LEFT JOIN tbl_Paid_Course c ON c.Id = t.courseid
    WHERE r.EmailID = EmailID
    ORDER BY t.payment_date, t.id;
END //

-- Coupons: applicable_to is All, College, Course, BranchYear or Email, and applicable_receiver_id names which one

CREATE PROCEDURE sp_GetAllCouponsByApplicableAll()
BEGIN
    SELECT c.coupon_id, c.coupon_code, c.expiry_date, c.applicable_to, c.discount_in, c.discount_value, c.description,
        c.remark, c.status, c.visibility
    FROM tbl_Coupon c WHERE c.applicable_to = 'All' AND c.status = 1 AND c.visibility = 1
    ORDER BY c.coupon_id;
END //

CREATE PROCEDURE sp_VerifyCoupon(IN CouponCode VARCHAR(50), IN College VARCHAR(200), IN Course VARCHAR(200),
    IN BranchYear VARCHAR(200), IN EmailID VARCHAR(200))
BEGIN
    SELECT c.coupon_id, c.coupon_code, c.expiry_date, c.applicable_to, c.discount_in, c.discount_value, c.description,
        c.remark, c.status, c.visibility
    FROM tbl_Coupon c
    WHERE c.coupon_code = CouponCode AND c.status = 1 AND c.expiry_date >= NOW()
        AND (c.applicable_to = 'All'
          OR (c.applicable_to = 'College' AND c.applicable_receiver_id = College)
          OR (c.applicable_to = 'Course' AND c.applicable_receiver_id = Course)
          OR (c.applicable_to = 'BranchYear' AND c.applicable_receiver_id = BranchYear)
          OR (c.applicable_to = 'Email' AND c.applicable_receiver_id = EmailID));
END //

-- discount_in Percentage takes that share off the price; otherwise discount_value is an amount. Never below zero.
CREATE PROCEDURE sp_CalculateDiscountedPrice(IN CouponCode VARCHAR(50), IN OriginalPrice DECIMAL(10,2))
BEGIN
    IF EXISTS (SELECT 1 FROM tbl_Coupon c WHERE c.coupon_code = CouponCode AND c.status = 1 AND c.expiry_date >= NOW()) THEN
        SELECT CAST(GREATEST(0, IF(c.discount_in = 'Percentage', OriginalPrice - OriginalPrice * c.discount_value / 100,
                OriginalPrice - c.discount_value)) AS DECIMAL(10,2)) AS FinalPrice,
            'Coupon applied successfully.' AS Message
        FROM tbl_Coupon c WHERE c.coupon_code = CouponCode;
    ELSE
        SELECT NULL AS FinalPrice, 'Invalid, inactive or expired coupon.' AS Message;
    END IF;
END //

-- Upcoming batches

CREATE PROCEDURE sp_GetAllUpBatches()
BEGIN
    SELECT b.Id, b.Title, b.Picture, b.Duration, b.Description, b.Fee, b.Discount_Fee, b.Points, b.StartFrom, b.Status, b.Link
    FROM tbl_UpBatch b ORDER BY b.StartFrom, b.Id;
END //

CREATE PROCEDURE sp_GetUpBatchesbyId(IN Id INT)
BEGIN
    SELECT b.Id, b.Title, b.Picture, b.Duration, b.Description, b.Fee, b.StartFrom, b.Discount_Fee, b.Points, b.Link, b.Status
    FROM tbl_UpBatch b WHERE Id IS NULL OR b.Id = Id;
END //

-- Id 0 adds a batch; another Id updates that batch
CREATE PROCEDURE sp_AddOrUpdateBatch(IN Id INT, IN Title VARCHAR(200), IN Picture VARCHAR(500), IN Duration VARCHAR(100),
    IN Description TEXT, IN Fee DECIMAL(10,2), IN StartFrom DATETIME, IN Discount_Fee DECIMAL(10,2), IN Points TEXT,
    IN Link VARCHAR(500), IN Status BOOLEAN)
BEGIN
    IF Id = 0 THEN
        INSERT INTO tbl_UpBatch (Title, Picture, Duration, Description, Fee, StartFrom, Discount_Fee, Points, Link, Status)
        VALUES (Title, Picture, Duration, Description, Fee, StartFrom, Discount_Fee, Points, Link, Status);
    ELSE
        UPDATE tbl_UpBatch b SET b.Title = Title, b.Picture = Picture, b.Duration = Duration, b.Description = Description,
            b.Fee = Fee, b.StartFrom = StartFrom, b.Discount_Fee = Discount_Fee, b.Points = Points, b.Link = Link,
            b.Status = Status
        WHERE b.Id = Id;
    END IF;
END //

-- Without a new picture the old one stays
CREATE PROCEDURE sp_UpdateUpBatch(IN Id INT, IN Title VARCHAR(200), IN Picture VARCHAR(500), IN Duration VARCHAR(100),
    IN Description TEXT, IN Fee DECIMAL(10,2), IN StartFrom DATETIME, IN Discount_Fee DECIMAL(10,2), IN Points TEXT,
    IN Link VARCHAR(500), IN Status BOOLEAN)
BEGIN
    UPDATE tbl_UpBatch b SET b.Title = Title, b.Picture = COALESCE(Picture, b.Picture), b.Duration = Duration,
        b.Description = Description, b.Fee = Fee, b.StartFrom = StartFrom, b.Discount_Fee = Discount_Fee,
        b.Points = Points, b.Link = Link, b.Status = Status
    WHERE b.Id = Id;
END //

CREATE PROCEDURE sp_UpdateBatchStatus(IN Id INT, IN Status BOOLEAN)
BEGIN
    UPDATE tbl_UpBatch b SET b.Status = Status WHERE b.Id = Id;
END //

CREATE PROCEDURE sp_DeleteUpBatch(IN Id INT)
BEGIN
    DELETE FROM tbl_UpBatch WHERE tbl_UpBatch.Id = Id;
END //

CREATE PROCEDURE sp_GetLiveSettings()
BEGIN
    SELECT s.id, s.stream_type FROM tbl_LiveSettings s ORDER BY s.id;
END //

-- Placements and the photo gallery (the Lanletec connection)

CREATE PROCEDURE SP_GetPlacementRecords()
BEGIN
    SELECT p.PlacementId, p.StudentName, p.ImageUrl, p.CollegeName, p.TrainingName, p.CompanyName, p.Position,
        p.CreatedDate, p.session, p.CollegeId, p.DisplayOrder
    FROM tbl_PlacementRecord p ORDER BY p.DisplayOrder, p.PlacementId;
END //

CREATE PROCEDURE SP_GetPhotoGalleryByCategory(IN Category VARCHAR(100))
BEGIN
    SELECT g.GalleryId, g.Title, g.ImageUrl, g.Category, g.UploadedBy, g.CreatedDate, g.IsActive, g.DisplayOrder
    FROM tbl_PhotoGallery g WHERE g.Category = Category AND g.IsActive = 1 ORDER BY g.DisplayOrder, g.GalleryId;
END //

CREATE PROCEDURE SP_GetAllPhotoGallery()
BEGIN
    SELECT g.GalleryId, g.Title, g.ImageUrl, g.Category, g.UploadedBy, g.CreatedDate, g.IsActive, g.DisplayOrder
    FROM tbl_PhotoGallery g WHERE g.IsActive = 1 ORDER BY g.DisplayOrder, g.GalleryId;
END //

DELIMITER ;
