/*
 * Reads the teacher and activity time constraints of the current timetable from the database and
 * turns them into lists of constraint objects. Each private reader follows the same steps. It
 * opens a connection with ConnectDatabase and runs one select through DataReaderSolution, filtered
 * by GMETHOD.g_nTimetableID. It then converts the column text of each row into one object and
 * calls DisconnectDatabase. No failure reaches the caller. A connection that cannot be opened is
 * passed to ConnectionFailureSolution, and an exception during the query or the conversion is
 * passed to WarningSolution; in both cases the method returns the list built so far.
 * GMETHOD.g_nTimetableID must hold the wanted timetable before any of these methods runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TimeTableLinking.Globals;
using TimeTableLinking.Utility;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        
        #region Get_Time_ConstraintTeacherMinHoursDaily
        /// <summary>
        /// Loads the minimum-daily-hours constraints set for single teachers, one object per
        /// matching row of Time_ConstraintTeacherMinHoursDaily. If the connection fails it returns
        /// an empty list. If a row fails to convert it returns only the rows read before that row.
        /// </summary>
        private List<ConstraintTeacherMinHoursDaily> Get_Time_ConstraintTeacherMinHoursDaily()
        {
            // The list is created before connecting, so every exit path returns a non-null list,
            // including a failed connection.
            List<ConstraintTeacherMinHoursDaily> time_ConstraintTeacherMinHoursDaily_List = new List<ConstraintTeacherMinHoursDaily>();
            // Declared outside the try but assigned and read only inside it, so any failure from
            // DataReaderSolution or Read also lands in the catch.
            SqlDataReader sqlSolution;
 
            // The query runs only when ConnectDatabase returns true. Otherwise nothing is read and
            // the caller receives the empty list from above.
            if (ConnectDatabase())
            {
                try
                {
                    // The timetable ID is joined into the SQL text, so the query uses whatever
                    // value GMETHOD.g_nTimetableID holds at the moment of the call. There is no
                    // ORDER BY, so the list order is whatever order the reader yields.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Teacher, Minimum_Hours_Daily, Allow_Empty_Days "
                            + "from Time_ConstraintTeacherMinHoursDaily "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    // Read moves forward one row per pass and returns false after the last row.
                    // With zero matching rows the loop body never runs and the list stays empty
                    // without any error.
                    while (sqlSolution.Read())
                    {
                        // Every column is read as text and then converted. For example,
                        // Weight_Percentage "95" becomes 95 and Minimum_Hours_Daily "3" becomes 3.
                        // Convert.ToBoolean accepts only "True" or "False" in any case, so
                        // Allow_Empty_Days text such as "1" throws FormatException. A NULL or
                        // non-numeric value in a numeric column also makes Convert.ToInt32 throw.
                        time_ConstraintTeacherMinHoursDaily_List.Add(new ConstraintTeacherMinHoursDaily(){
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Teacher = sqlSolution["Teacher"].ToString(),
                            Minimum_Hours_Daily = Convert.ToInt32(sqlSolution["Minimum_Hours_Daily"].ToString()),
                            Allow_Empty_Days = Convert.ToBoolean(sqlSolution["Allow_Empty_Days"].ToString())
                        });
                    }

                    // DisconnectDatabase sits inside the try, so it only runs when every row
                    // converted. After an exception the catch disconnects and reports it.
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    // The catch disconnects first, because the loop may have stopped partway
                    // through and the connection is still open.
                    DisconnectDatabase();
                    // The exception is reported and not rethrown, so control goes on to the
                    // return. For example, if the third row fails to convert, the caller gets a
                    // list holding the first two rows.
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            // The same list is returned on success, on connection failure (empty) and after a
            // caught exception (partial).
            return time_ConstraintTeacherMinHoursDaily_List;
        }
        #endregion

        #region Get_Time_ConstraintTeacherNotAvailableTimes
        /// <summary>
        /// Loads the unavailable-times constraints for single teachers. Unlike the other readers
        /// here, each object gets an extra conversion call after its properties are set and before
        /// it joins the list.
        /// </summary>
        private List<ConstraintTeacherNotAvailableTimes> Get_Time_ConstraintTeacherNotAvailableTimes()
        {
            List<ConstraintTeacherNotAvailableTimes> time_ConstraintTeacherNotAvailableTimes_List = new List<ConstraintTeacherNotAvailableTimes>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Not_Available_Time_List arrives as one text column.
                    // Number_of_Not_Available_Times is read separately, and nothing in this method
                    // checks one against the other.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Teacher, Number_of_Not_Available_Times, Not_Available_Time_List " 
                            + "from Time_ConstraintTeacherNotAvailableTimes "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // The object is first built with the list column still in its raw text
                        // form.
                        ConstraintTeacherNotAvailableTimes constraint = new ConstraintTeacherNotAvailableTimes() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Teacher = sqlSolution["Teacher"].ToString(),
                            Number_of_Not_Available_Times = Convert.ToInt32(sqlSolution["Number_of_Not_Available_Times"].ToString()),
                            Not_Available_Time_List = sqlSolution["Not_Available_Time_List"].ToString()
                        };
                        // This runs after every property is assigned and before Add. If it throws,
                        // this row is left out of the list and control moves to the catch, which
                        // keeps the rows already added.
                        constraint.String2List_InternalConversion();
                        // A row is added only after both its field conversions and
                        // String2List_InternalConversion have succeeded.
                        time_ConstraintTeacherNotAvailableTimes_List.Add(constraint);
                    }

                    // When any row or list conversion throws, the catch disconnects instead.
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeacherNotAvailableTimes_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersActivityTagMaxHoursContinuously
        /// <summary>
        /// Loads the max-continuous-hours constraints keyed by activity tag. No teacher column is
        /// selected, so each object carries only a weight, an Activity_Tag and a limit.
        /// </summary>
        private List<ConstraintTeachersActivityTagMaxHoursContinuously> Get_Time_ConstraintTeachersActivityTagMaxHoursContinuously()
        {
            List<ConstraintTeachersActivityTagMaxHoursContinuously> time_ConstraintTeachersActivityTagMaxHoursContinuously_List = new List<ConstraintTeachersActivityTagMaxHoursContinuously>();
            SqlDataReader sqlSolution;
 
            if (ConnectDatabase())
            {
                try
                {
                    // Same timetable filter as the other readers. Only these three columns are
                    // fetched from the table.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Activity_Tag, Maximum_Hours_Continuously "
                            + "from Time_ConstraintTeachersActivityTagMaxHoursContinuously "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // Activity_Tag is kept as the text read from the reader, so it never fails
                        // to convert. Only Weight_Percentage and Maximum_Hours_Continuously can
                        // throw here.
                        time_ConstraintTeachersActivityTagMaxHoursContinuously_List.Add(new ConstraintTeachersActivityTagMaxHoursContinuously() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Activity_Tag = sqlSolution["Activity_Tag"].ToString(),
                            Maximum_Hours_Continuously = Convert.ToInt32(sqlSolution["Maximum_Hours_Continuously"].ToString())
                        });
                    }

                    // This disconnect runs only when the loop finishes without an exception. The
                    // catch below covers every other outcome.
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersActivityTagMaxHoursContinuously_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersActivityTagMaxHoursDaily
        /// <summary>
        /// Loads the max-daily-hours constraints keyed by activity tag. Its query and conversion
        /// match the continuous-hours reader above, except for the table and the limit column.
        /// </summary>
        private List<ConstraintTeachersActivityTagMaxHoursDaily> Get_Time_ConstraintTeachersActivityTagMaxHoursDaily()
        {
            List<ConstraintTeachersActivityTagMaxHoursDaily> time_ConstraintTeachersActivityTagMaxHoursDaily_List = new List<ConstraintTeachersActivityTagMaxHoursDaily>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Reads Maximum_Hours_Daily from
                    // Time_ConstraintTeachersActivityTagMaxHoursDaily for the current timetable
                    // only.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Activity_Tag, Maximum_Hours_Daily " 
                            + "from Time_ConstraintTeachersActivityTagMaxHoursDaily " 
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // For example, a row with "100", "Lab" and "4" becomes Weight_Percentage
                        // 100, Activity_Tag "Lab" and Maximum_Hours_Daily 4.
                        time_ConstraintTeachersActivityTagMaxHoursDaily_List.Add(new ConstraintTeachersActivityTagMaxHoursDaily() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Activity_Tag = sqlSolution["Activity_Tag"].ToString(),
                            Maximum_Hours_Daily = Convert.ToInt32(sqlSolution["Maximum_Hours_Daily"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersActivityTagMaxHoursDaily_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersIntervalMaxDaysPerWeek
        /// <summary>
        /// Loads the constraints that limit how many days per week fall within an hour interval. It
        /// is the only reader here that turns stored hour IDs into other values through GMETHOD.
        /// </summary>
        private List<ConstraintTeachersIntervalMaxDaysPerWeek> Get_Time_ConstraintTeachersIntervalMaxDaysPerWeek()
        {
            List<ConstraintTeachersIntervalMaxDaysPerWeek> time_ConstraintTeachersIntervalMaxDaysPerWeek_List = new List<ConstraintTeachersIntervalMaxDaysPerWeek>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // The start and end of the interval are stored as hour IDs, and the max-days
                    // limit is stored as a number.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Interval_Start_HourID, Interval_End_HourID, Max_Days_Per_Week "
                            + "from Time_ConstraintTeachersIntervalMaxDaysPerWeek "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // The hour IDs are not parsed as numbers. Their text is passed to
                        // GMETHOD.EntityID2Entity with EntityType.HOUR, and whatever it returns is
                        // stored. An exception from that lookup is caught like any conversion
                        // error. Nothing here checks that the start hour comes before the end
                        // hour.
                        time_ConstraintTeachersIntervalMaxDaysPerWeek_List.Add(new ConstraintTeachersIntervalMaxDaysPerWeek() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Interval_Start_HourID = GMETHOD.EntityID2Entity(sqlSolution["Interval_Start_HourID"].ToString(), GMETHOD.EntityType.HOUR),
                            Interval_End_HourID = GMETHOD.EntityID2Entity(sqlSolution["Interval_End_HourID"].ToString(), GMETHOD.EntityType.HOUR),
                            Max_Days_Per_Week = Convert.ToInt32(sqlSolution["Max_Days_Per_Week"].ToString())
                        });       
                    }

                    // The connection closes only after every interval row has been resolved
                    // through EntityID2Entity.
                    DisconnectDatabase();  
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersIntervalMaxDaysPerWeek_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMaxDaysPerWeek
        /// <summary>
        /// Loads the max-days-per-week constraints that have no teacher or tag column. Each row
        /// gives just a weight and a limit.
        /// </summary>
        private List<ConstraintTeachersMaxDaysPerWeek> Get_Time_ConstraintTeachersMaxDaysPerWeek()
        {
            List<ConstraintTeachersMaxDaysPerWeek> time_ConstraintTeachersMaxDaysPerWeek_List = new List<ConstraintTeachersMaxDaysPerWeek>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Only two columns are selected, so each object has only these two properties
                    // set here.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Max_Days_Per_Week "
                        + "from Time_ConstraintTeachersMaxDaysPerWeek "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // For example, "80" and "5" become Weight_Percentage 80 and
                        // Max_Days_Per_Week 5. A NULL in either column makes the conversion throw.
                        time_ConstraintTeachersMaxDaysPerWeek_List.Add(new ConstraintTeachersMaxDaysPerWeek() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Max_Days_Per_Week = Convert.ToInt32(sqlSolution["Max_Days_Per_Week"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMaxDaysPerWeek_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMaxGapsPerDay
        /// <summary>
        /// Loads the max-gaps-per-day constraints with no teacher column. This reader and the
        /// per-week reader below select the same column names and differ only in table and result
        /// type.
        /// </summary>
        private List<ConstraintTeachersMaxGapsPerDay> Get_Time_ConstraintTeachersMaxGapsPerDay()
        {
            List<ConstraintTeachersMaxGapsPerDay> time_ConstraintTeachersMaxGapsPerDay_List = new List<ConstraintTeachersMaxGapsPerDay>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Max_Gaps is read from Time_ConstraintTeachersMaxGapsPerDay. Only the table
                    // name ties this value to a day.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Max_Gaps "
                        + "from Time_ConstraintTeachersMaxGapsPerDay "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // The gap limit is converted to an int exactly as read. Zero and negative
                        // numbers pass through unchanged, because no range check is made here.
                        time_ConstraintTeachersMaxGapsPerDay_List.Add(new ConstraintTeachersMaxGapsPerDay() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Max_Gaps = Convert.ToInt32(sqlSolution["Max_Gaps"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMaxGapsPerDay_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMaxGapsPerWeek
        /// <summary>
        /// Loads the max-gaps-per-week constraints with no teacher column. Its body matches the
        /// per-day reader except for the table and the type built.
        /// </summary>
        private List<ConstraintTeachersMaxGapsPerWeek> Get_Time_ConstraintTeachersMaxGapsPerWeek()
        {
            List<ConstraintTeachersMaxGapsPerWeek> time_ConstraintTeachersMaxGapsPerWeek_List = new List<ConstraintTeachersMaxGapsPerWeek>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Same column name Max_Gaps, but read from the per-week table, so a value such
                    // as 6 is treated as a weekly limit only because of where it came from.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Max_Gaps "
                        + "from Time_ConstraintTeachersMaxGapsPerWeek "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // Each row becomes one ConstraintTeachersMaxGapsPerWeek. Rows are not
                        // merged or deduplicated, so two identical rows give two objects.
                        time_ConstraintTeachersMaxGapsPerWeek_List.Add(new ConstraintTeachersMaxGapsPerWeek() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Max_Gaps = Convert.ToInt32(sqlSolution["Max_Gaps"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMaxGapsPerWeek_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMaxHoursContinuously
        /// <summary>
        /// Loads the max-continuous-hours constraints with no teacher or tag column. Each row
        /// yields a weight and Maximum_Hours_Continuously.
        /// </summary>
        private List<ConstraintTeachersMaxHoursContinuously> Get_Time_ConstraintTeachersMaxHoursContinuously()
        {
            List<ConstraintTeachersMaxHoursContinuously> time_ConstraintTeachersMaxHoursContinuously_List = new List<ConstraintTeachersMaxHoursContinuously>();
            SqlDataReader sqlSolution;
 
            if (ConnectDatabase())
            {
                try
                {
                    // Reads the same limit column name as the activity-tag reader above, but from
                    // a table without an Activity_Tag column.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Maximum_Hours_Continuously "
                            + "from Time_ConstraintTeachersMaxHoursContinuously "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // Both values must be integer text. For example, "3.5" or an empty value
                        // throws FormatException and ends the read in the catch.
                        time_ConstraintTeachersMaxHoursContinuously_List.Add(new ConstraintTeachersMaxHoursContinuously() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Maximum_Hours_Continuously = Convert.ToInt32(sqlSolution["Maximum_Hours_Continuously"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMaxHoursContinuously_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMaxHoursDaily
        /// <summary>
        /// Loads the max-daily-hours constraints with no teacher or tag column, one object per row
        /// of the current timetable.
        /// </summary>
        private List<ConstraintTeachersMaxHoursDaily> Get_Time_ConstraintTeachersMaxHoursDaily()
        {
            List<ConstraintTeachersMaxHoursDaily> time_ConstraintTeachersMaxHoursDaily_List = new List<ConstraintTeachersMaxHoursDaily>();
            SqlDataReader sqlSolution;
 
            if (ConnectDatabase())
            {
                try
                {
                    // Only the weight and Maximum_Hours_Daily are selected.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Maximum_Hours_Daily "
                            + "from Time_ConstraintTeachersMaxHoursDaily "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // For example, "100" and "6" become Weight_Percentage 100 and
                        // Maximum_Hours_Daily 6.
                        time_ConstraintTeachersMaxHoursDaily_List.Add(new ConstraintTeachersMaxHoursDaily() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Maximum_Hours_Daily = Convert.ToInt32(sqlSolution["Maximum_Hours_Daily"].ToString())
                        });
                    }

                    // As in every reader here, the disconnect sits after the loop so that the
                    // reader is fully drained before the connection closes.
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMaxHoursDaily_List;
        }
        #endregion
        
        #region Get_Time_ConstraintTeachersMinDaysPerWeek
        /// <summary>
        /// Loads the minimum-days-per-week constraints with no teacher column. Each row yields a
        /// weight and Minimum_Days_Per_Week.
        /// </summary>
        private List<ConstraintTeachersMinDaysPerWeek> Get_Time_ConstraintTeachersMinDaysPerWeek()
        {
            List<ConstraintTeachersMinDaysPerWeek> time_ConstraintTeachersMinDaysPerWeek_List = new List<ConstraintTeachersMinDaysPerWeek>();
            SqlDataReader sqlSolution;
 
            if (ConnectDatabase())
            {
                try
                {
                    // Filters by the current timetable ID. No other condition limits the rows.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Minimum_Days_Per_Week "
                            + "from Time_ConstraintTeachersMinDaysPerWeek "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // No check here ties this minimum to the max-days rows read by the other
                        // reader, so contradictory rows are both loaded.
                        time_ConstraintTeachersMinDaysPerWeek_List.Add(new ConstraintTeachersMinDaysPerWeek() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Minimum_Days_Per_Week = Convert.ToInt32(sqlSolution["Minimum_Days_Per_Week"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMinDaysPerWeek_List;
        }
        #endregion

        #region Get_Time_ConstraintTeachersMinHoursDaily
        /// <summary>
        /// Loads the minimum-daily-hours constraints with no teacher column. It matches the
        /// per-teacher reader at the top of the file, minus the Teacher column.
        /// </summary>
        private List<ConstraintTeachersMinHoursDaily> Get_Time_ConstraintTeachersMinHoursDaily()
        {
            List<ConstraintTeachersMinHoursDaily> time_ConstraintTeachersMinHoursDaily_List = new List<ConstraintTeachersMinHoursDaily>();
            SqlDataReader sqlSolution;
 
            if (ConnectDatabase())
            {
                try
                {
                    // Selects the same three value columns as Time_ConstraintTeacherMinHoursDaily,
                    // but from the table without a teacher column.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, Minimum_Hours_Daily, Allow_Empty_Days "
                            + "from Time_ConstraintTeachersMinHoursDaily "
                            + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // Allow_Empty_Days follows the same Convert.ToBoolean rule as in the
                        // per-teacher reader, so only "True" or "False" text converts without
                        // throwing.
                        time_ConstraintTeachersMinHoursDaily_List.Add(new ConstraintTeachersMinHoursDaily() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            Minimum_Hours_Daily = Convert.ToInt32(sqlSolution["Minimum_Hours_Daily"].ToString()),
                            Allow_Empty_Days = Convert.ToBoolean(sqlSolution["Allow_Empty_Days"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTeachersMinHoursDaily_List;
        }
        #endregion
        
        #region Get_Time_ConstraintThreeActivitiesGrouped
        /// <summary>
        /// Loads the constraints that link three activities by ID, one object per row. Each of the
        /// three IDs is converted separately.
        /// </summary>
        private List<ConstraintThreeActivitiesGrouped> Get_Time_ConstraintThreeActivitiesGrouped()
        {
            List<ConstraintThreeActivitiesGrouped> time_ConstraintThreeActivitiesGrouped_List = new List<ConstraintThreeActivitiesGrouped>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // The three activity IDs are read as separate columns, in first, second and
                    // third order.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, First_Activity_Id, Second_Activity_Id, Third_Activity_Id "
                        + "from Time_ConstraintThreeActivitiesGrouped "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // Each ID becomes an int as read. Nothing checks whether the IDs are
                        // distinct or refer to existing activities. For example, "12", "12" and
                        // "14" are loaded as they stand.
                        time_ConstraintThreeActivitiesGrouped_List.Add(new ConstraintThreeActivitiesGrouped() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            First_Activity_Id = Convert.ToInt32(sqlSolution["First_Activity_Id"].ToString()),
                            Second_Activity_Id = Convert.ToInt32(sqlSolution["Second_Activity_Id"].ToString()),
                            Third_Activity_Id = Convert.ToInt32(sqlSolution["Third_Activity_Id"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintThreeActivitiesGrouped_List;
        }
        #endregion

        #region Get_Time_ConstraintTwoActivitiesConsecutive
        /// <summary>
        /// Loads the constraints that link two activities as consecutive. Its shape matches the two
        /// readers below; only the table and result type differ.
        /// </summary>
        private List<ConstraintTwoActivitiesConsecutive> Get_Time_ConstraintTwoActivitiesConsecutive()
        {
            List<ConstraintTwoActivitiesConsecutive> time_ConstraintTwoActivitiesConsecutive_List = new List<ConstraintTwoActivitiesConsecutive>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Selects the weight and the two activity ID columns from
                    // Time_ConstraintTwoActivitiesConsecutive.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, First_Activity_Id, Second_Activity_Id "
                        + "from Time_ConstraintTwoActivitiesConsecutive "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // The two IDs keep their column roles: the first column fills
                        // First_Activity_Id and the second fills Second_Activity_Id, with no
                        // swapping or sorting.
                        time_ConstraintTwoActivitiesConsecutive_List.Add(new ConstraintTwoActivitiesConsecutive() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            First_Activity_Id = Convert.ToInt32(sqlSolution["First_Activity_Id"].ToString()),
                            Second_Activity_Id = Convert.ToInt32(sqlSolution["Second_Activity_Id"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTwoActivitiesConsecutive_List;
        }
        #endregion

        #region Get_Time_ConstraintTwoActivitiesGrouped
        /// <summary>
        /// Loads the constraints that link two activities as grouped, one object per matching row.
        /// </summary>
        private List<ConstraintTwoActivitiesGrouped> Get_Time_ConstraintTwoActivitiesGrouped()
        {
            List<ConstraintTwoActivitiesGrouped> time_ConstraintTwoActivitiesGrouped_List = new List<ConstraintTwoActivitiesGrouped>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Same column list as the consecutive reader, but read from
                    // Time_ConstraintTwoActivitiesGrouped.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, First_Activity_Id, Second_Activity_Id "
                        + "from Time_ConstraintTwoActivitiesGrouped "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // A failed ID conversion stops this reader only. Lists returned by the
                        // other readers are unaffected, since each reader opens and closes its own
                        // connection.
                        time_ConstraintTwoActivitiesGrouped_List.Add(new ConstraintTwoActivitiesGrouped() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            First_Activity_Id = Convert.ToInt32(sqlSolution["First_Activity_Id"].ToString()),
                            Second_Activity_Id = Convert.ToInt32(sqlSolution["Second_Activity_Id"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            return time_ConstraintTwoActivitiesGrouped_List;
        }
        #endregion

        #region Get_Time_ConstraintTwoActivitiesOrdered
        /// <summary>
        /// Loads the constraints that link two activities as ordered, one object per matching row.
        /// </summary>
        private List<ConstraintTwoActivitiesOrdered> Get_Time_ConstraintTwoActivitiesOrdered()
        {
            List<ConstraintTwoActivitiesOrdered> time_ConstraintTwoActivitiesOrdered_List = new List<ConstraintTwoActivitiesOrdered>();
            SqlDataReader sqlSolution;

            if (ConnectDatabase())
            {
                try
                {
                    // Reads from Time_ConstraintTwoActivitiesOrdered with the same timetable
                    // filter and columns as the other two-activity readers.
                    sqlSolution = DataReaderSolution("select Weight_Percentage, First_Activity_Id, Second_Activity_Id "
                        + "from Time_ConstraintTwoActivitiesOrdered "
                        + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);
                    while (sqlSolution.Read())
                    {
                        // The pair is stored in column order. For example, "7" then "9" gives
                        // First_Activity_Id 7 and Second_Activity_Id 9, and no step here reverses
                        // them.
                        time_ConstraintTwoActivitiesOrdered_List.Add(new ConstraintTwoActivitiesOrdered() {
                            Weight_Percentage = Convert.ToInt32(sqlSolution["Weight_Percentage"].ToString()),
                            First_Activity_Id = Convert.ToInt32(sqlSolution["First_Activity_Id"].ToString()),
                            Second_Activity_Id = Convert.ToInt32(sqlSolution["Second_Activity_Id"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
                ConnectionFailureSolution();
 
            // As in every reader in this file, the caller gets a list even after a failure, so an
            // empty result can mean no rows, a failed connection or a failure on the first row.
            return time_ConstraintTwoActivitiesOrdered_List;
        }
        #endregion
         
    }
}
