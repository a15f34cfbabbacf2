-- Blank per-sensor readings database (template copied to Sensor_<mac>.sdf when globalclass.useSQL);
-- the build turns this into blsensor.sdf (an SQLite file).
CREATE TABLE readings (readingdate DATETIME, reading1 DOUBLE, reading2 DOUBLE, samplestart INTEGER, sensorid INT, audit SMALLINT);
