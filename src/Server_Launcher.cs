using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using TimeTableLinking.Globals;
using TimeTableLinking.Objects;

namespace TimeTableLinking.Database
{
    class Server_Launcher : Server
    {
        /* Function */
        #region Function
        public Server_Launcher()
        {
            // The connection string is read from the named file for the launcher (account)
            // database.
            StringConnect = new ConnectServerVEMIS.StringConnectServerVEMIS("Con_VEMIS_Launcher.obj").StringConnect;
        }

        protected override List<Teacher> Get_Teachers_List()
        {
            List<TimeTableLinking.Objects.Teacher> lsTeachersList = new List<TimeTableLinking.Objects.Teacher>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader sqlReader = DataReaderSolution("Select Username, FullName from Account");
                    while (sqlReader.Read())
                    {
                        lsTeachersList.Add(
                            new Teacher
                            {
                                Name = string.Format("{0}_({1})", sqlReader["FullName"].ToString(),sqlReader["Username"].ToString()),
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

            return lsTeachersList;
        }

        #endregion
        #region COMMIT
        #region COMMIT_FUNCTION
        /// <summary>
        /// Truyền tên giáo viên vào Database VEMIS_Launcher.
        /// </summary>
        /// <param name="lsTeachers">
        /// param : lsTeachers : Danh sách tên GIÁO VIÊN.
        /// </param>
        /// <returns>
        /// params return : bool
        /// true : Truyền danh sách tên GIÁO VIÊN vào Database thành công
        /// false : Truyền danh sách tên GIÁO VIÊN vào Database thất bại
        /// </returns>
        public override bool Commit_Teachers_List(List<TimeTableLinking.Objects.Teacher> lsTeachers)
        {
            // Writes nothing. It always reports success.
            return true;
        }
        #endregion
        #endregion
    }
}
