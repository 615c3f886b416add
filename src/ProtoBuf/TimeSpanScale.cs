namespace ProtoBuf
{
    /// <summary>
    /// Represents possible scales of timespan processing
    /// </summary>
    internal enum TimeSpanScale
    {
        /// <summary>
        /// Timespans are whole numbers of Days
        /// </summary>
        Days = 0,
        /// <summary>
        /// Timespans are whole numbers of Hours
        /// </summary>
        Hours = 1,
        /// <summary>
        /// Timespans are whole numbers of Minutes
        /// </summary>
        Minutes = 2,
        /// <summary>
        /// Timespans are whole numbers of Seconds
        /// </summary>
        Seconds = 3,
        /// <summary>
        /// Timespans are whole numbers of Milliseconds
        /// </summary>
        Milliseconds = 4,
        /// <summary>
        /// Timespans are whole numbers of Ticks
        /// </summary>
        Ticks = 5,
        /// <summary>
        /// Marks the minimum or maximum timespan value
        /// </summary>
        MinMax = 15
    }
}
