using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using TimeTableLinking;
using TimeTableLinking.Globals;
using Space_Constraints = TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Utility;

using TimeTableLinking.Objects;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        #region Space_Constraints

        #region Tiết trống trong TKB

        /// <summary>
        /// Nhận xét về điều kiện ràng buộc tối đa số lần đổi phòng 
        /// của một giáo viên trong một ngày
        /// </summary>
        /// <param name="lsConstraints">
        /// param : lsConstraints : Danh sách các điều kiện ràng buộc về không gian.
        /// </param>
        /// <returns>
        /// params return : bool 
        /// true : Thực hiện việc đưa danh sách điều kiện vào database thành công
        /// false : Thực hiện việc đưa danh sách điều kiện vào database thất bại
        /// </returns>
        private bool Set_Space_ConstraintTeachersMaxBuildingChangesPerDay (
            List<Space_Constraint> lsConstraints)
        {
            // Every match is saved, not just the first. A failure anywhere in the loop returns
            // false, but rows inserted before it stay saved.
            try
            {
                foreach (Space_Constraint constraint in lsConstraints)
                {
                    Type type = constraint.GetType();
                    // The type is matched by its simple class name. A subclass or a class renamed
                    // elsewhere will not match and is skipped silently.
                    if (type.Name == "ConstraintTeachersMaxBuildingChangesPerDay")
                    {
                        Space_Constraints.ConstraintTeachersMaxBuildingChangesPerDay c 
                            = (Space_Constraints.ConstraintTeachersMaxBuildingChangesPerDay)
                            constraint;
                        if (ConnectDatabase())
                        {
                            // A row only counts as a duplicate when both the maximum and the
                            // timetable match. A second constraint with the same maximum but a
                            // different weight is not inserted.
                            SqlDataReader d = DataReaderSolution(
                                "select * from Space_ConstraintTeachersMaxBuildingChangesPerDay where" + 
                                " (Max_Building_Changes_Per_Day = " + c.Max_Building_Changes_Per_Day +
                                ") AND (FK_TimetableID = "+GMETHOD.g_nTimetableID+")");

                            // The reader is still open here. The connection is closed and reopened
                            // before the insert so the command does not run on a connection that
                            // has an active reader.
                            if (!d.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // This insert has no column list. It relies on the table columns
                                // being in the order weight, maximum, timetable ID.
                                ExecuteNonQuerySolution(
                                    "insert into Space_ConstraintTeachersMaxBuildingChangesPerDay values ("
                                    + c.Weight_Percentage + ", " +
                                    c.Max_Building_Changes_Per_Day + ", "+GMETHOD.g_nTimetableID+")");
                                DisconnectDatabase();
                            }
                            else DisconnectDatabase();
                        }
                        else
                        {
                            // A failed connection stops the loop, and the method returns false.
                            ConnectionFailureSolution();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                m_sqlConnection.Close();
                WarningSolution(e);
                return false;
            }
        }

        /// <summary>
        /// Nhận xét về điều kiện ràng buộc tối đa số lần đổi phòng 
        /// của một giáo viên trong một tuần
        /// </summary>
        /// <param name="lsConstraints">
        /// param : lsConstraints : Danh sách các điều kiện ràng buộc về không gian.
        /// </param>
        /// <returns>
        /// params return : bool 
        /// true : Thực hiện việc đưa danh sách điều kiện vào database thành công
        /// false : Thực hiện việc đưa danh sách điều kiện vào database thất bại
        /// </returns>
        private bool Set_Space_ConstraintTeachersMaxBuildingChangesPerWeek(
            List<Space_Constraint> lsConstraints)
        {
            // Same flow as the per-day method, applied to constraints with the weekly maximum.
            try
            {
                foreach (Space_Constraint constraint in lsConstraints)
                {
                    Type type = constraint.GetType();
                    if (type.Name == "ConstraintTeachersMaxBuildingChangesPerWeek")
                    {
                        Space_Constraints.ConstraintTeachersMaxBuildingChangesPerWeek c 
                            = (Space_Constraints.ConstraintTeachersMaxBuildingChangesPerWeek)
                            constraint;
                        if (ConnectDatabase())
                        {
                            SqlDataReader d = DataReaderSolution(
                                "select * from Space_ConstraintTeachersMaxBuildingChangesPerWeek where" +
                                " (Max_Building_Changes_Per_Week = " + c.Max_Building_Changes_Per_Week +
                                ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");

                            // The old reader is dropped by closing the connection, then a fresh
                            // connection is opened for the insert.
                            if (!d.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // The value order must match the table's column order: weight,
                                // weekly maximum, timetable ID.
                                ExecuteNonQuerySolution(
                                    "insert into Space_ConstraintTeachersMaxBuildingChangesPerWeek values ("
                                    + c.Weight_Percentage + ", " +
                                    c.Max_Building_Changes_Per_Week + ", " + GMETHOD.g_nTimetableID + ")");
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
            catch (Exception e)
            {
                m_sqlConnection.Close();
                WarningSolution(e);
                return false;
            }
        }

        /// <summary>
        /// Nhận xét về điều kiện ràng buộc số tiết cách nhất đổi phòng
        /// của một giáo viên
        /// </summary>
        /// <param name="lsConstraints">
        /// param : lsConstraints : Danh sách các điều kiện ràng buộc về không gian.
        /// </param>
        /// <returns>
        /// params return : bool 
        /// true : Thực hiện việc đưa danh sách điều kiện vào database thành công
        /// false : Thực hiện việc đưa danh sách điều kiện vào database thất bại
        /// </returns>
        private bool Set_Space_ConstraintTeachersMinGapsBetweenBuildingChanges (
            List<Space_Constraint> lsConstraints)
        {
            // Same flow as the per-day method. Here the duplicate key is the minimum gap plus the
            // timetable.
            try
            {
                foreach (Space_Constraint constraint in lsConstraints)
                {
                    Type type = constraint.GetType();
                    if (type.Name == "ConstraintTeachersMinGapsBetweenBuildingChanges")
                    {
                        Space_Constraints.ConstraintTeachersMinGapsBetweenBuildingChanges c 
                            = (Space_Constraints.ConstraintTeachersMinGapsBetweenBuildingChanges)
                            constraint;
                        if (ConnectDatabase())
                        {
                            SqlDataReader d = DataReaderSolution(
                                "select * from Space_ConstraintTeachersMinGapsBetweenBuildingChanges where" +
                                " (Min_Gaps_Between_Building_Changes = " + c.Min_Gaps_Between_Building_Changes +
                                ") AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")");

                            // Reconnecting here keeps the open select reader from blocking the
                            // insert command.
                            if (!d.HasRows)
                            {
                                DisconnectDatabase();
                                ConnectDatabase();
                                // The value order must match the table's column order: weight,
                                // minimum gap, timetable ID.
                                ExecuteNonQuerySolution(
                                    "insert into Space_ConstraintTeachersMinGapsBetweenBuildingChanges values ("
                                    + c.Weight_Percentage + ", " +
                                    c.Min_Gaps_Between_Building_Changes + ", " + GMETHOD.g_nTimetableID + ")");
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
            catch (Exception e)
            {
                m_sqlConnection.Close();
                WarningSolution(e);
                return false;
            }
        }

        #endregion
        #endregion

        public void DeleteTimetable(int nTimetableID)
        {
            if (ConnectDatabase())
            {
                // The timetable ID is passed to the stored procedure as a quoted literal, so SQL
                // Server converts it to the parameter's type.
                string strCommand = string.Format("exec DeleteTimetableWithID '{0}'", nTimetableID);
                int d = ExecuteNonQuerySolution(strCommand);
                DisconnectDatabase();
                // The count comes from ExecuteNonQuery. For a stored procedure it is the sum of
                // rows touched by all its statements.
                MessageBox.Show("Xóa thành công TKB với ID = " + nTimetableID + ". Có " + d + " rows bị ảnh hưởng.");
            }
            else
            {
                ConnectionFailureSolution();
            }
        }

        /// <summary>
        /// Scans upward from the given ID and returns the first ID with no Timetable_List row.
        /// Example: if 5 and 6 exist, calling with 5 returns 7. Returns -1 when the first
        /// connection fails.
        /// </summary>
        public int GetNextEmptyTimetableID(int nTimetableID)
        {
            if (ConnectDatabase())
            {
                string strCommand = string.Format("select * from Timetable_List where (TimetableID = '"+nTimetableID.ToString()+"')", nTimetableID);
                SqlDataReader sqlReader = DataReaderSolution(strCommand);
                // HasRows is re-read on each fresh reader. The loop stops only at an ID that
                // returns no rows.
                while (sqlReader.HasRows)
                {
                    // The previous reader must be released before the next query, so the
                    // connection is cycled on each step.
                    DisconnectDatabase();
                    ConnectDatabase();
                    nTimetableID++;
                    strCommand = string.Format("select * from Timetable_List where (TimetableID = '" + nTimetableID.ToString() + "')", nTimetableID);
                    sqlReader = DataReaderSolution(strCommand);
                }
                DisconnectDatabase();
                return nTimetableID;
            }
            else
            {
                ConnectionFailureSolution();
                return -1;
            }
        }

        public bool InsertEntryInTimetableList(int nTimetableID)
        {
            if (ConnectDatabase())
            {
                // Single quotes are doubled so the term and year IDs stay inside their SQL string
                // literals. A null global becomes an empty string.
                string strHocKyID = (GMETHOD.g_strHocKyID ?? "").Replace("'", "''");
                string strNamHocID = (GMETHOD.g_strNamHocID ?? "").Replace("'", "''");
                // The date is written as dd/MM/yyyy and parsed with style 103, which is the
                // British/French day-month-year format. This makes the text independent of the
                // server's date language.
                string strCommand = string.Format("insert into Timetable_List (TimetableID, FK_HocKyID, FK_NamHocID, NgayApDung) values(" + nTimetableID.ToString() + ", '" + strHocKyID + "', '" + strNamHocID + "', convert(smalldatetime, '"+GMETHOD.g_dtNgayApDung.ToString("dd/MM/yyyy")+"', 103))");

                int d = ExecuteNonQuerySolution(strCommand);
                DisconnectDatabase();
                MessageBoxStyle.MessageBoxStyle_Ok mBox
                    = new MessageBoxStyle.MessageBoxStyle_Ok("Thông báo", "Thêm mới TKB thành công",
                        "TKB với ID = " + nTimetableID + ". Có " + d + " rows bị ảnh hưởng.");
                // The success dialog is shown whether or not any row was actually affected.
                mBox.ShowDialog();
                return true;
            }
            else
            {
                ConnectionFailureSolution();
                return false;
            }
        }

        /// <summary>
        /// Hàm thực hiện công việc liên kết các giáo viên giữa hai database VEMIS_Timetable và VEMIS_Launcher
        /// </summary>
        /// <param name="lsStandardTeacherList">
        /// Danh sách các giáo viên từ DataBase VEMIS_Launcher.
        /// </param>
        /// <returns>
        /// Một danh sách các giáo viên đã bù đắp thêm những giáo viên có trong VEMIS_Timetable mà không xuất hiện trong VEMIS_Launcher
        /// </returns>
        public List<Teacher> ResolvingTeacherListConflict(List<Teacher> lsStandardTeacherList)
        {
            /* 
             * Danh sách xuất ra. 
             * Khởi tạo từ danh sách lsStandardTeacherList.
             */
            // This is the same list object that was passed in, not a copy. Names added below
            // also appear in the caller's list.
            List<Teacher> resultSet = lsStandardTeacherList;

            /* Danh sách xưng danh thầy cô trong VEMIS_Timetable mà không khớp với VEMIS_Launcher. */
            List<string> lsNameConflict = new List<string>();

            if (ConnectDatabase())
            {
                try
                {
                    /* Truy vấn trong DataBase VEMIS_Timetable. */
                    SqlDataReader sqlReader 
                        = DataReaderSolution(
                        string.Format("{0}\n{1}",
                            "select distinct Teacher from Object_Activity", 
                            "where (Teacher NOT like '') AND (FK_TimetableID = " + GMETHOD.g_nTimetableID + ")")
                            );

                    while (sqlReader.Read())
                    {
                        /* Xưng danh thầy cô trong VEMIS_Timetable */
                        string strReconstructedNameInTimeTable = sqlReader["Teacher"].ToString();
                        bool bIsInVEMISLauncher = false;

                        /* 
                         * Duyệt qua toàn no, coi có xưng danh nào trong lsStandardTeacherList giống với xưng danh vừa được truy xuất hay không.
                         */
                        #region STEP 1
                        foreach (Teacher te in lsStandardTeacherList)
                        {
                            // Exact, case-sensitive comparison against the full launcher name. For
                            // launcher entries that name includes the "_(username)" suffix built
                            // by Server_Launcher.
                            if (te.Name == strReconstructedNameInTimeTable)
                            {
                                bIsInVEMISLauncher = true;
                                break;
                            }
                        }
                        #endregion

                        if (!bIsInVEMISLauncher)
                        {
                            Teacher p = new Teacher();
                            p.Name = strReconstructedNameInTimeTable;

                            resultSet.Add(p);
                            lsNameConflict.Add(strReconstructedNameInTimeTable);
                        }
                    }
                    // If Read throws, the catch disconnects and warns, and the names collected so
                    // far are still returned.
                    DisconnectDatabase();
                }
                catch (Exception e)
                {
                    DisconnectDatabase();
                    WarningSolution(e);
                }
            }
            else ConnectionFailureSolution();

            #region STEP 3
            // The warning runs even after a failed query, but only if some unmatched names were
            // found before the failure.
            if (lsNameConflict.Count > 0)
            {
                string strDisplayNameConflict = "";
                for (int i = 0; i < lsNameConflict.Count; i++)
                {
                    strDisplayNameConflict += lsNameConflict.ElementAt(i);
                    strDisplayNameConflict += "\n";
                }
                MessageBoxStyle.MessageBoxStyle_Ok mLabel 
                    = new MessageBoxStyle.MessageBoxStyle_Ok("Cảnh báo", 
                        "Thiếu tài khoản đăng nhập cho một số giáo viên", 
                            "Một số giáo viên trong TKB được chọn không có tài khoản đăng nhập trong VEMIS_Launcher.\n\n"+
                            "Để phục vụ việc lập thời khóa biểu trong VEMIS_Timetable, những giáo viên này vẫn được thêm vào danh sách giáo viên tạm thời.\n\n"+
                            "Tuy nhiên, việc phân quyền chấm điểm của những giáo viên này trong phân hệ quản lý điểm VEMIS_Marks sẽ không thể thực hiện được chừng nào họ chưa được tạo tài khoản trong VEMIS_Launcher." +
                            "\n\nDanh sách các giáo viên bị lỗi:\n"+strDisplayNameConflict);
                mLabel.ShowDialog();
            }
            #endregion

            return resultSet;
        }
    }
}
