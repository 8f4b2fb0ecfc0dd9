-- VEMIS_Common: subjects, hours, days, the school's settings, years and terms.
create table DM_MonHoc (
    MonHocID nvarchar(50),
    TenMonHoc nvarchar(100)
)
GO

create table DM_TietHoc (
    TietHocID nvarchar(50),
    TenTietHoc nvarchar(100)
)
GO

create table DM_NgayTrongTuan (
    NgayTrongTuanID nvarchar(50),
    TenNgayTrongTuan nvarchar(100)
)
GO

create table ThamSoHeThong (
    DonViSuDungID nvarchar(50),
    TenDonViSuDung nvarchar(200),
    HocKyID nvarchar(50),
    NamHocID nvarchar(50)
)
GO

create table DM_NamHoc (
    NamHocID nvarchar(50),
    TenNamHoc nvarchar(100)
)
GO

create table DM_HocKy (
    HocKyID nvarchar(50),
    TenHocKy nvarchar(100)
)
GO
