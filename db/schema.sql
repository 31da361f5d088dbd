-- The IXVALIN database, for MariaDB: the tables and the stored procedures that DataAccessLayer calls.

CREATE TABLE tbl_Slider (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200),
    Picture VARCHAR(500),
    Status BOOLEAN NOT NULL DEFAULT 1
);
