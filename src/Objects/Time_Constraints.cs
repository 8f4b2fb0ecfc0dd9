/*
 * Time constraint kinds, each a Time_Constraint subclass with its Weight_Percentage and the
 * teacher, students set, subject, tag, activities or hours it concerns. Three shapes occur:
 * activity id lists, parsed by String2List_InternalConversion from ';'-separated text into
 * integers; time lists, parsed from stored "day,hour" IDs into (day name, hour name) pairs and
 * written back by GetStringIDs; and single hour or day IDs, kept as stored. Each parsed list is
 * null until String2List_InternalConversion runs, and GetStringIDs needs its time list set. The
 * Number_of_ counts are kept beside the lists, independent of them.
 */
using System;
using System.Collections.Generic;

namespace TimeTableLinking.Objects.Time_Constraints
{
    public class ConstraintActivitiesEndStudentsDay : Time_Constraint
    {
        /// <summary>
        /// The four filter fields are plain text names; none of them is converted through a lookup
        /// in this file.
        /// </summary>
        public string Teacher { get; set; }
        public string Students { get; set; }
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
    }

    public class ConstraintActivitiesNotOverlapping : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        /// <summary>
        /// Stored ids separated by ';', e.g. "12;15".
        /// </summary>
        public string Activity_Id_List { get; set; }
        public List<int> Activity_Ids { get; set; }

