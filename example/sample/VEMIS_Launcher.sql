-- Sample accounts: the teachers.
insert into Account values (N'an.nv', N'Nguyễn Văn An');
insert into Account values (N'binh.tt', N'Trần Thị Bình');
