/*
 * Plain data holders for what the stores read and commit: each type has only auto-properties and
 * no behaviour. Rooms point to a Building object, activities to a Subject, an Activity_Tag and a
 * list of Teacher objects, and a Year holds its Group list, each of which holds a Subgroup list.
 * Time_Constraint and Space_Constraint are the base types of the constraint classes and carry only
 * Weight_Percentage.
 */
using System.Collections.Generic;

namespace TimeTableLinking.Objects
{
    public class Teacher
    {
        public string Name { get; set; }
    }

    public class Subject
    {
        public string Name { get; set; }
    }

    public class Hour
    {
        public string Name { get; set; }
    }

    public class Day
    {
        public string Name { get; set; }
    }

    public class Building
    {
        public string Name { get; set; }
    }

    public class Room
    {
        public string Name { get; set; }
        public Building Building { get; set; }
        public int Capacity { get; set; }
    }

    public class Activity_Tag
    {
        public string Name { get; set; }
    }

    public class Activity
    {
        public List<Teacher> Teachers_List { get; set; }
        /// <summary>
        /// Students is plain text, not a Year or Group object; in the example it holds a class name
        /// such as "Lớp 10A1".
        /// </summary>
        public string Students { get; set; }
        public Subject Subject { get; set; }
        public Activity_Tag Activity_Tag { get; set; }
        public int Duration { get; set; }
        public int Total_Duration { get; set; }
        public int Id { get; set; }
        public int Activity_Group_Id { get; set; }
        public bool Active { get; set; }
    }

    /// <summary>A grade (khối lớp) with its classes.</summary>
    public class Year
    {
        public string Name { get; set; }
        /// <summary>
        /// The grade's ID and name are kept next to Name as separate fields; nothing here keeps
        /// them in step.
        /// </summary>
        public string KhoiLopID { get; set; }
        public string TenKhoiLop { get; set; }
        public int Number_of_Students { get; set; }
        public List<Group> Groups_List { get; set; }
    }

    /// <summary>A class (lớp học) of a grade.</summary>
    public class Group
    {
        public string Name { get; set; }
        public string KhoiLopID { get; set; }
        public string TenKhoiLop { get; set; }
        public string LopHocID { get; set; }
        public string TenLopHoc { get; set; }
        public int Number_of_Students { get; set; }
        public List<Subgroup> Subgroups_List { get; set; }
    }

    public class Subgroup
    {
    }

    /// <summary>The current term and year, and the library's version.</summary>
    public class Comments
    {
        public string MaHocKy { get; set; }
        public string TenHocKy { get; set; }
        public string MaNamHoc { get; set; }
        public string TenNamHoc { get; set; }
        public string VEMIS_Timetable_Version { get; set; }
    }

    public class Institution
    {
        public string IdSchool { get; set; }
        public string NameSchool { get; set; }
    }

    public class Time_Constraint
    {
        public int Weight_Percentage { get; set; }
    }

    public class Space_Constraint
    {
        public int Weight_Percentage { get; set; }
    }
}
