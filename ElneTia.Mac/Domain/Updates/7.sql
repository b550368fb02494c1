-- Past rides: the distance (km) and average speed (km/h) of the server's summary.
ALTER TABLE WorkoutRecord ADD COLUMN Distance REAL NOT NULL DEFAULT 0;
ALTER TABLE WorkoutRecord ADD COLUMN AverageSpeed REAL NOT NULL DEFAULT 0;
