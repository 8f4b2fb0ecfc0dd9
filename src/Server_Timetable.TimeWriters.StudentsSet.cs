using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using ConnectServerVEMIS;
using MessageBoxStyle;
using Time_Constraints = TimeTableLinking.Objects.Time_Constraints;


namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        #region "Set: Time_Constraint of Students"

        /// <summary>
        /// Set Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour(List<Time_Constraint> lsConstraints)
        {
            // Any exception stops the loop and returns false. Rows inserted for earlier
            // constraints in the list stay saved.
            try
            {
                // The list may hold every kind of constraint; this method handles one kind and
                // skips the rest. An empty list returns true without connecting.
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    // Matches on the exact runtime type name, so a subclass with another name is
                    // skipped here.
                    if (typeTC.Name == "ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour")
                    {
                        Time_Constraints.ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour constraint = (Time_Constraints.ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour)TC;

                        // If the connection fails, the failure is reported and the method
                        // returns false.
                        if (ConnectDatabase())
                        {
                            // The stored value is the ID returned by Entity2EntityID, not the raw
                            // field. The duplicate check and the insert must both use this same
                            // converted text or they will never match.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // The duplicate check compares every value column except
                            // Weight_Percentage, scoped to the current timetable. A rule that
                            // differs only in weight counts as already saved and is not inserted
                            // again.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour" +
                             " where (Max_Beginnings_At_Second_Hour = " + constraint.Max_Beginnings_At_Second_Hour +
                             " ) AND (Students = N'" + Students +
                             "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                // Closes the connection the duplicate check read from and opens it
                                // again, so the insert does not run on the connection that still
                                // holds the check's reader.
                                DisconnectDatabase();
                                ConnectDatabase();
                                // The insert names no columns, so the values must follow the
                                // table's column order exactly: weight, maximum, students,
                                // timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour values (" +
                                constraint.Weight_Percentage + ", " + constraint.Max_Beginnings_At_Second_Hour + ", N'" + Students +
                                "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                // Reached only when every matching constraint was stored or already present.
                return true;
            }
            catch (Exception ex)
            {
                // Reports the error to the user; the caller only sees false.
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetIntervalMaxDaysPerWeek
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetIntervalMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetIntervalMaxDaysPerWeek")
                    {
                        Time_Constraints.ConstraintStudentsSetIntervalMaxDaysPerWeek constraint = (Time_Constraints.ConstraintStudentsSetIntervalMaxDaysPerWeek)TC;

                        if (ConnectDatabase())
                        {
                            // Both hour bounds are converted from hour entities to IDs before they
                            // are compared and stored.
                            string Interval_Start_HourID = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Interval_Start_HourID, GMETHOD.EntityType.Hour));
                            string Interval_End_HourID = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Interval_End_HourID, GMETHOD.EntityType.Hour));
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // The check includes both interval bounds, the day count and the
                            // students. Weight is left out, as in the other methods.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetIntervalMaxDaysPerWeek" +
                             " where (Interval_Start_HourID = N'" + Interval_Start_HourID +
                             "' ) AND (Interval_End_HourID = N'" + Interval_End_HourID +
                             "') AND (Max_Days_Per_Week = " + constraint.Max_Days_Per_Week +
                             ") AND (Students = N'" + Students +
                             "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                // Reconnects before the insert, for the same reason as in the
                                // other methods.
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order for this table: weight, students, interval start,
                                // interval end, maximum days, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetIntervalMaxDaysPerWeek values (" +
                                constraint.Weight_Percentage + ", N'" + Students + "', N'" + Interval_Start_HourID + "', N'" + Interval_End_HourID +
                                "', " + constraint.Max_Days_Per_Week + ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetMaxGapsPerDay
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetMaxGapsPerDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetMaxGapsPerDay")
                    {
                        Time_Constraints.ConstraintStudentsSetMaxGapsPerDay constraint = (Time_Constraints.ConstraintStudentsSetMaxGapsPerDay)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both the check and the insert so the
                            // texts match.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // Only the students, the gap maximum and the timetable identify an
                            // existing row here.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                            "select * from Time_ConstraintStudentsSetMaxGapsPerDay" +
                            " where(Students = N'" + Students +
                            "') AND( Max_Gaps = " + constraint.Max_Gaps +
                            ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, students, maximum gaps, timetable. Here
                                // the students column comes before the gap value, unlike the
                                // per-week table.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetMaxGapsPerDay values (" +
                                constraint.Weight_Percentage + ", N'" + Students + "', " + constraint.Max_Gaps +
                                ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetMaxGapsPerWeek
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetMaxGapsPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetMaxGapsPerWeek")
                    {
                        Time_Constraints.ConstraintStudentsSetMaxGapsPerWeek constraint = (Time_Constraints.ConstraintStudentsSetMaxGapsPerWeek)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both statements.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // Only the gap maximum, the students and the timetable identify an
                            // existing row.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                            "select * from Time_ConstraintStudentsSetMaxGapsPerWeek" +
                            " where ( Max_Gaps = " + constraint.Max_Gaps +
                            ") AND(Students = N'" + Students +
                            "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order for this table puts the gap value before students:
                                // weight, maximum gaps, students, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetMaxGapsPerWeek values (" +
                                constraint.Weight_Percentage + "," + constraint.Max_Gaps + ", N'" + Students + "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetMaxHoursContinuously
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetMaxHoursContinuously")
                    {
                        Time_Constraints.ConstraintStudentsSetMaxHoursContinuously constraint = (Time_Constraints.ConstraintStudentsSetMaxHoursContinuously)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both statements.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // Only the students, the hour maximum and the timetable identify an
                            // existing row.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetMaxHoursContinuously" +
                             " where (Students = N'" + Students +
                             "') AND (Maximum_Hours_Continuously = " + constraint.Maximum_Hours_Continuously +
                             " ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, students, maximum continuous hours,
                                // timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetMaxHoursContinuously values (" +
                                constraint.Weight_Percentage + ", N'" + Students + "', " + constraint.Maximum_Hours_Continuously +
                                ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetMaxHoursDaily
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetMaxHoursDaily")
                    {
                        Time_Constraints.ConstraintStudentsSetMaxHoursDaily constraint = (Time_Constraints.ConstraintStudentsSetMaxHoursDaily)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both statements.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // Only the students, the daily maximum and the timetable identify an
                            // existing row.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetMaxHoursDaily" +
                             " where (Students = N'" + Students +
                             "') AND (Maximum_Hours_Daily = " + constraint.Maximum_Hours_Daily +
                             " ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, students, maximum daily hours, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetMaxHoursDaily values (" +
                                constraint.Weight_Percentage + ", N'" + Students + "', " + constraint.Maximum_Hours_Daily +
                                ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetMinHoursDaily
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetMinHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetMinHoursDaily")
                    {
                        Time_Constraints.ConstraintStudentsSetMinHoursDaily constraint = (Time_Constraints.ConstraintStudentsSetMinHoursDaily)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both statements.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // Allow_Empty_Days is compared as quoted text, so it must be written
                            // the same way in the check and the insert. Otherwise an existing row
                            // is not found and a second one is saved.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetMinHoursDaily" +
                             " where (Minimum_Hours_Daily = " + constraint.Minimum_Hours_Daily +
                             " ) AND (Students = N'" + Students +
                             "') AND(Allow_Empty_Days = N'" + EscapeSqlText(constraint.Allow_Empty_Days) +
                             "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, minimum hours, students, allow-empty-days
                                // text, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetMinHoursDaily values (" +
                                constraint.Weight_Percentage + ", " + constraint.Minimum_Hours_Daily + ", N'" + Students + "', N'" + EscapeSqlText(constraint.Allow_Empty_Days) +
                                "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintStudentsSetNotAvailableTimes
        /// </summary>
        private bool Set_Time_ConstraintStudentsSetNotAvailableTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintStudentsSetNotAvailableTimes")
                    {
                        Time_Constraints.ConstraintStudentsSetNotAvailableTimes constraint = (Time_Constraints.ConstraintStudentsSetNotAvailableTimes)TC;

                        if (ConnectDatabase())
                        {
                            // Converted once and reused in both statements.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            // The whole list of times is stored and compared as one string. Only
                            // an identical list text counts as already saved.
                            string Not_Available_Time_List = EscapeSqlText(constraint.GetStringIDs());
                            // The check uses the students and the list text but not
                            // Number_of_Not_Available_Times or the weight. Two rows that differ
                            // only in those values are treated as the same rule.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                             "select * from Time_ConstraintStudentsSetNotAvailableTimes" +
                             " where (Students = N'" + Students +
                             "' ) AND (Not_Available_Time_List = N'" + Not_Available_Time_List +
                             "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, students, number of times, list text,
                                // timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintStudentsSetNotAvailableTimes values (" +
                                constraint.Weight_Percentage + ", N'" + Students + "', " + constraint.Number_of_Not_Available_Times + ", N'" + Not_Available_Time_List +
                                "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintSubactivitiesPreferredStartingTimes
        /// </summary>
        private bool Set_Time_ConstraintSubactivitiesPreferredStartingTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintSubactivitiesPreferredStartingTimes")
                    {
                        Time_Constraints.ConstraintSubactivitiesPreferredStartingTimes constraint = (Time_Constraints.ConstraintSubactivitiesPreferredStartingTimes)TC;

                        if (ConnectDatabase())
                        {
                            // Students and subject are stored as IDs. The teacher is stored as
                            // given, only quote-escaped.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            string Subject = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Subject, GMETHOD.EntityType.Subject));
                            // The list of starting times is stored and compared as one string.
                            string Preferred_Starting_Time_List = EscapeSqlText(constraint.GetStringIDs());
                            // The check covers the component number, teacher, students, subject
                            // and list text. Activity_Tag, the number of starting times and the
                            // weight are not compared, so rules that differ only in those values
                            // are not inserted twice.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                            "select * from Time_ConstraintSubactivitiesPreferredStartingTimes" +
                            " where (Component_Number = " + constraint.Component_Number + ") AND (Teacher = N'" + EscapeSqlText(constraint.Teacher) + "') AND (Students = N'" + Students +
                            "') AND (Subject = N'" + Subject + "') AND (Preferred_Starting_Time_List = N'" + Preferred_Starting_Time_List +
                            "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, component number, teacher, students,
                                // subject, activity tag, number of times, list text, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintSubactivitiesPreferredStartingTimes values (" +
                                constraint.Weight_Percentage + ", " + constraint.Component_Number + ", N'" + EscapeSqlText(constraint.Teacher) + "', N'" + Students +
                                "', N'" + Subject + "', N'" + EscapeSqlText(constraint.Activity_Tag) +
                                "', " + constraint.Number_of_Preferred_Starting_Times + ", N'" + Preferred_Starting_Time_List + "'," + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        /// <summary>
        /// Set Time_ConstraintSubactivitiesPreferredTimeSlots
        /// </summary>
        private bool Set_Time_ConstraintSubactivitiesPreferredTimeSlots(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    if (typeTC.Name == "ConstraintSubactivitiesPreferredTimeSlots")
                    {
                        Time_Constraints.ConstraintSubactivitiesPreferredTimeSlots constraint = (Time_Constraints.ConstraintSubactivitiesPreferredTimeSlots)TC;

                        if (ConnectDatabase())
                        {
                            // Students and subject are stored as IDs. The teacher is stored as
                            // given, only quote-escaped.
                            string Students = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Students, GMETHOD.EntityType.StudentsSet));
                            string Subject = EscapeSqlText(GMETHOD.Entity2EntityID(constraint.Subject, GMETHOD.EntityType.Subject));
                            // The list of time slots is stored and compared as one string.
                            string Preferred_TimeSlot_List = EscapeSqlText(constraint.GetStringIDs());
                            // Unlike the starting-times check, this one also compares
                            // Number_of_Preferred_Time_Slots. Activity_Tag and the weight are
                            // still not compared.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                         "select * from Time_ConstraintSubactivitiesPreferredTimeSlots" +
                         " where (Component_Number = " + constraint.Component_Number + ") AND (Teacher = N'" + EscapeSqlText(constraint.Teacher) + "') AND (Students = N'" + Students +
                         "') AND (Subject = N'" + Subject + "') AND (Number_of_Preferred_Time_Slots = " + constraint.Number_of_Preferred_Time_Slots +
                         ") AND (Preferred_TimeSlot_List = N'" + Preferred_TimeSlot_List + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, component number, teacher, students,
                                // subject, activity tag, number of slots, list text, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintSubactivitiesPreferredTimeSlots values (" +
                                constraint.Weight_Percentage + ", " + constraint.Component_Number + ", N'" + EscapeSqlText(constraint.Teacher) + "', N'" + Students +
                                "', N'" + Subject + "', N'" + EscapeSqlText(constraint.Activity_Tag) +
                                "', " + constraint.Number_of_Preferred_Time_Slots + ", N'" + Preferred_TimeSlot_List + "'," + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        #endregion

        #region "Set: Time_Constraint of Teacher"

        /// <summary>
        /// Set Time_ConstraintTeacherActivityTagMaxHoursContinuously
        /// </summary>
        private bool Set_Time_ConstraintTeacherActivityTagMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint TC in lsConstraints)
                {
                    Type typeTC = TC.GetType();

                    // The teacher rules use the same exact type-name match, so other constraint
                    // kinds in the list are skipped.
                    if (typeTC.Name == "ConstraintTeacherActivityTagMaxHoursContinuously")
                    {
                        Time_Constraints.ConstraintTeacherActivityTagMaxHoursContinuously constraint = (Time_Constraints.ConstraintTeacherActivityTagMaxHoursContinuously)TC;

                        if (ConnectDatabase())
                        {
                            // Teacher and activity tag are compared as quote-escaped text, not
                            // converted to IDs. The check also uses the hour maximum and the
                            // timetable but not the weight.
                            SqlDataReader sqldataTCID = DataReaderSolution(
                              "select * from Time_ConstraintTeacherActivityTagMaxHoursContinuously" +
                              " where (Teacher = N'" + EscapeSqlText(constraint.Teacher) +
                              "' ) AND(Activity_Tag = N'" + EscapeSqlText(constraint.Activity_Tag) +
                              "') AND(Maximum_Hours_Continuously = " + constraint.Maximum_Hours_Continuously +
                              ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (!sqldataTCID.HasRows)
                            {
                                // Reconnects before the insert so it does not share the connection
                                // that still holds the check's reader.
                                DisconnectDatabase();
                                ConnectDatabase();
                                // Column order: weight, teacher, activity tag, maximum continuous
                                // hours, timetable.
                                ExecuteNonQuerySolution(
                                "insert into Time_ConstraintTeacherActivityTagMaxHoursContinuously values (" +
                                constraint.Weight_Percentage + ", N'" + EscapeSqlText(constraint.Teacher) + "', N'" + EscapeSqlText(constraint.Activity_Tag) +
                                "', " + constraint.Maximum_Hours_Continuously + ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                                DisconnectDatabase();
                        }
                        else
                        {
                            // The failure is reported and the method returns false.
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        #endregion

    }
}
