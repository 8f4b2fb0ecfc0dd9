using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using TimeTableLinking.Database;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable:Server 
    {
        private bool Set_Time_ConstraintActivitiesPreferredTimeSlots(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivitiesPreferredTimeSlots")
                    {
                        ConstraintActivitiesPreferredTimeSlots x = (ConstraintActivitiesPreferredTimeSlots)c;
                        if (ConnectDatabase())
                        {
                            string sStudents = GMETHOD.Entity2EntityID(x.Students, GMETHOD.EntityType.Students);
                            string sSubject = GMETHOD.Entity2EntityID(x.Subject, GMETHOD.EntityType.Subject);
                            string sPreferredTimeSlots = x.GetStringIDs();
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivitiesPreferredTimeSlots where " +
                                "(Teacher = N'" + EscapeSqlText(x.Teacher) + "') AND (Students = N'" + EscapeSqlText(sStudents) +
                                "') AND (Subject = N'" + EscapeSqlText(sSubject) + "') AND (Number_of_Preferred_Time_Slots = " + x.Number_of_Preferred_Time_Slots +
                                ") AND (Preferred_TimeSlot_List = N'" + EscapeSqlText(sPreferredTimeSlots) +
                                "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivitiesPreferredTimeSlots values (" +
                                    x.Weight_Percentage + ", N'" + EscapeSqlText(x.Teacher) + "', N'" + EscapeSqlText(sStudents) + "', N'" + EscapeSqlText(sSubject) + "', N'" +
                                    EscapeSqlText(x.Activity_Tag) + "', " + x.Number_of_Preferred_Time_Slots + ", N'" + EscapeSqlText(sPreferredTimeSlots) +
                                    "'," + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivitiesSameStartingDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivitiesSameStartingDay")
                    {
                        ConstraintActivitiesSameStartingDay x = (ConstraintActivitiesSameStartingDay)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivitiesSameStartingDay where (Activity_Id_List = N'" +
                                EscapeSqlText(x.Activity_Id_List) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivitiesSameStartingDay values (" + x.Weight_Percentage +
                                    ", " + x.Number_of_Activities + ", N'" + EscapeSqlText(x.Activity_Id_List) + "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivitiesSameStartingHour(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivitiesSameStartingHour")
                    {
                        ConstraintActivitiesSameStartingHour x = (ConstraintActivitiesSameStartingHour)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivitiesSameStartingHour where (Activity_Id_List = N'" +
                                EscapeSqlText(x.Activity_Id_List) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivitiesSameStartingHour values (" + x.Weight_Percentage +
                                    ", " + x.Number_of_Activities + ", N'" + EscapeSqlText(x.Activity_Id_List) + "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivitiesSameStartingTime(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivitiesSameStartingTime")
                    {
                        ConstraintActivitiesSameStartingTime x = (ConstraintActivitiesSameStartingTime)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivitiesSameStartingTime where (Activity_Id_List = N'" +
                                EscapeSqlText(x.Activity_Id_List) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivitiesSameStartingTime values (" + x.Weight_Percentage +
                                    ", " + x.Number_of_Activities + ", N'" + EscapeSqlText(x.Activity_Id_List) + "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivityEndsStudentsDay(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivityEndsStudentsDay")
                    {
                        ConstraintActivityEndsStudentsDay x = (ConstraintActivityEndsStudentsDay)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivityEndsStudentsDay where (Activity_Id = " + x.Activity_Id +
                                " ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivityEndsStudentsDay values (" + x.Weight_Percentage +
                                    ", " + x.Activity_Id + ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivityPreferredStartingTime(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivityPreferredStartingTime")
                    {
                        ConstraintActivityPreferredStartingTime x = (ConstraintActivityPreferredStartingTime)c;
                        if (ConnectDatabase())
                        {
                            string sFK_Preferred_DayID = GMETHOD.Entity2EntityID(x.FK_Preferred_DayID, GMETHOD.EntityType.Days);
                            string sFK_Preferred_HourID = GMETHOD.Entity2EntityID(x.FK_Preferred_HourID, GMETHOD.EntityType.Hours);
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivityPreferredStartingTime where (Activity_Id = " + x.Activity_Id +
                                ") AND (FK_Preferred_DayID = N'" + EscapeSqlText(sFK_Preferred_DayID) + "') AND (FK_Preferred_HourID = N'" + EscapeSqlText(sFK_Preferred_HourID) +
                                "') AND(Permanently_Locked = N'" + EscapeSqlText(x.Permanently_Locked) + "') AND(FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivityPreferredStartingTime values (" + x.Weight_Percentage + 
                                    ", " + x.Activity_Id + ", N'" + EscapeSqlText(sFK_Preferred_DayID) + "', N'" + EscapeSqlText(sFK_Preferred_HourID) + "', N'" + EscapeSqlText(x.Permanently_Locked) +
                                    "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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
            catch(Exception ex)
            {
                m_sqlConnection.Close();
                WarningSolution(ex);
                return false;
            }
        }
        private bool Set_Time_ConstraintActivityPreferredStartingTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivityPreferredStartingTimes")
                    {
                        ConstraintActivityPreferredStartingTimes x = (ConstraintActivityPreferredStartingTimes)c;
                        if (ConnectDatabase())
                        {
                            string sPreferredStartingTimeList = x.GetStringIDs();
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivityPreferredStartingTimes where (Activity_Id = " + x.Activity_Id +
                                ") AND (Preferred_Starting_Time_List = N'" + EscapeSqlText(sPreferredStartingTimeList) +
                                "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivityPreferredStartingTimes values (" + x.Weight_Percentage +
                                    ", " + x.Activity_Id + ", " + x.Number_of_Preferred_Starting_Times +
                                    ", N'" + EscapeSqlText(sPreferredStartingTimeList) + "'," + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintActivityPreferredTimeSlots(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintActivityPreferredTimeSlots")
                    {
                        ConstraintActivityPreferredTimeSlots x = (ConstraintActivityPreferredTimeSlots)c;
                        if (ConnectDatabase())
                        {
                            string sPreferredTimeSlotList = x.GetStringIDs();
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintActivityPreferredTimeSlots where (Activity_Id = " + x.Activity_Id +
                                ") AND (Preferred_TimeSlot_List = N'" + EscapeSqlText(sPreferredTimeSlotList) +
                                "') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintActivityPreferredTimeSlots values (" + x.Weight_Percentage +
                                    ", " + x.Activity_Id + ", " + x.Number_of_Preferred_Time_Slots +
                                    ", N'" + EscapeSqlText(sPreferredTimeSlotList) + "'," + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintBasicCompulsoryTime(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintBasicCompulsoryTime")
                    {
                        ConstraintBasicCompulsoryTime x = (ConstraintBasicCompulsoryTime)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintBasicCompulsoryTime where (Weight_Percentage = " + x.Weight_Percentage +
                                " ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintBasicCompulsoryTime values (" + x.Weight_Percentage +
                                    ", " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintBreakTimes(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintBreakTimes")
                    {
                        ConstraintBreakTimes x = (ConstraintBreakTimes)c;
                        if (ConnectDatabase())
                        {
                            string sBreakTimeList = x.GetStringIDs();
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintBreakTimes where (Break_Time_List = N'" +
                                EscapeSqlText(sBreakTimeList) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintBreakTimes values (" + x.Weight_Percentage +
                                    ", " + x.Number_of_Break_Times + ", N'" + EscapeSqlText(sBreakTimeList) + "', " + GMETHOD.g_nTimetableID + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintMaxDaysBetweenActivities(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintMaxDaysBetweenActivities")
                    {
                        ConstraintMaxDaysBetweenActivities x = (ConstraintMaxDaysBetweenActivities)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintMaxDaysBetweenActivities where (Activity_Id_List = N'" +
                                EscapeSqlText(x.Activity_Id_List) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintMaxDaysBetweenActivities values (" + x.Weight_Percentage +
                                    ", " + x.Number_of_Activities + ", N'" + EscapeSqlText(x.Activity_Id_List) + "', " + GMETHOD.g_nTimetableID + ", " + x.MaxDays + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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

        private bool Set_Time_ConstraintMinDaysBetweenActivities(List<Time_Constraint> lsConstraints)
        {
            try
            {
                foreach (Time_Constraint c in lsConstraints)
                {
                    Type t = c.GetType();
                    if (t.Name == "ConstraintMinDaysBetweenActivities")
                    {
                        ConstraintMinDaysBetweenActivities x = (ConstraintMinDaysBetweenActivities)c;
                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Time_ConstraintMinDaysBetweenActivities where (Activity_Id_List = N'" +
                                EscapeSqlText(x.Activity_Id_List) + "' ) AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");
                            if (dr.HasRows == false)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                ExecuteNonQuerySolution("insert into Time_ConstraintMinDaysBetweenActivities values (" + x.Weight_Percentage +
                                    ", N'" + EscapeSqlText(x.Consecutive_If_Same_Day) + "', " + x.Number_of_Activities + ", N'" + EscapeSqlText(x.Activity_Id_List) +
                                    "', " + GMETHOD.g_nTimetableID + ", " + x.MinDays + ")");
                                DisconnectDatabase();
                            }
                            else
                            {
                                DisconnectDatabase();
                            }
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
    }
}
