/*
 * Tests of Server's readers (Update_*) and writers (Commit_*) against named databases, with
 * Db.Execute seeding rows and Db.Query checking what was stored. The static fields of GMETHOD hold
 * the code-to-name lookups and the current timetable id, term, year and date, and the Server calls
 * read them. Each writing test therefore sets g_nTimetableID first, and each uses its own id so
 * its rows stay apart from other tests. The tests rely on Dialogs.Take yielding the messages shown
 * since the previous call. The constraint tests build one instance of every public constraint type
 * by reflection, commit it twice and compare what is read back, property by property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using TimeTableLinking.Database;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Objects.Time_Constraints;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these tests need because
    /// they share GMETHOD's static fields and the same database rows.
    /// </summary>
    [Collection("stand-in")]
    public class ServerTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets a fresh Server
        /// and runs the constructor first.
        /// </summary>
        readonly Server server = new Server();

        public ServerTests()
        {
            // The tests expect readers to keep only codes that are keys here: subject HOA is
            // missing, so only TOAN is read back.
            GMETHOD.lsMonHoc = new Dictionary<string, string> { { "TOAN", "Toán" }, { "VAN", "Ngữ văn" } };
            // Class code 10A1 maps to the name that activities carry, so an activity stores the
            // code and is read back with the name.
            GMETHOD.lsHocSinh = new Dictionary<string, string> { { "10", "Khối 10" }, { "10A1", "Lớp 10A1" } };
            GMETHOD.lsTietHoc = new Dictionary<string, string> { { "1", "Tiết 1" }, { "2", "Tiết 2" }, { "3", "Tiết 3" } };
            // Day code CN is not a key, which is why that day row is expected to be left out.
            GMETHOD.lsNgayTrongTuan = new Dictionary<string, string> { { "2", "Thứ Hai" }, { "3", "Thứ Ba" } };
            // Discards messages left over from earlier tests, so each Assert.Single on
            // Dialogs.Take below sees only this test's dialogs.
            Dialogs.Take();
        }

        [Fact]
        public void Teachers_are_accounts_plus_timetable_teachers_without_one_with_a_warning()
        {
            // Only one account exists, so the second teacher named on the activity has no account.
            Db.Execute("VEMIS_Launcher", "delete from Account; insert into Account values (@p0, @p1)", "an.nv", "Nguyễn Văn An");
            // The activity is stored under timetable 1, which is where the teacher list looks for
            // names that have no account.
            GMETHOD.g_nTimetableID = 1;
            server.Commit_Activities_List(new List<Activity> { Activity(1, "Nguyễn Văn An_(an.nv)", "Lê Văn Cường") });

            List<Teacher> teachers = server.Update_Teachers_List();

            // The account's teacher comes first and the timetable-only teacher after it.
            Assert.Equal(new[] { "Nguyễn Văn An_(an.nv)", "Lê Văn Cường" }, teachers.Select(t => t.Name));
            // Exactly one warning is shown, and it names only the teacher who has no account.
            string warning = Assert.Single(Dialogs.Take());
            Assert.Contains("Lê Văn Cường", warning);
            Assert.DoesNotContain("Nguyễn Văn An", warning);
        }

        [Fact]
        public void Hours_and_days_are_read_and_Sunday_is_left_out()
        {
            Db.Execute("VEMIS_Common", "delete from DM_TietHoc; insert into DM_TietHoc values (@p0, @p1), (@p2, @p3)", "1", "Tiết 1", "2", "Tiết 2");
            // The day coded CN is seeded so that the reader can be seen to drop it, while day 2 is
            // kept.
            Db.Execute("VEMIS_Common", "delete from DM_NgayTrongTuan; insert into DM_NgayTrongTuan values (@p0, @p1), (@p2, @p3)", "2", "Thứ Hai", "CN", "Chủ Nhật");

            Assert.Equal(new[] { "Tiết 1", "Tiết 2" }, server.Update_Hours_List().Select(h => h.Name));
            Assert.Equal(new[] { "Thứ Hai" }, server.Update_Days_List().Select(d => d.Name));
        }

        [Fact]
        public void Subjects_are_only_those_named_in_the_lookup()
        {
            Db.Execute("VEMIS_Common", "delete from DM_MonHoc; insert into DM_MonHoc values (@p0, @p1), (@p2, @p3)", "TOAN", "Toán", "HOA", "Hóa học");

            Assert.Equal(new[] { "Toán" }, server.Update_Subjects_List().Select(s => s.Name));
        }

        [Fact]
        public void Comments_name_the_current_term_and_year_and_the_institution_is_read()
        {
            // Columns are school id, school name, current term code and current year code; the
            // term and year rows chosen below must match HK2 and 2026.
            Db.Execute("VEMIS_Common", "delete from ThamSoHeThong; insert into ThamSoHeThong values (@p0, @p1, @p2, @p3)", "THPT01", "Trường Nguyễn Du", "HK2", "2026");
            Db.Execute("VEMIS_Common", "delete from DM_NamHoc; insert into DM_NamHoc values (@p0, @p1), (@p2, @p3)", "2025", "2025-2026", "2026", "2026-2027");
            Db.Execute("VEMIS_Common", "delete from DM_HocKy; insert into DM_HocKy values (@p0, @p1), (@p2, @p3)", "HK1", "Học kỳ 1", "HK2", "Học kỳ 2");

            Comments comments = server.Update_Comments();
            Institution institution = server.Update_Institution_Name();

            Assert.Equal(new[] { "HK2", "Học kỳ 2", "2026", "2026-2027" },
                new[] { comments.MaHocKy, comments.TenHocKy, comments.MaNamHoc, comments.TenNamHoc });
            Assert.Equal(typeof(Server).Assembly.GetName().Version.ToString(3), comments.VEMIS_Timetable_Version);
            Assert.Equal("THPT01", institution.IdSchool);
            Assert.Equal("Trường Nguyễn Du", institution.NameSchool);
        }

        [Fact]
        public void Students_are_grades_built_from_unsorted_classes_of_the_current_year()
        {
            // The current school year is 2026, so only classes of 2026 count.
            Db.Execute("VEMIS_Student", "delete from DiemHocSinh_ThamSoHeThong; insert into DiemHocSinh_ThamSoHeThong values (@p0)", "2026");
            Db.Execute("VEMIS_Student", "delete from DiemHocSinh_DM_KhoiLop; insert into DiemHocSinh_DM_KhoiLop values (@p0, @p1), (@p2, @p3)", "10", "Khối 10", "11", "Khối 11");
            // Each class uses the same value for its first two columns; 10A1, 11A1 and 10A2 belong
            // to 2026, and 10A3 belongs to 2025.
            Db.Execute("VEMIS_Student", "delete from HS_LopHoc; insert into HS_LopHoc values (@p0, @p0, @p1), (@p2, @p2, @p1), (@p3, @p3, @p1), (@p4, @p4, @p5)",
                "10A1", "2026", "11A1", "10A2", "10A3", "2025");
            // Student assignments: HS1 and HS2 to 10A1, HS3 to 11A1, HS4 to 10A2, and HS5 to 10A3.
            Db.Execute("VEMIS_Student", "delete from HS_PhanLop; insert into HS_PhanLop values (@p0, @p1), (@p2, @p1), (@p3, @p4), (@p5, @p6), (@p7, @p8)",
                "HS1", "10A1", "HS2", "HS3", "11A1", "HS4", "10A2", "HS5", "10A3");

            List<Year> grades = server.Update_Students_List();

            // Grade 10 counts 2 + 1 = 3 students from 10A1 and 10A2, with 10A3 excluded as a 2025
            // class. Grade 11 counts its one student in 11A1.
            Assert.Equal(new[] { "Khối 10 3: 10A1 2, 10A2 1", "Khối 11 1: 11A1 1" }, grades.Select(y => y.Name + " " + y.Number_of_Students + ": "
                + string.Join(", ", y.Groups_List.Select(g => g.Name + " " + g.Number_of_Students))));
        }

        [Fact]
        public void Rooms_buildings_and_tags_committed_twice_are_stored_once()
        {
            GMETHOD.g_nTimetableID = 2;
            // The names carry apostrophes, so a value put into SQL text without quoting would
            // break the statement and fail the round trip.
            Building building = new Building { Name = "Nhà O'Neil" };
            // Each list is committed twice, so the single rows asserted afterwards show that a
            // repeated commit does not add a second copy.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(server.Commit_Buildings_List(new List<Building> { building }));
                Assert.True(server.Commit_Rooms_List(new List<Room> { new Room { Name = "A'101", Building = building, Capacity = 45 } }));
                Assert.True(server.Commit_Activity_Tags_List(new List<Activity_Tag> { new Activity_Tag { Name = "N'top 1" } }));
            }

            Assert.Equal("Nhà O'Neil", Assert.Single(server.Update_Buildings_List()).Name);
            Room room = Assert.Single(server.Update_Rooms_List());
            Assert.Equal("A'101 Nhà O'Neil 45", room.Name + " " + room.Building.Name + " " + room.Capacity);
            Assert.Equal("N'top 1", Assert.Single(server.Update_Activity_Tags_List()).Name);
        }

        [Fact]
        public void An_activity_with_two_teachers_comes_back_as_one_with_ids_stored_and_names_read()
        {
            GMETHOD.g_nTimetableID = 3;
            // Activity 8 has no teachers and is committed next to one that has two.
            server.Commit_Activities_List(new List<Activity> { Activity(7, "Thầy A", "Cô B"), Activity(8) });

            List<Activity> activities = server.Update_Activities_List();

            Assert.Equal(2, activities.Count);
            Activity activity = activities[0];
            Assert.Equal(new[] { "Thầy A", "Cô B" }, activity.Teachers_List.Select(t => t.Name));
            // Fields are joined in order: id 7, students, subject, tag, duration 2, total duration
            // 4, group 1 and active.
            Assert.Equal("7 Lớp 10A1 Toán Lý thuyết 2 4 1 True", string.Join(" ", activity.Id, activity.Students, activity.Subject.Name,
                activity.Activity_Tag.Name, activity.Duration, activity.Total_Duration, activity.Activity_Group_Id, activity.Active));
            // An activity committed with no teachers is read back with one teacher whose name is
            // empty.
            Assert.Equal(new[] { "" }, activities[1].Teachers_List.Select(t => t.Name));
            // The stored columns hold the lookup keys 10A1 and TOAN, while the read-back activity
            // above carries the names those keys map to.
            Assert.Equal(new object[] { "10A1", "TOAN" }, Db.Query("VEMIS_Timetable",
                "select Students, Subject from Object_Activity where Id = @p0 and FK_TimetableID = @p1", 7, 3)[0]);
        }

        [Fact]
        public void Every_time_constraint_kind_committed_twice_comes_back_once_and_equal()
        {
            GMETHOD.g_nTimetableID = 4;
            // ToList fixes one set of instances; Kinds is an iterator, so enumerating it again
            // would build new objects.
            List<Time_Constraint> constraints = Kinds(typeof(ConstraintBasicCompulsoryTime)).Cast<Time_Constraint>().ToList();
            // Pins how many public types the namespace holds, so adding or removing a constraint
            // type changes this number.
            Assert.Equal(62, constraints.Count);
            Assert.True(server.Commit_Time_Constraints_List(constraints));
            Assert.True(server.Commit_Time_Constraints_List(constraints));

            AssertSameConstraints(constraints, server.Update_Time_Constraints_List(), "Time_ConstraintTeacherNotAvailableTimes");
        }

        [Fact]
        public void Every_space_constraint_kind_committed_twice_comes_back_once_and_equal()
        {
            GMETHOD.g_nTimetableID = 5;
            List<Space_Constraint> constraints = Kinds(typeof(ConstraintBasicCompulsorySpace)).Cast<Space_Constraint>().ToList();
            Assert.Equal(26, constraints.Count);
            Assert.True(server.Commit_Space_Constraints_List(constraints));
            Assert.True(server.Commit_Space_Constraints_List(constraints));

            AssertSameConstraints(constraints, server.Update_Space_Constraints_List(), "Space_ConstraintRoomNotAvailableTimes");
        }

        [Fact]
        public void Tag_rules_that_differ_only_in_their_tag_are_both_stored()
        {
            GMETHOD.g_nTimetableID = 6;
            // Each pair differs only in its tag, so both members of a pair must be stored rather
            // than one replacing the other.
            server.Commit_Time_Constraints_List(new List<Time_Constraint> {
                new ConstraintTeacherActivityTagMaxHoursDaily { Weight_Percentage = 100, Teacher = "Thầy A", Activity_Tag = "Lý thuyết", Maximum_Hours_Daily = 3 },
                new ConstraintTeacherActivityTagMaxHoursDaily { Weight_Percentage = 100, Teacher = "Thầy A", Activity_Tag = "Thực hành", Maximum_Hours_Daily = 3 },
                new ConstraintTeachersActivityTagMaxHoursDaily { Weight_Percentage = 100, Activity_Tag = "Lý thuyết", Maximum_Hours_Daily = 3 },
                new ConstraintTeachersActivityTagMaxHoursDaily { Weight_Percentage = 100, Activity_Tag = "Thực hành", Maximum_Hours_Daily = 3 } });

            List<Time_Constraint> stored = server.Update_Time_Constraints_List();

            Assert.Equal(2, stored.OfType<ConstraintTeacherActivityTagMaxHoursDaily>().Count());
            Assert.Equal(2, stored.OfType<ConstraintTeachersActivityTagMaxHoursDaily>().Count());
        }

        [Fact]
        public void The_next_empty_timetable_id_skips_taken_ids_and_an_entry_is_added_with_a_dialog()
        {
            // The new list entry takes its term, year and apply date from these globals.
            GMETHOD.g_strHocKyID = "HK1";
            GMETHOD.g_strNamHocID = "2026";
            GMETHOD.g_dtNgayApDung = new DateTime(2026, 9, 5);

            Assert.True(server.InsertEntryInTimetableList(50));
            Assert.Contains("Thêm mới TKB thành công", Assert.Single(Dialogs.Take()));
            server.InsertEntryInTimetableList(51);

            // Ids 50 and 51 are taken, so the search from 50 moves on to 52; 49 is free and is
            // returned as it stands.
            Assert.Equal(52, server.GetNextEmptyTimetableID(50));
            Assert.Equal(49, server.GetNextEmptyTimetableID(49));
            // The apply date comes back from the database as text with a zero time of day.
            Assert.Equal(new object[] { "HK1", "2026", "2026-09-05 00:00:00" },
                Db.Query("VEMIS_Timetable", "select FK_HocKyID, FK_NamHocID, NgayApDung from Timetable_List where TimetableID = @p0", 50)[0]);
        }

        [Fact]
        public void Deleting_a_timetable_removes_its_rows_and_no_other()
        {
            // Timetables 60 and 61 get the same rows: one room, one activity, one time constraint
            // and one space constraint each.
            foreach (int id in new[] { 60, 61 })
            {
                GMETHOD.g_nTimetableID = id;
                server.InsertEntryInTimetableList(id);
                server.Commit_Rooms_List(new List<Room> { new Room { Name = "P1", Building = new Building { Name = "Nhà A" } } });
                server.Commit_Activities_List(new List<Activity> { Activity(1, "Thầy A") });
                server.Commit_Time_Constraints_List(new List<Time_Constraint> { new ConstraintStudentsMaxGapsPerDay { Max_Gaps = 1 } });
                server.Commit_Space_Constraints_List(new List<Space_Constraint> { new ConstraintTeacherHomeRoom { Teacher = "Thầy A", Room = "P1" } });
            }
            // Drops the messages shown while adding the entries, so only the delete message is
            // checked.
            Dialogs.Take();

            server.DeleteTimetable(60);

            // The delete reports exactly one message, with an affected-row count of 5.
            Assert.Contains("Có 5 rows bị ảnh hưởng", Assert.Single(Dialogs.Take()));
            // Id 60 becomes free again, while 61 is still taken, so the search from 61 gives 62.
            Assert.Equal(60, server.GetNextEmptyTimetableID(60));
            Assert.Equal(62, server.GetNextEmptyTimetableID(61));
            GMETHOD.g_nTimetableID = 60;
            // Stored counts the four rows each timetable was given: none remain for 60, and 61
            // keeps all 4.
            Assert.Equal(0, Stored());
            GMETHOD.g_nTimetableID = 61;
            Assert.Equal(4, Stored());
        }

        [Fact]
        public void Commits_of_what_the_library_only_reads_succeed_and_write_nothing()
        {
            // These tables are emptied first so that the reads below show whether the commits
            // wrote anything.
            Db.Execute("VEMIS_Common", "delete from DM_TietHoc");
            Db.Execute("VEMIS_Launcher", "delete from Account");

            // Commits of lists the Server only reads report success even though nothing is stored.
            Assert.True(server.Commit_Teachers_List(new List<Teacher> { new Teacher { Name = "Thầy A" } }));
            Assert.True(server.Commit_Hours_List(new List<Hour> { new Hour { Name = "Tiết 9" } }));
            Assert.True(server.Commit_Days_List(new List<Day> { new Day { Name = "Thứ Hai" } }));
            Assert.True(server.Commit_Subjects_List(new List<Subject> { new Subject { Name = "Toán" } }));
            Assert.True(server.Commit_Students_List(new List<Year> { new Year { Name = "Khối 12" } }));
            Assert.True(server.Commit_Comments(new Comments { TenHocKy = "Học kỳ 9" }));
            Assert.True(server.Commit_Institution_Name(new Institution { NameSchool = "Trường B" }));

            Assert.Empty(server.Update_Hours_List());
            Assert.Empty(Db.Query("VEMIS_Launcher", "select * from Account"));
        }

        [Fact]
        public void A_database_that_cannot_be_reached_shows_the_connection_form_and_gives_an_empty_list_or_false()
        {
            // A row is present, so the empty results below come from the failed connection, not
            // from an empty table.
            Db.Execute("VEMIS_Common", "insert into DM_TietHoc values (@p0, @p1)", "1", "Tiết 1");
            // The settings files are saved here and restored in finally, so later tests still
            // reach the databases.
            string settings = File.ReadAllText("Con_VEMIS_Common.obj");
            string timetableSettings = File.ReadAllText("Con_VEMIS_Timetable.obj");
            try
            {
                // Port 1 with a two-second timeout makes the connection fail quickly.
                File.WriteAllText("Con_VEMIS_Common.obj", "Data Source=127.0.0.1,1;Initial Catalog=VEMIS_Common;User ID=sa;Password=x;Connect Timeout=2");
                Assert.Empty(server.Update_Hours_List());
                // With the file gone, StringConnectServerVEMIS catches the FileNotFoundException,
                // which is an IOException, and leaves the connection string null.
                File.Delete("Con_VEMIS_Common.obj");
                Assert.Empty(server.Update_Hours_List());
                Assert.Null(server.Update_Comments().MaHocKy);
                File.Delete("Con_VEMIS_Timetable.obj");
                Assert.False(server.Commit_Time_Constraints_List(new List<Time_Constraint> { new ConstraintActivitiesEndStudentsDay() }));
                Assert.False(server.Commit_Space_Constraints_List(new List<Space_Constraint> { new ConstraintTeachersMaxBuildingChangesPerDay() }));
            }
            finally
            {
                File.WriteAllText("Con_VEMIS_Common.obj", settings);
                File.WriteAllText("Con_VEMIS_Timetable.obj", timetableSettings);
            }
            // Five calls above failed to connect (the two hour reads, the comments read and the
            // two commits), and each one shows one connection form.
            Assert.Equal(5, Dialogs.Take().Count(d => d.StartsWith("FormConnection")));
        }

        [Fact]
        public void A_row_that_fails_to_read_or_write_shows_the_warning_keeps_the_rows_before_it_and_closes_the_connection()
        {
            // Both rooms belong to timetable 9 and building Nhà A, but P2 has a null capacity.
            Db.Execute("VEMIS_Timetable", "insert into Object_Room values (@p0, @p1, @p2, @p3), (@p4, @p1, @p5, @p3)", "P1", "Nhà A", 30, 9, "P2", null);
            GMETHOD.g_nTimetableID = 9;
            // The count is taken before the calls, so any connection left open by a failing call
            // would raise it.
            int open = OpenConnections();

            // Reading stops at P2's null capacity with a FormatException, and P1, read before it,
            // is still returned.
            Assert.Equal(new[] { "P1" }, server.Update_Rooms_List().Select(r => r.Name));
            Assert.Contains("FormatException", Assert.Single(Dialogs.Take()));
            Assert.Equal(open, OpenConnections());

            // A room with no building makes the write throw NullReferenceException, and the commit
            // returns false.
            Assert.False(server.Commit_Rooms_List(new List<Room> { new Room { Name = "P3", Capacity = 20 } }));
            Assert.Contains("NullReferenceException", Assert.Single(Dialogs.Take()));
            Assert.Equal(open, OpenConnections());
        }

        /// <summary>The connections from this process to the stand-in that are still open.</summary>
        static int OpenConnections()
        {
            // GetActiveTcpConnections lists the whole machine's connections, so equal counts only
            // hold while nothing else opens one to port 14330.
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(connection => connection.RemoteEndPoint.Port == 14330 && connection.State == TcpState.Established);
        }

        static Activity Activity(int id, params string[] teachers)
        {
            // Every field except the id and the teachers is fixed; passing no names gives an empty
            // teacher list.
            return new Activity
            {
                Id = id, Students = "Lớp 10A1", Subject = new Subject { Name = "Toán" }, Activity_Tag = new Activity_Tag { Name = "Lý thuyết" },
                Duration = 2, Total_Duration = 4, Activity_Group_Id = 1, Active = true,
                Teachers_List = teachers.Select(name => new Teacher { Name = name }).ToList()
            };
        }

        /// <summary>The rows of the current timetable that the readers give back.</summary>
        int Stored()
        {
            // Buildings and tags are not counted, because the deletion test gives each timetable
            // only rooms, activities and constraints.
            return server.Update_Rooms_List().Count + server.Update_Activities_List().Count
                + server.Update_Time_Constraints_List().Count + server.Update_Space_Constraints_List().Count;
        }

        /// <summary>
        /// These properties get lookup names (class, subject, day, hour) or semicolon-separated
        /// lists, so they survive being stored as codes and read back as names.
        /// </summary>
        static readonly Dictionary<string, object> Named = new Dictionary<string, object>
        {
            { "Students", "Lớp 10A1" }, { "Subject", "Toán" }, { "FK_Preferred_DayID", "Thứ Ba" }, { "FK_Preferred_HourID", "Tiết 2" },
            { "Interval_Start_HourID", "Tiết 1" }, { "Interval_End_HourID", "Tiết 3" }, { "Activity_Id_List", "4;5" },
            { "Preferred_Room_List", "A101;B'202" }
        };

        /// <summary>One constraint of each kind in the namespace of sample, every value distinct.</summary>
        static IEnumerable<object> Kinds(Type sample)
        {
            // The counter runs across all types, so no two int properties in the whole set share a
            // value.
            int number = 2;
            foreach (Type type in sample.Assembly.GetTypes().Where(t => t.Namespace == sample.Namespace && t.IsPublic))
            {
                object constraint = Activator.CreateInstance(type);
                foreach (PropertyInfo property in type.GetProperties())
                {
                    object value;
                    // Named values take priority over type-based defaults; properties of other
                    // types keep their default values.
                    if (Named.TryGetValue(property.Name, out value)) property.SetValue(constraint, value);
                    else if (property.PropertyType == typeof(int)) property.SetValue(constraint, number++);
                    else if (property.PropertyType == typeof(bool)) property.SetValue(constraint, true);
                    else if (property.PropertyType == typeof(string)) property.SetValue(constraint, property.Name + " O'Neil");
                    else if (property.PropertyType == typeof(List<Tuple<string, string>>))
                        property.SetValue(constraint, new List<Tuple<string, string>> { Tuple.Create("Thứ Hai", "Tiết 1"), Tuple.Create("Thứ Ba", "Tiết 3") });
                }
                // The read-back text of a list of times holds IDs; the lists are built from the text.
                MethodInfo ids = type.GetMethod("GetStringIDs");
                // Single requires that a type with GetStringIDs has exactly one property ending in
                // _List, which receives the ID text built from the tuple list.
                if (ids != null)
                    type.GetProperties().Single(p => p.Name.EndsWith("_List")).SetValue(constraint, ids.Invoke(constraint, null));
                // The null-conditional call skips types that have no such method.
                type.GetMethod("String2List_InternalConversion")?.Invoke(constraint, null);
                yield return constraint;
            }
        }

        /// <summary>
        /// Each expected constraint is read back once with the same values, and the table of
        /// times named holds the day and hour IDs.
        /// </summary>
        static void AssertSameConstraints<T>(List<T> expected, List<T> actual, string strTimesTable)
        {
            // Only the first stored row is checked: the tuples (Thứ Hai, Tiết 1) and (Thứ Ba, Tiết
            // 3) map through the day and hour lookups to "2,1;3,3".
            Assert.Equal("2,1;3,3", Db.Query("VEMIS_Timetable", "select Not_Available_Time_List from " + strTimesTable
                + " where FK_TimetableID = @p0", GMETHOD.g_nTimetableID)[0][0]);
            List<string> differences = new List<string>();
            foreach (T constraint in expected)
            {
                // Types are matched exactly, so a count other than 1 shows that a kind was lost or
                // stored twice by the double commit.
                List<T> found = actual.Where(c => c.GetType() == constraint.GetType()).ToList();
                if (found.Count != 1)
                {
                    differences.Add(constraint.GetType().Name + " read " + found.Count + " times");
                    continue;
                }
                foreach (PropertyInfo property in constraint.GetType().GetProperties())
                {
                    object want = property.GetValue(constraint), got = property.GetValue(found[0]);
                    // Collections are compared element by element in order; strings are excluded
                    // because a string is itself IEnumerable, so they are compared with Equals.
                    bool same = want is IEnumerable && !(want is string)
                        ? ((IEnumerable)want).Cast<object>().SequenceEqual(((IEnumerable)got).Cast<object>())
                        : Equals(want, got);
                    if (!same) differences.Add(constraint.GetType().Name + "." + property.Name + ": " + want + " != " + got);
                }
            }
            // All mismatches are collected before asserting, so one failing run reports every
            // wrong property at once.
            Assert.Empty(differences);
        }
    }
}
