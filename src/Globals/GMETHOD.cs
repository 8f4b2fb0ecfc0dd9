using System;
using System.Collections.Generic;

namespace TimeTableLinking.Globals
{
    /// <summary>
    /// The caller's globals: the current timetable, term, year and date, and the ID -> name
    /// lookups that the stores use to turn stored IDs into names and back.
    /// </summary>
    public static class GMETHOD
    {
        public static int g_nTimetableID;
        public static string g_strHocKyID;
        public static string g_strNamHocID;
        public static DateTime g_dtNgayApDung;

        /// <summary>Mã môn học -> tên môn học.</summary>
        public static Dictionary<string, string> lsMonHoc = new Dictionary<string, string>();
        /// <summary>Mã khối lớp và mã lớp học -> tên.</summary>
        public static Dictionary<string, string> lsHocSinh = new Dictionary<string, string>();
        /// <summary>Mã tiết học -> tên tiết học.</summary>
        public static Dictionary<string, string> lsTietHoc = new Dictionary<string, string>();
        /// <summary>Mã ngày trong tuần -> tên ngày.</summary>
        public static Dictionary<string, string> lsNgayTrongTuan = new Dictionary<string, string>();

        /// <summary>
        /// The spellings of one kind mean the same kind: each picks the same lookup.
        /// </summary>
        public enum EntityType
        {
            Student, STUDENT, Students, StudentsSet, Subgroup,
            Subject, SUBJECT, Subjects,
            Hour, HOUR, Hours, Timepart,
            Days, Dayspart
        }

        private static Dictionary<string, string> Lookup(EntityType type)
        {
            switch (type)
            {
                case EntityType.Subject:
                case EntityType.SUBJECT:
                case EntityType.Subjects:
                    return lsMonHoc;
                case EntityType.Hour:
                case EntityType.HOUR:
                case EntityType.Hours:
                case EntityType.Timepart:
                    return lsTietHoc;
                case EntityType.Days:
                case EntityType.Dayspart:
                    return lsNgayTrongTuan;
                default:
                    return lsHocSinh;
            }
        }

        /// <summary>
        /// The name of an ID; an ID that the lookup lacks comes back unchanged.
        /// </summary>
        public static string EntityID2Entity(string strID, EntityType type)
        {
            string strName;
            return strID != null && Lookup(type).TryGetValue(strID, out strName) ? strName : strID;
        }

        /// <summary>
        /// The ID of a name; a name that the lookup lacks comes back unchanged.
        /// </summary>
        public static string Entity2EntityID(string strName, EntityType type)
        {
            foreach (KeyValuePair<string, string> entry in Lookup(type))
                if (entry.Value == strName)
                    return entry.Key;
            return strName;
        }
    }
}
