-- The first schema: one table per stored class, named after it, with a column per property.
-- DateTime and TimeSpan values are stored as ticks, enums as their numbers, booleans as 0 and 1.

CREATE TABLE Member (
    Id INTEGER PRIMARY KEY NOT NULL,
    Username TEXT,
    FirstName TEXT,
    LastName TEXT,
    Email TEXT,
    WeightKg REAL NOT NULL DEFAULT 0,
    Ftp INTEGER NOT NULL DEFAULT 0,
    IsMetric INTEGER NOT NULL DEFAULT 0,
    IntervalBeepVolume REAL NOT NULL DEFAULT 0
);

CREATE TABLE Workout (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL DEFAULT 0,
    Name TEXT,
    Description TEXT,
    IsVideo INTEGER NOT NULL DEFAULT 0,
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

CREATE TABLE WorkoutTag (
    Id INTEGER PRIMARY KEY NOT NULL,
    Name TEXT
);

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
    MemberId INTEGER NOT NULL DEFAULT 0,
    WorkoutId INTEGER,
    Name TEXT,
    Started INTEGER NOT NULL DEFAULT 0,
    Duration INTEGER NOT NULL DEFAULT 0,
    Tss REAL NOT NULL DEFAULT 0,
    Ftp INTEGER NOT NULL DEFAULT 0,
    OriginalFtp INTEGER NOT NULL DEFAULT 0,
    IsOutside INTEGER NOT NULL DEFAULT 0,
    SynchronizationState INTEGER NOT NULL DEFAULT 0,
    State INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE PlannedActivity (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL,
    Date INTEGER NOT NULL,
    Name TEXT,
    ActivityType INTEGER NOT NULL DEFAULT 0,
    WorkoutId INTEGER,
    Duration INTEGER,
    Tss REAL,
    Completed INTEGER NOT NULL DEFAULT 0,
    Notes TEXT,
    Distance INTEGER,
    RacePriority INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX IX_PlannedActivity_Date ON PlannedActivity (Date);

CREATE TABLE Annotation (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL,
    StartDate INTEGER NOT NULL,
    EndDate INTEGER NOT NULL,
    Title TEXT,
    Notes TEXT,
    StyleIndex INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Account (
    Id INTEGER PRIMARY KEY NOT NULL,
    MemberId INTEGER NOT NULL,
    Username TEXT,
    Password TEXT
);

-- The member's paired devices; the row with Id 'VirtualPower' holds the estimated-power trainer.
CREATE TABLE PairedDevice (
    Id TEXT PRIMARY KEY NOT NULL,
    Name TEXT,
    SensorType INTEGER NOT NULL DEFAULT 0,
    PowerMatch INTEGER NOT NULL DEFAULT 0,
    PowerMatchOffset INTEGER NOT NULL DEFAULT 0,
    OutputCadenceOnly INTEGER NOT NULL DEFAULT 0,
    CalibrationOffset INTEGER,
    CalibrationDate INTEGER,
    TrainerId INTEGER
);

-- Trainers for estimated power: makes (no parent), their models, and the models' resistance
-- levels. Watts at v km/h = LinearFactor * v + CubicFactor * v^3.
CREATE TABLE Trainer (
    Id INTEGER PRIMARY KEY NOT NULL,
    ParentId INTEGER,
    Name TEXT,
    LinearFactor REAL NOT NULL DEFAULT 0,
    CubicFactor REAL NOT NULL DEFAULT 0
);
INSERT INTO Trainer (Id, ParentId, Name, LinearFactor, CubicFactor) VALUES
    (1, NULL, 'Generic Fluid', 0, 0),
    (2, NULL, 'Generic Magnetic', 0, 0),
    (11, 1, 'Fluid Standard', 2.0, 0.0055),
    (12, 1, 'Fluid Heavy', 3.0, 0.0065),
    (21, 2, 'Magnetic Five-Level', 0, 0),
    (211, 21, 'Level 1', 3.0, 0.002),
    (212, 21, 'Level 3', 4.5, 0.002),
    (213, 21, 'Level 5', 6.0, 0.002);
