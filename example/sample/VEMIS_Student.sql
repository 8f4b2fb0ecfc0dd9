-- Sample grades, classes of the current year, and pupils in them.
insert into DiemHocSinh_ThamSoHeThong values (N'2026');
insert into DiemHocSinh_DM_KhoiLop values (N'10', N'Khối 10');
insert into DiemHocSinh_DM_KhoiLop values (N'11', N'Khối 11');
insert into HS_LopHoc values (N'10A1', N'Lớp 10A1', N'2026');
insert into HS_LopHoc values (N'11A1', N'Lớp 11A1', N'2026');
insert into HS_LopHoc values (N'10A2', N'Lớp 10A2', N'2026');
insert into HS_PhanLop values (N'HS01', N'10A1');
insert into HS_PhanLop values (N'HS02', N'10A1');
insert into HS_PhanLop values (N'HS03', N'11A1');
insert into HS_PhanLop values (N'HS04', N'10A2');
