/*
 * Space constraint kinds, each a Space_Constraint subclass holding its Weight_Percentage plus the
 * room, teacher, subject, students set or activity it concerns. Kinds with several rooms keep two
 * forms of one list: the stored text in Preferred_Room_List and the parsed Preferred_Rooms, which
 * stays null until String2List_InternalConversion fills it from the text.
 * ConstraintRoomNotAvailableTimes goes both ways: its conversion turns stored day and hour IDs
 * into names, and GetStringIDs turns the names back into stored text. The Number_of_ counts sit
 * beside the lists and are kept independent of them.
 */
using System;
using System.Collections.Generic;

namespace TimeTableLinking.Objects.Space_Constraints
{
    public class ConstraintActivityPreferredRoom : Space_Constraint
    {
        public int Activity_Id { get; set; }
        public string Room { get; set; }
        public bool Permanently_Locked { get; set; }
    }

    public class ConstraintActivityPreferredRooms : Space_Constraint
    {
        public int Activity_Id { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        /// <summary>
        /// Stored text of room names separated by ';', e.g. "A101;A102".
        /// </summary>
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        /// <summary>
        /// Splits the text without trimming: "A101;;A102" gives two rooms because empty entries are
        /// dropped, "A101; A102" keeps the leading space in the second room, and null gives an
        /// empty list. Later edits to Preferred_Rooms are not written back to Preferred_Room_List.
        /// </summary>
        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    public class ConstraintActivityTagPreferredRoom : Space_Constraint
    {
        public string Activity_Tag { get; set; }
        public string Room { get; set; }
    }

    public class ConstraintActivityTagPreferredRooms : Space_Constraint
    {
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    /// <summary>
    /// Carries no field but the inherited weight.
    /// </summary>
    public class ConstraintBasicCompulsorySpace : Space_Constraint
    {
    }

    public class ConstraintRoomNotAvailableTimes : Space_Constraint
    {
        public string Room { get; set; }
        public int Number_of_Not_Available_Times { get; set; }
        /// <summary>
        /// Stored text of day,hour ID pairs separated by ';', e.g. "2,1;3,3".
        /// </summary>
        public string Not_Available_Time_List { get; set; }
        public List<Tuple<string, string>> Not_Available_Times { get; set; }

        /// <summary>
        /// Each pair becomes (day name, hour name) through the day and hour lookups; with the
        /// example's lookups "2,1" gives ("Thứ Hai", "Tiết 1"), an ID the lookup lacks stays as it
        /// is, and an item without a comma throws IndexOutOfRangeException.
        /// </summary>
        public void String2List_InternalConversion()
        {
            Not_Available_Times = Constraint_List.Times(Not_Available_Time_List);
        }

        /// <summary>
        /// Needs Not_Available_Times to be set, directly or by the conversion above, since a null
        /// list throws; each name is matched by value against the lookup, the first match wins, and
        /// a name not found is written unchanged.
        /// </summary>
        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Not_Available_Times);
        }
    }

    public class ConstraintStudentsMaxBuildingChangesPerDay : Space_Constraint
    {
        public int Max_Building_Changes_Per_Day { get; set; }
    }

    public class ConstraintStudentsMaxBuildingChangesPerWeek : Space_Constraint
    {
        public int Max_Building_Changes_Per_Week { get; set; }
    }

    public class ConstraintStudentsMinGapsBetweenBuildingChanges : Space_Constraint
    {
        public int Min_Gaps_Between_Building_Changes { get; set; }
    }

    public class ConstraintStudentsSetHomeRoom : Space_Constraint
    {
        /// <summary>
        /// The students set is one name held as text; no lookup is applied to it in this file.
        /// </summary>
        public string Students { get; set; }
        public string Room { get; set; }
    }

    public class ConstraintStudentsSetHomeRooms : Space_Constraint
    {
        public string Students { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    public class ConstraintStudentsSetMaxBuildingChangesPerDay : Space_Constraint
    {
        public string Students { get; set; }
        public int Max_Building_Changes_Per_Day { get; set; }
    }

    public class ConstraintStudentsSetMaxBuildingChangesPerWeek : Space_Constraint
    {
        public string Students { get; set; }
        public int Max_Building_Changes_Per_Week { get; set; }
    }

    public class ConstraintStudentsSetMinGapsBetweenBuildingChanges : Space_Constraint
    {
        public string Students { get; set; }
        public int Min_Gaps_Between_Building_Changes { get; set; }
    }

    public class ConstraintSubjectActivityTagPreferredRoom : Space_Constraint
    {
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public string Room { get; set; }
    }

    public class ConstraintSubjectActivityTagPreferredRooms : Space_Constraint
    {
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    public class ConstraintSubjectPreferredRoom : Space_Constraint
    {
        public string Subject { get; set; }
        public string Room { get; set; }
    }

    public class ConstraintSubjectPreferredRooms : Space_Constraint
    {
        public string Subject { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    public class ConstraintTeacherHomeRoom : Space_Constraint
    {
        public string Teacher { get; set; }
        public string Room { get; set; }
    }

    public class ConstraintTeacherHomeRooms : Space_Constraint
    {
        /// <summary>
        /// Teacher holds a teacher name as plain text; it is not passed through any GMETHOD lookup.
        /// </summary>
        public string Teacher { get; set; }
        public int Number_of_Preferred_Rooms { get; set; }
        public string Preferred_Room_List { get; set; }
        public List<string> Preferred_Rooms { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Rooms = Constraint_List.Split(Preferred_Room_List);
        }
    }

    public class ConstraintTeacherMaxBuildingChangesPerDay : Space_Constraint
    {
        public string Teacher { get; set; }
        public int Max_Building_Changes_Per_Day { get; set; }
    }

    public class ConstraintTeacherMaxBuildingChangesPerWeek : Space_Constraint
    {
        public string Teacher { get; set; }
        public int Max_Building_Changes_Per_Week { get; set; }
    }

    public class ConstraintTeacherMinGapsBetweenBuildingChanges : Space_Constraint
    {
        public string Teacher { get; set; }
        public int Min_Gaps_Between_Building_Changes { get; set; }
    }

    public class ConstraintTeachersMaxBuildingChangesPerDay : Space_Constraint
    {
        public int Max_Building_Changes_Per_Day { get; set; }
    }

    public class ConstraintTeachersMaxBuildingChangesPerWeek : Space_Constraint
    {
        public int Max_Building_Changes_Per_Week { get; set; }
    }

    public class ConstraintTeachersMinGapsBetweenBuildingChanges : Space_Constraint
    {
        public int Min_Gaps_Between_Building_Changes { get; set; }
    }
}
