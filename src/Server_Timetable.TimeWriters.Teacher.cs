using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using TimeTableLinking.Globals;
using TimeTableLinking.Utility;
using ConnectServerVEMIS;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Time_Constraints;
using MessageBoxStyle;

namespace TimeTableLinking.Database
{
    // 日程（時限）表

    #region Timetable
    internal partial class Server_Timetable : Database.Server
    {
        private bool Set_Time_ConstraintTeacherActivityTagMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherActivityTagMaxHoursDaily")
                    {
                        ConstraintTeacherActivityTagMaxHoursDaily tmp = (ConstraintTeacherActivityTagMaxHoursDaily)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherActivityTagMaxHoursDaily where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" + @"(Activity_Tag = N'" + EscapeSqlText(tmp.Activity_Tag) + @"') AND" +
                                                        @"(Maximum_Hours_Daily = " + tmp.Maximum_Hours_Daily + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherActivityTagMaxHoursDaily values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', N'" + EscapeSqlText(tmp.Activity_Tag) + @"', " + tmp.Maximum_Hours_Daily + @", " + GMETHOD.g_nTimetableID + @")");

                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherIntervalMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherIntervalMaxDaysPerWeek")
                    {
                        ConstraintTeacherIntervalMaxDaysPerWeek tmp = (ConstraintTeacherIntervalMaxDaysPerWeek)item;

                        if (this.ConnectDatabase())
                        {
                            String tmpStart = GMETHOD.Entity2EntityID(tmp.Interval_Start_HourID, GMETHOD.EntityType.HOUR);
                            String tmpEnd = GMETHOD.Entity2EntityID(tmp.Interval_End_HourID, GMETHOD.EntityType.HOUR);

                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherIntervalMaxDaysPerWeek where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                        @"(Interval_Start_HourID = N'" + EscapeSqlText(tmpStart) + @"') AND(Interval_End_HourID = N'" + EscapeSqlText(tmpEnd) + @"') AND(Max_Days_Per_Week = " + tmp.Max_Days_Per_Week + @") AND" +
                                                        @" (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherIntervalMaxDaysPerWeek values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', N'" + EscapeSqlText(tmpStart) + @"', N'" + EscapeSqlText(tmpEnd) + @"', " + tmp.Max_Days_Per_Week + @", " + GMETHOD.g_nTimetableID + @")");

                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMaxDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMaxDaysPerWeek")
                    {
                        ConstraintTeacherMaxDaysPerWeek tmp = (ConstraintTeacherMaxDaysPerWeek)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMaxDaysPerWeek where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                        @"(Max_Days_Per_Week = " + tmp.Max_Days_Per_Week + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMaxDaysPerWeek values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Max_Days_Per_Week + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMaxGapsPerDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMaxGapsPerDay")
                    {
                        ConstraintTeacherMaxGapsPerDay tmp = (ConstraintTeacherMaxGapsPerDay)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMaxGapsPerDay where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                        @"(Max_Gaps = " + tmp.Max_Gaps + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMaxGapsPerDay values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Max_Gaps + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMaxGapsPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMaxGapsPerWeek")
                    {
                        ConstraintTeacherMaxGapsPerWeek tmp = (ConstraintTeacherMaxGapsPerWeek)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMaxGapsPerWeek where (Max_Gaps = " + tmp.Max_Gaps + @" ) AND" +
                                                        @"(Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMaxGapsPerWeek values (" +
                                    tmp.Weight_Percentage + @", " + tmp.Max_Gaps + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMaxHoursContinuously")
                    {
                        ConstraintTeacherMaxHoursContinuously tmp = (ConstraintTeacherMaxHoursContinuously)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMaxHoursContinuously where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                    @"(Maximum_Hours_Continuously = " + tmp.Maximum_Hours_Continuously + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMaxHoursContinuously values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Maximum_Hours_Continuously + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMaxHoursDaily")
                    {
                        ConstraintTeacherMaxHoursDaily tmp = (ConstraintTeacherMaxHoursDaily)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMaxHoursDaily where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                    @" (Maximum_Hours_Daily = " + tmp.Maximum_Hours_Daily + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMaxHoursDaily values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Maximum_Hours_Daily + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMinDaysPerWeek(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMinDaysPerWeek")
                    {
                        ConstraintTeacherMinDaysPerWeek tmp = (ConstraintTeacherMinDaysPerWeek)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMinDaysPerWeek where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                    @" (Minimum_Days_Per_Week = " + tmp.Minimum_Days_Per_Week + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMinDaysPerWeek values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Minimum_Days_Per_Week + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherMinHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherMinHoursDaily")
                    {
                        ConstraintTeacherMinHoursDaily tmp = (ConstraintTeacherMinHoursDaily)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherMinHoursDaily where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                    @" (Minimum_Hours_Daily = " + tmp.Minimum_Hours_Daily + @") AND (Allow_Empty_Days = N'" + EscapeSqlText(tmp.Allow_Empty_Days) + @"') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherMinHoursDaily values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Minimum_Hours_Daily + @", N'" + EscapeSqlText(tmp.Allow_Empty_Days) + @"', " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeacherNotAvailableTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeacherNotAvailableTimes")
                    {
                        ConstraintTeacherNotAvailableTimes tmp = (ConstraintTeacherNotAvailableTimes)item;

                        if (this.ConnectDatabase())
                        {
                            String tmpHourIDs = tmp.GetStringIDs();

                            if (!DataReaderSolution(@"select * from Time_ConstraintTeacherNotAvailableTimes where (Teacher = N'" + EscapeSqlText(tmp.Teacher) + @"' ) AND" +
                                                    @" (Not_Available_Time_List = N'" + EscapeSqlText(tmpHourIDs) + @"') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeacherNotAvailableTimes values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Teacher) + @"', " + tmp.Number_of_Not_Available_Times + @", N'" + EscapeSqlText(tmpHourIDs) + @"', " + GMETHOD.g_nTimetableID + @")");

                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeachersActivityTagMaxHoursContinuously(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeachersActivityTagMaxHoursContinuously")
                    {
                        ConstraintTeachersActivityTagMaxHoursContinuously tmp = (ConstraintTeachersActivityTagMaxHoursContinuously)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeachersActivityTagMaxHoursContinuously where ( Activity_Tag =N'" + EscapeSqlText(tmp.Activity_Tag) + @"') AND" +
                                                    @" (Maximum_Hours_Continuously = " + tmp.Maximum_Hours_Continuously + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeachersActivityTagMaxHoursContinuously values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Activity_Tag) + @"', " + tmp.Maximum_Hours_Continuously + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }

        private bool Set_Time_ConstraintTeachersActivityTagMaxHoursDaily(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint item in lsConstraints)
                {
                    if (item.GetType().Name == "ConstraintTeachersActivityTagMaxHoursDaily")
                    {
                        ConstraintTeachersActivityTagMaxHoursDaily tmp = (ConstraintTeachersActivityTagMaxHoursDaily)item;

                        if (this.ConnectDatabase())
                        {
                            if (!DataReaderSolution(@"select * from Time_ConstraintTeachersActivityTagMaxHoursDaily where ( Activity_Tag =N'" + EscapeSqlText(tmp.Activity_Tag) + @"') AND (Maximum_Hours_Daily = " + tmp.Maximum_Hours_Daily + @") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + @")").HasRows)
                            {
                                this.DisconnectDatabase();
                                this.ConnectDatabase();
                                this.ExecuteNonQuerySolution(@"insert into Time_ConstraintTeachersActivityTagMaxHoursDaily values (" +
                                    tmp.Weight_Percentage + @", N'" + EscapeSqlText(tmp.Activity_Tag) + @"', " + tmp.Maximum_Hours_Daily + @", " + GMETHOD.g_nTimetableID + @")");
                                this.DisconnectDatabase();
                            }
                            else
                                this.DisconnectDatabase();
                        }
                        else
                        {
                            this.ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                this.m_sqlConnection.Close();
                this.WarningSolution(err);
                return false;
            }
        }
    }
    #endregion
}
