namespace WiFi_TH
{
    /// <summary>
    /// First UInt32 of each 4096-byte block header of the sensor's log flash. An erased block
    /// reads all ones; the sensor's flash layout uses the same values.
    /// </summary>
    enum StorageMarkers : uint
    {
        STORAGE_MARKER_NEW = 1,
        STORAGE_MARKER_CONT = 2,
        STORAGE_MARKER_UNUSED = 0xFFFFFFFF
    }

    /// <summary>Why the sensor started a session (the header's reason code).</summary>
    enum SessionReason : ushort
    {
    }

    /// <summary>
    /// Measurement types as the sensors number them; the number is also the row of
    /// SensorStorage's unit table, and the name heads the downloaded file's column.
    /// </summary>
    enum MeasurementTypes
    {
        NONE = 0,
        TEMPERATURE = 1,
        CURRENT = 2,
        VOLTAGE = 3,
        HUMIDITY = 4
    }

    /// <summary>Raw values the sensor stores in place of a reading; the name is written into the file.</summary>
    enum MeasurementErrors : short
    {
        SENSOR_ERROR = -32768,
        SENSOR_ERROR_2 = -32740,
        PROBE_ERROR = -32750
    }
}
