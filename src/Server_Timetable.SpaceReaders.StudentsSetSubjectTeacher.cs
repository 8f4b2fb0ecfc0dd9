/*
 * Loads the space constraints stored for the current timetable (student-wide, per students set,
 * per subject, per subject and activity tag, and per teacher) and turns each table row into a
 * constraint object. Every method follows the same sequence: connect, run one select filtered by
 * GMETHOD.g_nTimetableID through DataReaderSolution, map each row in read order, then disconnect.
 * A failed connection goes to ConnectionFailureSolution, and an exception during the read goes to
 * WarningSolution after disconnecting. Each method returns a list, even when it is empty. Methods
 * that read a preferred-room list also call String2List_InternalConversion on each new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using TimeTableLinking.Globals;
using TimeTableLinking.Utility;

using TimeTableLinking.Objects.Space_Constraints;
using TimeTableLinking.Objects.Time_Constraints;

namespace TimeTableLinking.Database
{
    partial class Server_Timetable : Server
    {
        /// <summary>
        /// Reads the constraint that covers all students, so the query selects no Students column.
        /// Each row carries only a weight and a minimum gap count.
        /// </summary>
        private List<ConstraintStudentsMinGapsBetweenBuildingChanges> Get_Space_ConstraintStudentsMinGapsBetweenBuildingChanges()
        {
            // The list is created before connecting, so each exit path returns a non-null list:
            // connection failure, a caught exception, or a normal finish.
            List<ConstraintStudentsMinGapsBetweenBuildingChanges> instance = new List<ConstraintStudentsMinGapsBetweenBuildingChanges>();

            // ConnectDatabase gates the whole read. When it returns false, no query runs and
            // ConnectionFailureSolution reports the problem instead.
            if (ConnectDatabase())
            {
                try
                {
                    // The "\n" pieces keep the select, from and where clauses apart. Without them
                    // a column name would run into the next keyword, as in
                    // "Min_Gaps_Between_Building_Changesfrom". With g_nTimetableID set to 7, the
                    // last line reads "where FK_TimetableID = 7".
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Min_Gaps_Between_Building_Changes" +
                        "\n" + "from Space_ConstraintStudentsMinGapsBetweenBuildingChanges" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    // Read moves forward one row per pass and returns false after the last row, so
                    // a timetable with no matching rows leaves the list empty.
                    while (reader.Read())
                    {
                        // Each column is turned into text and then parsed: a stored 95 becomes
                        // "95" and then 95. A NULL column gives an empty string, which
                        // Convert.ToInt32 rejects with a FormatException, sending control to the
                        // catch below.
                        instance.Add(new ConstraintStudentsMinGapsBetweenBuildingChanges
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Min_Gaps_Between_Building_Changes = Convert.ToInt32(reader["Min_Gaps_Between_Building_Changes"].ToString())
                        });
                    }

                    // DisconnectDatabase is reached only after the loop ends. Any early return
                    // added between the query and this line would leave the connection open.
                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    // Objects added before the failing row stay in the list. After a warning, the
                    // caller can therefore get a shorter list rather than an empty one.
                    DisconnectDatabase();
                    // WarningSolution is called only after DisconnectDatabase, so whatever it does
                    // happens with the disconnect already requested.
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads student-set home room rows, where each row pairs one students set with one room
        /// and a weight.
        /// </summary>
        private List<ConstraintStudentsSetHomeRoom> Get_Space_ConstraintStudentsSetHomeRoom()
        {
            List<ConstraintStudentsSetHomeRoom> instance = new List<ConstraintStudentsSetHomeRoom>();

            if (ConnectDatabase())
            {
                try
                {
                    // The query has the same shape as the other readers and differs only in the
                    // selected columns and the table name.
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Students, Room" +
                        "\n" + "from Space_ConstraintStudentsSetHomeRoom" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // The Students text goes through GMETHOD.EntityID2Entity with
                        // EntityType.Student before it is stored. Room is kept as the text the
                        // table holds.
                        instance.Add(new ConstraintStudentsSetHomeRoom
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(reader["Students"].ToString(), GMETHOD.EntityType.Student),
                            Room = reader["Room"].ToString(),
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads student-set rows that name several candidate rooms. This is the first reader here
        /// that follows up each added object with String2List_InternalConversion.
        /// </summary>
        private List<ConstraintStudentsSetHomeRooms> Get_Space_ConstraintStudentsSetHomeRooms()
        {
            List<ConstraintStudentsSetHomeRooms> instance = new List<ConstraintStudentsSetHomeRooms>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Students, Number_of_Preferred_Rooms, Preferred_Room_List" +
                        "\n" + "from Space_ConstraintStudentsSetHomeRooms" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Number_of_Preferred_Rooms and Preferred_Room_List are read as separate
                        // columns. Nothing in this method checks that the count matches the number
                        // of entries in the list text.
                        instance.Add(new ConstraintStudentsSetHomeRooms
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(reader["Students"].ToString(), GMETHOD.EntityType.Student),
                            Number_of_Preferred_Rooms = Convert.ToInt32(reader["Number_of_Preferred_Rooms"].ToString()),
                            Preferred_Room_List = reader["Preferred_Room_List"].ToString()
                        });

                        // instance[instance.Count - 1] is the object added just above. The call
                        // comes after the initializer, so it works on fields already filled from
                        // this row. If it throws, the object is already in the list and the catch
                        // below handles the error like a parse failure.
                        instance[instance.Count - 1].String2List_InternalConversion();
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads a per-set daily limit on building changes. The Students conversion is the same as
        /// in the home-room readers.
        /// </summary>
        private List<ConstraintStudentsSetMaxBuildingChangesPerDay> Get_Space_ConstraintStudentsSetMaxBuildingChangesPerDay()
        {
            List<ConstraintStudentsSetMaxBuildingChangesPerDay> instance = new List<ConstraintStudentsSetMaxBuildingChangesPerDay>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Students, Max_Building_Changes_Per_Day" +
                        "\n" + "from Space_ConstraintStudentsSetMaxBuildingChangesPerDay" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Max_Building_Changes_Per_Day is parsed like the weight. No range check
                        // happens here, so zero or a negative stored value passes through
                        // unchanged.
                        instance.Add(new ConstraintStudentsSetMaxBuildingChangesPerDay
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(reader["Students"].ToString(), GMETHOD.EntityType.Student),
                            Max_Building_Changes_Per_Day = Convert.ToInt32(reader["Max_Building_Changes_Per_Day"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the weekly counterpart of the daily limit. Only the table name and the third
        /// column differ from the daily reader.
        /// </summary>
        private List<ConstraintStudentsSetMaxBuildingChangesPerWeek> Get_Space_ConstraintStudentsSetMaxBuildingChangesPerWeek()
        {
            List<ConstraintStudentsSetMaxBuildingChangesPerWeek> instance = new List<ConstraintStudentsSetMaxBuildingChangesPerWeek>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Students, Max_Building_Changes_Per_Week" +
                        "\n" + "from Space_ConstraintStudentsSetMaxBuildingChangesPerWeek" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Max_Building_Changes_Per_Week needs whole-number text, just like the
                        // weight: a stored "3" becomes 3, while a NULL stops the loop through the
                        // FormatException path.
                        instance.Add(new ConstraintStudentsSetMaxBuildingChangesPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(reader["Students"].ToString(), GMETHOD.EntityType.Student),
                            Max_Building_Changes_Per_Week = Convert.ToInt32(reader["Max_Building_Changes_Per_Week"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the set-scoped minimum gap rule. Compared with the all-students reader at the top,
        /// it adds a Students column that is resolved through EntityID2Entity.
        /// </summary>
        private List<ConstraintStudentsSetMinGapsBetweenBuildingChanges> Get_Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges()
        {
            List<ConstraintStudentsSetMinGapsBetweenBuildingChanges> instance = new List<ConstraintStudentsSetMinGapsBetweenBuildingChanges>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Students, Min_Gaps_Between_Building_Changes" +
                        "\n" + "from Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // The Students value is converted before the gap count is parsed. A
                        // failure in either one skips the object for this row, because the
                        // exception is raised before Add runs.
                        instance.Add(new ConstraintStudentsSetMinGapsBetweenBuildingChanges
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Students = GMETHOD.EntityID2Entity(reader["Students"].ToString(), GMETHOD.EntityType.Student),
                            Min_Gaps_Between_Building_Changes = Convert.ToInt32(reader["Min_Gaps_Between_Building_Changes"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the rule that joins a subject and an activity tag to one preferred room. Only
        /// Subject is resolved, with EntityType.Subject.
        /// </summary>
        private List<ConstraintSubjectActivityTagPreferredRoom> Get_Space_ConstraintSubjectActivityTagPreferredRoom()
        {
            List<ConstraintSubjectActivityTagPreferredRoom> instance = new List<ConstraintSubjectActivityTagPreferredRoom>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Subject, Activity_Tag, Room" +
                        "\n" + "from Space_ConstraintSubjectActivityTagPreferredRoom" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Activity_Tag and Room stay as raw column text. A NULL in either one
                        // becomes an empty string rather than an exception, unlike the integer
                        // columns.
                        instance.Add(new ConstraintSubjectActivityTagPreferredRoom
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Subject = GMETHOD.EntityID2Entity(reader["Subject"].ToString(), GMETHOD.EntityType.Subject),
                            Activity_Tag = reader["Activity_Tag"].ToString(),
                            Room = reader["Room"].ToString()
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }
        /// <summary>
        /// Reads the multi-room form of the subject and activity-tag rule, adding the room count
        /// and the list text to the columns of the single-room form.
        /// </summary>
        private List<ConstraintSubjectActivityTagPreferredRooms> Get_Space_ConstraintSubjectActivityTagPreferredRooms()
        {
            List<ConstraintSubjectActivityTagPreferredRooms> instance = new List<ConstraintSubjectActivityTagPreferredRooms>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Subject, Activity_Tag, Number_of_Preferred_Rooms, Preferred_Room_List" +
                        "\n" + "from Space_ConstraintSubjectActivityTagPreferredRooms" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // The initializer sets all five fields before the object is added. If any
                        // Convert.ToInt32 call fails, this row is never added.
                        instance.Add(new ConstraintSubjectActivityTagPreferredRooms
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Subject = GMETHOD.EntityID2Entity(reader["Subject"].ToString(), GMETHOD.EntityType.Subject),
                            Activity_Tag = reader["Activity_Tag"].ToString(),
                            Number_of_Preferred_Rooms = Convert.ToInt32(reader["Number_of_Preferred_Rooms"].ToString()),
                            Preferred_Room_List = reader["Preferred_Room_List"].ToString()
                        });

                        // As in the other multi-room readers, the conversion must follow Add and
                        // the initializer. Moving it before Add would target the previous row's
                        // object, or fail on an empty list.
                        instance[instance.Count - 1].String2List_InternalConversion();
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the simplest subject rule: one subject, one room and a weight, with no activity
        /// tag column.
        /// </summary>
        private List<ConstraintSubjectPreferredRoom> Get_Space_ConstraintSubjectPreferredRoom()
        {
            List<ConstraintSubjectPreferredRoom> instance = new List<ConstraintSubjectPreferredRoom>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Subject, Room" +
                        "\n" + "from Space_ConstraintSubjectPreferredRoom" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Subject is resolved with EntityType.Subject, not EntityType.Student. The
                        // second argument selects which kind of identifier EntityID2Entity
                        // interprets.
                        instance.Add(new ConstraintSubjectPreferredRoom
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Subject = GMETHOD.EntityID2Entity(reader["Subject"].ToString(), GMETHOD.EntityType.Subject),
                            Room = reader["Room"].ToString()
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads subject rows with several preferred rooms. Its mapping matches the set multi-room
        /// reader, with Subject in place of Students.
        /// </summary>
        private List<ConstraintSubjectPreferredRooms> Get_Space_ConstraintSubjectPreferredRooms()
        {
            List<ConstraintSubjectPreferredRooms> instance = new List<ConstraintSubjectPreferredRooms>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Subject, Number_of_Preferred_Rooms, Preferred_Room_List" +
                        "\n" + "from Space_ConstraintSubjectPreferredRooms" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        instance.Add(new ConstraintSubjectPreferredRooms
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Subject = GMETHOD.EntityID2Entity(reader["Subject"].ToString(), GMETHOD.EntityType.Subject),
                            Number_of_Preferred_Rooms = Convert.ToInt32(reader["Number_of_Preferred_Rooms"].ToString()),
                            Preferred_Room_List = reader["Preferred_Room_List"].ToString()
                        });

                        // This conversion runs once per row inside the loop, so each object's list
                        // is built before the next row is read.
                        instance[instance.Count - 1].String2List_InternalConversion();
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads teacher home room rows. Unlike Students and Subject in the readers above, Teacher
        /// is not passed through EntityID2Entity.
        /// </summary>
        private List<ConstraintTeacherHomeRoom> Get_Space_ConstraintTeacherHomeRoom()
        {
            List<ConstraintTeacherHomeRoom> instance = new List<ConstraintTeacherHomeRoom>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Teacher, Room" +
                        "\n" + "from Space_ConstraintTeacherHomeRoom" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Teacher and Room are both copied as column text. Any mapping of these
                        // values to other entities is left to code that uses the object.
                        instance.Add(new ConstraintTeacherHomeRoom
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Teacher = reader["Teacher"].ToString(),
                            Room = reader["Room"].ToString()
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads teacher rows that name several candidate rooms, following the same
        /// add-then-convert order as the other multi-room readers.
        /// </summary>
        private List<ConstraintTeacherHomeRooms> Get_Space_ConstraintTeacherHomeRooms()
        {
            List<ConstraintTeacherHomeRooms> instance = new List<ConstraintTeacherHomeRooms>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Teacher, Number_of_Preferred_Rooms, Preferred_Room_List" +
                        "\n" + "from Space_ConstraintTeacherHomeRooms" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Teacher is stored as raw text here as well, so teacher values from this
                        // reader and from the single-room reader use the same form.
                        instance.Add(new ConstraintTeacherHomeRooms
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Teacher = reader["Teacher"].ToString(),
                            Number_of_Preferred_Rooms = Convert.ToInt32(reader["Number_of_Preferred_Rooms"].ToString()),
                            Preferred_Room_List = reader["Preferred_Room_List"].ToString()
                        });

                        // The conversion is applied to the teacher object that was just appended,
                        // after its Preferred_Room_List has been filled.
                        instance[instance.Count - 1].String2List_InternalConversion();
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads a per-teacher daily building change limit. It mirrors the students-set daily
        /// reader except that the teacher identifier stays as text.
        /// </summary>
        private List<ConstraintTeacherMaxBuildingChangesPerDay> Get_Space_ConstraintTeacherMaxBuildingChangesPerDay()
        {
            List<ConstraintTeacherMaxBuildingChangesPerDay> instance = new List<ConstraintTeacherMaxBuildingChangesPerDay>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Teacher, Max_Building_Changes_Per_Day" +
                        "\n" + "from Space_ConstraintTeacherMaxBuildingChangesPerDay" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // A stored 2 in Max_Building_Changes_Per_Day becomes "2" and then 2.
                        // Non-integer text such as "2.5" throws and ends the read through the
                        // catch.
                        instance.Add(new ConstraintTeacherMaxBuildingChangesPerDay
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Teacher = reader["Teacher"].ToString(),
                            Max_Building_Changes_Per_Day = Convert.ToInt32(reader["Max_Building_Changes_Per_Day"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the weekly teacher limit. Only the table and the third column differ from the
        /// daily teacher reader.
        /// </summary>
        private List<ConstraintTeacherMaxBuildingChangesPerWeek> Get_Space_ConstraintTeacherMaxBuildingChangesPerWeek()
        {
            List<ConstraintTeacherMaxBuildingChangesPerWeek> instance = new List<ConstraintTeacherMaxBuildingChangesPerWeek>();

            if (ConnectDatabase())
            {
                try
                {
                    // The filter uses the same global timetable identifier as every other reader,
                    // so all lists loaded together describe one timetable.
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Teacher, Max_Building_Changes_Per_Week" +
                        "\n" + "from Space_ConstraintTeacherMaxBuildingChangesPerWeek" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        instance.Add(new ConstraintTeacherMaxBuildingChangesPerWeek
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Teacher = reader["Teacher"].ToString(),
                            Max_Building_Changes_Per_Week = Convert.ToInt32(reader["Max_Building_Changes_Per_Week"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            return instance;
        }

        /// <summary>
        /// Reads the per-teacher minimum gap rule, the teacher counterpart of the set-scoped and
        /// all-students gap readers above.
        /// </summary>
        private List<ConstraintTeacherMinGapsBetweenBuildingChanges> Get_Space_ConstraintTeacherMinGapsBetweenBuildingChanges()
        {
            List<ConstraintTeacherMinGapsBetweenBuildingChanges> instance = new List<ConstraintTeacherMinGapsBetweenBuildingChanges>();

            if (ConnectDatabase())
            {
                try
                {
                    SqlDataReader reader = DataReaderSolution(
                        "select Weight_Percentage, Teacher, Min_Gaps_Between_Building_Changes" +
                        "\n" + "from Space_ConstraintTeacherMinGapsBetweenBuildingChanges" +
                        "\n" + "where FK_TimetableID = " + GMETHOD.g_nTimetableID);

                    while (reader.Read())
                    {
                        // Min_Gaps_Between_Building_Changes is parsed like the other counts. A
                        // NULL or non-numeric value sends control to the catch, leaving only the
                        // earlier rows.
                        instance.Add(new ConstraintTeacherMinGapsBetweenBuildingChanges
                        {
                            Weight_Percentage = Convert.ToInt32(reader["Weight_Percentage"].ToString()),
                            Teacher = reader["Teacher"].ToString(),
                            Min_Gaps_Between_Building_Changes = Convert.ToInt32(reader["Min_Gaps_Between_Building_Changes"].ToString())
                        });
                    }

                    DisconnectDatabase();
                }
                catch (Exception ex)
                {
                    DisconnectDatabase();
                    WarningSolution(ex);
                }
            }
            else { ConnectionFailureSolution(); }

            // The caller receives whatever was collected. From the list alone it cannot tell an
            // empty table from a failed connection.
            return instance;
        }
    }
}
