/*
 * Loads the student-related time constraints for the current timetable from SQL Server into typed
 * constraint lists, with one private reader method per constraint table. Every reader follows the
 * same sequence: it opens the connection with ConnectDatabase, runs a three-line select through
 * DataReaderSolution filtered by GMETHOD.g_nTimetableID, maps each row onto a new constraint
 * object and then calls DisconnectDatabase. Integer and boolean columns are converted from their
 * string form. Student set and hour columns are passed to GMETHOD.EntityID2Entity with the
 * matching entity type. A failed connection is reported through ConnectionFailureSolution and any
 * exception during the read through WarningSolution, never thrown, so each method always returns a
 * list, possibly empty or only partly filled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{   
    /// <summary>
    /// Get method.
    /// </summary>
    partial class Server_Timetable
    {
        #region Time Constraints
        /// <summary>
        /// Reads each row of the whole-students activity-tag continuous-hours table for the current
        /// timetable. Each row yields one constraint holding a weight, a tag and an hour limit. No
        /// students column is selected here, unlike the StudentsSet variant further down.
        /// </summary>
        private List<ConstraintStudentsActivityTagMaxHoursContinuously> Get_Time_ConstraintStudentsActivityTagMaxHoursContinuously()
        {
            // The list is created before the connection attempt, so the method returns an empty
            // list rather than null when connecting fails or the table has no rows for this
            // timetable.
            List<ConstraintStudentsActivityTagMaxHoursContinuously> constraintStudentsActivityTagMaxHoursContinuouslys = new List<ConstraintStudentsActivityTagMaxHoursContinuously>();

            // Each reader calls ConnectDatabase on entry and DisconnectDatabase before it leaves
            // the try or the catch, so no reader depends on another having connected first.
            bool b_connectDatabase = ConnectDatabase();
            // On a false result the try block is skipped entirely and only
            // ConnectionFailureSolution runs, so no query is sent.
            if (b_connectDatabase == true)
            {
                try
                {
                    // The three fragments are joined with newline separators into one statement.
                    // The timetable ID is appended as text, so with g_nTimetableID = 7 the last
                    // line reads where FK_TimetableID = 7 and only that timetable's rows come
                    // back.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Activity_Tag, Maximum_Hours_Continuously",
                        "from Time_ConstraintStudentsActivityTagMaxHoursContinuously",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    // Read returns false once the rows run out, so an empty result set skips the
                    // body and leaves the list empty.
                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Column names in the indexer must match the select list exactly; a name
                        // missing from the query makes the reader throw, which lands in the catch
                        // below. Integers pass through ToString and Convert.ToInt32, so a stored
                        // 90 becomes 90. A NULL column becomes an empty string, and
                        // Convert.ToInt32 then throws a FormatException, which ends the loop
                        // early.
                        constraintStudentsActivityTagMaxHoursContinuouslys.Add(new ConstraintStudentsActivityTagMaxHoursContinuously
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Activity_Tag = SQLReader["Activity_Tag"].ToString(),
                            Maximum_Hours_Continuously = Convert.ToInt32(SQLReader["Maximum_Hours_Continuously"].ToString()),
                        });
                    }                    

                    // Closes the connection on the success path. It sits after the loop so every
                    // row has been copied into the list before the connection is released.
                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    // The disconnect runs before WarningSolution, so the connection is closed even
                    // when the read fails partway through. Rows added before the failure stay in
                    // the returned list.
                    DisconnectDatabase();
                    // The exception goes to WarningSolution and is not rethrown, so the caller
                    // receives the list as it stood when the exception occurred.
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            // This return is reached on all three paths: a full read, a partial read after an
            // exception, or no connection after ConnectionFailureSolution. The result alone does
            // not tell an empty table apart from a failure.
            return constraintStudentsActivityTagMaxHoursContinuouslys;
        }

        /// <summary>
        /// Follows the same pattern as the continuous variant but reads the per-day activity-tag
        /// limit from its own table. Activity_Tag is copied as raw text and is not passed through
        /// EntityID2Entity.
        /// </summary>
        private List<ConstraintStudentsActivityTagMaxHoursDaily> Get_Time_ConstraintStudentsActivityTagMaxHoursDaily()
        {
            List<ConstraintStudentsActivityTagMaxHoursDaily> constraintStudentsActivityTagMaxHoursDailys = new List<ConstraintStudentsActivityTagMaxHoursDaily>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    // Selects Maximum_Hours_Daily instead of Maximum_Hours_Continuously. The
                    // initializer below must read the same column name, or the indexer throws.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Activity_Tag, Maximum_Hours_Daily",
                        "from Time_ConstraintStudentsActivityTagMaxHoursDaily",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Weight_Percentage is converted through Convert.ToInt32 on its text form.
                        // A stored 95 maps to 95, but text with a fractional part such as 95.5
                        // would make Convert.ToInt32 throw and end the read.
                        constraintStudentsActivityTagMaxHoursDailys.Add(new ConstraintStudentsActivityTagMaxHoursDaily
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Activity_Tag = SQLReader["Activity_Tag"].ToString(),
                            Maximum_Hours_Daily = Convert.ToInt32(SQLReader["Maximum_Hours_Daily"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    // As in every reader here, the warning handler receives the exception after
                    // the connection is closed, and the method still returns normally.
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsActivityTagMaxHoursDailys;
        }

        /// <summary>
        /// Loads the whole-students limit on how many days may begin at the second hour. Only the
        /// weight and the count are read, with no tag, students or hour columns.
        /// </summary>
        private List<ConstraintStudentsEarlyMaxBeginningsAtSecondHour> Get_Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour()
        {
            List<ConstraintStudentsEarlyMaxBeginningsAtSecondHour> constraintStudentsEarlyMaxBeginningsAtSecondHours = new List<ConstraintStudentsEarlyMaxBeginningsAtSecondHour>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    // Two columns are selected, so the initializer sets exactly two properties.
                    // Any other property of the constraint keeps the default its type gives it.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Max_Beginnings_At_Second_Hour",
                        "from Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Max_Beginnings_At_Second_Hour is parsed from text just like the weight,
                        // so a stored 2 becomes 2.
                        constraintStudentsEarlyMaxBeginningsAtSecondHours.Add(new ConstraintStudentsEarlyMaxBeginningsAtSecondHour
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Max_Beginnings_At_Second_Hour = Convert.ToInt32(SQLReader["Max_Beginnings_At_Second_Hour"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsEarlyMaxBeginningsAtSecondHours;
        }

        /// <summary>
        /// Reads interval constraints whose hour bounds are stored as IDs. Both ends of the
        /// interval are passed through GMETHOD.EntityID2Entity with EntityType.Hour before they are
        /// assigned.
        /// </summary>
        private List<ConstraintStudentsIntervalMaxDaysPerWeek> Get_Time_ConstraintStudentsIntervalMaxDaysPerWeek()
        {
            List<ConstraintStudentsIntervalMaxDaysPerWeek> constraintStudentsIntervalMaxDaysPerWeeks = new List<ConstraintStudentsIntervalMaxDaysPerWeek>();

            // The connect-query-disconnect sequence is the same as in the readers above. Only the
            // select list and the row mapping differ.
            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Interval_Start_HourID, Interval_End_HourID, Max_Days_Per_Week",
                        "from Time_ConstraintStudentsIntervalMaxDaysPerWeek",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Interval_Start_HourID and Interval_End_HourID receive the converted
                        // result, not the raw column text. The two ends are converted
                        // independently, and nothing here compares them or checks their order.
                        constraintStudentsIntervalMaxDaysPerWeeks.Add(new ConstraintStudentsIntervalMaxDaysPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Interval_Start_HourID = GMETHOD.EntityID2Entity(SQLReader["Interval_Start_HourID"].ToString(), GMETHOD.EntityType.Hour),
                            Interval_End_HourID = GMETHOD.EntityID2Entity(SQLReader["Interval_End_HourID"].ToString(), GMETHOD.EntityType.Hour),
                            Max_Days_Per_Week = Convert.ToInt32(SQLReader["Max_Days_Per_Week"].ToString()),
                        });
                    }

                    // Reached only after every row, including both hour conversions for each row,
                    // has completed without an exception.
                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsIntervalMaxDaysPerWeeks;
        }

        /// <summary>
        /// Loads the per-day gap limit for all students. Its query differs from the per-week reader
        /// below only in the table name; both read a column called Max_Gaps.
        /// </summary>
        private List<ConstraintStudentsMaxGapsPerDay> Get_Time_ConstraintStudentsMaxGapsPerDay()
        {
            List<ConstraintStudentsMaxGapsPerDay> constraintStudentsMaxGapsPerDays = new List<ConstraintStudentsMaxGapsPerDay>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    // Filtered by the same global timetable ID as every other reader, so changing
                    // GMETHOD.g_nTimetableID between calls makes the readers return constraints
                    // from different timetables.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Max_Gaps",
                        "from Time_ConstraintStudentsMaxGapsPerDay",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Each row creates a separate constraint object, so two rows for the same
                        // timetable produce two entries, with no merging or deduplication.
                        constraintStudentsMaxGapsPerDays.Add(new ConstraintStudentsMaxGapsPerDay
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Max_Gaps = Convert.ToInt32(SQLReader["Max_Gaps"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsMaxGapsPerDays;
        }

        /// <summary>
        /// Reads the per-week gap limit. The resulting objects are a different type from the
        /// per-day ones even though the row shape, weight plus Max_Gaps, is identical.
        /// </summary>
        private List<ConstraintStudentsMaxGapsPerWeek> Get_Time_ConstraintStudentsMaxGapsPerWeek()
        {
            List<ConstraintStudentsMaxGapsPerWeek> constraintStudentsMaxGapsPerWeeks = new List<ConstraintStudentsMaxGapsPerWeek>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Max_Gaps",
                        "from Time_ConstraintStudentsMaxGapsPerWeek",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsMaxGapsPerWeeks.Add(new ConstraintStudentsMaxGapsPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Max_Gaps = Convert.ToInt32(SQLReader["Max_Gaps"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            // Empty when no per-week row exists for the current timetable ID.
            return constraintStudentsMaxGapsPerWeeks;
        }

        /// <summary>
        /// Reads the whole-students continuous-hours limit without an activity tag. The
        /// activity-tag reader at the top of this region selects the same hour column plus
        /// Activity_Tag.
        /// </summary>
        private List<ConstraintStudentsMaxHoursContinuously> Get_Time_ConstraintStudentsMaxHoursContinuously()
        {
            List<ConstraintStudentsMaxHoursContinuously> constraintStudentsMaxHoursContinuouslys = new List<ConstraintStudentsMaxHoursContinuously>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Maximum_Hours_Continuously",
                        "from Time_ConstraintStudentsMaxHoursContinuously",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsMaxHoursContinuouslys.Add(new ConstraintStudentsMaxHoursContinuously
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Maximum_Hours_Continuously = Convert.ToInt32(SQLReader["Maximum_Hours_Continuously"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsMaxHoursContinuouslys;
        }

        /// <summary>
        /// Reads the whole-students daily hour cap. It is built like the continuous reader above
        /// and differs only in the table and column name.
        /// </summary>
        private List<ConstraintStudentsMaxHoursDaily> Get_Time_ConstraintStudentsMaxHoursDaily()
        {
            List<ConstraintStudentsMaxHoursDaily> constraintStudentsMaxHoursDailys = new List<ConstraintStudentsMaxHoursDaily>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Maximum_Hours_Daily",
                        "from Time_ConstraintStudentsMaxHoursDaily",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsMaxHoursDailys.Add(new ConstraintStudentsMaxHoursDaily
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Maximum_Hours_Daily = Convert.ToInt32(SQLReader["Maximum_Hours_Daily"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsMaxHoursDailys;
        }

        /// <summary>
        /// The only reader here with a boolean column: Allow_Empty_Days goes through
        /// Convert.ToBoolean on its text form.
        /// </summary>
        private List<ConstraintStudentsMinHoursDaily> Get_Time_ConstraintStudentsMinHoursDaily()
        {
            List<ConstraintStudentsMinHoursDaily> constraintStudentsMinHoursDailys = new List<ConstraintStudentsMinHoursDaily>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    // Three columns are selected. The minimum is an integer like the other limits,
                    // and Allow_Empty_Days is the flag handled below.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Minimum_Hours_Daily, Allow_Empty_Days",
                        "from Time_ConstraintStudentsMinHoursDaily",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Convert.ToBoolean on a string accepts only True or False text, ignoring
                        // case. A bit column reads back as a bool whose text is True or False. A
                        // value stored as 1 or 0 in a numeric column would throw a FormatException
                        // and stop the read.
                        constraintStudentsMinHoursDailys.Add(new ConstraintStudentsMinHoursDaily
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Minimum_Hours_Daily = Convert.ToInt32(SQLReader["Minimum_Hours_Daily"].ToString()),
                            Allow_Empty_Days = Convert.ToBoolean(SQLReader["Allow_Empty_Days"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsMinHoursDailys;
        }

        /// <summary>
        /// First of the StudentsSet readers, which add a Students column naming the group each
        /// constraint applies to. That value is resolved with EntityType.Subgroup.
        /// </summary>
        private List<ConstraintStudentsSetActivityTagMaxHoursContinuously> Get_Time_ConstraintStudentsSetActivityTagMaxHoursContinuously()
        {
            List<ConstraintStudentsSetActivityTagMaxHoursContinuously> constraintStudentsSetActivityTagMaxHoursContinuouslys = new List<ConstraintStudentsSetActivityTagMaxHoursContinuously>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Activity_Tag, Maximum_Hours_Continuously",
                        "from Time_ConstraintStudentsSetActivityTagMaxHoursContinuously",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Students holds the result of EntityID2Entity, while Activity_Tag stays
                        // raw text. When adding a column, decide for each one whether it is an ID
                        // to convert or plain text to copy.
                        constraintStudentsSetActivityTagMaxHoursContinuouslys.Add(new ConstraintStudentsSetActivityTagMaxHoursContinuously
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Activity_Tag = SQLReader["Activity_Tag"].ToString(),
                            Maximum_Hours_Continuously = Convert.ToInt32(SQLReader["Maximum_Hours_Continuously"].ToString()),
                        });
                    }

                    // Closes the connection only after every set and tag in the result has been
                    // mapped.
                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsSetActivityTagMaxHoursContinuouslys;
        }

        /// <summary>
        /// Reads the per-set, per-tag daily hour cap. The indexer reads columns by name, so the
        /// order of the select list is not relied on.
        /// </summary>
        private List<ConstraintStudentsSetActivityTagMaxHoursDaily> Get_Time_ConstraintStudentsSetActivityTagMaxHoursDaily()
        {
            List<ConstraintStudentsSetActivityTagMaxHoursDaily> constraintStudentsSetActivityTagMaxHoursDailys = new List<ConstraintStudentsSetActivityTagMaxHoursDaily>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Activity_Tag, Maximum_Hours_Daily",
                        "from Time_ConstraintStudentsSetActivityTagMaxHoursDaily",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsSetActivityTagMaxHoursDailys.Add(new ConstraintStudentsSetActivityTagMaxHoursDaily
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Activity_Tag = SQLReader["Activity_Tag"].ToString(),
                            Maximum_Hours_Daily = Convert.ToInt32(SQLReader["Maximum_Hours_Daily"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    // Disconnects before the warning, as in every other catch in this region.
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsSetActivityTagMaxHoursDailys;
        }

        /// <summary>
        /// Reads the per-set second-hour beginnings limit, adding Students to the two columns of
        /// the whole-students reader.
        /// </summary>
        private List<ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour> Get_Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour()
        {
            List<ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour> constraintStudentsSetEarlyMaxBeginningsAtSecondHours = new List<ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Max_Beginnings_At_Second_Hour",
                        "from Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsSetEarlyMaxBeginningsAtSecondHours.Add(new ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Max_Beginnings_At_Second_Hour = Convert.ToInt32(SQLReader["Max_Beginnings_At_Second_Hour"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsSetEarlyMaxBeginningsAtSecondHours;
        }

        /// <summary>
        /// The widest query in the region, with five columns. Each row makes one Subgroup
        /// conversion and two Hour conversions, each a separate EntityID2Entity call.
        /// </summary>
        private List<ConstraintStudentsSetIntervalMaxDaysPerWeek> Get_Time_ConstraintStudentsSetIntervalMaxDaysPerWeek()
        {
            List<ConstraintStudentsSetIntervalMaxDaysPerWeek> constraintStudentsSetIntervalMaxDaysPerWeeks = new List<ConstraintStudentsSetIntervalMaxDaysPerWeek>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Interval_Start_HourID, Interval_End_HourID, Max_Days_Per_Week",
                        "from Time_ConstraintStudentsSetIntervalMaxDaysPerWeek",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // The entity type argument is the only thing that distinguishes the
                        // students conversion from the two hour conversions in these calls.
                        constraintStudentsSetIntervalMaxDaysPerWeeks.Add(new ConstraintStudentsSetIntervalMaxDaysPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Interval_Start_HourID = GMETHOD.EntityID2Entity(SQLReader["Interval_Start_HourID"].ToString(), GMETHOD.EntityType.Hour),
                            Interval_End_HourID = GMETHOD.EntityID2Entity(SQLReader["Interval_End_HourID"].ToString(), GMETHOD.EntityType.Hour),
                            Max_Days_Per_Week = Convert.ToInt32(SQLReader["Max_Days_Per_Week"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            // Returns the set interval constraints gathered so far, or none if the connection
            // failed.
            return constraintStudentsSetIntervalMaxDaysPerWeeks;
        }

        /// <summary>
        /// Reads the per-set daily gap limit. It has the same columns as the per-week set reader
        /// below and differs only in the table.
        /// </summary>
        private List<ConstraintStudentsSetMaxGapsPerDay> Get_Time_ConstraintStudentsSetMaxGapsPerDay()
        {
            List<ConstraintStudentsSetMaxGapsPerDay> constraintStudentsSetMaxGapsPerDays = new List<ConstraintStudentsSetMaxGapsPerDay>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    // The select list has the same shape as the whole-students gap readers, with
                    // Students added between the weight and the limit.
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Max_Gaps",
                        "from Time_ConstraintStudentsSetMaxGapsPerDay",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        constraintStudentsSetMaxGapsPerDays.Add(new ConstraintStudentsSetMaxGapsPerDay
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Max_Gaps = Convert.ToInt32(SQLReader["Max_Gaps"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            return constraintStudentsSetMaxGapsPerDays;
        }

        /// <summary>
        /// The last reader of the region: the per-set weekly gap limit, built the same way, with
        /// Students resolved as a Subgroup.
        /// </summary>
        private List<ConstraintStudentsSetMaxGapsPerWeek> Get_Time_ConstraintStudentsSetMaxGapsPerWeek()
        {
            List<ConstraintStudentsSetMaxGapsPerWeek> constraintStudentsSetMaxGapsPerWeeks = new List<ConstraintStudentsSetMaxGapsPerWeek>();

            bool b_connectDatabase = ConnectDatabase();
            if (b_connectDatabase == true)
            {
                try
                {
                    SqlDataReader SQLReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}",
                        "select Weight_Percentage, Students, Max_Gaps",
                        "from Time_ConstraintStudentsSetMaxGapsPerWeek",
                        "where FK_TimetableID = " + GMETHOD.g_nTimetableID));

                    while (SQLReader.Read() == true)  // 会有delete的情况，不能用列表循环
                    {
                        // Students is converted per row, so a set that appears in several rows is
                        // converted once for each of them.
                        constraintStudentsSetMaxGapsPerWeeks.Add(new ConstraintStudentsSetMaxGapsPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(SQLReader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(SQLReader["Students"].ToString(), GMETHOD.EntityType.Subgroup),
                            Max_Gaps = Convert.ToInt32(SQLReader["Max_Gaps"].ToString()),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else
                ConnectionFailureSolution();

            // Like every reader here, it returns the list even after a warning or a connection
            // failure, so the caller receives partial or empty data rather than an exception.
            return constraintStudentsSetMaxGapsPerWeeks;
        }
        #endregion
    }
}
