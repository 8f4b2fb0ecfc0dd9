using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;

namespace TimeTableLinking.Database
{
    /// <summary>
    /// Reads catalog data from the common database. The Commit_ overrides here write nothing and
    /// always report success.
    /// </summary>
    class Server_Common : Server
    {
        /* Function */
        #region Function

        /// <summary>
        /// Khởi tạo Server_Common và khởi tạo StringConnect để có thể truy xuất DataBase
        /// </summary>
        public Server_Common()
        {
            // The connection string is loaded from the named file when the object is created.
            // Every query in this class uses it.
            StringConnect = new ConnectServerVEMIS.StringConnectServerVEMIS("Con_VEMIS_Common.obj").StringConnect;
        }

        /// <summary>
        /// Truy xuất danh sách tên các môn học
        /// </summary>
        protected override List<Subject> Get_Subjects_List()
        {
            List<TimeTableLinking.Objects.Subject> lsSubjectList = new List<TimeTableLinking.Objects.Subject>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader sqlReader 
                        = DataReaderSolution("select MonHocID, TenMonHoc from DM_MonHoc");
                    while (sqlReader.Read())
                    {
                        string strSubjectName = sqlReader["TenMonHoc"].ToString();
                        // Only subjects whose name is a value in GMETHOD.lsMonHoc are kept. Others
                        // in DM_MonHoc are dropped.
                        if (GMETHOD.lsMonHoc.ContainsValue(strSubjectName))
                        {
                            lsSubjectList.Add(
                                new Subject
                                {
                                    Name = string.Format("{0}", strSubjectName),
                                });
                        };
                        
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
            {
                ConnectionFailureSolution();
            }
            return lsSubjectList;
        }

        /// <summary>
        /// Truy xuất danh sách tên các tiết học
        /// </summary>
        protected override List<Hour> Get_Hours_List()
        {
            List<TimeTableLinking.Objects.Hour> lsHourList = new List<TimeTableLinking.Objects.Hour>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader sqlReader 
                        = DataReaderSolution("select TietHocID, TenTietHoc from DM_TietHoc");
                    while (sqlReader.Read())
                    {
                        lsHourList.Add(
                            new Hour
                            {
                                Name = string.Format("{0}", sqlReader["TenTietHoc"].ToString()),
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
            {
                ConnectionFailureSolution();
            }
            return lsHourList;
        }

        /// <summary>
        /// Truy xuất danh sách tên các ngày học trong tuần
        /// </summary>
        protected override List<TimeTableLinking.Objects.Day> Get_Days_List()
        {
            List<TimeTableLinking.Objects.Day> lsDayList = new List<TimeTableLinking.Objects.Day>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader sqlReader 
                        = DataReaderSolution("select NgayTrongTuanID, TenNgayTrongTuan from DM_NgayTrongTuan where TenNgayTrongTuan not like N'Chủ Nhật'");
                    while (sqlReader.Read())
                    {
                        lsDayList.Add(
                            new TimeTableLinking.Objects.Day
                            {
                                Name = string.Format("{0}", sqlReader["TenNgayTrongTuan"].ToString()),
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
            {
                ConnectionFailureSolution();
            }
            return lsDayList;
        }

        /// <summary>
        /// Truy xuất danh sách tên nhà trường
        /// </summary>
        protected override Institution Get_Institution_Name()
        {
            Institution institution = new Institution();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader sqlReader 
                        = DataReaderSolution("select DonViSuDungID, TenDonViSuDung from ThamSoHeThong");
                    // If ThamSoHeThong has several rows, the last one read wins. If it has none,
                    // the Institution keeps its default values.
                    while (sqlReader.Read())
                    {
                        institution.IdSchool = sqlReader["DonViSuDungID"].ToString();
                        institution.NameSchool = sqlReader["TenDonViSuDung"].ToString();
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
            {
                ConnectionFailureSolution();
            }
            return institution;
        }

        /// <summary>
        /// Unlike the other readers, this method has no connection check and no try/catch. A
        /// connection or query failure throws to the caller.
        /// </summary>
        protected override Comments Get_Comments()
        {
            Comments comments = new Comments();

            /* Truy vấn mã học kỳ và mã năm học, đồng thời tìm tên của vừa năm học và học kỳ */
            if (!ConnectDatabase())
            {
                ConnectionFailureSolution();
                return comments;
            }
            SqlDataReader sqlReader = DataReaderSolution("select HocKyID, NamHocID from ThamSoHeThong");
            // The last row of ThamSoHeThong decides the current term and year codes.
            while (sqlReader.Read())
            {
                comments.MaHocKy = sqlReader["HocKyID"].ToString();
                comments.MaNamHoc = sqlReader["NamHocID"].ToString();
            }

            /* Truy vấn TenNamHoc */
            DisconnectDatabase();
            ConnectDatabase();
            sqlReader = DataReaderSolution("select TenNamHoc, NamHocID from DM_NamHoc");
            while (sqlReader.Read())
            {
                string mNamHocID = sqlReader["NamHocID"].ToString();
                // The comparison is an exact string match on the ID text. If no row matches,
                // TenNamHoc stays unset.
                if (mNamHocID.Equals(comments.MaNamHoc))
                {
                    comments.TenNamHoc = sqlReader["TenNamHoc"].ToString();
                    break;
                }
            }

            /* Truy vấn TenHocKy */
            DisconnectDatabase();
            ConnectDatabase();
            sqlReader = DataReaderSolution("select TenHocKy, HocKyID from DM_HocKy");
            while (sqlReader.Read())
            {
                string mHocKyID = sqlReader["HocKyID"].ToString();
                if (mHocKyID.Equals(comments.MaHocKy))
                {
                    comments.TenHocKy = sqlReader["TenHocKy"].ToString();
                    break;
                }
            }

            DisconnectDatabase();

            /* Truy vấn phiên bản VEMIS_Timetable */
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            string strVEMIS_Timetable_Version = assemblyName.Version.ToString();
            int nCompile = strVEMIS_Timetable_Version.LastIndexOf('.');
            comments.VEMIS_Timetable_Version = strVEMIS_Timetable_Version.Substring(0, nCompile);
            return comments;
        }

        #region COMMIT
        #region COMMIT_FUNCTION
        /// <summary>
        /// Truyền tên môn học vào Database VEMIS_Common.
        /// </summary>
        /// <param name="lsSubjects">
        /// param : lsSubjects : Danh sách tên môn học.
        /// </param>
        /// <returns>
        /// params return : bool
        /// true : Truyền danh sách tên môn học vào Database thành công
        /// false : Truyền danh sách tên môn học vào Database thất bại
        /// </returns>
        public override bool Commit_Subjects_List(List<TimeTableLinking.Objects.Subject> lsSubjects)
        {
            return true;
        }

        /// <summary>
        /// Truyền tên tiết vào Database VEMIS_Common.
        /// </summary>
        /// <param name="lsHours">
        /// param : lsHours : Danh sách tên tiết.
        /// </param>
        /// <returns>
        /// params return : bool
        /// true : Truyền danh sách tên tiết vào Database thành công
        /// false : Truyền danh sách tên tiết vào Database thất bại
        /// </returns>
        public override bool Commit_Hours_List(List<TimeTableLinking.Objects.Hour> lsHours)
        {
            return true;
        }

        /// <summary>
        /// Truyền tên buổi vào Database VEMIS_Common.
        /// </summary>
        /// <param name="lsDays">
        /// param : lsDays : Danh sách tên buổi.
        /// </param>
        /// <returns>
        /// params return : bool
        /// true : Truyền danh sách tên buổi vào Database thành công
        /// false : Truyền danh sách tên buổi vào Database thất bại
        /// </returns>
        public override bool Commit_Days_List(List<TimeTableLinking.Objects.Day> lsDays)
        {
            return true;
        }

        public override bool Commit_Comments(Comments strComments)
        {
            return true;
        }

        public override bool Commit_Institution_Name(Institution strInstitutionName)
        {
            return true;
        }
        #endregion
        #endregion
        #endregion
    }
}
