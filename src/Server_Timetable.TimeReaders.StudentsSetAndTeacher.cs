/*
 * Loads the time constraints for student sets, subactivities and teachers from SQL Server tables
 * into typed constraint objects for the timetable whose ID is in GMETHOD.g_nTimetableID. Each
 * reader follows the same sequence: ConnectDatabase, one select built from three text lines and
 * run through DataReaderSolution, one object per row, then DisconnectDatabase. A failed connection
 * goes to ConnectionFailureSolution and returns an empty list. An exception while querying or
 * mapping disconnects and goes to WarningSolution. Student, subject and hour columns are passed
 * through GMETHOD.EntityID2Entity with a matching entity type, while teacher and activity-tag
 * columns are copied as plain text.
 */
using System;
using System.Collections.Generic;
using MessageBoxStyle;
using ConnectServerVEMIS;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    internal partial class Server_Timetable : Server
    {
        #region Actions
        /// <summary>
        /// Returns one ConstraintStudentsSetMaxHoursContinuously per stored row of the current
        /// timetable. An empty result can mean either no rows or a failed connection, and the
        /// returned list alone does not tell these apart.
        /// </summary>
        private List<ConstraintStudentsSetMaxHoursContinuously> Get_Time_ConstraintStudentsSetMaxHoursContinuously(
            )
        {
            // The list is created before the connection attempt so that every exit path, including
            // the early return and the catch, returns a list and never null.
            List<ConstraintStudentsSetMaxHoursContinuously> Times = new List<ConstraintStudentsSetMaxHoursContinuously>();
            // DataReaderSolution is only reached once ConnectDatabase reports success. On failure
            // nothing is queried and DisconnectDatabase is not called.
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // The three parts are joined with newlines into one statement. For example, with
                // g_nTimetableID equal to 7, the last line reads "where FK_TimetableID = 7".
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Students, Maximum_Hours_Continuously",
                                                                "from Time_ConstraintStudentsSetMaxHoursContinuously",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                // Columns are fetched by name, so the names in the select list and in the indexer
                // calls must match exactly; a name missing from the select makes the indexer throw
                // IndexOutOfRangeException.
                while (Reader.Read())
                {
                    // Each value is turned into text before conversion: a stored 80 becomes "80"
                    // and then 80. A NULL column becomes an empty string, which Convert.ToInt32
                    // rejects with a FormatException that is handled by the catch.
                    Times.Add(new ConstraintStudentsSetMaxHoursContinuously
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Maximum_Hours_Continuously = Convert.ToInt32(Reader["Maximum_Hours_Continuously"].ToString())
                    });
                }
                // A read error skips this line; the catch disconnects instead.
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                // Rows added before the failure stay in Times, so an error partway through the
                // read returns a partial list.
                DisconnectDatabase();
                // WarningSolution gets the exception only after the connection has been released.
                WarningSolution(Ex);
            }
            // The same list instance is returned on success and after a caught error.
            return Times;
        }
        /// <summary>
        /// Same sequence as the continuous reader, but the limit comes from Maximum_Hours_Daily in
        /// its own table. An empty list again covers both no rows and a failed connection.
        /// </summary>
        private List<ConstraintStudentsSetMaxHoursDaily> Get_Time_ConstraintStudentsSetMaxHoursDaily(
            )
        {
            List<ConstraintStudentsSetMaxHoursDaily> Times = new List<ConstraintStudentsSetMaxHoursDaily>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Only rows whose FK_TimetableID equals the current g_nTimetableID are read; rows
                // of other timetables in the same table are ignored.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Students, Maximum_Hours_Daily",
                                                                "from Time_ConstraintStudentsSetMaxHoursDaily",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // The Students text is resolved with EntityType.STUDENT, and whatever
                    // EntityID2Entity returns is stored as is.
                    Times.Add(new ConstraintStudentsSetMaxHoursDaily
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Maximum_Hours_Daily = Convert.ToInt32(Reader["Maximum_Hours_Daily"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                // Disconnecting first keeps the connection from staying open while the warning is
                // handled.
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads minimum-hours rows, the only reader here with a boolean column, Allow_Empty_Days.
        /// </summary>
        private List<ConstraintStudentsSetMinHoursDaily> Get_Time_ConstraintStudentsSetMinHoursDaily(
            )
        {
            List<ConstraintStudentsSetMinHoursDaily> Times = new List<ConstraintStudentsSetMinHoursDaily>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Allow_Empty_Days must stay in the select list because the initializer below
                // reads it by name.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Students, Minimum_Hours_Daily, Allow_Empty_Days",
                                                                "from Time_ConstraintStudentsSetMinHoursDaily",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Allow_Empty_Days goes through Convert.ToBoolean on text. A SQL bit read this
                    // way gives "True" or "False", which parse to true and false. Text such as "1"
                    // would instead throw FormatException and end the loop in the catch.
                    Times.Add(new ConstraintStudentsSetMinHoursDaily
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Minimum_Hours_Daily = Convert.ToInt32(Reader["Minimum_Hours_Daily"].ToString()),
                        Allow_Empty_Days = Convert.ToBoolean(Reader["Allow_Empty_Days"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                // Any rows already mapped before a bad Allow_Empty_Days value are kept in the
                // returned list.
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads the not-available-time rows. Each row carries a count and a list stored as one
        /// text column.
        /// </summary>
        private List<ConstraintStudentsSetNotAvailableTimes> Get_Time_ConstraintStudentsSetNotAvailableTimes(
            )
        {
            List<ConstraintStudentsSetNotAvailableTimes> Times = new List<ConstraintStudentsSetNotAvailableTimes>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Number_of_Not_Available_Times and Not_Available_Time_List are read as separate
                // columns, and this method does not check one against the other.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Students, Number_of_Not_Available_Times, Not_Available_Time_List",
                                                                "from Time_ConstraintStudentsSetNotAvailableTimes",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Built into a local first, unlike the simpler readers, because a conversion
                    // step has to run on the finished object before it is added.
                    ConstraintStudentsSetNotAvailableTimes St = new ConstraintStudentsSetNotAvailableTimes
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Number_of_Not_Available_Times = Convert.ToInt32(Reader["Number_of_Not_Available_Times"].ToString()),
                        Not_Available_Time_List = Reader["Not_Available_Time_List"].ToString()
                    };
                    // Runs after the initializer has set Not_Available_Time_List from this row. If
                    // it throws, the Add is skipped and control goes to the catch, so this row is
                    // left out.
                    St.String2List_InternalConversion();
                    // Added only after the conversion succeeds, so every entry in Times has been
                    // through String2List_InternalConversion.
                    Times.Add(St);
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads preferred starting times for subactivities. Rows are matched by component number,
        /// teacher, students, subject and activity tag.
        /// </summary>
        private List<ConstraintSubactivitiesPreferredStartingTimes> Get_Time_ConstraintSubactivitiesPreferredStartingTimes(
            )
        {
            List<ConstraintSubactivitiesPreferredStartingTimes> Times = new List<ConstraintSubactivitiesPreferredStartingTimes>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // The select lists eight columns, and each one is read by name in the initializer
                // below, so adding or renaming a column means changing both places.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Component_Number, Teacher, Students, Subject, Activity_Tag, Number_of_Preferred_Starting_Times, Preferred_Starting_Time_List",
                                                                "from Time_ConstraintSubactivitiesPreferredStartingTimes",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Students is resolved with EntityType.STUDENT and Subject with
                    // EntityType.SUBJECT. Teacher and Activity_Tag are stored as the raw column
                    // text, and Component_Number is parsed as an integer.
                    ConstraintSubactivitiesPreferredStartingTimes St = new ConstraintSubactivitiesPreferredStartingTimes
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Component_Number = Convert.ToInt32(Reader["Component_Number"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Subject = GMETHOD.EntityID2Entity(Reader["Subject"].ToString(), GMETHOD.EntityType.SUBJECT),
                        Activity_Tag = Reader["Activity_Tag"].ToString(),
                        Number_of_Preferred_Starting_Times = Convert.ToInt32(Reader["Number_of_Preferred_Starting_Times"].ToString()),
                        Preferred_Starting_Time_List = Reader["Preferred_Starting_Time_List"].ToString()
                    };
                    // Called only once all eight properties are set, including
                    // Preferred_Starting_Time_List, so it works on this row's complete data.
                    St.String2List_InternalConversion();
                    Times.Add(St);
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads preferred time slots for subactivities. The column layout mirrors the
        /// starting-times reader except for the count and list columns.
        /// </summary>
        private List<ConstraintSubactivitiesPreferredTimeSlots> Get_Time_ConstraintSubactivitiesPreferredTimeSlots(
            )
        {
            List<ConstraintSubactivitiesPreferredTimeSlots> Times = new List<ConstraintSubactivitiesPreferredTimeSlots>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // The count column is Number_of_Preferred_Time_Slots while the list column is
                // Preferred_TimeSlot_List; the two spellings differ and must be kept exactly as
                // written.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Component_Number, Teacher, Students, Subject, Activity_Tag, Number_of_Preferred_Time_Slots, Preferred_TimeSlot_List",
                                                                "from Time_ConstraintSubactivitiesPreferredTimeSlots",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Entity columns are resolved the same way as in the starting-times reader:
                    // students and subject through EntityID2Entity, teacher and activity tag as
                    // text.
                    ConstraintSubactivitiesPreferredTimeSlots St = new ConstraintSubactivitiesPreferredTimeSlots
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Component_Number = Convert.ToInt32(Reader["Component_Number"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Students = GMETHOD.EntityID2Entity(Reader["Students"].ToString(), GMETHOD.EntityType.STUDENT),
                        Subject = GMETHOD.EntityID2Entity(Reader["Subject"].ToString(), GMETHOD.EntityType.SUBJECT),
                        Activity_Tag = Reader["Activity_Tag"].ToString(),
                        Number_of_Preferred_Time_Slots = Convert.ToInt32(Reader["Number_of_Preferred_Time_Slots"].ToString()),
                        Preferred_TimeSlot_List = Reader["Preferred_TimeSlot_List"].ToString()
                    };
                    // Runs before the Add for the same reason as in the starting-times reader: an
                    // exception here leaves this row out and sends control to the catch.
                    St.String2List_InternalConversion();
                    Times.Add(St);
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-teacher, per-activity-tag limits on continuous hours.
        /// </summary>
        private List<ConstraintTeacherActivityTagMaxHoursContinuously> Get_Time_ConstraintTeacherActivityTagMaxHoursContinuously(
            )
        {
            List<ConstraintTeacherActivityTagMaxHoursContinuously> Times = new List<ConstraintTeacherActivityTagMaxHoursContinuously>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Activity_Tag, Maximum_Hours_Continuously",
                                                                "from Time_ConstraintTeacherActivityTagMaxHoursContinuously",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Neither Teacher nor Activity_Tag goes through EntityID2Entity here; both
                    // keep the exact text stored in the row.
                    Times.Add(new ConstraintTeacherActivityTagMaxHoursContinuously
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Activity_Tag = Reader["Activity_Tag"].ToString(),
                        Maximum_Hours_Continuously = Convert.ToInt32(Reader["Maximum_Hours_Continuously"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Same layout as the previous reader, but reads Maximum_Hours_Daily from the daily table.
        /// </summary>
        private List<ConstraintTeacherActivityTagMaxHoursDaily> Get_Time_ConstraintTeacherActivityTagMaxHoursDaily(
            )
        {
            List<ConstraintTeacherActivityTagMaxHoursDaily> Times = new List<ConstraintTeacherActivityTagMaxHoursDaily>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Activity_Tag, Maximum_Hours_Daily",
                                                                "from Time_ConstraintTeacherActivityTagMaxHoursDaily",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // A NULL in Maximum_Hours_Daily or Weight_Percentage produces an empty string
                    // and a FormatException, handled by the catch.
                    Times.Add(new ConstraintTeacherActivityTagMaxHoursDaily
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Activity_Tag = Reader["Activity_Tag"].ToString(),
                        Maximum_Hours_Daily = Convert.ToInt32(Reader["Maximum_Hours_Daily"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads teacher limits on the number of days per week that fall inside an hour interval.
        /// </summary>
        private List<ConstraintTeacherIntervalMaxDaysPerWeek> Get_Time_ConstraintTeacherIntervalMaxDaysPerWeek(
            )
        {
            List<ConstraintTeacherIntervalMaxDaysPerWeek> Times = new List<ConstraintTeacherIntervalMaxDaysPerWeek>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Interval_Start_HourID and Interval_End_HourID are read as separate columns, and
                // this method does not check that the start comes before the end.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Interval_Start_HourID, Interval_End_HourID, Max_Days_Per_Week",
                                                                "from Time_ConstraintTeacherIntervalMaxDaysPerWeek",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Both interval bounds are resolved with EntityType.HOUR, while Teacher stays
                    // as raw text.
                    Times.Add(new ConstraintTeacherIntervalMaxDaysPerWeek
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Interval_Start_HourID = GMETHOD.EntityID2Entity(Reader["Interval_Start_HourID"].ToString(), GMETHOD.EntityType.HOUR),
                        Interval_End_HourID = GMETHOD.EntityID2Entity(Reader["Interval_End_HourID"].ToString(), GMETHOD.EntityType.HOUR),
                        Max_Days_Per_Week = Convert.ToInt32(Reader["Max_Days_Per_Week"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads a single Max_Days_Per_Week limit per teacher, with no interval.
        /// </summary>
        private List<ConstraintTeacherMaxDaysPerWeek> Get_Time_ConstraintTeacherMaxDaysPerWeek(
            )
        {
            List<ConstraintTeacherMaxDaysPerWeek> Times = new List<ConstraintTeacherMaxDaysPerWeek>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Max_Days_Per_Week",
                                                                "from Time_ConstraintTeacherMaxDaysPerWeek",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Max_Days_Per_Week goes through the same text-then-integer conversion as the
                    // weight, so a value such as "5" becomes 5.
                    Times.Add(new ConstraintTeacherMaxDaysPerWeek
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Max_Days_Per_Week = Convert.ToInt32(Reader["Max_Days_Per_Week"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-day gap limits. It uses the same column names as the per-week reader but a
        /// different table.
        /// </summary>
        private List<ConstraintTeacherMaxGapsPerDay> Get_Time_ConstraintTeacherMaxGapsPerDay(
            )
        {
            List<ConstraintTeacherMaxGapsPerDay> Times = new List<ConstraintTeacherMaxGapsPerDay>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Max_Gaps here comes from Time_ConstraintTeacherMaxGapsPerDay. Changing this
                // table name does not affect the per-week reader.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Max_Gaps",
                                                                "from Time_ConstraintTeacherMaxGapsPerDay",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    Times.Add(new ConstraintTeacherMaxGapsPerDay
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Max_Gaps = Convert.ToInt32(Reader["Max_Gaps"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-week gap limits. Its row mapping is identical to the per-day reader, and only
        /// the table and result type differ.
        /// </summary>
        private List<ConstraintTeacherMaxGapsPerWeek> Get_Time_ConstraintTeacherMaxGapsPerWeek(
            )
        {
            List<ConstraintTeacherMaxGapsPerWeek> Times = new List<ConstraintTeacherMaxGapsPerWeek>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                // Max_Gaps here comes from Time_ConstraintTeacherMaxGapsPerWeek. Because the
                // select text is otherwise the same as the per-day reader, the table name is the
                // only thing telling the two apart.
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Max_Gaps",
                                                                "from Time_ConstraintTeacherMaxGapsPerWeek",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    Times.Add(new ConstraintTeacherMaxGapsPerWeek
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Max_Gaps = Convert.ToInt32(Reader["Max_Gaps"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-teacher continuous-hour limits without an activity tag.
        /// </summary>
        private List<ConstraintTeacherMaxHoursContinuously> Get_Time_ConstraintTeacherMaxHoursContinuously(
            )
        {
            List<ConstraintTeacherMaxHoursContinuously> Times = new List<ConstraintTeacherMaxHoursContinuously>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Maximum_Hours_Continuously",
                                                                "from Time_ConstraintTeacherMaxHoursContinuously",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Only three columns are mapped. Teacher text is kept as stored, and the other
                    // two are parsed as integers.
                    Times.Add(new ConstraintTeacherMaxHoursContinuously
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Maximum_Hours_Continuously = Convert.ToInt32(Reader["Maximum_Hours_Continuously"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-teacher daily hour limits without an activity tag.
        /// </summary>
        private List<ConstraintTeacherMaxHoursDaily> Get_Time_ConstraintTeacherMaxHoursDaily(
            )
        {
            List<ConstraintTeacherMaxHoursDaily> Times = new List<ConstraintTeacherMaxHoursDaily>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Maximum_Hours_Daily",
                                                                "from Time_ConstraintTeacherMaxHoursDaily",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Maximum_Hours_Daily is parsed the same way as in the student and
                    // activity-tag daily readers.
                    Times.Add(new ConstraintTeacherMaxHoursDaily
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Maximum_Hours_Daily = Convert.ToInt32(Reader["Maximum_Hours_Daily"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        /// <summary>
        /// Reads per-teacher minimum days per week. It is the last reader here and follows the same
        /// connect, query, map and disconnect sequence.
        /// </summary>
        private List<ConstraintTeacherMinDaysPerWeek> Get_Time_ConstraintTeacherMinDaysPerWeek(
            )
        {
            List<ConstraintTeacherMinDaysPerWeek> Times = new List<ConstraintTeacherMinDaysPerWeek>();
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return Times;
            }
            try
            {
                System.Data.SqlClient.SqlDataReader Reader = DataReaderSolution(
                                                                string.Format("{0}\n{1}\n{2}",
                                                                "select Weight_Percentage, Teacher, Minimum_Days_Per_Week",
                                                                "from Time_ConstraintTeacherMinDaysPerWeek",
                                                                "where FK_TimetableID = " + GMETHOD.g_nTimetableID
                                                                ));
                while (Reader.Read())
                {
                    // Minimum_Days_Per_Week is parsed with Convert.ToInt32. Text outside the int
                    // range throws OverflowException and ends the loop in the catch.
                    Times.Add(new ConstraintTeacherMinDaysPerWeek
                    {
                        Weight_Percentage = Convert.ToInt32(Reader["Weight_Percentage"].ToString()),
                        Teacher = Reader["Teacher"].ToString(),
                        Minimum_Days_Per_Week = Convert.ToInt32(Reader["Minimum_Days_Per_Week"].ToString())
                    });
                }
                DisconnectDatabase();
            }
            catch (Exception Ex)
            {
                // As in every reader here, the connection is released before WarningSolution runs,
                // and the rows read so far are returned.
                DisconnectDatabase();
                WarningSolution(Ex);
            }
            return Times;
        }
        #endregion Actions
    }
}
