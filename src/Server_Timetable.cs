/*
 * Loads the rooms, buildings, activities and activity tags of one timetable from a SQL Server
 * database into lists of object-model items. Each loader follows the same sequence: open a
 * connection through the inherited ConnectDatabase, run a query filtered by
 * GMETHOD.g_nTimetableID, map each row, then disconnect. A failed connection goes to
 * ConnectionFailureSolution, and an exception while reading goes to WarningSolution after
 * disconnecting. In each case the list built so far is returned, so callers get an empty or
 * partial list instead of an exception. The connection string, set once in the constructor, is
 * shared by all four loaders.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TimeTableLinking.Globals;
using TimeTableLinking.Objects;

namespace TimeTableLinking.Database
{
    internal partial class Server_Timetable : Server
    {
        #region Object

        #region Intern

        /// <summary>
        /// The connection string is taken from StringConnectServerVEMIS using the
        /// "Con_VEMIS_Timetable.obj" name, and because it is assigned after the base constructor
        /// runs, it overwrites any value the base set.
        /// </summary>
        public Server_Timetable() : base()
        {
            this.StringConnect = new ConnectServerVEMIS.StringConnectServerVEMIS("Con_VEMIS_Timetable.obj").StringConnect;
        }

        #endregion

        #endregion

        #region Methods

        #region Virtual2Concrete

        /// <summary>
        /// Each room gets its own new Building holding only the building name, so two rooms in the
        /// same building do not share one Building instance.
        /// </summary>
        protected override List<Room> Get_Rooms_List()
        {
            List<Room> list = new List<Room>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader DataReader = DataReaderSolution("select Room_Name, Building_Name, Capacity from Object_Room\nwhere FK_TimetableID = " + TimeTableLinking.Globals.GMETHOD.g_nTimetableID);
                    while (DataReader.Read())
                    {
                        // Capacity passes through ToString before Convert.ToInt32, so a NULL
                        // capacity becomes an empty string and throws FormatException, which ends
                        // the loop and keeps only the rooms added before that row.
                        list.Add(new Room
                        {
                            Name = DataReader["Room_Name"].ToString(),
                            Building = new Building
                            {
                                Name = DataReader["Building_Name"].ToString()
                            },
                            Capacity = Convert.ToInt32(DataReader["Capacity"].ToString())
                        });
                    }
                    // The disconnect is reached only when every row is read without an exception.
                    // If a row fails, this line is skipped and the catch disconnects and reports it.
                    DisconnectDatabase();
                }
                catch (Exception exception)
                {
                    // The connection is closed before the warning is raised, so it is released
                    // whatever WarningSolution does.
                    DisconnectDatabase();
                    WarningSolution(exception);
                }
            }
            else
            {
                ConnectionFailureSolution();
            }
            // This can be empty (no connection, or no rows for the timetable) or partial (an
            // exception part way through).
            return list;
        }

        /// <summary>
        /// Only the building name is mapped and rows are not deduplicated, so repeated names in the
        /// table give repeated entries.
        /// </summary>
        protected override List<Building> Get_Buildings_List()
        {
            List<Building> list = new List<Building>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader DataReader = DataReaderSolution("select Building_Name from Object_Building\nwhere FK_TimetableID = " + TimeTableLinking.Globals.GMETHOD.g_nTimetableID);
                    while (DataReader.Read())
                    {
                        list.Add(new Building
                        {
                            Name = DataReader["Building_Name"].ToString()
                        });
                    }
                    DisconnectDatabase();
                }
                catch (Exception exception)
                {
                    DisconnectDatabase();
                    WarningSolution(exception);
                }
            }
            else
            {
                ConnectionFailureSolution();
            }
            return list;
        }

        /// <summary>
        /// The query can return several rows with the same Id, one per teacher, and these are
        /// merged so each Activity appears once with all of its teachers.
        /// </summary>
        protected override List<Activity> Get_Activities_List()
        { 
            List<Activity> list = new List<Activity>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader DataReader = DataReaderSolution(
                        @"select Students, Teacher, Subject, Activity_Tag, Duration, Total_Duration, Id, Activity_Group_Id, Active"+"\n"+
                        @"from Object_Activity"+"\n"+
                        "where FK_TimetableID = "+TimeTableLinking.Globals.GMETHOD.g_nTimetableID
                    );
                    while (DataReader.Read())             
                    {
                        // The Students and Subject columns are passed through
                        // GMETHOD.EntityID2Entity with their entity type, while Teacher and
                        // Activity_Tag are used as read.
                        string Students             = GMETHOD.EntityID2Entity(
                                                                DataReader["Students"].ToString(), 
                                                                GMETHOD.EntityType.Student
                        );
                        Teacher Teacher             = new Teacher() { Name = DataReader["Teacher"].ToString() };
                        Subject Subject             = new Subject() { Name = GMETHOD.EntityID2Entity(
                                                                DataReader["Subject"].ToString(), 
                                                                GMETHOD.EntityType.Subject
                        ) };
                        Activity_Tag Activity_Tag   = new Activity_Tag() { Name = DataReader["Activity_Tag"].ToString() };

                        int Duration                = Convert.ToInt32(DataReader["Duration"].ToString());
                        int Total_Duration          = Convert.ToInt32(DataReader["Total_Duration"].ToString());
                        int Id                      = Convert.ToInt32(DataReader["Id"].ToString());
                        int Activity_Group_Id       = Convert.ToInt32(DataReader["Activity_Group_Id"].ToString());
                        // Active is converted from its text form, so "True" or "False" in any case
                        // is accepted, while a value such as "1" throws and stops the load.
                        Boolean Active              = Convert.ToBoolean(DataReader["Active"].ToString());

                        // For a repeated Id, only the teacher is taken from the later row, and
                        // Students, Subject, durations and Active keep the values from the first
                        // row with that Id. For example, rows (Id 5, teacher A) and (Id 5, teacher
                        // B) yield one Activity whose Teachers_List is [A, B]. The lookup scans
                        // the whole list for each row.
                        bool flag = false;
                        foreach (Activity activity in list)
                        {
                            if (activity.Id == Id)
                            {
                                activity.Teachers_List.Add(Teacher);
                                flag = true;
                                break;
                            }
                        }
                        // No activity with this Id has been seen, so this row creates it with a
                        // one-teacher list that later rows can add to.
                        if (!flag)
                        {
                            list.Add(new Activity
                            {
                                Teachers_List = new List<Teacher>
                                {
                                    Teacher
                                },
                                Students            = Students,
                                Subject             = Subject,
                                Activity_Tag        = Activity_Tag,
                                Duration            = Duration,
                                Total_Duration      = Total_Duration,
                                Id                  = Id,
                                Activity_Group_Id   = Activity_Group_Id,
                                Active              = Active
                            });
                        }
                    }
                    DisconnectDatabase();
                }
                catch (Exception exception)
                {
                    DisconnectDatabase();
                    WarningSolution(exception);
                }
            }
            else
            {
                ConnectionFailureSolution();
            }
            return list;
        }

        /// <summary>
        /// Tags are mapped by name only, one per row, without removing duplicates.
        /// </summary>
        protected override List<Activity_Tag> Get_Activity_Tags_List()
        {
            List<Activity_Tag> list = new List<Activity_Tag>();
            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader DataReader = DataReaderSolution("select Activity_Tag_Name from Object_Activity_Tag\nwhere FK_TimetableID = " + TimeTableLinking.Globals.GMETHOD.g_nTimetableID);
                    while (DataReader.Read())
                    {
                        list.Add(new Activity_Tag
                        {
                            Name = DataReader["Activity_Tag_Name"].ToString()
                        });
                    }
                    DisconnectDatabase();
                }
                catch (Exception exception)
                {
                    DisconnectDatabase();
                    WarningSolution(exception);
                }
            }
            else
            {
                ConnectionFailureSolution();
            }
            return list;
        }

        #endregion

        #endregion
    }
}
