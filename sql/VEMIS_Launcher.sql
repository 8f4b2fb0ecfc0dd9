-- VEMIS_Launcher: the accounts, which are the teachers.
create table Account (
    Username nvarchar(50),
    FullName nvarchar(100)
)
GO
