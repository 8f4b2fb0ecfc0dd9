-- VEMIS_Student: classes (the first two characters of LopHocID are the grade's MaKhoiLop),
-- grades, pupils in classes, and the current year.
create table HS_LopHoc (
    LopHocID nvarchar(50),
    TenLopHoc nvarchar(100),
    FK_NamHocID nvarchar(50)
)
GO

create table DiemHocSinh_DM_KhoiLop (
    MaKhoiLop nvarchar(50),
    TenKhoiLop nvarchar(100)
)
GO

create table HS_PhanLop (
    FK_HocSinhID nvarchar(50),
    FK_LopHocID nvarchar(50)
)
GO

create table DiemHocSinh_ThamSoHeThong (
    NamHocID nvarchar(50)
)
GO
