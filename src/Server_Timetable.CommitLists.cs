using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Objects.Time_Constraints;
using TimeTableLinking.Utility;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside an N'...' literal in the built SQL; null
        /// becomes an empty literal. Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        #region Get_Space_Constraints

        /// <summary>
        /// Reads every teachers max-building-changes-per-day row for the current timetable. Returns
        /// an empty list when there are no rows, when the connection fails, or when reading fails;
        /// a failure part-way keeps the rows added before it.
        /// </summary>
        private List<ConstraintTeachersMaxBuildingChangesPerDay> Get_Space_ConstraintTeachersMaxBuildingChangesPerDay()
        {
            List<ConstraintTeachersMaxBuildingChangesPerDay> lsConstraints = new List<ConstraintTeachersMaxBuildingChangesPerDay>();

            if (ConnectDatabase())
            {
                try
                {
                    // The timetable id is an integer, so it is appended to the query without
                    // quoting or escaping.
                    SqlDataReader reader = DataReaderSolution(
                        string.Format("{0}\n{1}\n{2}",
                            "select Weight_Percentage, Max_Building_Changes_Per_Day",
                            "from Space_ConstraintTeachersMaxBuildingChangesPerDay",
                            "where FK_TimetableID = " + GMETHOD.g_nTimetableID)
                    );

                    while (reader.Read())
                    {
                        // int.Parse on the column text throws for a null or non-integer value,
                        // which ends the loop in the catch, where the connection is closed.
                        lsConstraints.Add(
                                    new ConstraintTeachersMaxBuildingChangesPerDay()
                                    {
                                        Weight_Percentage = int.Parse(reader["Weight_Percentage"].ToString()),
                                        Max_Building_Changes_Per_Day = int.Parse(reader["Max_Building_Changes_Per_Day"].ToString()),
                                    }
                                );
                    }

                    // Only reached when every row parsed; the catch disconnects otherwise.
                    DisconnectDatabase();
                }
                catch (Exception exp)
                {
                    DisconnectDatabase();
                    WarningSolution(exp);
                }
            }
            else
                ConnectionFailureSolution();

            return lsConstraints;
        }


        /// <summary>
        /// Same shape as the per-day reader, reading the weekly limit column instead.
        /// </summary>
        private List<ConstraintTeachersMaxBuildingChangesPerWeek> Get_Space_ConstraintTeachersMaxBuildingChangesPerWeek()
        {
            List<ConstraintTeachersMaxBuildingChangesPerWeek> lsConstraints = new List<ConstraintTeachersMaxBuildingChangesPerWeek>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        string.Format("{0}\n{1}\n{2}",
                            "select Weight_Percentage, Max_Building_Changes_Per_Week",
                            "from Space_ConstraintTeachersMaxBuildingChangesPerWeek",
                            "where FK_TimetableID = " +GMETHOD.g_nTimetableID)
                    );

                    while (reader.Read())
                    {
                        lsConstraints.Add(
                                    new ConstraintTeachersMaxBuildingChangesPerWeek()
                                    {
                                        Weight_Percentage = int.Parse(reader["Weight_Percentage"].ToString()),
                                        Max_Building_Changes_Per_Week = int.Parse(reader["Max_Building_Changes_Per_Week"].ToString()),
                                    }
                                );
                    }

                    DisconnectDatabase();
                }
                catch (Exception exp)
                {
                    DisconnectDatabase();
                    WarningSolution(exp);
                }
            }
            else
                ConnectionFailureSolution();

            return lsConstraints;
        }


        /// <summary>
        /// Same shape as the per-day reader, reading the minimum gap between building changes.
        /// </summary>
        private List<ConstraintTeachersMinGapsBetweenBuildingChanges> Get_Space_ConstraintTeachersMinGapsBetweenBuildingChanges()
        {
            List<ConstraintTeachersMinGapsBetweenBuildingChanges> lsConstraints = new List<ConstraintTeachersMinGapsBetweenBuildingChanges>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        string.Format("{0}\n{1}\n{2}",
                            "select Weight_Percentage, Min_Gaps_Between_Building_Changes",
                            "from Space_ConstraintTeachersMinGapsBetweenBuildingChanges",
                            "where FK_TimetableID = " + GMETHOD.g_nTimetableID)
                    );

                    while (reader.Read())
                    {
                        lsConstraints.Add(
                                    new ConstraintTeachersMinGapsBetweenBuildingChanges()
                                    {
                                        Weight_Percentage = int.Parse(reader["Weight_Percentage"].ToString()),
                                        Min_Gaps_Between_Building_Changes = int.Parse(reader["Min_Gaps_Between_Building_Changes"].ToString()),
                                    }
                                );
                    }

                    DisconnectDatabase();
                }
                catch (Exception exp)
                {
                    DisconnectDatabase();
                    WarningSolution(exp);
                }
            }
            else
                ConnectionFailureSolution();

            return lsConstraints;
        }
        #endregion


        #region Commit_Lists
        /// <summary>
        /// Inserts each room not already stored for this timetable, matched on room name plus
        /// building name. Returns false on the first connection failure or exception; rooms handled
        /// before that stay written, since nothing is rolled back.
        /// </summary>
        public override bool Commit_Rooms_List(List<Room> lsRooms)
        {
            try
            {
                foreach (Room aRoom in lsRooms)
                {
                    // A fresh connection is opened per room, so a long list costs two connections
                    // per new room.
                    if (ConnectDatabase())
                    {

                        // Duplicates are decided by this select, not by a database key, so two
                        // identical rooms in one list insert once only because the first insert is
                        // committed before the second select.
                        SqlDataReader reader = DataReaderSolution(
                                "select * from Object_Room where (Room_Name = N'" + EscapeSqlText(aRoom.Name)
                                    + "') AND (Building_Name = N'" + EscapeSqlText(aRoom.Building.Name)
                                    + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                            );

                        if (!reader.HasRows)
                        {
                            // The select's reader still holds the connection, so it is closed and
                            // reopened before the insert runs on the same connection.
                            DisconnectDatabase();
                            ConnectDatabase();

                            // Values are positional, so the column order of Object_Room must be
                            // name, building, capacity, timetable id. The affected-row count is
                            // not checked.
                            ExecuteNonQuerySolution(
                                    "insert into Object_Room values (" +
                                    "N'" + EscapeSqlText(aRoom.Name) + "', " +
                                    "N'" + EscapeSqlText(aRoom.Building.Name) + "', " +
                                    aRoom.Capacity + ", " +
                                    GMETHOD.g_nTimetableID + ")"
                            );

                            DisconnectDatabase();
                        }
                        else DisconnectDatabase();
                    }
                    else
                    {
                        ConnectionFailureSolution();
                        // Stops at the first connection failure, so later rooms are not attempted.
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts each building not yet stored for this timetable, matched on name alone; same
        /// connection and failure rules as the room commit.
        /// </summary>
        public override bool Commit_Buildings_List(List<Building> lsBuildings)
        {
            try
            {
                foreach (Building aBuilding in lsBuildings)
                {
                    if (ConnectDatabase())
                    {
                        SqlDataReader reader = DataReaderSolution(
                                "select * from Object_Building where (Building_Name = N'" + EscapeSqlText(aBuilding.Name)
                                    + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                            );

                        if (!reader.HasRows)
                        {
                            DisconnectDatabase();
                            ConnectDatabase();

                            // Positional insert: building name, then timetable id.
                            ExecuteNonQuerySolution(
                                    "insert into Object_Building values (" +
                                    "N'" + EscapeSqlText(aBuilding.Name) + "', " +
                                    GMETHOD.g_nTimetableID + ")"
                            );

                            DisconnectDatabase();
                        }
                        else DisconnectDatabase();
                    }
                    else
                    {
                        ConnectionFailureSolution();
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores one Object_Activity row per teacher of an activity, or a single row with an empty
        /// teacher when it has none. Returns false on the first connection failure or exception,
        /// with earlier rows kept.
        /// </summary>
        public override bool Commit_Activities_List(List<Activity> lsActivities)
        {
            try
            {
                foreach (Activity anAct in lsActivities)
                {
                    // A null Teachers_List throws here and ends the whole commit through the
                    // catch.
                    List<Teacher> lsTeachers = anAct.Teachers_List;

                    if (lsTeachers.Count > 0)
                    {
                        foreach (Teacher aTeacher in lsTeachers)
                        {
                            if (ConnectDatabase())
                            {
                                // Students and subject are converted to stored ids before both the
                                // duplicate check and the insert.
                                string strStudentsID = GMETHOD.Entity2EntityID(anAct.Students, GMETHOD.EntityType.Students);
                                string strSubject = GMETHOD.Entity2EntityID(anAct.Subject.Name, GMETHOD.EntityType.Subjects);

                                // A row counts as existing when the teacher and activity id match
                                // within this timetable, so one activity can hold several rows,
                                // one per teacher.
                                SqlDataReader reader = DataReaderSolution(
                                        "select * from Object_Activity where (Teacher = N'" + EscapeSqlText(aTeacher.Name)
                                            + "') AND (Id = " + anAct.Id
                                            + ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                                    );

                                if (!reader.HasRows)
                                {
                                    DisconnectDatabase();
                                    ConnectDatabase();

                                    // Positional insert: students, teacher, subject, tag,
                                    // duration, total duration, id, group id, active flag,
                                    // timetable id. Active is written as text through ToString.
                                    ExecuteNonQuerySolution(
                                            "insert into Object_Activity values (" +
                                            "N'" + EscapeSqlText(strStudentsID) + "', " +
                                            "N'" + EscapeSqlText(aTeacher.Name) + "', " +
                                            "N'" + EscapeSqlText(strSubject) + "', " +
                                            "N'" + EscapeSqlText(anAct.Activity_Tag.Name) + "', " +
                                            (anAct.Duration) + ", " +
                                            (anAct.Total_Duration) + ", " +
                                            (anAct.Id) + ", " +
                                            (anAct.Activity_Group_Id) + ", " +
                                            "N'" + EscapeSqlText(anAct.Active) + "', " +
                                            (GMETHOD.g_nTimetableID) + ")"
                                        );

                                    DisconnectDatabase();
                                }
                                else DisconnectDatabase();
                            }
                            else
                            {
                                ConnectionFailureSolution();
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (ConnectDatabase())
                        {
                            string strStudentsID = GMETHOD.Entity2EntityID(anAct.Students, GMETHOD.EntityType.Students);
                            string strSubject = GMETHOD.Entity2EntityID(anAct.Subject.Name, GMETHOD.EntityType.Subjects);

                            // With no teachers the check uses the activity id alone, so any
                            // existing row for that id, teacher or not, blocks this insert.
                            SqlDataReader reader = DataReaderSolution(
                                    "select * from Object_Activity where (Id = " + anAct.Id
                                        + ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                                );

                            if (!reader.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution(
                                        "insert into Object_Activity values (" +
                                        "N'" + EscapeSqlText(strStudentsID) + "', " +
                                        "N'', " +
                                        "N'" + EscapeSqlText(strSubject) + "', " +
                                        "N'" + EscapeSqlText(anAct.Activity_Tag.Name) + "', " +
                                        (anAct.Duration) + ", " +
                                        (anAct.Total_Duration) + ", " +
                                        (anAct.Id) + ", " +
                                        (anAct.Activity_Group_Id) + ", " +
                                        "N'" + EscapeSqlText(anAct.Active) + "', " +
                                        (GMETHOD.g_nTimetableID) + ")"
                                    );

                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
                        }
                        else
                        {
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }

            return true;
        }

        public override bool Commit_Activity_Tags_List(List<Activity_Tag> lsActivityTags)
        {
            try
            {
                foreach (Activity_Tag aTag in lsActivityTags)
                {
                    if (ConnectDatabase())
                    {
                        SqlDataReader reader = DataReaderSolution(
                                "select * from Object_Activity_Tag where (Activity_Tag_Name = N'" + EscapeSqlText(aTag.Name)
                                    + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                            );

                        if (!reader.HasRows)
                        {
                            DisconnectDatabase();
                            ConnectDatabase();

                            ExecuteNonQuerySolution(
                                    "insert into Object_Activity_Tag values (" +
                                    "N'" + EscapeSqlText(aTag.Name) + "', " +
                                    GMETHOD.g_nTimetableID + ")"
                            );

                            DisconnectDatabase();
                        }
                        else DisconnectDatabase();
                    }
                    else
                    {
                        ConnectionFailureSolution();
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves every supported time-constraint kind in turn. Each step scans the whole list and
        /// keeps only its own type, so the call order only decides the order rows are written.
        /// </summary>
        public override bool Commit_Time_Constraints_List(List<Time_Constraint> lsTimeConstraints)
        {
            // Every step runs; result turns false when any step reports a failure.
            bool result = true;

            #region Activity

            result &= Set_Time_ConstraintActivitiesEndStudentsDay(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesNotOverlapping(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesPreferredStartingTimes(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesPreferredTimeSlots(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesSameStartingDay(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesSameStartingHour(lsTimeConstraints);
            result &= Set_Time_ConstraintActivitiesSameStartingTime(lsTimeConstraints);

            result &= Set_Time_ConstraintActivityEndsStudentsDay(lsTimeConstraints);
            result &= Set_Time_ConstraintActivityPreferredStartingTime(lsTimeConstraints);
            result &= Set_Time_ConstraintActivityPreferredStartingTimes(lsTimeConstraints);
            result &= Set_Time_ConstraintActivityPreferredTimeSlots(lsTimeConstraints);

            #endregion Activity


            #region Basic

            result &= Set_Time_ConstraintBasicCompulsoryTime(lsTimeConstraints);
            result &= Set_Time_ConstraintBreakTimes(lsTimeConstraints);

            #endregion Basic


            #region MaxDaysBetweenActivities

            result &= Set_Time_ConstraintMaxDaysBetweenActivities(lsTimeConstraints);
            result &= Set_Time_ConstraintMinDaysBetweenActivities(lsTimeConstraints);

            #endregion MaxDaysBetweenActivities


            #region MinGapsBetweenActivities

            result &= Set_Time_ConstraintMinGapsBetweenActivities(lsTimeConstraints);

            #endregion MinGapsBetweenActivities


            #region Students

            result &= Set_Time_ConstraintStudentsActivityTagMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsActivityTagMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsIntervalMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsMaxGapsPerDay(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsMaxGapsPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsMinHoursDaily(lsTimeConstraints);

            result &= Set_Time_ConstraintStudentsSetActivityTagMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetActivityTagMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetIntervalMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetMaxGapsPerDay(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetMaxGapsPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetMinHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintStudentsSetNotAvailableTimes(lsTimeConstraints);

            #endregion Students


            #region Subactivities

            result &= Set_Time_ConstraintSubactivitiesPreferredStartingTimes(lsTimeConstraints);
            result &= Set_Time_ConstraintSubactivitiesPreferredTimeSlots(lsTimeConstraints);

            #endregion Subactivities


            #region Teacher

            result &= Set_Time_ConstraintTeacherActivityTagMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherActivityTagMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherIntervalMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMaxGapsPerDay(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMaxGapsPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMinDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherMinHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintTeacherNotAvailableTimes(lsTimeConstraints);

            result &= Set_Time_ConstraintTeachersActivityTagMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersActivityTagMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersIntervalMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMaxDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMaxGapsPerDay(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMaxGapsPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMaxHoursContinuously(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMaxHoursDaily(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMinDaysPerWeek(lsTimeConstraints);
            result &= Set_Time_ConstraintTeachersMinHoursDaily(lsTimeConstraints);

            #endregion Teacher


            #region TwoActivities

            result &= Set_Time_ConstraintThreeActivitiesGrouped(lsTimeConstraints);
            result &= Set_Time_ConstraintTwoActivitiesConsecutive(lsTimeConstraints);
            result &= Set_Time_ConstraintTwoActivitiesGrouped(lsTimeConstraints);
            result &= Set_Time_ConstraintTwoActivitiesOrdered(lsTimeConstraints);

            #endregion TwoActivities

            return result;
        }

        /// <summary>
        /// Stores each ConstraintActivitiesEndStudentsDay not already present, matched on teacher,
        /// students, subject, tag and timetable. A connection failure on one item is reported and
        /// the loop goes on with the next.
        /// </summary>
        private bool Set_Time_ConstraintActivitiesEndStudentsDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint aConstraint in lsConstraints)
                {
                    Type type = aConstraint.GetType();
                    // Matches on the short runtime type name, so a subclass with another name is
                    // skipped.
                    if (type.Name == "ConstraintActivitiesEndStudentsDay")
                    {
                        ConstraintActivitiesEndStudentsDay currConstraint = (ConstraintActivitiesEndStudentsDay)aConstraint;
                        if (ConnectDatabase())
                        {
                            string strStudentsID = GMETHOD.Entity2EntityID(currConstraint.Students, GMETHOD.EntityType.Students);
                            string strSubject = GMETHOD.Entity2EntityID(currConstraint.Subject, GMETHOD.EntityType.Subjects);

                            SqlDataReader reader = DataReaderSolution(
                                    "select * from Time_ConstraintActivitiesEndStudentsDay" +
                                    " where ( Teacher = N'" + EscapeSqlText(currConstraint.Teacher) + "')" +
                                    " AND (Students = N'" + EscapeSqlText(strStudentsID) + "')" +
                                    "AND(Subject = N'" + EscapeSqlText(strSubject) + "')" +
                                    " AND(Activity_Tag = N'" + EscapeSqlText(currConstraint.Activity_Tag) + "')" +
                                    "AND(FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                                );

                            if (!reader.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                // Weight is written first, then teacher, students id, subject id,
                                // tag and timetable id, matching the table's column order.
                                ExecuteNonQuerySolution(
                                        "insert into Time_ConstraintActivitiesEndStudentsDay values (" +
                                        (currConstraint.Weight_Percentage) + ", " +
                                        "N'" + EscapeSqlText(currConstraint.Teacher) + "', " +
                                        "N'" + EscapeSqlText(strStudentsID) + "', " +
                                        "N'" + EscapeSqlText(strSubject) + "', " +
                                        "N'" + EscapeSqlText(currConstraint.Activity_Tag) + "', " +
                                        (GMETHOD.g_nTimetableID) + ")"
                                    );

                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
                        }
                        else
                        {
                            // Like the list commits, this stops at the first connection failure.
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }


        /// <summary>
        /// Stores each ConstraintActivitiesNotOverlapping not already present; the id list text is
        /// the only key, compared as an exact string.
        /// </summary>
        private bool Set_Time_ConstraintActivitiesNotOverlapping(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint aConstraint in lsConstraints)
                {
                    Type type = aConstraint.GetType();
                    if (type.Name == "ConstraintActivitiesNotOverlapping")
                    {
                        ConstraintActivitiesNotOverlapping currConstraint = (ConstraintActivitiesNotOverlapping)aConstraint;
                        if (ConnectDatabase())
                        {
                            // The same activities listed in another order give a different string
                            // and so a new row.
                            SqlDataReader reader = DataReaderSolution(
                                    "select * from Time_ConstraintActivitiesNotOverlapping" +
                                    " where ( Activity_Id_List = N'" + EscapeSqlText(currConstraint.Activity_Id_List) + "')" +
                                    " AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                                );

                            if (!reader.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution(
                                        "insert into Time_ConstraintActivitiesNotOverlapping values (" +
                                        (currConstraint.Weight_Percentage) + ", " +
                                        (currConstraint.Number_of_Activities) + ", " +
                                        "N'" + EscapeSqlText(currConstraint.Activity_Id_List) + "', " +
                                        (GMETHOD.g_nTimetableID) + ")"
                                    );

                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }


        /// <summary>
        /// Stores each ConstraintActivitiesPreferredStartingTimes not already present, matched on
        /// teacher, students, subject and the starting-time id string.
        /// </summary>
        private bool Set_Time_ConstraintActivitiesPreferredStartingTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint aConstraint in lsConstraints)
                {
                    Type type = aConstraint.GetType();
                    if (type.Name == "ConstraintActivitiesPreferredStartingTimes")
                    {
                        ConstraintActivitiesPreferredStartingTimes currConstraint = (ConstraintActivitiesPreferredStartingTimes)aConstraint;
                        if (ConnectDatabase())
                        {
                            string strStudentsID = GMETHOD.Entity2EntityID(currConstraint.Students, GMETHOD.EntityType.Students);
                            string strSubject = GMETHOD.Entity2EntityID(currConstraint.Subject, GMETHOD.EntityType.Subjects);
                            // The starting times are flattened to one string once, so the select
                            // and the insert compare and store the same text.
                            string strPreferredStartingTimeList = currConstraint.GetStringIDs();

                            // The activity tag is inserted but not part of this match, so two
                            // constraints differing only in tag keep just the first.
                            SqlDataReader reader = DataReaderSolution(
                                    "select * from Time_ConstraintActivitiesPreferredStartingTimes" +
                                    " where (Teacher = N'" + EscapeSqlText(currConstraint.Teacher) + "')" +
                                    " AND (Students = N'" + EscapeSqlText(strStudentsID) + "')" +
                                    " AND (Subject = N'" + EscapeSqlText(strSubject) + "')" +
                                    " AND (Preferred_Starting_Time_List = N'" + EscapeSqlText(strPreferredStartingTimeList) + "')" +
                                    " AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")"
                                );

                            if (!reader.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution(
                                        "insert into Time_ConstraintActivitiesPreferredStartingTimes values (" +
                                        (currConstraint.Weight_Percentage) + ", " +
                                        "N'" + EscapeSqlText(currConstraint.Teacher) + "', " +
                                        "N'" + EscapeSqlText(strStudentsID) + "', " +
                                        "N'" + EscapeSqlText(strSubject) + "', " +
                                        "N'" + EscapeSqlText(currConstraint.Activity_Tag) + "', " +
                                        (currConstraint.Number_of_Preferred_Starting_Times) + ", " +
                                        "N'" + EscapeSqlText(strPreferredStartingTimeList) + "'," +
                                        (GMETHOD.g_nTimetableID) + ")"
                                    );

                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        #endregion
    }
}
