/*
 * Runs one database server process and one dialog-answering thread for the whole test collection,
 * and gives tests direct reads and writes against the server's databases. The fixture sets the
 * working directory, starts the server on its own temporary data folder and waits for its first
 * output line before starting the dialog thread. Tests then read collected dialog texts through
 * Dialogs.Take and rows through Db, which reads connection strings from files in that working
 * directory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a fresh data folder, at the port that the settings files
    /// name, and the helper that answers dialogs, for all tests.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        readonly Process process;
        readonly string data = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));

        public StandIn()
        {
            // Db.Open reads its connection files by relative path, so they must be found in the
            // test output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Four levels up from the output folder is the folder that holds stubs and sql.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            process = Process.Start(new ProcessStartInfo("dotnet",
                "\"" + root + "/stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll\" 14330 \"" + data + "\" \"" + root + "/sql\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server writes its first line, so no test connects before it is
            // listening.
            process.StandardOutput.ReadLine();
            Dialogs.Start();
        }

        public void Dispose()
        {
            process.Kill();
            // Waiting for exit before deleting lets the process release its files in the data
            // folder.
            process.WaitForExit();
            Directory.Delete(data, true);
        }
    }

    /// <summary>
    /// Every test class in this collection shares one StandIn, created before the first test and
    /// disposed after the last.
    /// </summary>
    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandIn> { }

    /// <summary>Closes every dialog that the library shows and keeps its text.</summary>
    public static class Dialogs
    {
        /// <summary>
        /// Written on the forms' UI threads and read by Take, so every access takes its lock.
        /// </summary>
        static readonly List<string> shown = new List<string>();

        public static void Start()
        {
            new Thread(() =>
            {
                // Add returns false for a form already seen, so each form gets only one close
                // request.
                HashSet<Form> answered = new HashSet<Form>();
                while (true)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // ToList copies the open forms before any of them closes. An
                        // InvalidOperationException ends this pass, and the next pass runs 100 ms
                        // later.
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(answered.Add).ToList())
                            form.BeginInvoke((Action)(() =>
                            {
                                lock (shown) shown.Add(Text(form));
                                form.Close();
                            }));
                    }
                    catch (InvalidOperationException) { }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// For a form titled "T" with labels "A" and "B" and no msgbox_text field, this gives
        /// "Form: T: A | B", where Form is the form's type name.
        /// </summary>
        static string Text(Form form)
        {
            // Mono's MessageBox draws its message instead of holding it in a label.
            object message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
            return form.GetType().Name + ": " + form.Text + ": " + message
                + string.Join(" | ", form.Controls.OfType<Label>().Select(label => label.Text));
        }

        /// <summary>The dialogs shown since the last call.</summary>
        public static List<string> Take()
        {
            lock (shown)
            {
                // Copying and clearing under one lock loses no dialog added in between.
                List<string> taken = shown.ToList();
                shown.Clear();
                return taken;
            }
        }
    }

    /// <summary>Writes and reads test rows directly, with parameters @p0, @p1, ...</summary>
    public static class Db
    {
        public static void Execute(string database, string sql, params object[] values)
        {
            using (SqlConnection connection = Open(database))
                Command(connection, sql, values).ExecuteNonQuery();
        }

        public static List<object[]> Query(string database, string sql, params object[] values)
        {
            List<object[]> rows = new List<object[]>();
            using (SqlConnection connection = Open(database))
            using (SqlDataReader reader = Command(connection, sql, values).ExecuteReader())
                while (reader.Read())
                {
                    // Database nulls come back as DBNull.Value, not null.
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            return rows;
        }

        static SqlConnection Open(string database)
        {
            // Trim drops a trailing newline that the file may end with.
            SqlConnection connection = new SqlConnection(File.ReadAllText("Con_" + database + ".obj").Trim());
            connection.Open();
            return connection;
        }

        static SqlCommand Command(SqlConnection connection, string sql, object[] values)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return command;
        }
    }
}
