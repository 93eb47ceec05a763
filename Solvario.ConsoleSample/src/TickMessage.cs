/*
 * Information published on each tick, stamped with its UTC creation time.
 */
namespace Solvario.Samples
{
    using System;
    using System.Globalization;
    using Solvario.Agents;

    public sealed class TickMessage : Information
    {
        public DateTime Timestamp { get; private set; }

        public TickMessage()
        {
            this.Timestamp = DateTime.UtcNow;
        }

        public override string ToString()
        {
            // Converts the timestamp to local time and formats it with the round-trip "O" pattern,
            // which includes the local offset, under invariant culture.
            return string.Format(CultureInfo.InvariantCulture, "TestMessage({0:O})", this.Timestamp.ToLocalTime());
        }
    }
}
