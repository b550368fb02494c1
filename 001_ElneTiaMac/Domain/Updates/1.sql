-- The first schema: one table per stored class, named after it, with a column per property.
-- DateTime and TimeSpan values are stored as ticks, enums as their numbers, booleans as 0 and 1.

CREATE TABLE Member (
    Id INTEGER PRIMARY KEY NOT NULL,
    Username TEXT,
    Ftp INTEGER NOT NULL DEFAULT 0,
    IsMetric INTEGER NOT NULL DEFAULT 0,
    IntervalBeepVolume REAL NOT NULL DEFAULT 0
);

CREATE TABLE Workout (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL DEFAULT 0,
    Name TEXT,
    IsCustom INTEGER NOT NULL DEFAULT 0,
    Duration INTEGER NOT NULL DEFAULT 0,
    Tss REAL NOT NULL DEFAULT 0,
    IntensityFactor REAL NOT NULL DEFAULT 0
);
CREATE INDEX IX_Workout_Name ON Workout (Name);

CREATE TABLE MemberWorkout (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL,
    WorkoutId INTEGER NOT NULL,
    IsFavorite INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX IX_MemberWorkout_MemberId ON MemberWorkout (MemberId);

CREATE TABLE WorkoutWorkoutTag (
    Id INTEGER PRIMARY KEY NOT NULL,
    WorkoutId INTEGER NOT NULL,
    WorkoutTagId INTEGER NOT NULL,
    SortOrder INTEGER
);
CREATE INDEX IX_WorkoutWorkoutTag_WorkoutId ON WorkoutWorkoutTag (WorkoutId);

CREATE TABLE PlanCategory (
    Id INTEGER PRIMARY KEY NOT NULL,
    Name TEXT
);

CREATE TABLE Plan (
    Id INTEGER PRIMARY KEY NOT NULL,
    CategoryId INTEGER NOT NULL,
    Name TEXT
);

CREATE TABLE PlanWeek (
    Id INTEGER PRIMARY KEY NOT NULL,
    PlanId INTEGER NOT NULL,
    Week INTEGER NOT NULL
);
CREATE INDEX IX_PlanWeek_PlanId ON PlanWeek (PlanId);

CREATE TABLE PlanWorkout (
    Id INTEGER PRIMARY KEY NOT NULL,
    PlanId INTEGER NOT NULL,
    WorkoutId INTEGER NOT NULL,
    Week INTEGER NOT NULL,
    DayOfWeek INTEGER NOT NULL,
    Tss REAL,
    IntensityFactor REAL
);
CREATE INDEX IX_PlanWorkout_PlanId ON PlanWorkout (PlanId);

CREATE TABLE Team (
    Id INTEGER PRIMARY KEY NOT NULL,
    Name TEXT
);

CREATE TABLE TeamMember (
    Id INTEGER PRIMARY KEY NOT NULL,
    TeamId INTEGER NOT NULL,
    MemberId INTEGER NOT NULL
);
CREATE INDEX IX_TeamMember_MemberId ON TeamMember (MemberId);

CREATE TABLE TeamWorkout (
    Id INTEGER PRIMARY KEY NOT NULL,
    TeamId INTEGER NOT NULL,
    WorkoutId INTEGER NOT NULL
);
CREATE INDEX IX_TeamWorkout_TeamId ON TeamWorkout (TeamId);

CREATE TABLE WorkoutRecord (
    Id TEXT PRIMARY KEY NOT NULL,
    Ftp INTEGER NOT NULL DEFAULT 0,
    OriginalFtp INTEGER NOT NULL DEFAULT 0,
    IsOutside INTEGER NOT NULL DEFAULT 0,
    SynchronizationState INTEGER NOT NULL DEFAULT 0,
    State INTEGER NOT NULL DEFAULT 0
);
