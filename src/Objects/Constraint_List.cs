using System;
using System.Collections.Generic;
using System.Linq;

using TimeTableLinking.Globals;

namespace TimeTableLinking.Objects
{
    /// <summary>
    /// The one text format of the lists inside constraints: items separated by ';', and a time
    /// as "day,hour". Times are stored with the day and hour IDs, e.g. "2,1;3,4"; activity ids
    /// and rooms are stored as they are, e.g. "12;15". An empty text is an empty list.
    /// </summary>
    internal static class Constraint_List
    {
        internal static List<string> Split(string strText)
        {
            return (strText ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        internal static List<int> Activity_Ids(string strText)
        {
            return Split(strText).Select(int.Parse).ToList();
        }

        /// <summary>Day and hour IDs in the text become their names.</summary>
        internal static List<Tuple<string, string>> Times(string strText)
        {
            return Split(strText).Select(strItem => strItem.Split(',')).Select(time => Tuple.Create(
                GMETHOD.EntityID2Entity(time[0], GMETHOD.EntityType.Days),
                GMETHOD.EntityID2Entity(time[1], GMETHOD.EntityType.Hours))).ToList();
        }

        /// <summary>The stored text of a list of times: day and hour names become their IDs.</summary>
        internal static string Time_IDs(List<Tuple<string, string>> lsTimes)
        {
            return string.Join(";", lsTimes.Select(time =>
                GMETHOD.Entity2EntityID(time.Item1, GMETHOD.EntityType.Days) + "," +
                GMETHOD.Entity2EntityID(time.Item2, GMETHOD.EntityType.Hours)));
        }
    }
}
