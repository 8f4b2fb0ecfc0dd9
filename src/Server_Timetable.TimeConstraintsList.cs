/*
 * Collects every kind of time constraint for this timetable server into one flat list, calling one
 * getter per constraint kind. It builds a fresh list, appends each getter's results in the fixed
 * order written, and returns it. Callers therefore see constraints grouped by kind, never
 * interleaved. The method shares no state with the getters and only reads what each one returns.
 * An exception from any getter escapes the whole call, so no partial list comes back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ConnectServerVEMIS;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Time_Constraints;
using TimeTableLinking.Utility;
using DataTable = System.Data.DataTable;

namespace TimeTableLinking.Database
{
    internal partial class Server_Timetable : Server
    {
        /// <summary>
        /// As an override of the Server member, this method is what callers holding a Server
        /// reference reach. Every item is stored as Time_Constraint, so each getter must yield that
        /// type or a subtype of it.
        /// </summary>
        protected override List<Time_Constraint> Get_Time_Constraints_List()
        {
            // A new list is built on each call, so the caller owns it and repeated calls never
            // share or pile up entries. If every getter yields nothing, the result is an empty
            // list rather than null.
            var list = new List<Time_Constraint>();

            // Each loop appends one getter's items in the order that getter yields them, with no
            // filtering or removal of duplicates. For example, if this getter yields 2 items and
            // the next yields 3, they land at indices 0–1 and 2–4. A null result from a getter
            // would make foreach throw a NullReferenceException.
            foreach (var time in Get_Time_ConstraintActivitiesEndStudentsDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesNotOverlapping()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesPreferredStartingTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesPreferredTimeSlots()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesSameStartingDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesSameStartingHour()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivitiesSameStartingTime()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivityEndsStudentsDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivityPreferredStartingTime()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivityPreferredStartingTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintActivityPreferredTimeSlots()) list.Add(time);
            // The calls follow the kind names in roughly alphabetical order, and that sequence is
            // the output order. Moving a line moves that kind's block within the returned list.
            foreach (var time in Get_Time_ConstraintBasicCompulsoryTime()) list.Add(time);
            foreach (var time in Get_Time_ConstraintBreakTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintMaxDaysBetweenActivities()) list.Add(time);
            foreach (var time in Get_Time_ConstraintMinDaysBetweenActivities()) list.Add(time);
            foreach (var time in Get_Time_ConstraintMinGapsBetweenActivities()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsActivityTagMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsActivityTagMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsIntervalMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsMaxGapsPerDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsMaxGapsPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsMinHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetActivityTagMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetActivityTagMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetIntervalMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetMaxGapsPerDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetMaxGapsPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintStudentsSetMinHoursDaily()) list.Add(time);
            // Kinds for all students and kinds for a single students set come from separate
            // getters and stay as separate entries. Nothing here merges them.
            foreach (var time in Get_Time_ConstraintStudentsSetNotAvailableTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintSubactivitiesPreferredStartingTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintSubactivitiesPreferredTimeSlots()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherActivityTagMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherActivityTagMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherIntervalMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMaxGapsPerDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMaxGapsPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMinDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeacherMinHoursDaily()) list.Add(time);
            // The singular Teacher getters and the plural Teachers getters below likewise each add
            // their own block.
            foreach (var time in Get_Time_ConstraintTeacherNotAvailableTimes()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersActivityTagMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersActivityTagMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersIntervalMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMaxDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMaxGapsPerDay()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMaxGapsPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMaxHoursContinuously()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMaxHoursDaily()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMinDaysPerWeek()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTeachersMinHoursDaily()) list.Add(time);
            // Constraints that tie two or three particular activities together come last, after
            // all per-person limits.
            foreach (var time in Get_Time_ConstraintThreeActivitiesGrouped()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTwoActivitiesConsecutive()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTwoActivitiesGrouped()) list.Add(time);
            foreach (var time in Get_Time_ConstraintTwoActivitiesOrdered()) list.Add(time);

            // The list's Count is the sum of the item counts of all 62 getters called above.
            return list;
        }
        
    }
}
