using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    internal partial class Server_Timetable : Server
    {
        #region Time constraints

        bool Set_Time_ConstraintTeachersIntervalMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersIntervalMaxDaysPerWeek")
                    {
                        ConstraintTeachersIntervalMaxDaysPerWeek cTeachersIntervalMaxDaysPerWeek = (ConstraintTeachersIntervalMaxDaysPerWeek)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strInterval_Start_HourId = cTeachersIntervalMaxDaysPerWeek.Interval_Start_HourID;
                            string strInterval_End_HourId = cTeachersIntervalMaxDaysPerWeek.Interval_End_HourID;

                            // FId 
                            string strFInterval_Start_HourId = GMETHOD.Entity2EntityID(strInterval_Start_HourId, GMETHOD.EntityType.Hour);
                            string strFInterval_End_HourId = GMETHOD.Entity2EntityID(strInterval_End_HourId, GMETHOD.EntityType.Hour);

                            string strsql = "select * from Time_ConstraintTeachersIntervalMaxDaysPerWeek where " +
                                "(Interval_Start_HourID = N'" + EscapeSqlText(strFInterval_Start_HourId) + "' ) " +
                                "AND (Interval_End_HourID = N'" + EscapeSqlText(strFInterval_End_HourId) + "') " +
                                "AND(Max_Days_Per_Week = N'" + EscapeSqlText(cTeachersIntervalMaxDaysPerWeek.Max_Days_Per_Week) + "') " +
                                "AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersIntervalMaxDaysPerWeek" +
                               " values (N'" + EscapeSqlText(cTeachersIntervalMaxDaysPerWeek.Weight_Percentage) + "', " +
                               "N'" + EscapeSqlText(strFInterval_Start_HourId) + "', N'" + EscapeSqlText(strFInterval_End_HourId) + "', N'" + EscapeSqlText(cTeachersIntervalMaxDaysPerWeek.Max_Days_Per_Week) + "', " +
                               "" + GMETHOD.g_nTimetableID + ")");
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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMaxDaysPerWeek")
                    {
                        ConstraintTeachersMaxDaysPerWeek cTeachersMaxDaysPerWeek = (ConstraintTeachersMaxDaysPerWeek)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMaxDaysPerWeek where " +
                                "( Max_Days_Per_Week = N'" + EscapeSqlText(cTeachersMaxDaysPerWeek.Max_Days_Per_Week) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMaxDaysPerWeek" +
                               " values (N'" + EscapeSqlText(cTeachersMaxDaysPerWeek.Weight_Percentage) + "'," +
                               "N'" + EscapeSqlText(cTeachersMaxDaysPerWeek.Max_Days_Per_Week) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMaxGapsPerDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMaxGapsPerDay")
                    {
                        ConstraintTeachersMaxGapsPerDay cTeachersMaxGapsPerDay = (ConstraintTeachersMaxGapsPerDay)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMaxGapsPerDay where " +
                                "( Max_Gaps = N'" + EscapeSqlText(cTeachersMaxGapsPerDay.Max_Gaps) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMaxGapsPerDay" +
                                " values (N'" + EscapeSqlText(cTeachersMaxGapsPerDay.Weight_Percentage) + "'," +
                                "N'" + EscapeSqlText(cTeachersMaxGapsPerDay.Max_Gaps) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMaxGapsPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMaxGapsPerWeek")
                    {
                        ConstraintTeachersMaxGapsPerWeek cTeachersMaxGapsPerWeek = (ConstraintTeachersMaxGapsPerWeek)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMaxGapsPerWeek where " +
                                "( Max_Gaps = N'" + EscapeSqlText(cTeachersMaxGapsPerWeek.Max_Gaps) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMaxGapsPerWeek" +
                                " values (N'" + EscapeSqlText(cTeachersMaxGapsPerWeek.Weight_Percentage) + "'," +
                                "N'" + EscapeSqlText(cTeachersMaxGapsPerWeek.Max_Gaps) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }




        bool Set_Time_ConstraintTeachersMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMaxHoursContinuously")
                    {
                        ConstraintTeachersMaxHoursContinuously cTeachersMaxHoursContinuously = (ConstraintTeachersMaxHoursContinuously)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMaxHoursContinuously where" +
                                " ( Maximum_Hours_Continuously = N'" + EscapeSqlText(cTeachersMaxHoursContinuously.Maximum_Hours_Continuously) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMaxHoursContinuously" +
                                " values (N'" + EscapeSqlText(cTeachersMaxHoursContinuously.Weight_Percentage) + "'," +
                                "N'" + EscapeSqlText(cTeachersMaxHoursContinuously.Maximum_Hours_Continuously) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMaxHoursDaily")
                    {
                        ConstraintTeachersMaxHoursDaily cTeachersMaxHoursDaily = (ConstraintTeachersMaxHoursDaily)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMaxHoursDaily where (Maximum_Hours_Daily = N'" +
                                EscapeSqlText(cTeachersMaxHoursDaily.Maximum_Hours_Daily) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMaxHoursDaily" +
                                " values (N'" + EscapeSqlText(cTeachersMaxHoursDaily.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cTeachersMaxHoursDaily.Maximum_Hours_Daily) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMinDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMinDaysPerWeek")
                    {
                        ConstraintTeachersMinDaysPerWeek cTeachersMinDaysPerWeek = (ConstraintTeachersMinDaysPerWeek)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMinDaysPerWeek where" +
                                " (Minimum_Days_Per_Week = N'" + EscapeSqlText(cTeachersMinDaysPerWeek.Minimum_Days_Per_Week) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMinDaysPerWeek" +
                                " values (N'" + EscapeSqlText(cTeachersMinDaysPerWeek.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cTeachersMinDaysPerWeek.Minimum_Days_Per_Week) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTeachersMinHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTeachersMinHoursDaily")
                    {
                        ConstraintTeachersMinHoursDaily cTeachersMinHoursDaily = (ConstraintTeachersMinHoursDaily)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTeachersMinHoursDaily where" +
                                " (Minimum_Hours_Daily = N'" + EscapeSqlText(cTeachersMinHoursDaily.Minimum_Hours_Daily) + "') AND(Allow_Empty_Days = N'" + EscapeSqlText(cTeachersMinHoursDaily.Allow_Empty_Days) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTeachersMinHoursDaily" +
                                " values (N'" + EscapeSqlText(cTeachersMinHoursDaily.Weight_Percentage) + "', N'" +
                                EscapeSqlText(cTeachersMinHoursDaily.Minimum_Hours_Daily) + "', N'" + EscapeSqlText(cTeachersMinHoursDaily.Allow_Empty_Days) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintThreeActivitiesGrouped(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintThreeActivitiesGrouped")
                    {
                        ConstraintThreeActivitiesGrouped cThreeActivitiesGrouped = (ConstraintThreeActivitiesGrouped)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintThreeActivitiesGrouped where (First_Activity_Id = N'" + EscapeSqlText(cThreeActivitiesGrouped.First_Activity_Id) + "') AND (Second_Activity_Id = N'" +
                                EscapeSqlText(cThreeActivitiesGrouped.Second_Activity_Id) + "') AND(Third_Activity_Id = N'" + EscapeSqlText(cThreeActivitiesGrouped.Third_Activity_Id) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintThreeActivitiesGrouped" +
                                " values (N'" + EscapeSqlText(cThreeActivitiesGrouped.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cThreeActivitiesGrouped.First_Activity_Id) + "', N'" + EscapeSqlText(cThreeActivitiesGrouped.Second_Activity_Id) + "', N'" + EscapeSqlText(cThreeActivitiesGrouped.Third_Activity_Id) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTwoActivitiesConsecutive(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTwoActivitiesConsecutive")
                    {
                        ConstraintTwoActivitiesConsecutive cConstraintTwoActivitiesConsecutive = (ConstraintTwoActivitiesConsecutive)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTwoActivitiesConsecutive where (First_Activity_Id = N'" + EscapeSqlText(cConstraintTwoActivitiesConsecutive.First_Activity_Id) + "') AND (Second_Activity_Id = N'" +
                                EscapeSqlText(cConstraintTwoActivitiesConsecutive.Second_Activity_Id) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTwoActivitiesConsecutive" +
                                " values (N'" + EscapeSqlText(cConstraintTwoActivitiesConsecutive.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cConstraintTwoActivitiesConsecutive.First_Activity_Id) + "', N'" + EscapeSqlText(cConstraintTwoActivitiesConsecutive.Second_Activity_Id) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTwoActivitiesGrouped(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTwoActivitiesGrouped")
                    {
                        ConstraintTwoActivitiesGrouped cConstraintTwoActivitiesGrouped = (ConstraintTwoActivitiesGrouped)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTwoActivitiesGrouped where (First_Activity_Id = N'" + EscapeSqlText(cConstraintTwoActivitiesGrouped.First_Activity_Id) + "') AND (Second_Activity_Id = N'" +
                                EscapeSqlText(cConstraintTwoActivitiesGrouped.Second_Activity_Id) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTwoActivitiesGrouped" +
                                " values (N'" + EscapeSqlText(cConstraintTwoActivitiesGrouped.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cConstraintTwoActivitiesGrouped.First_Activity_Id) + "', N'" + EscapeSqlText(cConstraintTwoActivitiesGrouped.Second_Activity_Id) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        bool Set_Time_ConstraintTwoActivitiesOrdered(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint constraint in lsConstraints)
                {
                    Type myType = constraint.GetType();
                    if (myType.Name == "ConstraintTwoActivitiesOrdered")
                    {
                        ConstraintTwoActivitiesOrdered cConstraintTwoActivitiesOrdered = (ConstraintTwoActivitiesOrdered)constraint;

                        // Connect succesful ?
                        if (ConnectDatabase())
                        {
                            string strsql = "select * from Time_ConstraintTwoActivitiesOrdered where (First_Activity_Id = N'" + EscapeSqlText(cConstraintTwoActivitiesOrdered.First_Activity_Id) + "') AND (Second_Activity_Id = N'" +
                                EscapeSqlText(cConstraintTwoActivitiesOrdered.Second_Activity_Id) + "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")";

                            SqlDataReader SDR;
                            SDR = DataReaderSolution(strsql);
                            if (!SDR.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintTwoActivitiesOrdered" +
                                " values (N'" + EscapeSqlText(cConstraintTwoActivitiesOrdered.Weight_Percentage) + "', " +
                                "N'" + EscapeSqlText(cConstraintTwoActivitiesOrdered.First_Activity_Id) + "', N'" + EscapeSqlText(cConstraintTwoActivitiesOrdered.Second_Activity_Id) + "', " + "" + GMETHOD.g_nTimetableID + ")");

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
            catch (Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }

        #endregion Time constraints

    }
}
