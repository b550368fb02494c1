-- Workout library: what the workout lists show and filter and sort by, and the team tiles.
ALTER TABLE Workout ADD COLUMN Zones TEXT;
ALTER TABLE Workout ADD COLUMN HasInstructions INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Workout ADD COLUMN VideoPublisher TEXT;
ALTER TABLE Workout ADD COLUMN Created INTEGER NOT NULL DEFAULT 0;

ALTER TABLE Team ADD COLUMN Description TEXT;
ALTER TABLE Team ADD COLUMN IsPrivate INTEGER NOT NULL DEFAULT 0;
