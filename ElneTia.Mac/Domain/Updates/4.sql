-- Past rides: the ride's summary values and the notes kept with it.
ALTER TABLE WorkoutRecord ADD COLUMN NormalizedPower REAL NOT NULL DEFAULT 0;
ALTER TABLE WorkoutRecord ADD COLUMN IntensityFactor REAL NOT NULL DEFAULT 0;
ALTER TABLE WorkoutRecord ADD COLUMN Kilojoules REAL NOT NULL DEFAULT 0;
ALTER TABLE WorkoutRecord ADD COLUMN PowerSource TEXT;
ALTER TABLE WorkoutRecord ADD COLUMN Notes TEXT;
