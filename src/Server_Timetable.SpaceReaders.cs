/*
 * Loads the space constraints stored for the current timetable from SQL Server and returns them as
 * one list of the base Space_Constraint type. Get_Space_Constraints_List calls one private reader
 * per constraint table, in a fixed order. Each reader connects through ConnectDatabase, runs a
 * query built for DataReaderSolution, maps each row to a constraint object and disconnects. Every
 * reader filters on the same global timetable id, GMETHOD.g_nTimetableID. A reader that cannot
 * connect or hits an error reports it and still returns what it collected, so the combined list
 * can be partial instead of the call failing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;
using TimeTableLinking.Objects.Space_Constraints;

namespace TimeTableLinking.Database
{
	internal partial class Server_Timetable : Server
	{
		/// <summary>
		/// Results are appended in the order written, so single-activity room preferences come
		/// first and teachers-wide building limits come last. The readers run one after another,
		/// each with its own connect and disconnect. An empty table adds nothing, and a reader that
		/// fails adds only the rows it mapped before the error.
		/// </summary>
		protected override List<Space_Constraint> Get_Space_Constraints_List()
		{
			List<Space_Constraint> list = new List<Space_Constraint>();
		    foreach (ConstraintActivityPreferredRoom activityPreferredRoom in Get_Space_ConstraintActivityPreferredRoom())
		        list.Add(activityPreferredRoom);
		    foreach (ConstraintActivityPreferredRooms activityPreferredRooms in Get_Space_ConstraintActivityPreferredRooms())
		        list.Add(activityPreferredRooms);
		    foreach (ConstraintActivityTagPreferredRoom tagPreferredRoom in Get_Space_ConstraintActivityTagPreferredRoom())
		        list.Add(tagPreferredRoom);
		    foreach (ConstraintActivityTagPreferredRooms tagPreferredRooms in Get_Space_ConstraintActivityTagPreferredRooms())
		        list.Add(tagPreferredRooms);
		    foreach (ConstraintBasicCompulsorySpace compulsorySpace in Get_Space_ConstraintBasicCompulsorySpace())
		        list.Add(compulsorySpace);
		    foreach (ConstraintRoomNotAvailableTimes notAvailableTimes in Get_Space_ConstraintRoomNotAvailableTimes())
		        list.Add(notAvailableTimes);
		    foreach (ConstraintStudentsMaxBuildingChangesPerDay changesPerDay in Get_Space_ConstraintStudentsMaxBuildingChangesPerDay())
		        list.Add(changesPerDay);
		    foreach (ConstraintStudentsMaxBuildingChangesPerWeek changesPerWeek in Get_Space_ConstraintStudentsMaxBuildingChangesPerWeek())
		        list.Add(changesPerWeek);
		    foreach (ConstraintStudentsMinGapsBetweenBuildingChanges gapsBetweenBuildingChanges in Get_Space_ConstraintStudentsMinGapsBetweenBuildingChanges())
		        list.Add(gapsBetweenBuildingChanges);
		    foreach (ConstraintStudentsSetHomeRoom studentsSetHomeRoom in Get_Space_ConstraintStudentsSetHomeRoom())
		        list.Add(studentsSetHomeRoom);
		    foreach (ConstraintStudentsSetHomeRooms studentsSetHomeRooms in Get_Space_ConstraintStudentsSetHomeRooms())
		        list.Add(studentsSetHomeRooms);
		    foreach (ConstraintStudentsSetMaxBuildingChangesPerDay studentsSetChangesPerDay in Get_Space_ConstraintStudentsSetMaxBuildingChangesPerDay())
		        list.Add(studentsSetChangesPerDay);
		    foreach (ConstraintStudentsSetMaxBuildingChangesPerWeek studentsSetChangesPerWeek in Get_Space_ConstraintStudentsSetMaxBuildingChangesPerWeek())
		        list.Add(studentsSetChangesPerWeek);
		    foreach (ConstraintStudentsSetMinGapsBetweenBuildingChanges studentsSetGapsBetweenBuildingChanges in Get_Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges())
		        list.Add(studentsSetGapsBetweenBuildingChanges);
		    foreach (ConstraintSubjectActivityTagPreferredRoom subjectActivityTagPreferredRoom in Get_Space_ConstraintSubjectActivityTagPreferredRoom())
		        list.Add(subjectActivityTagPreferredRoom);
		    foreach (ConstraintSubjectActivityTagPreferredRooms subjectActivityTagPreferredRooms in Get_Space_ConstraintSubjectActivityTagPreferredRooms())
		        list.Add(subjectActivityTagPreferredRooms);
		    foreach (ConstraintSubjectPreferredRoom subjectPreferredRoom in Get_Space_ConstraintSubjectPreferredRoom())
		        list.Add(subjectPreferredRoom);
		    foreach (ConstraintSubjectPreferredRooms subjectPreferredRooms in Get_Space_ConstraintSubjectPreferredRooms())
		        list.Add(subjectPreferredRooms);
		    foreach (ConstraintTeacherHomeRoom constraintTeacherHomeRoom in Get_Space_ConstraintTeacherHomeRoom())
		        list.Add(constraintTeacherHomeRoom);
		    foreach (ConstraintTeacherHomeRooms constraintTeacherHomeRooms in Get_Space_ConstraintTeacherHomeRooms())
		        list.Add(constraintTeacherHomeRooms);
		    foreach (ConstraintTeacherMaxBuildingChangesPerDay teacherChangesPerDay in Get_Space_ConstraintTeacherMaxBuildingChangesPerDay())
		        list.Add(teacherChangesPerDay);
		    foreach (ConstraintTeacherMaxBuildingChangesPerWeek teacherChangesPerWeek in Get_Space_ConstraintTeacherMaxBuildingChangesPerWeek())
		        list.Add(teacherChangesPerWeek);
		    foreach (ConstraintTeacherMinGapsBetweenBuildingChanges teacherGapsBetweenBuildingChanges in Get_Space_ConstraintTeacherMinGapsBetweenBuildingChanges())
		        list.Add(teacherGapsBetweenBuildingChanges);
		    foreach (ConstraintTeachersMaxBuildingChangesPerDay teachersChangesPerDay in Get_Space_ConstraintTeachersMaxBuildingChangesPerDay())
		        list.Add(teachersChangesPerDay);
		    foreach (ConstraintTeachersMaxBuildingChangesPerWeek teachersChangesPerWeek in Get_Space_ConstraintTeachersMaxBuildingChangesPerWeek())
		        list.Add(teachersChangesPerWeek);
		    foreach (ConstraintTeachersMinGapsBetweenBuildingChanges teachersGapsBetweenBuildingChanges in Get_Space_ConstraintTeachersMinGapsBetweenBuildingChanges())
		        list.Add(teachersGapsBetweenBuildingChanges);
		    return list;
		}

	    /// <summary>
	    /// Reads single-room preferences for activities. Permanently_Locked is parsed from the
	    /// column's text, so a bit column that arrives as "True" or "False" maps straight through
	    /// Convert.ToBoolean.
	    /// </summary>
	    private List<ConstraintActivityPreferredRoom> Get_Space_ConstraintActivityPreferredRoom() 
		{
			List<ConstraintActivityPreferredRoom> list = new List<ConstraintActivityPreferredRoom>();
			// The result of ConnectDatabase picks the path. True runs the query; false calls
			// ConnectionFailureSolution, and the method returns the list still empty.
			if (ConnectDatabase()) 
			{
				try 
				{
					// The three parts are joined with newlines. With a timetable id of 7, the text
					// reads "select ...\nfrom Space_ConstraintActivityPreferredRoom\nwhere
					// FK_TimetableID = 7", so only rows of the timetable selected at call time
					// come back.
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Activity_Id, Room, Permanently_Locked",
					                                              "from Space_ConstraintActivityPreferredRoom",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					// Each column is read as text and then converted. A NULL column becomes an
					// empty string, which Convert.ToInt32 rejects with a FormatException. That
					// sends control to the catch, and the rows already added stay in the list.
					while (sqlDataReader.Read())
						list.Add(new ConstraintActivityPreferredRoom
									   {
									       Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString()),
									       Activity_Id = Convert.ToInt32(sqlDataReader["Activity_Id"].ToString()),
									       Room = sqlDataReader["Room"].ToString(),
									       Permanently_Locked = Convert.ToBoolean(sqlDataReader["Permanently_Locked"].ToString())
									   });
					// The disconnect sits inside the try, so it only runs when every row converts.
					// After an exception the catch disconnects and reports the error.
					DisconnectDatabase();
				} 
				catch (Exception e) 
				{
					DisconnectDatabase();
					// The exception goes to WarningSolution and is not rethrown. The caller
					// therefore always gets a list back and cannot tell a failed read from an
					// empty table.
					WarningSolution(e);
				}
			}
			else
				ConnectionFailureSolution();
			// The list returned is never null. It is empty when the connection fails or the table
			// has no rows for this timetable.
			return list;
		}

		/// <summary>
		/// Reads multi-room preferences for activities. The room count and the raw room list arrive
		/// as separate columns and are stored as read, with no check here that they agree.
		/// </summary>
		private List<ConstraintActivityPreferredRooms> Get_Space_ConstraintActivityPreferredRooms() 
		{
			List<ConstraintActivityPreferredRooms> list = new List<ConstraintActivityPreferredRooms>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Activity_Id, Number_of_Preferred_Rooms, Preferred_Room_List",
					                                              "from Space_ConstraintActivityPreferredRooms",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					while (sqlDataReader.Read())
					{
						ConstraintActivityPreferredRooms data = new ConstraintActivityPreferredRooms();
						data.Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString());
						data.Activity_Id = Convert.ToInt32(sqlDataReader["Activity_Id"].ToString());
						data.Number_of_Preferred_Rooms = Convert.ToInt32(sqlDataReader["Number_of_Preferred_Rooms"].ToString());
						data.Preferred_Room_List = sqlDataReader["Preferred_Room_List"].ToString();
						// This call comes only after Preferred_Room_List holds this row's text, so
						// it must stay after that assignment. Moved earlier, it would run before
						// the row's list string is present.
						data.String2List_InternalConversion();
						list.Add(data);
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
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// Tag and room are kept as raw strings, so a NULL in either becomes an empty string rather
		/// than an error. Only Weight_Percentage can fail conversion in this reader.
		/// </summary>
		private List<ConstraintActivityTagPreferredRoom> Get_Space_ConstraintActivityTagPreferredRoom() 
		{
			List<ConstraintActivityTagPreferredRoom> list = new List<ConstraintActivityTagPreferredRoom>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Activity_Tag, Room",
					                                              "from Space_ConstraintActivityTagPreferredRoom",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					// Rows map one to one onto objects built with initializers. Two rows with the
					// same tag and room give two separate constraints.
					while (sqlDataReader.Read())
						list.Add(new ConstraintActivityTagPreferredRoom
						{
						    Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString()),
						    Activity_Tag = sqlDataReader["Activity_Tag"].ToString(),
						    Room = sqlDataReader["Room"].ToString()
						});
					DisconnectDatabase();
				} 
				catch (Exception e) 
				{
					DisconnectDatabase();
					WarningSolution(e);
				}
			}
			else
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// Follows the same shape as the activity multi-room reader, but each row is keyed by tag
		/// text instead of an activity id.
		/// </summary>
		private List<ConstraintActivityTagPreferredRooms> Get_Space_ConstraintActivityTagPreferredRooms() 
		{
			List<ConstraintActivityTagPreferredRooms> list = new List<ConstraintActivityTagPreferredRooms>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Activity_Tag, Number_of_Preferred_Rooms, Preferred_Room_List",
					                                              "from Space_ConstraintActivityTagPreferredRooms",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					while (sqlDataReader.Read())
					{
						ConstraintActivityTagPreferredRooms data = new ConstraintActivityTagPreferredRooms();
						data.Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString());
						data.Activity_Tag = sqlDataReader["Activity_Tag"].ToString();
						data.Number_of_Preferred_Rooms = Convert.ToInt32(sqlDataReader["Number_of_Preferred_Rooms"].ToString());
						data.Preferred_Room_List = sqlDataReader["Preferred_Room_List"].ToString();
						// As in the activity reader, the list conversion runs only after both the
						// count and the raw list string are assigned for this row.
						data.String2List_InternalConversion();
						list.Add(data);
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
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// This table holds only a weight per row. Each row becomes its own constraint, so
		/// duplicate rows give duplicate constraints in the result.
		/// </summary>
		private List<ConstraintBasicCompulsorySpace> Get_Space_ConstraintBasicCompulsorySpace() 
		{
			List<ConstraintBasicCompulsorySpace> list = new List<ConstraintBasicCompulsorySpace>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage",
					                                              "from Space_ConstraintBasicCompulsorySpace",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					while (sqlDataReader.Read())
						list.Add(new ConstraintBasicCompulsorySpace { Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString()) });
					DisconnectDatabase();
				} 
				catch (Exception e) 
				{
					DisconnectDatabase();
					WarningSolution(e);
				}
			}
			else
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// Reads the times each room is unavailable, as a count plus a raw list string, and
		/// finishes each object with its internal list conversion.
		/// </summary>
		private List<ConstraintRoomNotAvailableTimes> Get_Space_ConstraintRoomNotAvailableTimes() 
		{
			List<ConstraintRoomNotAvailableTimes> list = new List<ConstraintRoomNotAvailableTimes>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Room, Number_of_Not_Available_Times, Not_Available_Time_List",
					                                              "from Space_ConstraintRoomNotAvailableTimes",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					while (sqlDataReader.Read())
					{
						ConstraintRoomNotAvailableTimes data = new ConstraintRoomNotAvailableTimes();
						data.Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString());
						data.Room = sqlDataReader["Room"].ToString();
						// A non-numeric or NULL count throws here, before the list string is read,
						// which ends the loop for this row and for all later rows.
						data.Number_of_Not_Available_Times = Convert.ToInt32(sqlDataReader["Number_of_Not_Available_Times"].ToString());
						data.Not_Available_Time_List = sqlDataReader["Not_Available_Time_List"].ToString();
						// This call must come after Not_Available_Time_List is set, so that it
						// works on this row's text rather than the object's starting value.
						data.String2List_InternalConversion();
						list.Add(data);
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
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// Reads the students-wide limit on building changes per day. Both columns are converted to
		/// integers, so a row (100, 3) gives Weight_Percentage 100 and Max_Building_Changes_Per_Day
		/// 3.
		/// </summary>
		private List<ConstraintStudentsMaxBuildingChangesPerDay> Get_Space_ConstraintStudentsMaxBuildingChangesPerDay() 
		{
			List<ConstraintStudentsMaxBuildingChangesPerDay> list = new List<ConstraintStudentsMaxBuildingChangesPerDay>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Max_Building_Changes_Per_Day",
					                                              "from Space_ConstraintStudentsMaxBuildingChangesPerDay",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					while (sqlDataReader.Read())
						list.Add(new ConstraintStudentsMaxBuildingChangesPerDay
						{
						    Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString()),
						    Max_Building_Changes_Per_Day = Convert.ToInt32(sqlDataReader["Max_Building_Changes_Per_Day"].ToString())
						});
					// Reached only when every row converted. After a conversion error the catch
					// does the disconnect instead.
					DisconnectDatabase();
				} 
				catch (Exception e) 
				{
					DisconnectDatabase();
					WarningSolution(e);
				}
			}
			else
				ConnectionFailureSolution();
			return list;
		}

		/// <summary>
		/// Weekly counterpart of the daily students reader. It reads Max_Building_Changes_Per_Week
		/// and otherwise follows the same connect, query, map and disconnect path.
		/// </summary>
		private List<ConstraintStudentsMaxBuildingChangesPerWeek> Get_Space_ConstraintStudentsMaxBuildingChangesPerWeek() 
		{
			List<ConstraintStudentsMaxBuildingChangesPerWeek> list = new List<ConstraintStudentsMaxBuildingChangesPerWeek>();
			if (ConnectDatabase()) 
			{
				try 
				{
					SqlDataReader sqlDataReader = DataReaderSolution(string.Format("{0}\n{1}\n{2}", "select Weight_Percentage, Max_Building_Changes_Per_Week",
					                                              "from Space_ConstraintStudentsMaxBuildingChangesPerWeek",
					                                              "where FK_TimetableID = " + GMETHOD.g_nTimetableID));
					// A row (80, 5) becomes a constraint with Weight_Percentage 80 and
					// Max_Building_Changes_Per_Week 5. An empty table leaves the loop without
					// adding anything.
					while (sqlDataReader.Read())
						list.Add(new ConstraintStudentsMaxBuildingChangesPerWeek
						{
						    Weight_Percentage = Convert.ToInt32(sqlDataReader["Weight_Percentage"].ToString()),
						    Max_Building_Changes_Per_Week = Convert.ToInt32(sqlDataReader["Max_Building_Changes_Per_Week"].ToString())
						});
					DisconnectDatabase();
				} 
				catch (Exception e) 
				{
					DisconnectDatabase();
					WarningSolution(e);
				}
			}
			else
				ConnectionFailureSolution();
			// The list returned here is appended last among the students-wide readers in
			// Get_Space_Constraints_List, after the daily limits.
			return list;
		}
	}
}
