/*
 * Writes the time and space constraints of the current timetable to the database, one table per
 * constraint kind. Each typed Set_ method passes the whole constraint list to the generic
 * Set_Constraints, along with its table name, a lambda that turns one constraint into its weight
 * and values, and the names of the value columns. Set_Constraints keeps only the items whose class
 * name matches the kind and looks each one up with a parameterised select. It inserts a constraint
 * only when no row of the same timetable has the same values. All of them use the shared
 * connection and command of the Server base, bind parameters only after ConnectDatabase, and tie
 * every row to GMETHOD.g_nTimetableID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        /// <summary>
        /// Stores each constraint of kind TConstraint not already present in strTable. The
        /// duplicate check compares the value columns, strColumns, within the timetable; the
        /// insert writes by position the weight, the values in strColumns' order and the timetable
        /// id, so strColumns must follow the table's column order. getValues gives the weight
        /// first, then one value per column. A failed connection or an exception is reported and
        /// gives false.
        /// </summary>
        private bool Set_Constraints<TConstraint>(IEnumerable lsConstraints, string strTable,
            Func<TConstraint, object[]> getValues, params string[] strColumns)
        {
            // Any exception from the cast, the lambda or the SQL ends the whole loop in the catch
            // below. Rows inserted for earlier constraints stay, because each insert runs on its
            // own.
            try
            {
                // lsConstraints holds every kind of time or space constraint, so the loop passes
                // over all of them and writes only those of kind TConstraint. An empty list, or
                // one with none of this kind, gives true with nothing written.
                foreach (object aConstraint in lsConstraints)
                {
                    // Matching is by exact simple class name, so an object of a class derived from
                    // TConstraint is skipped rather than stored in this table.
                    if (aConstraint.GetType().Name == typeof(TConstraint).Name)
                    {
                        // getValues is called once per constraint, so the select and the insert
                        // below see the same values, including any id the lambda looks up.
                        object[] values = getValues((TConstraint)aConstraint);
                        // The connection is opened for each constraint and closed on every branch
                        // below before the next one.
                        if (ConnectDatabase())
                        {
                            string strWhere = "";
                            // Comparison parameters start at @p1 because @p0 is the weight, which
                            // is not compared. A constraint that differs from a stored row only in
                            // weight therefore counts as a duplicate and is not written. For
                            // example, strColumns { "Activity_Tag", "Maximum_Hours_Daily" } gives
                            // "(Activity_Tag = @p1) AND (Maximum_Hours_Daily = @p2) AND ", and the
                            // timetable test closes the where clause.
                            for (int i = 0; i < strColumns.Length; i++)
                                strWhere += "(" + strColumns[i] + " = @p" + (i + 1) + ") AND ";
                            // All values are bound, @p0 included, though the select names only @p1
                            // onwards.
                            AddConstraintParameters(values);
                            // The select sees only rows of the current timetable, so the same
                            // constraint can be stored once for each timetable.
                            SqlDataReader reader = DataReaderSolution(
                                "select * from " + strTable + " where " + strWhere + "(FK_TimetableID = @timetable)");

                            // HasRows is false only when no row matches every value column and the
                            // timetable, which is the one case that leads to an insert.
                            if (!reader.HasRows)
                            {
                                // An open SqlDataReader keeps its connection busy, so the
                                // connection is closed and opened again before the insert. The
                                // parameters are then bound again on 51, because the binding on 39
                                // went with the previous opening.
                                DisconnectDatabase();
                                ConnectDatabase();

                                string strValues = "";
                                // Here the numbering starts at @p0, so the weight comes first. For
                                // values { 100, "Lab", 3 } the text is "@p0, @p1, @p2, " and the
                                // statement ends "values (@p0, @p1, @p2, @timetable)".
                                for (int i = 0; i < values.Length; i++)
                                    strValues += "@p" + i + ", ";
                                AddConstraintParameters(values);
                                // With no column list the values go in by position. The table's
                                // columns must therefore take the weight, then each value in
                                // getValues order, then the timetable id; a table with another
                                // count or order fails or puts values in the wrong columns.
                                ExecuteNonQuerySolution(
                                    "insert into " + strTable + " values (" + strValues + "@timetable)");

                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
                        }
                        else
                        {
                            // A failed connection stops the loop at this constraint. Those already
                            // written stay, and the rest of the list is not tried.
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                // Closes the shared connection directly, since the failure may come while it is
                // still open from the select or the insert.
                m_sqlConnection.Close();
                WarningSolution(exp);
                // Callers get the same false for an exception as for a failed connection; the two
                // cases differ only in which report method runs.
                return false;
            }
        }

        /// <summary>
        /// Binds @p0.. to the values (a null text becomes empty text) and @timetable to the
        /// current timetable, on the command of the connection just opened.
        /// </summary>
        private void AddConstraintParameters(object[] values)
        {
            // Parameter names follow the array index, so values[0] is @p0. A null of any kind
            // becomes empty text, so in the duplicate check a null value matches a stored empty
            // text rather than a stored null, and AddWithValue types that parameter as text.
            for (int i = 0; i < values.Length; i++)
                m_sqlCommand.Parameters.AddWithValue("@p" + i, values[i] ?? "");
            // The timetable id is read from the global on each call, so rows go to whichever
            // timetable is current while the list is written.
            m_sqlCommand.Parameters.AddWithValue("@timetable", GMETHOD.g_nTimetableID);
        }


        #region Time constraints

        private bool Set_Time_ConstraintMinGapsBetweenActivities(List<Time_Constraint> lsConstraints)
        {
            // Activity_Id_List goes in as a single value, so the duplicate check compares the list
            // whole, not member by member.
            return Set_Constraints<ConstraintMinGapsBetweenActivities>(lsConstraints, "Time_ConstraintMinGapsBetweenActivities",
                c => new object[] { c.Weight_Percentage, c.Number_of_Activities, c.Activity_Id_List, c.MinGaps },
                "Number_of_Activities", "Activity_Id_List", "MinGaps");
        }

        private bool Set_Time_ConstraintStudentsActivityTagMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsActivityTagMaxHoursContinuously>(lsConstraints, "Time_ConstraintStudentsActivityTagMaxHoursContinuously",
                c => new object[] { c.Weight_Percentage, c.Activity_Tag, c.Maximum_Hours_Continuously },
                "Activity_Tag", "Maximum_Hours_Continuously");
        }

        private bool Set_Time_ConstraintStudentsActivityTagMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsActivityTagMaxHoursDaily>(lsConstraints, "Time_ConstraintStudentsActivityTagMaxHoursDaily",
                c => new object[] { c.Weight_Percentage, c.Activity_Tag, c.Maximum_Hours_Daily },
                "Activity_Tag", "Maximum_Hours_Daily");
        }

        private bool Set_Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour(List<Time_Constraint> lsConstraints)
        {
            // With one compared column the where clause is "(Max_Beginnings_At_Second_Hour = @p1)
            // AND (FK_TimetableID = @timetable)".
            return Set_Constraints<ConstraintStudentsEarlyMaxBeginningsAtSecondHour>(lsConstraints, "Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour",
                c => new object[] { c.Weight_Percentage, c.Max_Beginnings_At_Second_Hour },
                "Max_Beginnings_At_Second_Hour");
        }

        private bool Set_Time_ConstraintStudentsIntervalMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            // Both interval hours pass through Entity2EntityID with EntityType.Hour before the
            // comparison and the insert, so the table holds what that call returns for each hour.
            return Set_Constraints<ConstraintStudentsIntervalMaxDaysPerWeek>(lsConstraints, "Time_ConstraintStudentsIntervalMaxDaysPerWeek",
                c => new object[] { c.Weight_Percentage,
                    GMETHOD.Entity2EntityID(c.Interval_Start_HourID, GMETHOD.EntityType.Hour),
                    GMETHOD.Entity2EntityID(c.Interval_End_HourID, GMETHOD.EntityType.Hour), c.Max_Days_Per_Week },
                "Interval_Start_HourID", "Interval_End_HourID", "Max_Days_Per_Week");
        }

        private bool Set_Time_ConstraintStudentsMaxGapsPerDay(List<Time_Constraint> lsConstraints)
        {
            // The per-day and per-week gap limits have the same shape. Only the class name match
            // and the table keep them apart, so a list holding both writes each to its own table.
            return Set_Constraints<ConstraintStudentsMaxGapsPerDay>(lsConstraints, "Time_ConstraintStudentsMaxGapsPerDay",
                c => new object[] { c.Weight_Percentage, c.Max_Gaps }, "Max_Gaps");
        }

        private bool Set_Time_ConstraintStudentsMaxGapsPerWeek(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsMaxGapsPerWeek>(lsConstraints, "Time_ConstraintStudentsMaxGapsPerWeek",
                c => new object[] { c.Weight_Percentage, c.Max_Gaps }, "Max_Gaps");
        }

        private bool Set_Time_ConstraintStudentsMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsMaxHoursContinuously>(lsConstraints, "Time_ConstraintStudentsMaxHoursContinuously",
                c => new object[] { c.Weight_Percentage, c.Maximum_Hours_Continuously }, "Maximum_Hours_Continuously");
        }

        private bool Set_Time_ConstraintStudentsMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsMaxHoursDaily>(lsConstraints, "Time_ConstraintStudentsMaxHoursDaily",
                c => new object[] { c.Weight_Percentage, c.Maximum_Hours_Daily }, "Maximum_Hours_Daily");
        }

        private bool Set_Time_ConstraintStudentsMinHoursDaily(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsMinHoursDaily>(lsConstraints, "Time_ConstraintStudentsMinHoursDaily",
                c => new object[] { c.Weight_Percentage, c.Minimum_Hours_Daily, c.Allow_Empty_Days },
                "Minimum_Hours_Daily", "Allow_Empty_Days");
        }

        private bool Set_Time_ConstraintStudentsSetActivityTagMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsSetActivityTagMaxHoursContinuously>(lsConstraints, "Time_ConstraintStudentsSetActivityTagMaxHoursContinuously",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Students, GMETHOD.EntityType.Subgroup), c.Activity_Tag, c.Maximum_Hours_Continuously },
                "Students", "Activity_Tag", "Maximum_Hours_Continuously");
        }

        private bool Set_Time_ConstraintStudentsSetActivityTagMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsSetActivityTagMaxHoursDaily>(lsConstraints, "Time_ConstraintStudentsSetActivityTagMaxHoursDaily",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Students, GMETHOD.EntityType.Subgroup), c.Activity_Tag, c.Maximum_Hours_Daily },
                "Students", "Activity_Tag", "Maximum_Hours_Daily");
        }

        #endregion

        #region Space constraints

        private bool Set_Space_ConstraintStudentsSetMaxBuildingChangesPerDay(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsSetMaxBuildingChangesPerDay>(lsConstraints, "Space_ConstraintStudentsSetMaxBuildingChangesPerDay",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Students, GMETHOD.EntityType.Student), c.Max_Building_Changes_Per_Day },
                "Students", "Max_Building_Changes_Per_Day");
        }

        private bool Set_Space_ConstraintStudentsSetMaxBuildingChangesPerWeek(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsSetMaxBuildingChangesPerWeek>(lsConstraints, "Space_ConstraintStudentsSetMaxBuildingChangesPerWeek",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Students, GMETHOD.EntityType.Student), c.Max_Building_Changes_Per_Week },
                "Students", "Max_Building_Changes_Per_Week");
        }

        private bool Set_Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintStudentsSetMinGapsBetweenBuildingChanges>(lsConstraints, "Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Students, GMETHOD.EntityType.Student), c.Min_Gaps_Between_Building_Changes },
                "Students", "Min_Gaps_Between_Building_Changes");
        }

        private bool Set_Space_ConstraintSubjectActivityTagPreferredRoom(List<Space_Constraint> lsConstraints)
        {
            // Only the subject is mapped to an id; the activity tag and the room are compared and
            // stored as given.
            return Set_Constraints<ConstraintSubjectActivityTagPreferredRoom>(lsConstraints, "Space_ConstraintSubjectActivityTagPreferredRoom",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Subject, GMETHOD.EntityType.Subject), c.Activity_Tag, c.Room },
                "Subject", "Activity_Tag", "Room");
        }

        private bool Set_Space_ConstraintSubjectActivityTagPreferredRooms(List<Space_Constraint> lsConstraints)
        {
            // The room count and the room list both belong to the duplicate key.
            return Set_Constraints<ConstraintSubjectActivityTagPreferredRooms>(lsConstraints, "Space_ConstraintSubjectActivityTagPreferredRooms",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Subject, GMETHOD.EntityType.Subject), c.Activity_Tag,
                    c.Number_of_Preferred_Rooms, c.Preferred_Room_List },
                "Subject", "Activity_Tag", "Number_of_Preferred_Rooms", "Preferred_Room_List");
        }

        private bool Set_Space_ConstraintSubjectPreferredRoom(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintSubjectPreferredRoom>(lsConstraints, "Space_ConstraintSubjectPreferredRoom",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Subject, GMETHOD.EntityType.Subject), c.Room },
                "Subject", "Room");
        }

        private bool Set_Space_ConstraintSubjectPreferredRooms(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintSubjectPreferredRooms>(lsConstraints, "Space_ConstraintSubjectPreferredRooms",
                c => new object[] { c.Weight_Percentage, GMETHOD.Entity2EntityID(c.Subject, GMETHOD.EntityType.Subject),
                    c.Number_of_Preferred_Rooms, c.Preferred_Room_List },
                "Subject", "Number_of_Preferred_Rooms", "Preferred_Room_List");
        }

        private bool Set_Space_ConstraintTeacherHomeRoom(List<Space_Constraint> lsConstraints)
        {
            // Teacher does not pass through Entity2EntityID, unlike Subject and Students, so the
            // constraint's Teacher value is compared and stored as it is.
            return Set_Constraints<ConstraintTeacherHomeRoom>(lsConstraints, "Space_ConstraintTeacherHomeRoom",
                c => new object[] { c.Weight_Percentage, c.Teacher, c.Room }, "Teacher", "Room");
        }

        private bool Set_Space_ConstraintTeacherHomeRooms(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintTeacherHomeRooms>(lsConstraints, "Space_ConstraintTeacherHomeRooms",
                c => new object[] { c.Weight_Percentage, c.Teacher, c.Number_of_Preferred_Rooms, c.Preferred_Room_List },
                "Teacher", "Number_of_Preferred_Rooms", "Preferred_Room_List");
        }

        private bool Set_Space_ConstraintTeacherMaxBuildingChangesPerDay(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintTeacherMaxBuildingChangesPerDay>(lsConstraints, "Space_ConstraintTeacherMaxBuildingChangesPerDay",
                c => new object[] { c.Weight_Percentage, c.Teacher, c.Max_Building_Changes_Per_Day }, "Teacher", "Max_Building_Changes_Per_Day");
        }

        private bool Set_Space_ConstraintTeacherMaxBuildingChangesPerWeek(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintTeacherMaxBuildingChangesPerWeek>(lsConstraints, "Space_ConstraintTeacherMaxBuildingChangesPerWeek",
                c => new object[] { c.Weight_Percentage, c.Teacher, c.Max_Building_Changes_Per_Week }, "Teacher", "Max_Building_Changes_Per_Week");
        }

        private bool Set_Space_ConstraintTeacherMinGapsBetweenBuildingChanges(List<Space_Constraint> lsConstraints)
        {
            return Set_Constraints<ConstraintTeacherMinGapsBetweenBuildingChanges>(lsConstraints, "Space_ConstraintTeacherMinGapsBetweenBuildingChanges",
                c => new object[] { c.Weight_Percentage, c.Teacher, c.Min_Gaps_Between_Building_Changes }, "Teacher", "Min_Gaps_Between_Building_Changes");
        }

        #endregion
    }
}
