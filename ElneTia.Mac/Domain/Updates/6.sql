-- Workout detail and ride: the workout's goals, flags, intervals and coach texts.
ALTER TABLE Workout ADD COLUMN Goals TEXT;
ALTER TABLE Workout ADD COLUMN IsRampTest INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Workout ADD COLUMN VideoUrl TEXT;

CREATE TABLE WorkoutInterval (
    Id INTEGER PRIMARY KEY NOT NULL,
    WorkoutId INTEGER NOT NULL,
    Name TEXT,
    Start INTEGER NOT NULL DEFAULT 0,
    End INTEGER NOT NULL DEFAULT 0,
    StartTarget REAL NOT NULL DEFAULT 0,
    EndTarget REAL NOT NULL DEFAULT 0,
    Zone TEXT
);
CREATE INDEX IX_WorkoutInterval_WorkoutId ON WorkoutInterval (WorkoutId);

CREATE TABLE WorkoutText (
    Id INTEGER PRIMARY KEY NOT NULL,
    WorkoutId INTEGER NOT NULL,
    Start INTEGER NOT NULL DEFAULT 0,
    Duration INTEGER NOT NULL DEFAULT 0,
    Text TEXT
);
CREATE INDEX IX_WorkoutText_WorkoutId ON WorkoutText (WorkoutId);
