/*
 * Reads the classes of the current school year from the student database and nests them into years
 * (grades), keyed by the first two characters of each class ID. Get_Students_List opens a
 * connection and runs one query that returns each class with its grade name and student count. It
 * turns each row into a Group, then folds the groups into Year objects whose student totals are
 * the sums of their classes. Connection failures and exceptions go to the base class's
 * ConnectionFailureSolution and WarningSolution.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;

namespace TimeTableLinking.Database
{
    class Server_Student : Server
    {
        /* Function */
        #region Function
        public Server_Student()
        {
            // Every ConnectDatabase call in this class uses this connection string, built from
            // "Con_VEMIS_Student.obj".
            StringConnect = new ConnectServerVEMIS.StringConnectServerVEMIS("Con_VEMIS_Student.obj").StringConnect;
        }

        protected override List<Year> Get_Students_List()
        {
            List<TimeTableLinking.Objects.Year> lsStudentList = new List<TimeTableLinking.Objects.Year>();
            if (ConnectDatabase())
            {
                try
                {
                    // KhoiLopID is the first two characters of LopHocID and is also the join key
                    // to the grade table. The left join keeps classes with no matching grade,
                    // whose TenKhoiLop is then DBNull and reads as "". Only classes whose
                    // FK_NamHocID equals the first NamHocID in DiemHocSinh_ThamSoHeThong are
                    // returned.
                    SqlDataReader sqlReader 
                        = DataReaderSolution(
                        string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}\n{7}",
                        "select",
                            "Substring(LopHocID,1,2) as KhoiLopID,",
                            "DiemHocSinh_DM_KhoiLop.TenKhoiLop,",
                            "LopHocID,",
                            "TenLopHoc,",
                            "(select count(FK_HocSinhID)from HS_PhanLop where HS_PhanLop.FK_LopHocID = LopHocID) as SoHocSinh",
            "from HS_LopHoc left join DiemHocSinh_DM_KhoiLop on Substring(LopHocID,1,2) = DiemHocSinh_DM_KhoiLop.MaKhoiLop",
            "where HS_LopHoc.FK_NamHocID = (select top 1 NamHocID from DiemHocSinh_ThamSoHeThong)"));

                    List<Group> temporaryStudentList = new List<Group>();
                    while (sqlReader.Read())
                    {
                        Group t_group = new Group
                        {
                            KhoiLopID = sqlReader["KhoiLopID"].ToString(),
                            TenKhoiLop = sqlReader["TenKhoiLop"].ToString(),
                            LopHocID = sqlReader["LopHocID"].ToString(),
                            TenLopHoc = sqlReader["TenLopHoc"].ToString(),
                            Number_of_Students = Convert.ToInt32(sqlReader["SoHocSinh"].ToString()),
                        };
                        t_group.Name = string.Format("{0}",t_group.TenLopHoc);
                        // Subgroups start empty, so callers can iterate them without a null check.
                        t_group.Subgroups_List = new List<Subgroup>();
                        temporaryStudentList.Add(t_group);
                    }
                    // Grouping repeatedly takes the first remaining class as a new year, then
                    // sweeps the rest, moving matching classes into it. For example, grade IDs 10,
                    // 11, 10 give year 10 with two classes, then year 11, in order of first
                    // appearance.
                    Year iter_temp_year = null;
                    int iter_group = 0;
                    while (temporaryStudentList.Count > 0)
                    {
                        if (iter_temp_year == null)
                        {
                            // iter_group is always 0 here, and the seed class's count starts the
                            // year's total.
                            Year t_year = new Year
                            {
                                KhoiLopID = temporaryStudentList[iter_group].KhoiLopID,
                                TenKhoiLop = temporaryStudentList[iter_group].TenKhoiLop,
                                Name = string.Format("{0}", temporaryStudentList[iter_group].TenKhoiLop),
                                Number_of_Students = temporaryStudentList[iter_group].Number_of_Students,
                            };
                            iter_temp_year = t_year;
                            iter_temp_year.Groups_List = new List<Group>();
                            iter_temp_year.Groups_List.Add(temporaryStudentList[iter_group]);
                            lsStudentList.Add(iter_temp_year);
                            temporaryStudentList.RemoveAt(iter_group);
                        }
                        else
                        {
                            if (iter_temp_year.KhoiLopID.Equals(temporaryStudentList[iter_group].KhoiLopID))
                            {
                                iter_temp_year.Groups_List.Add(temporaryStudentList[iter_group]);
                                iter_temp_year.Number_of_Students += temporaryStudentList[iter_group].Number_of_Students;
                                // Removing at iter_group shifts the next class into the same
                                // index, so the index is not advanced.
                                temporaryStudentList.RemoveAt(iter_group);
                                // Reaching the end of the list closes the current year, and the
                                // next pass starts a new year from index 0.
                                if (iter_group == temporaryStudentList.Count)
                                {
                                    iter_temp_year = null;
                                    iter_group = 0;
                                }
                            }
                            else
                            {
                                iter_group++;
                                if (iter_group == temporaryStudentList.Count)
                                {
                                    iter_temp_year = null;
                                    iter_group = 0;
                                }
                            }
                        }
                    }
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    // If reading fails, lsStudentList is still empty, so an empty list is
                    // returned.
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else
            {
                ConnectionFailureSolution();
            }

            return lsStudentList;
        }
        #endregion
        #region COMMIT
        #region COMMIT_FUNCTION
        /// <summary>
        /// Returns true without touching the database or the list.
        /// </summary>
        public override bool Commit_Students_List(List<TimeTableLinking.Objects.Year> lsStudents)
        {
            return true;
        }
        #endregion
        #endregion
    }
}
