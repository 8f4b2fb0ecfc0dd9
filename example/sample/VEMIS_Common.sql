-- Sample rows that the library only reads: subjects, hours, days, the school, years and terms.
insert into DM_MonHoc values (N'TOAN', N'Toán');
insert into DM_MonHoc values (N'VAN', N'Ngữ văn');
insert into DM_MonHoc values (N'ANH', N'Tiếng Anh');
insert into DM_TietHoc values (N'1', N'Tiết 1');
insert into DM_TietHoc values (N'2', N'Tiết 2');
insert into DM_TietHoc values (N'3', N'Tiết 3');
insert into DM_NgayTrongTuan values (N'2', N'Thứ Hai');
insert into DM_NgayTrongTuan values (N'3', N'Thứ Ba');
insert into DM_NgayTrongTuan values (N'4', N'Thứ Tư');
insert into DM_NgayTrongTuan values (N'CN', N'Chủ Nhật');
insert into ThamSoHeThong values (N'THPT01', N'Trường THPT Nguyễn Du', N'HK1', N'2026');
insert into DM_NamHoc values (N'2026', N'2026-2027');
insert into DM_HocKy values (N'HK1', N'Học kỳ 1');
insert into DM_HocKy values (N'HK2', N'Học kỳ 2');
