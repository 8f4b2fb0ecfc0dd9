/*
 * Reads each kind of time constraint for the current timetable from the database and turns every
 * row into a constraint object. Every reader follows one pattern. It opens the connection with
 * ConnectDatabase, then runs a three-line select through DataReaderSolution, filtered by
 * GMETHOD.g_nTimetableID. For each row it creates and adds one object, then fills its fields from
 * named columns. Constraints that store a list as text also call String2List_InternalConversion
 * once that text is set. DisconnectDatabase runs on both the normal and the exception path, a
 * refused connection goes to ConnectionFailureSolution, and each method returns its own new list,
 * empty when nothing could be read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using TimeTableLinking.Objects.Time_Constraints;

using TimeTableLinking.Globals;

using MessageBoxStyle;

namespace TimeTableLinking.Database
{
	// this is in Server
	// which is in Database

	/*
	------------------------Time_Constraints------------------------
	*/

	partial class Server_Timetable: Server
	{


		/*
		------------------------Time Constraints--ConstraintActivitiesEndStudentsDay------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesEndStudentsDay
		/// </summary>
		private List<ConstraintActivitiesEndStudentsDay> Get_Time_ConstraintActivitiesEndStudentsDay() // can modify
		{
			// 20/12/2010
			List<ConstraintActivitiesEndStudentsDay> l_Time_ConstraintActivitiesEndStudentsDay = new List<ConstraintActivitiesEndStudentsDay>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesEndStudentsDay t_Time_ConstraintActivitiesEndStudentsDay; // 20/12/2010
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// The three fragments are joined with newlines into one statement. With
					// g_nTimetableID equal to 5, for example, the last line reads "where
					// FK_TimetableID = 5", so only rows belonging to the current timetable come
					// back. There is no order by, so the list order is whatever order the server
					// returns.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Teacher, Students, Subject, Activity_Tag",
						"from Time_ConstraintActivitiesEndStudentsDay",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 20/12/2010
						l_Time_ConstraintActivitiesEndStudentsDay.Add(
							t_Time_ConstraintActivitiesEndStudentsDay = new ConstraintActivitiesEndStudentsDay()
						);
						//
						t_Time_ConstraintActivitiesEndStudentsDay.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// Teacher is copied as plain column text, unlike Students and Subject on
						// the next two lines, which are passed through GMETHOD.EntityID2Entity.
						t_Time_ConstraintActivitiesEndStudentsDay.Teacher = data["Teacher"].ToString();
						// The column text goes to EntityID2Entity together with an EntityType tag,
						// and whatever it returns is stored. The tag is Students here and Subject
						// on the next line, so swapping the tags would feed each column to the
						// wrong kind of entity.
						t_Time_ConstraintActivitiesEndStudentsDay.Students = GMETHOD.EntityID2Entity(data["Students"].ToString(), GMETHOD.EntityType.Students);
						t_Time_ConstraintActivitiesEndStudentsDay.Subject = GMETHOD.EntityID2Entity(data["Subject"].ToString(), GMETHOD.EntityType.Subject);
						// Activity_Tag is kept as raw text, like Teacher. The object was added to
						// the list before any field was set. A row whose conversion throws part
						// way therefore leaves a partly filled object in the returned list.
						t_Time_ConstraintActivitiesEndStudentsDay.Activity_Tag = data["Activity_Tag"].ToString();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Disconnecting here as well as after the loop releases the connection whether
					// the read finishes or throws. Rows already read stay in the list, which is
					// still returned below.
					DisconnectDatabase();
					// The exception goes to WarningSolution and is not rethrown, so control falls
					// through to the return with whatever rows were read before the failure.
					WarningSolution(exc);
				}
			}
			else
			{
				// When ConnectDatabase reports false, no query runs and DisconnectDatabase is not
				// called. The method returns the empty list created at the top.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivitiesEndStudentsDay; // 20/12/2010
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesNotOverlapping------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesNotOverlapping
		/// </summary>
		private List<ConstraintActivitiesNotOverlapping> Get_Time_ConstraintActivitiesNotOverlapping() // can modify
		{
			// 28/12/2010
			List<ConstraintActivitiesNotOverlapping> l_Time_ConstraintActivitiesNotOverlapping = new List<ConstraintActivitiesNotOverlapping>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesNotOverlapping t_Time_ConstraintActivitiesNotOverlapping; // 28/12/2010
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This reader selects only the weight, a count and the list text. Unlike the
					// teacher, students and subject variants, this constraint names its activities
					// directly by ID.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List",
						"from Time_ConstraintActivitiesNotOverlapping",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 28/12/2010
						l_Time_ConstraintActivitiesNotOverlapping.Add(
							t_Time_ConstraintActivitiesNotOverlapping = new ConstraintActivitiesNotOverlapping()
						);
						//
						t_Time_ConstraintActivitiesNotOverlapping.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// Number_of_Activities is read from its own column and is not derived from
						// Activity_Id_List here, so both values come straight from the stored row.
						// Text that is not an integer makes Convert.ToInt32 throw FormatException,
						// which lands in the catch below.
						t_Time_ConstraintActivitiesNotOverlapping.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// Activity_Id_List is stored as text first. String2List_InternalConversion
						// is called right after, once this row's text is in place, so moving that
						// call above this assignment would run it before the list text is set.
						t_Time_ConstraintActivitiesNotOverlapping.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintActivitiesNotOverlapping.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// The same cleanup as the other readers: the connection is closed even when a
					// row fails to convert.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// No rows are read on this path, so the caller gets an empty list and cannot tell
				// it apart from a timetable with no such constraints.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintActivitiesNotOverlapping; // 28/12/2010
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesPreferredStartingTimes------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesPreferredStartingTimes
		/// </summary>
		private List<ConstraintActivitiesPreferredStartingTimes> Get_Time_ConstraintActivitiesPreferredStartingTimes() // can modify
		{
			// 21/12/2010
			List<ConstraintActivitiesPreferredStartingTimes> l_Time_ConstraintActivitiesPreferredStartingTimes = new List<ConstraintActivitiesPreferredStartingTimes>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesPreferredStartingTimes t_Time_ConstraintActivitiesPreferredStartingTimes; // 21/12/2010
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This select combines the filter columns (teacher, students, subject, tag)
					// with a count and a list of starting times. One row therefore says both which
					// activities it covers and where they may start.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Teacher, Students, Subject, Activity_Tag, Number_of_Preferred_Starting_Times, Preferred_Starting_Time_List",
						"from Time_ConstraintActivitiesPreferredStartingTimes",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 21/12/2010
						l_Time_ConstraintActivitiesPreferredStartingTimes.Add(
							t_Time_ConstraintActivitiesPreferredStartingTimes = new ConstraintActivitiesPreferredStartingTimes()
						);
						//
						t_Time_ConstraintActivitiesPreferredStartingTimes.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The filter fields are filled in the same order and the same way as in
						// the end-of-day reader: teacher and tag as text, students and subject
						// through EntityID2Entity.
						t_Time_ConstraintActivitiesPreferredStartingTimes.Teacher = data["Teacher"].ToString();
						t_Time_ConstraintActivitiesPreferredStartingTimes.Students = GMETHOD.EntityID2Entity(data["Students"].ToString(), GMETHOD.EntityType.Students);
						t_Time_ConstraintActivitiesPreferredStartingTimes.Subject = GMETHOD.EntityID2Entity(data["Subject"].ToString(), GMETHOD.EntityType.Subject);
						t_Time_ConstraintActivitiesPreferredStartingTimes.Activity_Tag = data["Activity_Tag"].ToString();
						// The count of starting times is parsed as an integer independently of the
						// list text on the next line. Nothing here checks that the two agree.
						t_Time_ConstraintActivitiesPreferredStartingTimes.Number_of_Preferred_Starting_Times = Convert.ToInt32(data["Number_of_Preferred_Starting_Times"].ToString());
						// The list is kept as raw text until String2List_InternalConversion runs
						// on this object below, after every field of the row has been set.
						t_Time_ConstraintActivitiesPreferredStartingTimes.Preferred_Starting_Time_List = data["Preferred_Starting_Time_List"].ToString();
						//
						t_Time_ConstraintActivitiesPreferredStartingTimes.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Reached when any conversion or the read itself throws. Objects already
					// added, including a partly filled current one, remain in the list.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// The failure handling for a refused connection lives in
				// ConnectionFailureSolution; this method only skips the query.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivitiesPreferredStartingTimes; // 21/12/2010
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesPreferredTimeSlots------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesPreferredTimeSlots
		/// </summary>
		private List<ConstraintActivitiesPreferredTimeSlots> Get_Time_ConstraintActivitiesPreferredTimeSlots() // can modify
		{
			// 02/01/2011
			List<ConstraintActivitiesPreferredTimeSlots> l_Time_ConstraintActivitiesPreferredTimeSlots = new List<ConstraintActivitiesPreferredTimeSlots>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesPreferredTimeSlots t_Time_ConstraintActivitiesPreferredTimeSlots; // 02/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// Each name used in data[...] below must appear in this select.
					// SqlDataReader's name indexer throws IndexOutOfRangeException for a column
					// that was not selected, so Preferred_TimeSlot_List has to be spelled the same
					// in both places.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Teacher, Students, Subject, Activity_Tag, Number_of_Preferred_Time_Slots, Preferred_TimeSlot_List",
						"from Time_ConstraintActivitiesPreferredTimeSlots",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 02/01/2011
						l_Time_ConstraintActivitiesPreferredTimeSlots.Add(
							t_Time_ConstraintActivitiesPreferredTimeSlots = new ConstraintActivitiesPreferredTimeSlots()
						);
						//
						t_Time_ConstraintActivitiesPreferredTimeSlots.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The teacher, students, subject and tag fields are read exactly as in the
						// starting-times reader above. Only the count and list columns differ.
						t_Time_ConstraintActivitiesPreferredTimeSlots.Teacher = data["Teacher"].ToString();
						t_Time_ConstraintActivitiesPreferredTimeSlots.Students = GMETHOD.EntityID2Entity(data["Students"].ToString(), GMETHOD.EntityType.Students);
						t_Time_ConstraintActivitiesPreferredTimeSlots.Subject = GMETHOD.EntityID2Entity(data["Subject"].ToString(), GMETHOD.EntityType.Subject);
						t_Time_ConstraintActivitiesPreferredTimeSlots.Activity_Tag = data["Activity_Tag"].ToString();
						// Number_of_Preferred_Time_Slots is parsed separately from the slot list
						// that follows.
						t_Time_ConstraintActivitiesPreferredTimeSlots.Number_of_Preferred_Time_Slots = Convert.ToInt32(data["Number_of_Preferred_Time_Slots"].ToString());
						// The slot list arrives as one text value. The conversion call below runs
						// only after this assignment, so it sees this row's value.
						t_Time_ConstraintActivitiesPreferredTimeSlots.Preferred_TimeSlot_List = data["Preferred_TimeSlot_List"].ToString();
						//
						t_Time_ConstraintActivitiesPreferredTimeSlots.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Closing on the exception path keeps the next reader's ConnectDatabase from
					// starting while this connection is still open through this method.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// Same fallback as every reader: the empty list is returned.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintActivitiesPreferredTimeSlots; // 02/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesSameStartingDay------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesSameStartingDay
		/// </summary>
		private List<ConstraintActivitiesSameStartingDay> Get_Time_ConstraintActivitiesSameStartingDay() // can modify
		{
			// 07/01/2011
			List<ConstraintActivitiesSameStartingDay> l_Time_ConstraintActivitiesSameStartingDay = new List<ConstraintActivitiesSameStartingDay>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesSameStartingDay t_Time_ConstraintActivitiesSameStartingDay; // 07/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// The same three columns as the not-overlapping reader. Only the table
					// differs, and the same holds for the starting-hour and starting-time readers
					// that follow.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List",
						"from Time_ConstraintActivitiesSameStartingDay",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 07/01/2011
						l_Time_ConstraintActivitiesSameStartingDay.Add(
							t_Time_ConstraintActivitiesSameStartingDay = new ConstraintActivitiesSameStartingDay()
						);
						//
						t_Time_ConstraintActivitiesSameStartingDay.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// An integer column; FormatException or OverflowException from
						// Convert.ToInt32 is caught below like any other failure.
						t_Time_ConstraintActivitiesSameStartingDay.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// As in the other list readers, the raw text is assigned before
						// String2List_InternalConversion is called on the same object.
						t_Time_ConstraintActivitiesSameStartingDay.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintActivitiesSameStartingDay.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// DisconnectDatabase runs before WarningSolution, so the connection is already
					// released when the warning is handled.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// A refused connection yields an empty list.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivitiesSameStartingDay; // 07/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesSameStartingHour------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesSameStartingHour
		/// </summary>
		private List<ConstraintActivitiesSameStartingHour> Get_Time_ConstraintActivitiesSameStartingHour() // can modify
		{
			// 07/01/2011
			List<ConstraintActivitiesSameStartingHour> l_Time_ConstraintActivitiesSameStartingHour = new List<ConstraintActivitiesSameStartingHour>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesSameStartingHour t_Time_ConstraintActivitiesSameStartingHour; // 07/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// Same shape as the starting-day reader; only the source table changes.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List",
						"from Time_ConstraintActivitiesSameStartingHour",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 07/01/2011
						l_Time_ConstraintActivitiesSameStartingHour.Add(
							t_Time_ConstraintActivitiesSameStartingHour = new ConstraintActivitiesSameStartingHour()
						);
						//
						t_Time_ConstraintActivitiesSameStartingHour.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The count is taken from the stored row, not from the list text.
						t_Time_ConstraintActivitiesSameStartingHour.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// List text is set before the conversion call that follows.
						t_Time_ConstraintActivitiesSameStartingHour.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintActivitiesSameStartingHour.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// The exception path mirrors the normal path's DisconnectDatabase, so every
					// branch that connected also disconnects.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// No query is attempted without a connection.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivitiesSameStartingHour; // 07/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintActivitiesSameStartingTime------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivitiesSameStartingTime
		/// </summary>
		private List<ConstraintActivitiesSameStartingTime> Get_Time_ConstraintActivitiesSameStartingTime() // can modify
		{
			// 07/01/2011
			List<ConstraintActivitiesSameStartingTime> l_Time_ConstraintActivitiesSameStartingTime = new List<ConstraintActivitiesSameStartingTime>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivitiesSameStartingTime t_Time_ConstraintActivitiesSameStartingTime; // 07/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// Third of the three readers that share the weight, count and list columns;
					// the table name is the only difference.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List",
						"from Time_ConstraintActivitiesSameStartingTime",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 07/01/2011
						l_Time_ConstraintActivitiesSameStartingTime.Add(
							t_Time_ConstraintActivitiesSameStartingTime = new ConstraintActivitiesSameStartingTime()
						);
						//
						t_Time_ConstraintActivitiesSameStartingTime.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The count is parsed per row; a bad value stops the loop at this row.
						t_Time_ConstraintActivitiesSameStartingTime.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// The conversion below depends on this text already being assigned.
						t_Time_ConstraintActivitiesSameStartingTime.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintActivitiesSameStartingTime.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Rows read before the failure are kept and returned after the warning.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// Returns the untouched empty list.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivitiesSameStartingTime; // 07/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintActivityEndsStudentsDay------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivityEndsStudentsDay
		/// </summary>
		private List<ConstraintActivityEndsStudentsDay> Get_Time_ConstraintActivityEndsStudentsDay() // can modify
		{
			// 27/12/2010
			List<ConstraintActivityEndsStudentsDay> l_Time_ConstraintActivityEndsStudentsDay = new List<ConstraintActivityEndsStudentsDay>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivityEndsStudentsDay t_Time_ConstraintActivityEndsStudentsDay; // 27/12/2010
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This constraint concerns a single activity, so it selects one Activity_Id
					// instead of a count and a list, and no list conversion follows.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Activity_Id",
						"from Time_ConstraintActivityEndsStudentsDay",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 27/12/2010
						l_Time_ConstraintActivityEndsStudentsDay.Add(
							t_Time_ConstraintActivityEndsStudentsDay = new ConstraintActivityEndsStudentsDay()
						);
						//
						t_Time_ConstraintActivityEndsStudentsDay.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// Activity_Id is converted to an integer, whereas the list readers keep
						// their IDs as text until String2List_InternalConversion runs.
						t_Time_ConstraintActivityEndsStudentsDay.Activity_Id = Convert.ToInt32(data["Activity_Id"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Same close-then-warn order as the other readers.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// An empty list is returned when the database cannot be reached.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivityEndsStudentsDay; // 27/12/2010
		}


		/*
		------------------------Time Constraints--ConstraintActivityPreferredStartingTime------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivityPreferredStartingTime
		/// </summary>
		private List<ConstraintActivityPreferredStartingTime> Get_Time_ConstraintActivityPreferredStartingTime() // can modify
		{
			// 28/12/2010
			List<ConstraintActivityPreferredStartingTime> l_Time_ConstraintActivityPreferredStartingTime = new List<ConstraintActivityPreferredStartingTime>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivityPreferredStartingTime t_Time_ConstraintActivityPreferredStartingTime; // 28/12/2010
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// Besides weight and activity, each row carries the preferred day and hour as
					// foreign-key IDs and a Permanently_Locked flag.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Activity_Id, FK_Preferred_DayID, FK_Preferred_HourID, Permanently_Locked",
						"from Time_ConstraintActivityPreferredStartingTime",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 28/12/2010
						l_Time_ConstraintActivityPreferredStartingTime.Add(
							t_Time_ConstraintActivityPreferredStartingTime = new ConstraintActivityPreferredStartingTime()
						);
						//
						t_Time_ConstraintActivityPreferredStartingTime.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The activity is given as one integer ID, not a list.
						t_Time_ConstraintActivityPreferredStartingTime.Activity_Id = Convert.ToInt32(data["Activity_Id"].ToString());
						// The day ID text is passed to EntityID2Entity with the Dayspart tag, and
						// the hour on the next line uses the Timepart tag. The two tags must stay
						// paired with their columns.
						t_Time_ConstraintActivityPreferredStartingTime.FK_Preferred_DayID = GMETHOD.EntityID2Entity(data["FK_Preferred_DayID"].ToString(), GMETHOD.EntityType.Dayspart);
						// The hour column takes the same path as the day column, differing only in
						// the entity type tag.
						t_Time_ConstraintActivityPreferredStartingTime.FK_Preferred_HourID = GMETHOD.EntityID2Entity(data["FK_Preferred_HourID"].ToString(), GMETHOD.EntityType.Timepart);
						// Convert.ToBoolean parses the column's text form. A bit read from SQL
						// Server turns into "True" or "False" through ToString, which parses back;
						// any other text throws FormatException into the catch.
						t_Time_ConstraintActivityPreferredStartingTime.Permanently_Locked = Convert.ToBoolean(data["Permanently_Locked"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Disconnects before the warning, as on the success path.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// No connection means no rows and an empty list.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintActivityPreferredStartingTime; // 28/12/2010
		}


		/*
		------------------------Time Constraints--ConstraintActivityPreferredStartingTimes------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivityPreferredStartingTimes
		/// </summary>
		private List<ConstraintActivityPreferredStartingTimes> Get_Time_ConstraintActivityPreferredStartingTimes() // can modify
		{
			// 05/01/2011
			List<ConstraintActivityPreferredStartingTimes> l_Time_ConstraintActivityPreferredStartingTimes = new List<ConstraintActivityPreferredStartingTimes>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivityPreferredStartingTimes t_Time_ConstraintActivityPreferredStartingTimes; // 05/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This is the single-activity counterpart of the activities starting-times
					// reader. It selects an Activity_Id in place of the teacher, students, subject
					// and tag filter.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Activity_Id, Number_of_Preferred_Starting_Times, Preferred_Starting_Time_List",
						"from Time_ConstraintActivityPreferredStartingTimes",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 05/01/2011
						l_Time_ConstraintActivityPreferredStartingTimes.Add(
							t_Time_ConstraintActivityPreferredStartingTimes = new ConstraintActivityPreferredStartingTimes()
						);
						//
						t_Time_ConstraintActivityPreferredStartingTimes.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The activity ID is parsed as an integer per row.
						t_Time_ConstraintActivityPreferredStartingTimes.Activity_Id = Convert.ToInt32(data["Activity_Id"].ToString());
						// The count column is read independently of the list text that follows.
						t_Time_ConstraintActivityPreferredStartingTimes.Number_of_Preferred_Starting_Times = Convert.ToInt32(data["Number_of_Preferred_Starting_Times"].ToString());
						// Assigned before String2List_InternalConversion so that call sees this
						// row's starting-time text.
						t_Time_ConstraintActivityPreferredStartingTimes.Preferred_Starting_Time_List = data["Preferred_Starting_Time_List"].ToString();
						//
						t_Time_ConstraintActivityPreferredStartingTimes.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Any failure in the loop ends reading at that row; earlier rows stay in the
					// list.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// The caller receives an empty list on a failed connection.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivityPreferredStartingTimes; // 05/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintActivityPreferredTimeSlots------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintActivityPreferredTimeSlots
		/// </summary>
		private List<ConstraintActivityPreferredTimeSlots> Get_Time_ConstraintActivityPreferredTimeSlots() // can modify
		{
			// 06/01/2011
			List<ConstraintActivityPreferredTimeSlots> l_Time_ConstraintActivityPreferredTimeSlots = new List<ConstraintActivityPreferredTimeSlots>();
			///////
			SqlDataReader data;
			/////
			ConstraintActivityPreferredTimeSlots t_Time_ConstraintActivityPreferredTimeSlots; // 06/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This is the single-activity counterpart of the activities time-slots reader,
					// with the same Preferred_TimeSlot_List column name.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Activity_Id, Number_of_Preferred_Time_Slots, Preferred_TimeSlot_List",
						"from Time_ConstraintActivityPreferredTimeSlots",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 06/01/2011
						l_Time_ConstraintActivityPreferredTimeSlots.Add(
							t_Time_ConstraintActivityPreferredTimeSlots = new ConstraintActivityPreferredTimeSlots()
						);
						//
						t_Time_ConstraintActivityPreferredTimeSlots.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// Parsed as an integer, like every Activity_Id column in these readers.
						t_Time_ConstraintActivityPreferredTimeSlots.Activity_Id = Convert.ToInt32(data["Activity_Id"].ToString());
						// The count comes from its own column and is not checked against the list.
						t_Time_ConstraintActivityPreferredTimeSlots.Number_of_Preferred_Time_Slots = Convert.ToInt32(data["Number_of_Preferred_Time_Slots"].ToString());
						// The slot text must be set before the conversion call below.
						t_Time_ConstraintActivityPreferredTimeSlots.Preferred_TimeSlot_List = data["Preferred_TimeSlot_List"].ToString();
						//
						t_Time_ConstraintActivityPreferredTimeSlots.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// The connection is released before WarningSolution handles the exception.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// Returns the empty list without querying.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintActivityPreferredTimeSlots; // 06/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintBasicCompulsoryTime------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintBasicCompulsoryTime
		/// </summary>
		private List<ConstraintBasicCompulsoryTime> Get_Time_ConstraintBasicCompulsoryTime() // can modify
		{
			// 07/01/2011
			List<ConstraintBasicCompulsoryTime> l_Time_ConstraintBasicCompulsoryTime = new List<ConstraintBasicCompulsoryTime>();
			///////
			SqlDataReader data;
			/////
			ConstraintBasicCompulsoryTime t_Time_ConstraintBasicCompulsoryTime; // 07/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// Only the weight is selected. A row carries no other data, so the objects in
					// the list differ only by Weight_Percentage.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage",
						"from Time_ConstraintBasicCompulsoryTime",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 07/01/2011
						l_Time_ConstraintBasicCompulsoryTime.Add(
							t_Time_ConstraintBasicCompulsoryTime = new ConstraintBasicCompulsoryTime()
						);
						//
						t_Time_ConstraintBasicCompulsoryTime.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// A failed weight conversion lands here, with the partly built object already
					// in the list.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// No connection, so the list stays empty.
				ConnectionFailureSolution();
			}
			/////
			return l_Time_ConstraintBasicCompulsoryTime; // 07/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintBreakTimes------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintBreakTimes
		/// </summary>
		private List<ConstraintBreakTimes> Get_Time_ConstraintBreakTimes() // can modify
		{
			// 09/01/2011
			List<ConstraintBreakTimes> l_Time_ConstraintBreakTimes = new List<ConstraintBreakTimes>();
			///////
			SqlDataReader data;
			/////
			ConstraintBreakTimes t_Time_ConstraintBreakTimes; // 09/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This reader selects a count and a list of break times, with no activity or
					// teacher filter.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Break_Times, Break_Time_List",
						"from Time_ConstraintBreakTimes",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 09/01/2011
						l_Time_ConstraintBreakTimes.Add(
							t_Time_ConstraintBreakTimes = new ConstraintBreakTimes()
						);
						//
						t_Time_ConstraintBreakTimes.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The break-time count is parsed on its own and not derived from the list
						// text.
						t_Time_ConstraintBreakTimes.Number_of_Break_Times = Convert.ToInt32(data["Number_of_Break_Times"].ToString());
						// The list text is assigned before String2List_InternalConversion, which
						// runs as the last step for this row.
						t_Time_ConstraintBreakTimes.Break_Time_List = data["Break_Time_List"].ToString();
						//
						t_Time_ConstraintBreakTimes.String2List_InternalConversion();
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// The same disconnect-then-warn handling as every other reader.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// The empty list is returned when connecting fails.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintBreakTimes; // 09/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintMaxDaysBetweenActivities------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintMaxDaysBetweenActivities
		/// </summary>
		private List<ConstraintMaxDaysBetweenActivities> Get_Time_ConstraintMaxDaysBetweenActivities() // can modify
		{
			// 09/01/2011
			List<ConstraintMaxDaysBetweenActivities> l_Time_ConstraintMaxDaysBetweenActivities = new List<ConstraintMaxDaysBetweenActivities>();
			///////
			SqlDataReader data;
			/////
			ConstraintMaxDaysBetweenActivities t_Time_ConstraintMaxDaysBetweenActivities; // 09/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// This select adds a MaxDays column to the usual weight, count and list
					// columns.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List, MaxDays",
						"from Time_ConstraintMaxDaysBetweenActivities",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 09/01/2011
						l_Time_ConstraintMaxDaysBetweenActivities.Add(
							t_Time_ConstraintMaxDaysBetweenActivities = new ConstraintMaxDaysBetweenActivities()
						);
						//
						t_Time_ConstraintMaxDaysBetweenActivities.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// An integer count read from the stored row.
						t_Time_ConstraintMaxDaysBetweenActivities.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// The list text is set here; the conversion call comes next.
						t_Time_ConstraintMaxDaysBetweenActivities.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintMaxDaysBetweenActivities.String2List_InternalConversion();
						// MaxDays is assigned after String2List_InternalConversion has run. That
						// conversion therefore sees the object before MaxDays is set for this row,
						// and a bad MaxDays value leaves an object whose list is already
						// converted.
						t_Time_ConstraintMaxDaysBetweenActivities.MaxDays = Convert.ToInt32(data["MaxDays"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Rows read so far are kept; the failing row's object may be partly filled.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// No query without a connection.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintMaxDaysBetweenActivities; // 09/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintMinDaysBetweenActivities------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintMinDaysBetweenActivities
		/// </summary>
		private List<ConstraintMinDaysBetweenActivities> Get_Time_ConstraintMinDaysBetweenActivities() // can modify
		{
			// 09/01/2011
			List<ConstraintMinDaysBetweenActivities> l_Time_ConstraintMinDaysBetweenActivities = new List<ConstraintMinDaysBetweenActivities>();
			///////
			SqlDataReader data;
			/////
			ConstraintMinDaysBetweenActivities t_Time_ConstraintMinDaysBetweenActivities;
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// The same newline-joined statement as the other readers, written on fewer
					// lines. It also selects Consecutive_If_Same_Day, which is read as a bool
					// before the count and the list.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Number_of_Activities, Activity_Id_List, MinDays, Consecutive_If_Same_Day",
						"from Time_ConstraintMinDaysBetweenActivities", "where FK_TimetableID = " + GMETHOD.g_nTimetableID)
					);
					//
					while (data.Read() == true)
					{
						///////
						l_Time_ConstraintMinDaysBetweenActivities.Add(t_Time_ConstraintMinDaysBetweenActivities = new ConstraintMinDaysBetweenActivities());
						//
						t_Time_ConstraintMinDaysBetweenActivities.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						//
						t_Time_ConstraintMinDaysBetweenActivities.Consecutive_If_Same_Day = Convert.ToBoolean(data["Consecutive_If_Same_Day"].ToString());
						//
						t_Time_ConstraintMinDaysBetweenActivities.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// The list text is assigned after the count and before the conversion, as
						// in MaxDays.
						t_Time_ConstraintMinDaysBetweenActivities.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintMinDaysBetweenActivities.String2List_InternalConversion();
						// As with MaxDays, MinDays is set only after the list conversion has
						// already run on this row.
						t_Time_ConstraintMinDaysBetweenActivities.MinDays = Convert.ToInt32(data["MinDays"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// Closes the connection whether the failure came from the query or from a
					// row's conversion.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// Returns the empty list.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintMinDaysBetweenActivities; // 09/01/2011
		}


		/*
		------------------------Time Constraints--ConstraintMinGapsBetweenActivities------------------------
		*/

		/// <summary>
		/// Return Time_ConstraintMinGapsBetweenActivities
		/// </summary>
		private List<ConstraintMinGapsBetweenActivities> Get_Time_ConstraintMinGapsBetweenActivities() // can modify
		{
			// 09/01/2011
			List<ConstraintMinGapsBetweenActivities> l_Time_ConstraintMinGapsBetweenActivities = new List<ConstraintMinGapsBetweenActivities>();
			///////
			SqlDataReader data;
			/////
			ConstraintMinGapsBetweenActivities t_Time_ConstraintMinGapsBetweenActivities; // 09/01/2011
			/////
			if (ConnectDatabase())
			{
				/////
				try
				{
					// The last reader selects a MinGaps column besides the weight, count and list.
					data = DataReaderSolution(
						string.Format("{0}\n{1}\n{2}",
						"select Weight_Percentage, Number_of_Activities, Activity_Id_List, MinGaps",
						"from Time_ConstraintMinGapsBetweenActivities",
						"where FK_TimetableID = " + GMETHOD.g_nTimetableID
						)
					);
					//
					while (data.Read() == true)
					{
						///////
						// 09/01/2011
						l_Time_ConstraintMinGapsBetweenActivities.Add(
							t_Time_ConstraintMinGapsBetweenActivities = new ConstraintMinGapsBetweenActivities()
						);
						//
						t_Time_ConstraintMinGapsBetweenActivities.Weight_Percentage = Convert.ToInt32(data["Weight_Percentage"].ToString());
						// The count is parsed per row, independently of the list text.
						t_Time_ConstraintMinGapsBetweenActivities.Number_of_Activities = Convert.ToInt32(data["Number_of_Activities"].ToString());
						// The text must be in place before the conversion call below.
						t_Time_ConstraintMinGapsBetweenActivities.Activity_Id_List = data["Activity_Id_List"].ToString();
						//
						t_Time_ConstraintMinGapsBetweenActivities.String2List_InternalConversion();
						//
						t_Time_ConstraintMinGapsBetweenActivities.MinGaps = Convert.ToInt32(data["MinGaps"].ToString());
						///////
					}
					///////
					DisconnectDatabase();
					/////
				}
				catch (Exception exc)
				{
					// The connection is closed on this path too, so the exception does not leave
					// it open.
					DisconnectDatabase();
					WarningSolution(exc);
				}
			}
			else
			{
				// When ConnectDatabase fails, the method returns an empty list, as every reader in
				// this class does.
				ConnectionFailureSolution();
			}
			//
			return l_Time_ConstraintMinGapsBetweenActivities; // 09/01/2011
		}

	}
}
