-- Pogodynka add-in (012): one row per day with the day's weather JSON (pogodynka API) and the id of the
-- ICM meteogram stored in SYFiles. Date is a date: the add-in matches it with CONVERT(date, @Date).
CREATE TABLE SYS_Weather (
    Date date NOT NULL PRIMARY KEY,
    ICMFileID nvarchar(50) NULL,
    PogodynkaJSON nvarchar(max) NULL
)
GO
