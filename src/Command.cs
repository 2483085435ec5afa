namespace KaltgasTool
{
    using System;
    using System.Xml.Serialization;

    using KaltgasTool.Properties;

    /// <summary>
    /// For each item in a given command sequence on class of this command type will be created.
    /// It contains information about what to do in the concrete command and some data that may be needed.
    /// </summary>
    [Serializable]
    public class Command
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        public Command()
        {
            // NaN and -1 mark values a command does not use; this parameterless constructor is
            // also what XmlSerializer needs to rebuild commands on load.
            this.Type = CommandType.Nothing;
            this.Temp = Single.NaN;
            this.Time = -1;
            this.Jet = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="cmd">The commandtype to be be executed</param>
        /// <param name="temp">The temperature, if needed</param>
        /// <param name="time">the time in seconds, if needed</param>
        /// <param name="jet">The Jet flowrate, if needed.</param>
        public Command(CommandType cmd, float temp, long time, int jet)
        {
            // Values are stored as given, with no clearing per type, unlike the text constructor.
            this.Type = cmd;
            this.Temp = temp;
            this.Time = time;
            this.Jet = jet;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="cmdText">The commandtype to be be executed as text</param>
        /// <param name="temp">The temperature, if needed</param>
        /// <param name="secs">the time in seconds, if needed</param>
        /// <param name="jet">The Jet flowrate, if needed.</param>
        public Command(string cmdText, float temp, long secs, int jet)
        {
            // Text that matches no command leaves Nothing, which Commands.Add then drops.
            CommandType c = CommandType.Nothing;

            // Both the localized resource text and the enum name are accepted, so display text and
            // enum names parse the same way. The checks are separate ifs, so if two resource texts
            // were equal the later match would win.
            if (cmdText == Resources.SetAbsolute || cmdText == CommandType.SetAbsolute.ToString())
            {
                c = CommandType.SetAbsolute;
            }

            if (cmdText == Resources.SetAbsoluteChamber || cmdText == CommandType.SetAbsoluteChamber.ToString())
            {
                c = CommandType.SetAbsoluteChamber;
            }

            if (cmdText == Resources.SetRelative || cmdText == CommandType.SetRelative.ToString())
            {
                c = CommandType.SetRelative;
            }

            // RoomTemp keeps only the jet flow.
            if (cmdText == Resources.RoomTemp || cmdText == CommandType.RoomTemp.ToString())
            {
                c                 = CommandType.RoomTemp;
                temp              = Single.NaN;
                secs              = -1;
            }

            // Hold keeps the time and jet flow and drops the temperature.
            if (cmdText == Resources.Hold || cmdText == CommandType.Hold.ToString())
            {
                c                 = CommandType.Hold;
                temp              = Single.NaN;
            }

            // RepeatUntil keeps the temperature and time and drops the jet flow.
            if (cmdText == Resources.RepeatUntil || cmdText == CommandType.RepeatUntil.ToString())
            {
                c                 = CommandType.RepeatUntil;
                jet               = -1;
            }

            // Stop uses no values, so all three are reset to their unused markers.
            if (cmdText == Resources.Stop || cmdText == CommandType.Stop.ToString())
            {
                c                 = CommandType.Stop;
                temp              = Single.NaN;
                secs              = -1;
                jet               = -1;
            }

            // RepeatProgram keeps only the time.
            if (cmdText == Resources.RepeatProgram || cmdText == CommandType.RepeatProgram.ToString())
            {
                c                 = CommandType.RepeatProgram;
                temp              = Single.NaN;
                jet               = -1;
            }

            if (cmdText == Resources.ApproachChamber || cmdText == CommandType.ApproachChamber.ToString())
            {
                c = CommandType.ApproachChamber;
            }

            // SetAbsolute, SetAbsoluteChamber and ApproachChamber keep all values as passed in.
            this.Type = c;
            this.Temp = temp;
            this.Time = secs;
            this.Jet  = jet;
        }

        /// <summary>
        /// Gets Type of the Command.
        /// </summary>
        /// <value> Type of the Command in CommandType.</value>
        [XmlAttribute("type")]
        public CommandType Type { get; set; }

        /// <summary>
        /// Gets temperature chosen.
        /// </summary>
        /// <value> Temprature in °C.</value>
        [XmlAttribute("temp")]
        public float Temp { get; set; }

        /// <summary>
        /// Gets the time set for this command.
        /// </summary>
        /// <value>seconds to wait or to set until temperature is reached.</value>
        [XmlAttribute("time")]
        public long Time { get; set; }

        /// <summary>
        /// Gets Jet flow rate.
        /// </summary>
        /// <value> The flow rate in l/min.</value>
        [XmlAttribute("jet")]
        public int Jet { get; set; }

        /// <summary>
        /// override ToString.
        /// </summary>
        /// <returns>The converted Commandtype as a string.</returns>
        public override string ToString()
        {
            // This returns the same resource texts the text constructor accepts, so a displayed
            // command can be parsed back into the same type.
            switch (this.Type)
            {
                case CommandType.Nothing:
                    return string.Empty;
                
                case CommandType.SetAbsolute:
                    return Resources.SetAbsolute;

                case CommandType.SetAbsoluteChamber:
                    return Resources.SetAbsoluteChamber;

                case CommandType.SetRelative:
                    return Resources.SetRelative;

                case CommandType.RepeatUntil:
                    return Resources.RepeatUntil;

                case CommandType.Hold:
                    return Resources.Hold;

                case CommandType.RoomTemp:
                    return Resources.RoomTemp;

                case CommandType.Stop:
                    return Resources.Stop;

                case CommandType.RepeatProgram:
                    return Resources.RepeatProgram;

                case CommandType.ApproachChamber:
                    return Resources.ApproachChamber;

                default:
                    // Only reached for an integer cast to CommandType that names no member.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
