// The example does the calling program's part: it sets GMETHOD's globals and lookups, adds a
// timetable, commits a few rows of each kind and prints what every Update_ method returns.
// The dialogs that the library shows are answered here: their text is printed and they close.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using TimeTableLinking.Database;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Objects.Time_Constraints;

/// <summary>
/// Windows Forms expects the thread that shows forms to be a single-threaded apartment, so Main
/// carries this attribute before any library call can open a dialog.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        // Each sample script runs before any Server call; a missing connection file or script
        // throws here and stops the program before a timetable is created.
        foreach (string database in new[] { "VEMIS_Common", "VEMIS_Launcher", "VEMIS_Student" })
            LoadSample(database);

        // The lookups are filled before the first Server call, because the constraint classes turn
        // names into IDs through them: GetStringIDs turns the time ("Thứ Hai", "Tiết 1") into
        // "2,1" only through these entries, and a name without an entry would be kept as it is.
        GMETHOD.lsMonHoc = new Dictionary<string, string> { { "TOAN", "Toán" }, { "VAN", "Ngữ văn" }, { "ANH", "Tiếng Anh" } };
        GMETHOD.lsHocSinh = new Dictionary<string, string> { { "10", "Khối 10" }, { "11", "Khối 11" },
            { "10A1", "Lớp 10A1" }, { "10A2", "Lớp 10A2" }, { "11A1", "Lớp 11A1" } };
        GMETHOD.lsTietHoc = new Dictionary<string, string> { { "1", "Tiết 1" }, { "2", "Tiết 2" }, { "3", "Tiết 3" } };
        GMETHOD.lsNgayTrongTuan = new Dictionary<string, string> { { "2", "Thứ Hai" }, { "3", "Thứ Ba" }, { "4", "Thứ Tư" } };
        GMETHOD.g_strHocKyID = "HK1";
        GMETHOD.g_strNamHocID = "2026";
        GMETHOD.g_dtNgayApDung = new DateTime(2026, 9, 5);
        // The watcher starts before the first server call so that a dialog shown later is
        // answered; IsBackground lets the process end when Main returns, although the watcher's
        // loop never exits.
        new Thread(AnswerDialogs) { IsBackground = true }.Start();

        Server server = new Server();
        // The returned ID is kept in the global and also passed to InsertEntryInTimetableList, so
        // both name the same timetable.
        GMETHOD.g_nTimetableID = server.GetNextEmptyTimetableID(1);
        server.InsertEntryInTimetableList(GMETHOD.g_nTimetableID);

        // The same Building instance is committed and then set as the room's Building, so the room
        // points at the building just added.
        Building building = new Building { Name = "Nhà A" };
        server.Commit_Buildings_List(new List<Building> { building });
        server.Commit_Rooms_List(new List<Room> { new Room { Name = "A101", Building = building, Capacity = 45 } });
        server.Commit_Activity_Tags_List(new List<Activity_Tag> { new Activity_Tag { Name = "Lý thuyết" } });
        server.Commit_Activities_List(new List<Activity> {
            new Activity { Id = 1, Activity_Group_Id = 0, Duration = 2, Total_Duration = 2, Active = true, Students = "Lớp 10A1",
                Subject = new Subject { Name = "Toán" }, Activity_Tag = new Activity_Tag { Name = "Lý thuyết" },
                Teachers_List = new List<Teacher> { new Teacher { Name = "Nguyễn Văn An_(an.nv)" }, new Teacher { Name = "Lê Văn Cường" } } } });
        // Number_of_Not_Available_Times is set by hand to match the two entries of the list; with
        // the lookups above, GetStringIDs on this constraint gives "2,1;3,3".
        server.Commit_Time_Constraints_List(new List<Time_Constraint> {
            new ConstraintBasicCompulsoryTime { Weight_Percentage = 100 },
            new ConstraintTeacherNotAvailableTimes { Weight_Percentage = 100, Teacher = "Nguyễn Văn An_(an.nv)", Number_of_Not_Available_Times = 2,
                Not_Available_Times = new List<Tuple<string, string>> { Tuple.Create("Thứ Hai", "Tiết 1"), Tuple.Create("Thứ Ba", "Tiết 3") } },
            new ConstraintStudentsMaxGapsPerDay { Weight_Percentage = 100, Max_Gaps = 1 } });
        server.Commit_Space_Constraints_List(new List<Space_Constraint> {
            new ConstraintBasicCompulsorySpace { Weight_Percentage = 100 },
            new ConstraintTeacherHomeRoom { Weight_Percentage = 90, Teacher = "Nguyễn Văn An_(an.nv)", Room = "A101" } });

        Print("Teachers", server.Update_Teachers_List().Select(t => t.Name));
        Print("Hours", server.Update_Hours_List().Select(h => h.Name));
        Print("Days", server.Update_Days_List().Select(d => d.Name));
        Print("Subjects", server.Update_Subjects_List().Select(s => s.Name));
        // Each grade is printed on one line with its classes joined by commas; Groups_List must
        // not be null for any returned year, or this projection throws.
        Print("Students", server.Update_Students_List().Select(y => y.Name + " (" + y.Number_of_Students + "): "
            + string.Join(", ", y.Groups_List.Select(g => g.Name + " (" + g.Number_of_Students + ")"))));
        Print("Buildings", server.Update_Buildings_List().Select(b => b.Name));
        Print("Rooms", server.Update_Rooms_List().Select(r => r.Name + " / " + r.Building.Name + " / " + r.Capacity));
        Print("Activity tags", server.Update_Activity_Tags_List().Select(t => t.Name));
        Print("Activities", server.Update_Activities_List().Select(a => a.Id + ": " + a.Subject.Name + ", " + a.Students + ", "
            + string.Join(" + ", a.Teachers_List.Select(t => t.Name))));
        // GetType().Name prints the concrete subclass, because the list holds constraints through
        // the base type, which carries only Weight_Percentage.
        Print("Time constraints", server.Update_Time_Constraints_List().Select(c => c.GetType().Name + " " + c.Weight_Percentage + "%"));
        Print("Space constraints", server.Update_Space_Constraints_List().Select(c => c.GetType().Name + " " + c.Weight_Percentage + "%"));
        Comments comments = server.Update_Comments();
        Print("Comments", new[] { comments.TenHocKy, comments.TenNamHoc, comments.VEMIS_Timetable_Version });
        Print("Institution", new[] { server.Update_Institution_Name().NameSchool });
    }

    /// <summary>Runs the sample rows of a database, example/sample/&lt;database&gt;.sql.</summary>
    static void LoadSample(string database)
    {
        // The connection string is read from a file per database and trimmed, so a trailing
        // newline in the file does not become part of it; the using block closes the connection
        // even if the script fails.
        using (SqlConnection connection = new SqlConnection(File.ReadAllText("Con_" + database + ".obj").Trim()))
        {
            connection.Open();
            // The whole script is sent as one command, so it must be a single batch: SqlClient
            // does not understand GO separators.
            new SqlCommand(File.ReadAllText(Path.Combine("sample", database + ".sql")), connection).ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Polls the open forms every 300 ms and closes each one once, after printing its title and the
    /// text of its labels.
    /// </summary>
    static void AnswerDialogs()
    {
        // Holds every form already queued; Add returns false for a form it already holds, which
        // makes it the filter below, so a form still open on the next poll is not queued twice.
        HashSet<Form> answered = new HashSet<Form>();
        while (true)
        {
            Thread.Sleep(300);
            // ToList takes a snapshot first, so forms opening or closing on the UI thread do not
            // change the collection while it is walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(answered.Add).ToList())
            {
                // BeginInvoke runs the reading and closing on the thread that owns the form,
                // because Windows Forms controls may only be touched from that thread; this
                // watcher does not wait for it.
                form.BeginInvoke((Action)(() =>
                {
                    Console.WriteLine("[dialog] " + form.Text + ": " + string.Join(" | ", form.Controls.OfType<Label>().Select(l => l.Text)));
                    form.Close();
                }));
            }
        }
    }

    /// <summary>
    /// Items is enumerated lazily, so the Select projections passed in run here, after the title is
    /// written; an exception in one of them shows up under its title.
    /// </summary>
    static void Print(string title, IEnumerable<string> items)
    {
        Console.WriteLine(title + ":");
        foreach (string item in items)
            Console.WriteLine("  " + item);
    }
}
