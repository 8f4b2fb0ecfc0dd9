-- VEMIS_Timetable: rooms, buildings, activities, tags, time and space constraints, and the
-- timetable list. Writers insert by position, so each table's columns follow its insert.

create table Object_Room (
    Room_Name nvarchar(100),
    Building_Name nvarchar(100),
    Capacity int,
    FK_TimetableID int
)
GO

create table Object_Building (
    Building_Name nvarchar(100),
    FK_TimetableID int
)
GO

create table Object_Activity (
    Students nvarchar(100),
    Teacher nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Duration int,
    Total_Duration int,
    Id int,
    Activity_Group_Id int,
    Active bit,
    FK_TimetableID int
)
GO

create table Object_Activity_Tag (
    Activity_Tag_Name nvarchar(100),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesEndStudentsDay (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Students nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesNotOverlapping (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesPreferredStartingTimes (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Students nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Starting_Times int,
    Preferred_Starting_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesPreferredTimeSlots (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Students nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Time_Slots int,
    Preferred_TimeSlot_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesSameStartingDay (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesSameStartingHour (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivitiesSameStartingTime (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivityEndsStudentsDay (
    Weight_Percentage int,
    Activity_Id int,
    FK_TimetableID int
)
GO

create table Time_ConstraintActivityPreferredStartingTime (
    Weight_Percentage int,
    Activity_Id int,
    FK_Preferred_DayID nvarchar(100),
    FK_Preferred_HourID nvarchar(100),
    Permanently_Locked bit,
    FK_TimetableID int
)
GO

create table Time_ConstraintActivityPreferredStartingTimes (
    Weight_Percentage int,
    Activity_Id int,
    Number_of_Preferred_Starting_Times int,
    Preferred_Starting_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintActivityPreferredTimeSlots (
    Weight_Percentage int,
    Activity_Id int,
    Number_of_Preferred_Time_Slots int,
    Preferred_TimeSlot_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintBasicCompulsoryTime (
    Weight_Percentage int,
    FK_TimetableID int
)
GO

create table Time_ConstraintBreakTimes (
    Weight_Percentage int,
    Number_of_Break_Times int,
    Break_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintMaxDaysBetweenActivities (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int,
    MaxDays int
)
GO

create table Time_ConstraintMinDaysBetweenActivities (
    Weight_Percentage int,
    Consecutive_If_Same_Day bit,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    FK_TimetableID int,
    MinDays int
)
GO

create table Time_ConstraintMinGapsBetweenActivities (
    Weight_Percentage int,
    Number_of_Activities int,
    Activity_Id_List nvarchar(max),
    MinGaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsActivityTagMaxHoursContinuously (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsActivityTagMaxHoursDaily (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour (
    Weight_Percentage int,
    Max_Beginnings_At_Second_Hour int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsIntervalMaxDaysPerWeek (
    Weight_Percentage int,
    Interval_Start_HourID nvarchar(100),
    Interval_End_HourID nvarchar(100),
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsMaxGapsPerDay (
    Weight_Percentage int,
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsMaxGapsPerWeek (
    Weight_Percentage int,
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsMaxHoursContinuously (
    Weight_Percentage int,
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsMaxHoursDaily (
    Weight_Percentage int,
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsMinHoursDaily (
    Weight_Percentage int,
    Minimum_Hours_Daily int,
    Allow_Empty_Days bit,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetActivityTagMaxHoursContinuously (
    Weight_Percentage int,
    Students nvarchar(100),
    Activity_Tag nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetActivityTagMaxHoursDaily (
    Weight_Percentage int,
    Students nvarchar(100),
    Activity_Tag nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour (
    Weight_Percentage int,
    Max_Beginnings_At_Second_Hour int,
    Students nvarchar(100),
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetIntervalMaxDaysPerWeek (
    Weight_Percentage int,
    Students nvarchar(100),
    Interval_Start_HourID nvarchar(100),
    Interval_End_HourID nvarchar(100),
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetMaxGapsPerDay (
    Weight_Percentage int,
    Students nvarchar(100),
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetMaxGapsPerWeek (
    Weight_Percentage int,
    Max_Gaps int,
    Students nvarchar(100),
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetMaxHoursContinuously (
    Weight_Percentage int,
    Students nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetMaxHoursDaily (
    Weight_Percentage int,
    Students nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetMinHoursDaily (
    Weight_Percentage int,
    Minimum_Hours_Daily int,
    Students nvarchar(100),
    Allow_Empty_Days bit,
    FK_TimetableID int
)
GO

create table Time_ConstraintStudentsSetNotAvailableTimes (
    Weight_Percentage int,
    Students nvarchar(100),
    Number_of_Not_Available_Times int,
    Not_Available_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintSubactivitiesPreferredStartingTimes (
    Weight_Percentage int,
    Component_Number int,
    Teacher nvarchar(100),
    Students nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Starting_Times int,
    Preferred_Starting_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintSubactivitiesPreferredTimeSlots (
    Weight_Percentage int,
    Component_Number int,
    Teacher nvarchar(100),
    Students nvarchar(100),
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Time_Slots int,
    Preferred_TimeSlot_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherActivityTagMaxHoursContinuously (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Activity_Tag nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherActivityTagMaxHoursDaily (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Activity_Tag nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherIntervalMaxDaysPerWeek (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Interval_Start_HourID nvarchar(100),
    Interval_End_HourID nvarchar(100),
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMaxDaysPerWeek (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMaxGapsPerDay (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMaxGapsPerWeek (
    Weight_Percentage int,
    Max_Gaps int,
    Teacher nvarchar(100),
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMaxHoursContinuously (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMaxHoursDaily (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMinDaysPerWeek (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Minimum_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherMinHoursDaily (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Minimum_Hours_Daily int,
    Allow_Empty_Days bit,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeacherNotAvailableTimes (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Number_of_Not_Available_Times int,
    Not_Available_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersActivityTagMaxHoursContinuously (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersActivityTagMaxHoursDaily (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersIntervalMaxDaysPerWeek (
    Weight_Percentage int,
    Interval_Start_HourID nvarchar(100),
    Interval_End_HourID nvarchar(100),
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMaxDaysPerWeek (
    Weight_Percentage int,
    Max_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMaxGapsPerDay (
    Weight_Percentage int,
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMaxGapsPerWeek (
    Weight_Percentage int,
    Max_Gaps int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMaxHoursContinuously (
    Weight_Percentage int,
    Maximum_Hours_Continuously int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMaxHoursDaily (
    Weight_Percentage int,
    Maximum_Hours_Daily int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMinDaysPerWeek (
    Weight_Percentage int,
    Minimum_Days_Per_Week int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTeachersMinHoursDaily (
    Weight_Percentage int,
    Minimum_Hours_Daily int,
    Allow_Empty_Days bit,
    FK_TimetableID int
)
GO

create table Time_ConstraintThreeActivitiesGrouped (
    Weight_Percentage int,
    First_Activity_Id int,
    Second_Activity_Id int,
    Third_Activity_Id int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTwoActivitiesConsecutive (
    Weight_Percentage int,
    First_Activity_Id int,
    Second_Activity_Id int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTwoActivitiesGrouped (
    Weight_Percentage int,
    First_Activity_Id int,
    Second_Activity_Id int,
    FK_TimetableID int
)
GO

create table Time_ConstraintTwoActivitiesOrdered (
    Weight_Percentage int,
    First_Activity_Id int,
    Second_Activity_Id int,
    FK_TimetableID int
)
GO

create table Space_ConstraintActivityPreferredRoom (
    Weight_Percentage int,
    Activity_Id int,
    Room nvarchar(100),
    Permanently_Locked bit,
    FK_TimetableID int
)
GO

create table Space_ConstraintActivityPreferredRooms (
    Weight_Percentage int,
    Activity_Id int,
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintActivityTagPreferredRoom (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Room nvarchar(100),
    FK_TimetableID int
)
GO

create table Space_ConstraintActivityTagPreferredRooms (
    Weight_Percentage int,
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintBasicCompulsorySpace (
    Weight_Percentage int,
    FK_TimetableID int
)
GO

create table Space_ConstraintRoomNotAvailableTimes (
    Weight_Percentage int,
    Room nvarchar(100),
    Number_of_Not_Available_Times int,
    Not_Available_Time_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsMaxBuildingChangesPerDay (
    Weight_Percentage int,
    Max_Building_Changes_Per_Day int,
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsMaxBuildingChangesPerWeek (
    Weight_Percentage int,
    Max_Building_Changes_Per_Week int,
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsMinGapsBetweenBuildingChanges (
    Weight_Percentage int,
    Min_Gaps_Between_Building_Changes int,
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsSetHomeRoom (
    Weight_Percentage int,
    Students nvarchar(100),
    Room nvarchar(100),
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsSetHomeRooms (
    Weight_Percentage int,
    Students nvarchar(100),
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsSetMaxBuildingChangesPerDay (
    Weight_Percentage int,
    Students nvarchar(100),
    Max_Building_Changes_Per_Day int,
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsSetMaxBuildingChangesPerWeek (
    Weight_Percentage int,
    Students nvarchar(100),
    Max_Building_Changes_Per_Week int,
    FK_TimetableID int
)
GO

create table Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges (
    Weight_Percentage int,
    Students nvarchar(100),
    Min_Gaps_Between_Building_Changes int,
    FK_TimetableID int
)
GO

create table Space_ConstraintSubjectActivityTagPreferredRoom (
    Weight_Percentage int,
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Room nvarchar(100),
    FK_TimetableID int
)
GO

create table Space_ConstraintSubjectActivityTagPreferredRooms (
    Weight_Percentage int,
    Subject nvarchar(100),
    Activity_Tag nvarchar(100),
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintSubjectPreferredRoom (
    Weight_Percentage int,
    Subject nvarchar(100),
    Room nvarchar(100),
    FK_TimetableID int
)
GO

create table Space_ConstraintSubjectPreferredRooms (
    Weight_Percentage int,
    Subject nvarchar(100),
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintTeacherHomeRoom (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Room nvarchar(100),
    FK_TimetableID int
)
GO

create table Space_ConstraintTeacherHomeRooms (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Number_of_Preferred_Rooms int,
    Preferred_Room_List nvarchar(max),
    FK_TimetableID int
)
GO

create table Space_ConstraintTeacherMaxBuildingChangesPerDay (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Max_Building_Changes_Per_Day int,
    FK_TimetableID int
)
GO

create table Space_ConstraintTeacherMaxBuildingChangesPerWeek (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Max_Building_Changes_Per_Week int,
    FK_TimetableID int
)
GO

create table Space_ConstraintTeacherMinGapsBetweenBuildingChanges (
    Weight_Percentage int,
    Teacher nvarchar(100),
    Min_Gaps_Between_Building_Changes int,
    FK_TimetableID int
)
GO

create table Space_ConstraintTeachersMaxBuildingChangesPerDay (
    Weight_Percentage int,
    Max_Building_Changes_Per_Day int,
    FK_TimetableID int
)
GO

create table Space_ConstraintTeachersMaxBuildingChangesPerWeek (
    Weight_Percentage int,
    Max_Building_Changes_Per_Week int,
    FK_TimetableID int
)
GO

create table Space_ConstraintTeachersMinGapsBetweenBuildingChanges (
    Weight_Percentage int,
    Min_Gaps_Between_Building_Changes int,
    FK_TimetableID int
)
GO

create table Timetable_List (
    TimetableID int,
    FK_HocKyID nvarchar(50),
    FK_NamHocID nvarchar(50),
    NgayApDung smalldatetime
)
GO

-- Deletes every row of one timetable, and its entry in Timetable_List.
create procedure DeleteTimetableWithID @ID int
as
begin
    delete from Object_Room where FK_TimetableID = @ID;
    delete from Object_Building where FK_TimetableID = @ID;
    delete from Object_Activity where FK_TimetableID = @ID;
    delete from Object_Activity_Tag where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesEndStudentsDay where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesNotOverlapping where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesPreferredStartingTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesPreferredTimeSlots where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesSameStartingDay where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesSameStartingHour where FK_TimetableID = @ID;
    delete from Time_ConstraintActivitiesSameStartingTime where FK_TimetableID = @ID;
    delete from Time_ConstraintActivityEndsStudentsDay where FK_TimetableID = @ID;
    delete from Time_ConstraintActivityPreferredStartingTime where FK_TimetableID = @ID;
    delete from Time_ConstraintActivityPreferredStartingTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintActivityPreferredTimeSlots where FK_TimetableID = @ID;
    delete from Time_ConstraintBasicCompulsoryTime where FK_TimetableID = @ID;
    delete from Time_ConstraintBreakTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintMaxDaysBetweenActivities where FK_TimetableID = @ID;
    delete from Time_ConstraintMinDaysBetweenActivities where FK_TimetableID = @ID;
    delete from Time_ConstraintMinGapsBetweenActivities where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsActivityTagMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsActivityTagMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsEarlyMaxBeginningsAtSecondHour where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsIntervalMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsMaxGapsPerDay where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsMaxGapsPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsMinHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetActivityTagMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetActivityTagMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetEarlyMaxBeginningsAtSecondHour where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetIntervalMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetMaxGapsPerDay where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetMaxGapsPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetMinHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintStudentsSetNotAvailableTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintSubactivitiesPreferredStartingTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintSubactivitiesPreferredTimeSlots where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherActivityTagMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherActivityTagMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherIntervalMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMaxGapsPerDay where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMaxGapsPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMinDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherMinHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintTeacherNotAvailableTimes where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersActivityTagMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersActivityTagMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersIntervalMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMaxDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMaxGapsPerDay where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMaxGapsPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMaxHoursContinuously where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMaxHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMinDaysPerWeek where FK_TimetableID = @ID;
    delete from Time_ConstraintTeachersMinHoursDaily where FK_TimetableID = @ID;
    delete from Time_ConstraintThreeActivitiesGrouped where FK_TimetableID = @ID;
    delete from Time_ConstraintTwoActivitiesConsecutive where FK_TimetableID = @ID;
    delete from Time_ConstraintTwoActivitiesGrouped where FK_TimetableID = @ID;
    delete from Time_ConstraintTwoActivitiesOrdered where FK_TimetableID = @ID;
    delete from Space_ConstraintActivityPreferredRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintActivityPreferredRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintActivityTagPreferredRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintActivityTagPreferredRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintBasicCompulsorySpace where FK_TimetableID = @ID;
    delete from Space_ConstraintRoomNotAvailableTimes where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsMaxBuildingChangesPerDay where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsMaxBuildingChangesPerWeek where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsMinGapsBetweenBuildingChanges where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsSetHomeRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsSetHomeRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsSetMaxBuildingChangesPerDay where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsSetMaxBuildingChangesPerWeek where FK_TimetableID = @ID;
    delete from Space_ConstraintStudentsSetMinGapsBetweenBuildingChanges where FK_TimetableID = @ID;
    delete from Space_ConstraintSubjectActivityTagPreferredRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintSubjectActivityTagPreferredRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintSubjectPreferredRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintSubjectPreferredRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintTeacherHomeRoom where FK_TimetableID = @ID;
    delete from Space_ConstraintTeacherHomeRooms where FK_TimetableID = @ID;
    delete from Space_ConstraintTeacherMaxBuildingChangesPerDay where FK_TimetableID = @ID;
    delete from Space_ConstraintTeacherMaxBuildingChangesPerWeek where FK_TimetableID = @ID;
    delete from Space_ConstraintTeacherMinGapsBetweenBuildingChanges where FK_TimetableID = @ID;
    delete from Space_ConstraintTeachersMaxBuildingChangesPerDay where FK_TimetableID = @ID;
    delete from Space_ConstraintTeachersMaxBuildingChangesPerWeek where FK_TimetableID = @ID;
    delete from Space_ConstraintTeachersMinGapsBetweenBuildingChanges where FK_TimetableID = @ID;
    delete from Timetable_List where TimetableID = @ID;
end
GO
