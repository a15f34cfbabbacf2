-- Empty main database of WiFi_TH (globalclass.dbconn). The build turns this into wifith.mdb (an SQLite file,
-- opened through stubs/Data/OleDb.cs). Declared types give the .NET types the code reads back:
-- INT Int32 (Jet Long), SMALLINT Int16 (Integer), TINYINT Byte, REAL Single, DOUBLE Double, BIT Boolean (Yes/No),
-- DATETIME DateTime, TEXT String.
CREATE TABLE sensors (
  sensorid INTEGER PRIMARY KEY AUTOINCREMENT,
  sensorno INT, so INT,
  macaddress TEXT, sensorname TEXT, ipaddress TEXT, ssid TEXT, sensortype TEXT, firmwareversion TEXT,
  fullsensorfv TEXT, adaptorname TEXT, ch1name TEXT, ch2name TEXT,
  dateadded DATETIME,
  sampleperiod INT, oldsampleperiod INT, nosamples INT,
  tempunit SMALLINT,
  tempminalarm SMALLINT, tempmaxalarm SMALLINT, humidminalarm SMALLINT, humidmaxalarm SMALLINT,
  tempalarmhold SMALLINT, humidalarmhold SMALLINT,
  tempmin DOUBLE, tempmax DOUBLE, humidmin DOUBLE, humidmax DOUBLE,
  tempmin_label DOUBLE, tempmax_label DOUBLE, humidmin_label DOUBLE, humidmax_label DOUBLE,
  updated SMALLINT DEFAULT 0,
  probetype SMALLINT, probetype2 SMALLINT, maxnoprobes SMALLINT,
  alarmdelay INT, channel2alarmdelay INT, audit INT,
  resetalarm SMALLINT DEFAULT 0, listenerbusy SMALLINT DEFAULT 0, errorcode SMALLINT DEFAULT 0,
  rssi INT, battery INT,
  alarmon BIT DEFAULT 0, noprobe BIT DEFAULT 0, insync BIT DEFAULT 0, isAlert BIT DEFAULT 0,
  temperature REAL, humidity REAL,
  maxreaddate DATETIME, maxrecdate DATETIME,
  maxsamplestart INT,
  alertvol SMALLINT, alerttone SMALLINT, visualalert BIT DEFAULT 0, alertmute INT
);
CREATE TABLE sensorsup (
  sensorid INT, sensorno INT,
  macaddress TEXT, sensorname TEXT,
  tempunit SMALLINT, channel2unit SMALLINT,
  sampleperiod INT, nosamples INT,
  tempminalarm SMALLINT, tempmaxalarm SMALLINT, humidminalarm SMALLINT, humidmaxalarm SMALLINT,
  tempmin DOUBLE, tempmax DOUBLE, humidmin DOUBLE, humidmax DOUBLE,
  tempmin_label DOUBLE, tempmax_label DOUBLE, humidmin_label DOUBLE, humidmax_label DOUBLE,
  tempalarmhold SMALLINT, humidalarmhold SMALLINT, probetype SMALLINT, probetype2 SMALLINT,
  alarmdelay INT, channel2alarmdelay INT, audit INT,
  ch1name TEXT, ch2name TEXT,
  alertvol SMALLINT, alerttone SMALLINT, visualalert BIT DEFAULT 0, alertmute INT
);
CREATE TABLE oldsensors (sensorid INT, sensorname TEXT);
CREATE TABLE closing (closeid INT, request_close TINYINT, safe_to_close TINYINT);
