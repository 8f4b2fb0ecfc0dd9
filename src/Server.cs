/*
 * Gives the rest of the program one object for reading and writing timetable data in a SQL Server
 * database, while the actual work is handed to the Server_Timetable, Server_Common, Server_Student
 * and Server_Launcher helpers. Each public Update_, Commit_ and timetable method builds a fresh
 * helper and returns its result, so no state passes between calls through this object. The
 * protected members form a connection toolkit: ConnectDatabase opens a connection from
 * StringConnect and binds the shared command to it, the Solution methods run SQL text on that
 * command, and DisconnectDatabase closes it again. Calls must come in that order: connect, run
 * commands, disconnect.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;
using System.Windows.Forms;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Utility;
using Day = TimeTableLinking.Objects.Day;

namespace TimeTableLinking.Database
{
    /// <summary>
    /// Holds the connection string, connection and command that the protected helpers share, and
    /// routes each public load or save to the helper class for that kind of data.
    /// </summary>
    public class Server
    {
        //Attributes
        protected string StringConnect;
        /// <summary>
        /// Replaced on every successful ConnectDatabase, so the connection made in the constructor
        /// is never opened.
        /// </summary>
        private SqlConnection _sqlConnection;
        protected SqlConnection m_sqlConnection
        {
            get { return _sqlConnection; }
            set { _sqlConnection = value; }
        }
        /// <summary>
        /// Shared by DataReaderSolution and ExecuteNonQuerySolution; each call overwrites
        /// CommandText, so only one statement is held at a time.
        /// </summary>
        private SqlCommand _sqlCommand;
        protected SqlCommand m_sqlCommand
        {
            get { return _sqlCommand; }
            set { _sqlCommand = value; }
        }

        //Constructors
        public Server()
        {
            m_sqlConnection = new SqlConnection();
            m_sqlCommand = new SqlCommand();
            // ConnectDatabase only proceeds when StringConnect is non-null, so a connection string
            // has to be assigned before connecting.
            StringConnect = DEFINE.NULL;
        }

        // Special Public Methods

        public void DeleteTimetable(int nTimetableID)
        {
            Server_Timetable pServerTimetable = new Server_Timetable();
            pServerTimetable.DeleteTimetable(nTimetableID);
        }

        /// <summary>
        /// Returns whatever Server_Timetable reports for the given ID; this class adds no checks of
        /// its own.
        /// </summary>
        public int GetNextEmptyTimetableID(int nTimetableID)
        {
            Server_Timetable pServerTimetable = new Server_Timetable();
            return pServerTimetable.GetNextEmptyTimetableID(nTimetableID);
        }

        public bool InsertEntryInTimetableList(int nTimetableID)
        {
            Server_Timetable pServerTimetable = new Server_Timetable();
            return pServerTimetable.InsertEntryInTimetableList(nTimetableID);
        }

        // Protected Methods

        protected bool ConnectDatabase()
        {
            // Returns true only after Open succeeds. It returns false when StringConnect is null
            // or Open throws a SqlException; any other exception type reaches the caller.
            try
            {
                if (StringConnect != null)
                {
                    m_sqlConnection = new SqlConnection();
                    m_sqlConnection.ConnectionString = StringConnect;
                    // CreateCommand binds the command to this connection, so opening through
                    // m_sqlCommand.Connection opens m_sqlConnection itself.
                    m_sqlCommand = m_sqlConnection.CreateCommand();
                    m_sqlCommand.Connection.Open();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }
        /// <summary>
        /// Requires an earlier successful ConnectDatabase. A command from the constructor has no
        /// Connection, so closing through it would throw. After connecting, both lines close the
        /// same object, and SqlConnection allows Close on an already closed connection.
        /// </summary>
        protected void DisconnectDatabase()
        {
            m_sqlCommand.Connection.Close();
            m_sqlConnection.Close();
        }

        // Virtual Protected Methods

        protected virtual List<Teacher> Get_Teachers_List()
        {
            return new List<Teacher>();
        }
        protected virtual List<Subject> Get_Subjects_List()
        {
            return new List<Subject>();
        }
        protected virtual List<Hour> Get_Hours_List()
        {
            return new List<Hour>();
        }
        protected virtual List<Day> Get_Days_List()
        {
            return new List<Day>();
        }
        protected virtual List<Room> Get_Rooms_List()
        {
            return new List<Room>();
        }
        protected virtual List<Building> Get_Buildings_List()
        {
            return new List<Building>();
        }
        protected virtual List<Activity> Get_Activities_List()
        {
            return new List<Activity>();
        }
        protected virtual List<Activity_Tag> Get_Activity_Tags_List()
        {
            return new List<Activity_Tag>();
        }
        protected virtual List<Year> Get_Students_List()
        {
            return new List<Year>();
        }
        protected virtual List<Space_Constraint> Get_Space_Constraints_List()
        {
            return new List<Space_Constraint>();
        }
        protected virtual List<Time_Constraint> Get_Time_Constraints_List()
        {
            return new List<Time_Constraint>();
        }
        protected virtual Comments Get_Comments()
        {
            return new Comments();
        }
        protected virtual Institution Get_Institution_Name()
        {
            return new Institution();
        }

        /// <summary>
        /// ShowDialog blocks the calling thread until the user closes the connection form.
        /// </summary>
        protected void ConnectionFailureSolution()
        {
            FormConnection formConnection = new FormConnection();
            formConnection.ShowDialog();
        }
        protected void WarningSolution(Exception ex)
        {
            // ToString includes the exception type, message and stack trace, not just Message.
            MessageBox.Show(ex.ToString());
        }

        /// <summary>
        /// Needs an open connection from ConnectDatabase. The caller owns the returned reader and
        /// should close it before sending another command on the same connection, since a
        /// SqlConnection normally allows only one open reader.
        /// </summary>
        protected SqlDataReader DataReaderSolution(string strCommand) 
        {
            m_sqlCommand.CommandText = strCommand;
            return m_sqlCommand.ExecuteReader();
        }
        /// <summary>
        /// Returns the affected row count that ExecuteNonQuery reports, for example 3 after an
        /// UPDATE that changes three rows.
        /// </summary>
        protected int ExecuteNonQuerySolution(string strCommand) 
        {
            m_sqlCommand.CommandText = strCommand;
            return m_sqlCommand.ExecuteNonQuery();
        }

        // Update Public Methods

        public List<Teacher> Update_Teachers_List()
        {
            // Loading teachers takes two steps: the raw list comes from Server_Launcher, then
            // Server_Timetable.ResolvingTeacherListConflict processes it, and that processed list
            // is what the caller receives.
            Server_Launcher pLauncher = new Server_Launcher();
            List<Teacher> lsTemporary = pLauncher.Get_Teachers_List();
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.ResolvingTeacherListConflict(lsTemporary);
        }
        public List<Hour> Update_Hours_List()
        {
            // Hours, days, subjects, comments and the institution name all load through
            // Server_Common.
            Server_Common pCommon = new Server_Common();
            return pCommon.Get_Hours_List();
        }
        public List<Day> Update_Days_List()
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Get_Days_List();
        }
        public List<Room> Update_Rooms_List()
        {
            // Rooms, buildings, activities, activity tags and both constraint lists load through
            // Server_Timetable.
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Rooms_List();
        }
        public List<Building> Update_Buildings_List()
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Buildings_List();
        }
        public List<Activity> Update_Activities_List()
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Activities_List();
        }
        public List<Activity_Tag> Update_Activity_Tags_List()
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Activity_Tags_List();
        }
        public List<Subject> Update_Subjects_List()
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Get_Subjects_List();
        }
        public List<Year> Update_Students_List()
        {
            // Student data comes back as a list of Year objects, one list for the whole student
            // hierarchy.
            Server_Student pStudent = new Server_Student();
            return pStudent.Get_Students_List();
        }
        public List<Space_Constraint> Update_Space_Constraints_List()
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Space_Constraints_List();
        }
        public List<Time_Constraint> Update_Time_Constraints_List()
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Get_Time_Constraints_List();
        }
        public Comments Update_Comments()
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Get_Comments();
        }
        public Institution Update_Institution_Name()
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Get_Institution_Name();
        }

        // Commit Virtual Public Methods

        public virtual bool Commit_Teachers_List(List<Teacher> lsTeachers)
        {
            // Teachers are saved through Server_Launcher but loaded through Server_Launcher plus
            // Server_Timetable, so a save followed by a load need not return the same list.
            Server_Launcher pLauncher = new Server_Launcher();
            return pLauncher.Commit_Teachers_List(lsTeachers);
        }
        public virtual bool Commit_Hours_List(List<Hour> lsHours)
        {
            // The bool is passed through unchanged from the helper. Because each Commit_ method is
            // virtual, a subclass can replace the helper a save goes to.
            Server_Common pCommon = new Server_Common();
            return pCommon.Commit_Hours_List(lsHours);
        }
        public virtual bool Commit_Days_List(List<Day> lsDays)
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Commit_Days_List(lsDays);
        }
        public virtual bool Commit_Rooms_List(List<Room> lsRooms)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Rooms_List(lsRooms);
        }
        public virtual bool Commit_Buildings_List(List<Building> lsBuildings)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Buildings_List(lsBuildings);
        }
        public virtual bool Commit_Activities_List(List<Activity> lsActivities)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Activities_List(lsActivities);
        }
        public virtual bool Commit_Activity_Tags_List(List<Activity_Tag> lsActivityTags)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Activity_Tags_List(lsActivityTags);
        }
        public virtual bool Commit_Subjects_List(List<Subject> lsSubjects)
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Commit_Subjects_List(lsSubjects);
        }
        public virtual bool Commit_Students_List(List<Year> lsStudents)
        {
            // Saves the same list of Year objects that Update_Students_List returns.
            Server_Student pStudent = new Server_Student();
            return pStudent.Commit_Students_List(lsStudents);
        }
        public virtual bool Commit_Space_Constraints_List(List<Space_Constraint> lsSpaceConstraints)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Space_Constraints_List(lsSpaceConstraints);
        }
        public virtual bool Commit_Time_Constraints_List(List<Time_Constraint> lsTimeConstraints)
        {
            Server_Timetable pTimeTable = new Server_Timetable();
            return pTimeTable.Commit_Time_Constraints_List(lsTimeConstraints);
        }
        public virtual bool Commit_Comments(Comments strComments)
        {
            Server_Common pCommon = new Server_Common();
            // Comments and the institution name are single objects rather than lists, but they
            // follow the same helper-and-bool pattern.
            return pCommon.Commit_Comments(strComments);
        }
        public virtual bool Commit_Institution_Name(Institution strInstitutionName)
        {
            Server_Common pCommon = new Server_Common();
            return pCommon.Commit_Institution_Name(strInstitutionName);
        }
    }
}
