-- Empty translation database of WiFi_TH (globalclass.lanconn); the build turns this into translation.mdb.
CREATE TABLE [translation] ([form] TEXT, [label] TEXT, [english] TEXT, [translation] TEXT,
  [parent1] TEXT, [parent2] TEXT, [parent3] TEXT, [parent4] TEXT, [parent5] TEXT);
