using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Utility;
using ConnectServerVEMIS;

namespace TimeTableLinking.Database
{
    internal partial class Server_Timetable : Server
    {
        public override bool Commit_Space_Constraints_List(List<Space_Constraint> lsSpaceConstraints)
        {
            bool boResult_CASPR = Set_Space_ConstraintActivityPreferredRoom(lsSpaceConstraints);
            bool boResult_CASPRs = Set_Space_ConstraintActivityPreferredRooms(lsSpaceConstraints);
            bool boResult_CATPR = Set_Space_ConstraintActivityTagPreferredRoom(lsSpaceConstraints);
            bool boResult_CATPRs = Set_Space_ConstraintActivityTagPreferredRooms(lsSpaceConstraints);
            bool boResult_CBCS = Set_Space_ConstraintBasicCompulsorySpace(lsSpaceConstraints);
            bool boResult_RNAT = Set_Space_ConstraintRoomNotAvailableTimes(lsSpaceConstraints);
            bool boResult_STMBCPD = Set_Space_ConstraintStudentsMaxBuildingChangesPerDay(lsSpaceConstraints);
            bool boResult_STMBCPW = Set_Space_ConstraintStudentsMaxBuildingChangesPerWeek(lsSpaceConstraints);
            bool boResult_STMGBBC = Set_Space_ConstraintStudentsMinGapsBetweenBuildingChanges(lsSpaceConstraints);
            bool boResult_STSHR = Set_Space_ConstraintStudentsSetHomeRoom(lsSpaceConstraints);
            bool boResult_STSHRs = Set_Space_ConstraintStudentsSetHomeRooms(lsSpaceConstraints);
            bool boResult_STSMBCPD = Set_Space_ConstraintStudentsSetMaxBuildingChangesPerDay(lsSpaceConstraints);
            bool boResult_STSMBCPW = Set_Space_ConstraintStudentsSetMaxBuildingChangesPerWeek(lsSpaceConstraints);
            bool boResult_STSMGBBC = Set_Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges(lsSpaceConstraints);
            bool boResult_SATPR = Set_Space_ConstraintSubjectActivityTagPreferredRoom(lsSpaceConstraints);
            bool boResult_SATPRs = Set_Space_ConstraintSubjectActivityTagPreferredRooms(lsSpaceConstraints);
            bool boResult_SPR = Set_Space_ConstraintSubjectPreferredRoom(lsSpaceConstraints);
            bool boResult_SPRs = Set_Space_ConstraintSubjectPreferredRooms(lsSpaceConstraints);
            bool boResult_THR = Set_Space_ConstraintTeacherHomeRoom(lsSpaceConstraints);
            bool boResult_THRs = Set_Space_ConstraintTeacherHomeRooms(lsSpaceConstraints);
            bool boResult_TMBCPD = Set_Space_ConstraintTeacherMaxBuildingChangesPerDay(lsSpaceConstraints);
            bool boResult_TMBCPW = Set_Space_ConstraintTeacherMaxBuildingChangesPerWeek(lsSpaceConstraints);
            bool boResult_TMGBBC = Set_Space_ConstraintTeacherMinGapsBetweenBuildingChanges(lsSpaceConstraints);
            bool boResult_TSMBCPD = Set_Space_ConstraintTeachersMaxBuildingChangesPerDay(lsSpaceConstraints);
            bool boResult_TSMBCPW = Set_Space_ConstraintTeachersMaxBuildingChangesPerWeek(lsSpaceConstraints);
            bool boResult_TSMGBBC = Set_Space_ConstraintTeachersMinGapsBetweenBuildingChanges(lsSpaceConstraints);

            return boResult_CASPR && boResult_CASPRs && boResult_CATPR && boResult_CATPRs && boResult_CBCS &&
                boResult_RNAT && boResult_STMBCPD && boResult_STMBCPW && boResult_STMGBBC &&
                boResult_STSHR && boResult_STSHRs && boResult_STSMBCPD && boResult_STSMBCPW &&
                boResult_STSMGBBC && boResult_SATPR && boResult_SATPRs && boResult_SPR && boResult_SPRs &&
                boResult_THR && boResult_THRs && boResult_TMBCPD && boResult_TMBCPW && boResult_TMGBBC &&
                boResult_TSMBCPD && boResult_TSMBCPW && boResult_TSMGBBC;
        }
        private bool Set_Space_ConstraintActivityPreferredRoom(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintActivityPreferredRoom")
                    {
                        ConstraintActivityPreferredRoom oConstraintActivityPreferredRoom = (ConstraintActivityPreferredRoom)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintActivityPreferredRoom where (Activity_Id = " + oConstraintActivityPreferredRoom.Activity_Id + ") AND (Room = N'" + EscapeSqlText(oConstraintActivityPreferredRoom.Room) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintActivityPreferredRoom values (" + oConstraintActivityPreferredRoom.Weight_Percentage + ", " + oConstraintActivityPreferredRoom.Activity_Id + ", N'" + EscapeSqlText(oConstraintActivityPreferredRoom.Room) + "', N'" + EscapeSqlText(oConstraintActivityPreferredRoom.Permanently_Locked) + "', " + Globals.GMETHOD.g_nTimetableID + ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintActivityPreferredRooms(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintActivityPreferredRooms")
                    {
                        ConstraintActivityPreferredRooms oConstraintActivityPreferredRooms = (ConstraintActivityPreferredRooms)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintActivityPreferredRooms where (Activity_Id = " + oConstraintActivityPreferredRooms.Activity_Id + ") AND (Preferred_Room_List = N'" + EscapeSqlText(oConstraintActivityPreferredRooms.Preferred_Room_List) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintActivityPreferredRooms values (" + oConstraintActivityPreferredRooms.Weight_Percentage + ", " + oConstraintActivityPreferredRooms.Activity_Id + ", " + oConstraintActivityPreferredRooms.Number_of_Preferred_Rooms + ", N'" + EscapeSqlText(oConstraintActivityPreferredRooms.Preferred_Room_List) + "', " + Globals.GMETHOD.g_nTimetableID + ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintActivityTagPreferredRoom(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintActivityTagPreferredRoom")
                    {
                        ConstraintActivityTagPreferredRoom oConstraintActivityTagPreferredRoom = (ConstraintActivityTagPreferredRoom)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintActivityTagPreferredRoom where (Activity_Tag = N'" + EscapeSqlText(oConstraintActivityTagPreferredRoom.Activity_Tag) + "') AND (Room = N'" + EscapeSqlText(oConstraintActivityTagPreferredRoom.Room) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintActivityTagPreferredRoom values (" + oConstraintActivityTagPreferredRoom.Weight_Percentage + ", N'" + EscapeSqlText(oConstraintActivityTagPreferredRoom.Activity_Tag) + "', N'" + EscapeSqlText(oConstraintActivityTagPreferredRoom.Room) + "', " + Globals.GMETHOD.g_nTimetableID + ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintActivityTagPreferredRooms(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintActivityTagPreferredRooms")
                    {
                        ConstraintActivityTagPreferredRooms oConstraintActivityTagPreferredRooms = (ConstraintActivityTagPreferredRooms)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintActivityTagPreferredRooms where (Activity_Tag = N'" + EscapeSqlText(oConstraintActivityTagPreferredRooms.Activity_Tag) + "') AND (Preferred_Room_List = N'" + EscapeSqlText(oConstraintActivityTagPreferredRooms.Preferred_Room_List) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintActivityTagPreferredRooms values (" + oConstraintActivityTagPreferredRooms.Weight_Percentage + ", N'" + EscapeSqlText(oConstraintActivityTagPreferredRooms.Activity_Tag) + "', " + oConstraintActivityTagPreferredRooms.Number_of_Preferred_Rooms + ", N'" + EscapeSqlText(oConstraintActivityTagPreferredRooms.Preferred_Room_List) + "', " + Globals.GMETHOD.g_nTimetableID + ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintBasicCompulsorySpace(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintBasicCompulsorySpace")
                    {
                        ConstraintBasicCompulsorySpace oConstraintBasicCompulsorySpace = (ConstraintBasicCompulsorySpace)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintBasicCompulsorySpace where (Weight_Percentage = " + oConstraintBasicCompulsorySpace.Weight_Percentage + ") AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintBasicCompulsorySpace values ("
                                                                        + oConstraintBasicCompulsorySpace.Weight_Percentage + ", "
                                                                        + Globals.GMETHOD.g_nTimetableID +
                                                                     ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintRoomNotAvailableTimes(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintRoomNotAvailableTimes")
                    {
                        ConstraintRoomNotAvailableTimes oConstraintRoomNotAvailableTimes = (ConstraintRoomNotAvailableTimes)oConstraint;

                        if (ConnectDatabase())
                        {
                            string timeids = oConstraintRoomNotAvailableTimes.GetStringIDs();

                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintRoomNotAvailableTimes where (Room = N'" + EscapeSqlText(oConstraintRoomNotAvailableTimes.Room) + "' ) AND (Not_Available_Time_List = N'" + EscapeSqlText(timeids) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintRoomNotAvailableTimes values ("   + oConstraintRoomNotAvailableTimes.Weight_Percentage + ", N'" 
                                                                                                                                + EscapeSqlText(oConstraintRoomNotAvailableTimes.Room) + "', " 
                                                                                                                                + oConstraintRoomNotAvailableTimes.Number_of_Not_Available_Times + ", N'" 
                                                                                                                                + EscapeSqlText(timeids) + "', "
                                                                                                                                + Globals.GMETHOD.g_nTimetableID +
                                                                        ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }

        private bool Set_Space_ConstraintStudentsMaxBuildingChangesPerDay(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintStudentsMaxBuildingChangesPerDay")
                    {
                        ConstraintStudentsMaxBuildingChangesPerDay oConstraintStudentsMaxBuildingChangesPerDay = (ConstraintStudentsMaxBuildingChangesPerDay)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintStudentsMaxBuildingChangesPerDay where (Max_Building_Changes_Per_Day = " + oConstraintStudentsMaxBuildingChangesPerDay.Max_Building_Changes_Per_Day + ") AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintStudentsMaxBuildingChangesPerDay values (" 
                                                                                                                                          + oConstraintStudentsMaxBuildingChangesPerDay.Weight_Percentage + ", " 
                                                                                                                                          + oConstraintStudentsMaxBuildingChangesPerDay.Max_Building_Changes_Per_Day + ", " 
                                                                                                                                          + Globals.GMETHOD.g_nTimetableID +
                                                                     ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintStudentsMaxBuildingChangesPerWeek(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintStudentsMaxBuildingChangesPerWeek")
                    {
                        ConstraintStudentsMaxBuildingChangesPerWeek oConstraintStudentsMaxBuildingChangesPerWeek = (ConstraintStudentsMaxBuildingChangesPerWeek)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintStudentsMaxBuildingChangesPerWeek where (Max_Building_Changes_Per_Week = " + oConstraintStudentsMaxBuildingChangesPerWeek.Max_Building_Changes_Per_Week + ") AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintStudentsMaxBuildingChangesPerWeek values ("
                                                                                                                                          + oConstraintStudentsMaxBuildingChangesPerWeek.Weight_Percentage + ", " 
                                                                                                                                          + oConstraintStudentsMaxBuildingChangesPerWeek.Max_Building_Changes_Per_Week + ", " 
                                                                                                                                          + Globals.GMETHOD.g_nTimetableID +
                                                                     ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintStudentsMinGapsBetweenBuildingChanges(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintStudentsMinGapsBetweenBuildingChanges")
                    {
                        ConstraintStudentsMinGapsBetweenBuildingChanges oConstraintStudentsMinGapsBetweenBuildingChanges = (ConstraintStudentsMinGapsBetweenBuildingChanges)oConstraint;

                        if (ConnectDatabase())
                        {
                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintStudentsMinGapsBetweenBuildingChanges where (Min_Gaps_Between_Building_Changes = " + oConstraintStudentsMinGapsBetweenBuildingChanges.Min_Gaps_Between_Building_Changes + ") AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintStudentsMinGapsBetweenBuildingChanges values (" 
                                                                                                                                              + oConstraintStudentsMinGapsBetweenBuildingChanges.Weight_Percentage + ", " 
                                                                                                                                              + oConstraintStudentsMinGapsBetweenBuildingChanges.Min_Gaps_Between_Building_Changes + ", " 
                                                                                                                                              + Globals.GMETHOD.g_nTimetableID +
                                                                     ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintStudentsSetHomeRoom(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintStudentsSetHomeRoom")
                    {
                        ConstraintStudentsSetHomeRoom oConstraintStudentsSetHomeRoom = (ConstraintStudentsSetHomeRoom)oConstraint;

                        if (ConnectDatabase())
                        {
                            string studentids = Globals.GMETHOD.Entity2EntityID(oConstraintStudentsSetHomeRoom.Students, Globals.GMETHOD.EntityType.Student);

                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintStudentsSetHomeRoom where (Students = N'" + EscapeSqlText(studentids) + "') AND (Room = N'" + EscapeSqlText(oConstraintStudentsSetHomeRoom.Room)  + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintStudentsSetHomeRoom values ("   + oConstraintStudentsSetHomeRoom.Weight_Percentage + ", N'" 
                                                                                                                                    + EscapeSqlText(studentids) + "', N'" 
                                                                                                                                    + EscapeSqlText(oConstraintStudentsSetHomeRoom.Room) + "', "
                                                                                                                                    + Globals.GMETHOD.g_nTimetableID +
                                                                        ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }
        private bool Set_Space_ConstraintStudentsSetHomeRooms(List<Space_Constraint> lsConstraints)
        {
            try
            {
                foreach (Space_Constraint oConstraint in lsConstraints)
                {
                    Type oType = oConstraint.GetType();

                    if (oType.Name == "ConstraintStudentsSetHomeRooms")
                    {
                        ConstraintStudentsSetHomeRooms oConstraintStudentsSetHomeRooms = (ConstraintStudentsSetHomeRooms)oConstraint;

                        if (ConnectDatabase())
                        {
                            string studids = Globals.GMETHOD.Entity2EntityID(oConstraintStudentsSetHomeRooms.Students, Globals.GMETHOD.EntityType.Student);

                            SqlDataReader dr = DataReaderSolution("select * from Space_ConstraintStudentsSetHomeRooms where (Students = N'" + EscapeSqlText(studids) + "') AND (Number_of_Preferred_Rooms = " + oConstraintStudentsSetHomeRooms.Number_of_Preferred_Rooms + ") AND(Preferred_Room_List = N'" + EscapeSqlText(oConstraintStudentsSetHomeRooms.Preferred_Room_List) + "') AND (FK_TimetableID = " + Globals.GMETHOD.g_nTimetableID + ")");

                            if (!dr.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();

                                ExecuteNonQuerySolution("insert into Space_ConstraintStudentsSetHomeRooms values ("  + oConstraintStudentsSetHomeRooms.Weight_Percentage + ", N'" 
                                                                                                                                   + EscapeSqlText(studids) + "', " 
                                                                                                                                   + oConstraintStudentsSetHomeRooms.Number_of_Preferred_Rooms + ", N'" 
                                                                                                                                   + EscapeSqlText(oConstraintStudentsSetHomeRooms.Preferred_Room_List) + "', "
                                                                                                                                   + Globals.GMETHOD.g_nTimetableID +
                                                                        ")");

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
            catch (Exception exp)
            {
                m_sqlConnection.Close();
                WarningSolution(exp);
                return false;
            }
        }

    }
}