        /// <summary>
        /// Parses each item with int.Parse: "12; 15" gives [12, 15] since surrounding white space
        /// is allowed, "12;;15" also gives [12, 15] because empty entries are dropped, "12;x"
        /// throws FormatException and a value beyond int throws OverflowException.
        /// </summary>
        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintActivitiesPreferredStartingTimes : Time_Constraint
    {
        public string Teacher { get; set; }
        public string Students { get; set; }
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Starting_Times { get; set; }
        /// <summary>
        /// Stored as day and hour IDs, e.g. "2,1;2,2", and exposed after conversion as name pairs.
        /// </summary>
        public string Preferred_Starting_Time_List { get; set; }
        public List<Tuple<string, string>> Preferred_Starting_Times { get; set; }

        /// <summary>
        /// With the example's lookups "2,1;2,2" becomes ("Thứ Hai", "Tiết 1") and ("Thứ Hai", "Tiết
        /// 2"); pairs keep the stored order and duplicates are kept.
        /// </summary>
        public void String2List_InternalConversion()
        {
            Preferred_Starting_Times = Constraint_List.Times(Preferred_Starting_Time_List);
        }

        /// <summary>
        /// For IDs present in the lookups with distinct names, GetStringIDs after the conversion
        /// gives the stored text back without empty items, e.g. "2,1;;2,2" returns as "2,1;2,2"; if
        /// two IDs share one name, the first one in the lookup's enumeration is written.
        /// </summary>
        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Preferred_Starting_Times);
        }
    }

    public class ConstraintActivitiesPreferredTimeSlots : Time_Constraint
    {
        public string Teacher { get; set; }
        public string Students { get; set; }
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Time_Slots { get; set; }
        /// <summary>
        /// Time slots use the same day,hour text as starting times and the same conversion.
        /// </summary>
        public string Preferred_TimeSlot_List { get; set; }
        public List<Tuple<string, string>> Preferred_Time_Slots { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Time_Slots = Constraint_List.Times(Preferred_TimeSlot_List);
        }

        public string GetStringIDs()
        {
            // An empty list gives an empty string, which the conversion reads back as an empty
            // list.
            return Constraint_List.Time_IDs(Preferred_Time_Slots);
        }
    }

    /// <summary>
    /// Activity ids only, no times, in the same id list format as
    /// ConstraintActivitiesNotOverlapping.
    /// </summary>
    public class ConstraintActivitiesSameStartingDay : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintActivitiesSameStartingHour : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintActivitiesSameStartingTime : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintActivityEndsStudentsDay : Time_Constraint
    {
        /// <summary>
        /// A single activity id, held as an integer with no list to convert.
        /// </summary>
        public int Activity_Id { get; set; }
    }

    public class ConstraintActivityPreferredStartingTime : Time_Constraint
    {
        public int Activity_Id { get; set; }
        /// <summary>
        /// Day and hour are kept as stored IDs, not names; unlike the list kinds nothing here turns
        /// them into names, so comparing them with Day or Hour names needs GMETHOD.EntityID2Entity
        /// first.
        /// </summary>
        public string FK_Preferred_DayID { get; set; }
        public string FK_Preferred_HourID { get; set; }
        public bool Permanently_Locked { get; set; }
    }

    public class ConstraintActivityPreferredStartingTimes : Time_Constraint
    {
        /// <summary>
        /// The single-activity form of the starting-times list: Activity_Id replaces the four text
        /// filters, and the list text is handled the same way.
        /// </summary>
        public int Activity_Id { get; set; }
        public int Number_of_Preferred_Starting_Times { get; set; }
        public string Preferred_Starting_Time_List { get; set; }
        public List<Tuple<string, string>> Preferred_Starting_Times { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Starting_Times = Constraint_List.Times(Preferred_Starting_Time_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Preferred_Starting_Times);
        }
    }

    public class ConstraintActivityPreferredTimeSlots : Time_Constraint
    {
        public int Activity_Id { get; set; }
        public int Number_of_Preferred_Time_Slots { get; set; }
        public string Preferred_TimeSlot_List { get; set; }
        public List<Tuple<string, string>> Preferred_Time_Slots { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Time_Slots = Constraint_List.Times(Preferred_TimeSlot_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Preferred_Time_Slots);
        }
    }

    /// <summary>
    /// No field but the inherited weight; the example commits it with 100.
    /// </summary>
    public class ConstraintBasicCompulsoryTime : Time_Constraint
    {
    }

    public class ConstraintBreakTimes : Time_Constraint
    {
        /// <summary>
        /// Number_of_Break_Times is not derived from Break_Times; nothing here updates the count
        /// when the list changes.
        /// </summary>
        public int Number_of_Break_Times { get; set; }
        public string Break_Time_List { get; set; }
        public List<Tuple<string, string>> Break_Times { get; set; }

        /// <summary>
        /// A break list holds no activity or person, only times, and its stored text is parsed like
        /// the other time lists.
        /// </summary>
        public void String2List_InternalConversion()
        {
            Break_Times = Constraint_List.Times(Break_Time_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Break_Times);
        }
    }

    public class ConstraintMaxDaysBetweenActivities : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        /// <summary>
        /// MaxDays is a plain count beside the id list, not part of the stored text.
        /// </summary>
        public int MaxDays { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintMinDaysBetweenActivities : Time_Constraint
    {
        public bool Consecutive_If_Same_Day { get; set; }
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        /// <summary>
        /// MinDays and Consecutive_If_Same_Day are separate fields; only Activity_Id_List goes
        /// through the conversion.
        /// </summary>
        public int MinDays { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintMinGapsBetweenActivities : Time_Constraint
    {
        public int Number_of_Activities { get; set; }
        public string Activity_Id_List { get; set; }
        public int MinGaps { get; set; }
        public List<int> Activity_Ids { get; set; }

        public void String2List_InternalConversion()
        {
            Activity_Ids = Constraint_List.Activity_Ids(Activity_Id_List);
        }
    }

    public class ConstraintStudentsActivityTagMaxHoursContinuously : Time_Constraint
    {
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintStudentsActivityTagMaxHoursDaily : Time_Constraint
    {
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintStudentsEarlyMaxBeginningsAtSecondHour : Time_Constraint
    {
        public int Max_Beginnings_At_Second_Hour { get; set; }
    }

    public class ConstraintStudentsIntervalMaxDaysPerWeek : Time_Constraint
    {
        /// <summary>
        /// Start and end are hour IDs as stored, e.g. "1" and "3"; unlike hours inside time lists,
        /// they are not turned into names.
        /// </summary>
        public string Interval_Start_HourID { get; set; }
        public string Interval_End_HourID { get; set; }
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintStudentsMaxGapsPerDay : Time_Constraint
    {
        /// <summary>
        /// A number of gaps per day as a plain integer; the example commits 1 with weight 100.
        /// </summary>
        public int Max_Gaps { get; set; }
    }

    public class ConstraintStudentsMaxGapsPerWeek : Time_Constraint
    {
        public int Max_Gaps { get; set; }
    }

    public class ConstraintStudentsMaxHoursContinuously : Time_Constraint
    {
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintStudentsMaxHoursDaily : Time_Constraint
    {
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintStudentsMinHoursDaily : Time_Constraint
    {
        public int Minimum_Hours_Daily { get; set; }
        /// <summary>
        /// Allow_Empty_Days travels with the minimum as a separate flag.
        /// </summary>
        public bool Allow_Empty_Days { get; set; }
    }

    public class ConstraintStudentsSetActivityTagMaxHoursContinuously : Time_Constraint
    {
        /// <summary>
        /// Students names one students set as text, like Activity.Students.
        /// </summary>
        public string Students { get; set; }
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintStudentsSetActivityTagMaxHoursDaily : Time_Constraint
    {
        public string Students { get; set; }
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour : Time_Constraint
    {
        public string Students { get; set; }
        public int Max_Beginnings_At_Second_Hour { get; set; }
    }

    public class ConstraintStudentsSetIntervalMaxDaysPerWeek : Time_Constraint
    {
        public string Students { get; set; }
        public string Interval_Start_HourID { get; set; }
        public string Interval_End_HourID { get; set; }
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintStudentsSetMaxGapsPerDay : Time_Constraint
    {
        public string Students { get; set; }
        public int Max_Gaps { get; set; }
    }

    public class ConstraintStudentsSetMaxGapsPerWeek : Time_Constraint
    {
        public string Students { get; set; }
        public int Max_Gaps { get; set; }
    }

    public class ConstraintStudentsSetMaxHoursContinuously : Time_Constraint
    {
        public string Students { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintStudentsSetMaxHoursDaily : Time_Constraint
    {
        public string Students { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintStudentsSetMinHoursDaily : Time_Constraint
    {
        public string Students { get; set; }
        public int Minimum_Hours_Daily { get; set; }
        public bool Allow_Empty_Days { get; set; }
    }

    public class ConstraintStudentsSetNotAvailableTimes : Time_Constraint
    {
        /// <summary>
        /// The students-set counterpart of the teacher list of unavailable times; both parse and
        /// write back through the same helpers.
        /// </summary>
        public string Students { get; set; }
        public int Number_of_Not_Available_Times { get; set; }
        public string Not_Available_Time_List { get; set; }
        public List<Tuple<string, string>> Not_Available_Times { get; set; }

        public void String2List_InternalConversion()
        {
            Not_Available_Times = Constraint_List.Times(Not_Available_Time_List);
        }

        /// <summary>
        /// Each pair is written as day ID, comma, hour ID, and pairs are joined by ';': with the
        /// example's lookups ("Thứ Ba", "Tiết 3") gives "3,3".
        /// </summary>
        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Not_Available_Times);
        }
    }

    public class ConstraintSubactivitiesPreferredStartingTimes : Time_Constraint
    {
        /// <summary>
        /// Component_Number is a plain integer beside the filters and takes no part in the
        /// conversion.
        /// </summary>
        public int Component_Number { get; set; }
        public string Teacher { get; set; }
        public string Students { get; set; }
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Starting_Times { get; set; }
        public string Preferred_Starting_Time_List { get; set; }
        public List<Tuple<string, string>> Preferred_Starting_Times { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Starting_Times = Constraint_List.Times(Preferred_Starting_Time_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Preferred_Starting_Times);
        }
    }

    public class ConstraintSubactivitiesPreferredTimeSlots : Time_Constraint
    {
        public int Component_Number { get; set; }
        public string Teacher { get; set; }
        public string Students { get; set; }
        public string Subject { get; set; }
        public string Activity_Tag { get; set; }
        public int Number_of_Preferred_Time_Slots { get; set; }
        public string Preferred_TimeSlot_List { get; set; }
        public List<Tuple<string, string>> Preferred_Time_Slots { get; set; }

        public void String2List_InternalConversion()
        {
            Preferred_Time_Slots = Constraint_List.Times(Preferred_TimeSlot_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Preferred_Time_Slots);
        }
    }

    public class ConstraintTeacherActivityTagMaxHoursContinuously : Time_Constraint
    {
        public string Teacher { get; set; }
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintTeacherActivityTagMaxHoursDaily : Time_Constraint
    {
        public string Teacher { get; set; }
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    /// <summary>
    /// The same interval fields as the students kinds, for one teacher.
    /// </summary>
    public class ConstraintTeacherIntervalMaxDaysPerWeek : Time_Constraint
    {
        public string Teacher { get; set; }
        public string Interval_Start_HourID { get; set; }
        public string Interval_End_HourID { get; set; }
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintTeacherMaxDaysPerWeek : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintTeacherMaxGapsPerDay : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Max_Gaps { get; set; }
    }

    public class ConstraintTeacherMaxGapsPerWeek : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Max_Gaps { get; set; }
    }

    public class ConstraintTeacherMaxHoursContinuously : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintTeacherMaxHoursDaily : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintTeacherMinDaysPerWeek : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Minimum_Days_Per_Week { get; set; }
    }

    public class ConstraintTeacherMinHoursDaily : Time_Constraint
    {
        public string Teacher { get; set; }
        public int Minimum_Hours_Daily { get; set; }
        public bool Allow_Empty_Days { get; set; }
    }

    public class ConstraintTeacherNotAvailableTimes : Time_Constraint
    {
        /// <summary>
        /// Teacher is matched by its name text; the example commits a name with two unavailable
        /// times.
        /// </summary>
        public string Teacher { get; set; }
        public int Number_of_Not_Available_Times { get; set; }
        public string Not_Available_Time_List { get; set; }
        public List<Tuple<string, string>> Not_Available_Times { get; set; }

        public void String2List_InternalConversion()
        {
            // Given "2,1;3,3" and the example's lookups this yields ("Thứ Hai", "Tiết 1") and
            // ("Thứ Ba", "Tiết 3"); a day or hour ID missing from its lookup stays an ID inside
            // the pair.
            Not_Available_Times = Constraint_List.Times(Not_Available_Time_List);
        }

        public string GetStringIDs()
        {
            return Constraint_List.Time_IDs(Not_Available_Times);
        }
    }

    /// <summary>
    /// The Teachers kinds carry no teacher field, only the limit and, here, the tag.
    /// </summary>
    public class ConstraintTeachersActivityTagMaxHoursContinuously : Time_Constraint
    {
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintTeachersActivityTagMaxHoursDaily : Time_Constraint
    {
        public string Activity_Tag { get; set; }
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintTeachersIntervalMaxDaysPerWeek : Time_Constraint
    {
        public string Interval_Start_HourID { get; set; }
        public string Interval_End_HourID { get; set; }
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintTeachersMaxDaysPerWeek : Time_Constraint
    {
        public int Max_Days_Per_Week { get; set; }
    }

    public class ConstraintTeachersMaxGapsPerDay : Time_Constraint
    {
        public int Max_Gaps { get; set; }
    }

    public class ConstraintTeachersMaxGapsPerWeek : Time_Constraint
    {
        public int Max_Gaps { get; set; }
    }

    public class ConstraintTeachersMaxHoursContinuously : Time_Constraint
    {
        public int Maximum_Hours_Continuously { get; set; }
    }

    public class ConstraintTeachersMaxHoursDaily : Time_Constraint
    {
        public int Maximum_Hours_Daily { get; set; }
    }

    public class ConstraintTeachersMinDaysPerWeek : Time_Constraint
    {
        public int Minimum_Days_Per_Week { get; set; }
    }

    public class ConstraintTeachersMinHoursDaily : Time_Constraint
    {
        public int Minimum_Hours_Daily { get; set; }
        public bool Allow_Empty_Days { get; set; }
    }

    /// <summary>
    /// Three activity ids as separate integers rather than a list, so there is no text to parse.
    /// </summary>
    public class ConstraintThreeActivitiesGrouped : Time_Constraint
    {
        public int First_Activity_Id { get; set; }
        public int Second_Activity_Id { get; set; }
        public int Third_Activity_Id { get; set; }
    }

    /// <summary>
    /// First and second are distinct fields, so the order of the two activities is kept in the
    /// object.
    /// </summary>
    public class ConstraintTwoActivitiesConsecutive : Time_Constraint
    {
        public int First_Activity_Id { get; set; }
        public int Second_Activity_Id { get; set; }
    }

    public class ConstraintTwoActivitiesGrouped : Time_Constraint
    {
        public int First_Activity_Id { get; set; }
        public int Second_Activity_Id { get; set; }
    }

    /// <summary>
    /// The same two-field shape as the consecutive and grouped kinds.
    /// </summary>
    public class ConstraintTwoActivitiesOrdered : Time_Constraint
    {
        public int First_Activity_Id { get; set; }
        public int Second_Activity_Id { get; set; }
    }
}
