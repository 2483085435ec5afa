/*
 * Tests Commands and Command without any form. Small programs built by a helper are validated, and
 * the tests compare the error number, the message and the Index that the check leaves behind.
 * Command text taken from grid rows is parsed and loses the values its type does not use. A whole
 * program is saved to a temporary file and loaded again.
 */
using System;
using System.IO;
using System.Linq;
using KaltgasTool.Properties;
using Xunit;

namespace KaltgasTool.Tests
{
    /// <summary>
    /// The rules a control program runs on: its validation and the parsing of a grid row's
    /// command text.
    /// </summary>
    public class CommandTests
    {
        /// <summary>
        /// Gives every step temp 20, time 10 and jet 50, so programs differ only in the order of
        /// their types.
        /// </summary>
        private static Commands Program(params CommandType[] types)
        {
            var commands = new Commands();
            foreach (var type in types) {
                commands.Add(new Command(type, 20, 10, 50));
            }
            return commands;
        }

        [Fact]
        public void SetRelativeMustBeFollowedByRepeatUntil()
        {
            // Validate leaves Index on the step that failed: here the SetRelative at 1, which has
            // nothing after it.
            var last = Program(CommandType.Hold, CommandType.SetRelative);
            Assert.Equal(ValidationError.Error.SetRelativeHeaterError, last.Validate().ErrorNo);
            Assert.Equal(1, last.Index);

            // A Hold after SetRelative fails the same way, and Index again points at the
            // SetRelative rather than at the Hold.
            var followedByHold = Program(CommandType.SetRelative, CommandType.Hold, CommandType.Stop);
            Assert.Equal(ValidationError.Error.SetRelativeHeaterError, followedByHold.Validate().ErrorNo);
            Assert.Equal(1, followedByHold.Index);
        }

        [Fact]
        public void RepeatUntilMustFollowSetRelative()
        {
            // A RepeatUntil placed first fails with its own message, and Index is 0.
            var first = Program(CommandType.RepeatUntil, CommandType.Hold);
            var error = first.Validate();
            Assert.Equal(ValidationError.Error.RepeatUntilError, error.ErrorNo);
            Assert.Equal(Resources.ValidateRepeatUntilErrorMsg, error.Message);
            Assert.Equal(0, first.Index);

            var afterHold = Program(CommandType.Hold, CommandType.Hold, CommandType.RepeatUntil);
            Assert.Equal(ValidationError.Error.RepeatUntilError, afterHold.Validate().ErrorNo);
            Assert.Equal(2, afterHold.Index);

            // Next moves Index to 1, and a passing Validate leaves it there.
            var valid = Program(CommandType.Hold, CommandType.SetRelative, CommandType.RepeatUntil);
            valid.Next();
            Assert.Equal(ValidationError.Error.None, valid.Validate().ErrorNo);
            Assert.Equal(1, valid.Index);
        }

        /// <summary>
        /// Each row gives the text, the type it parses to, and whether temp, time and jet are kept.
        /// </summary>
        [Theory]
        [InlineData("SetAbsolute", CommandType.SetAbsolute, true, true, true)]
        [InlineData("RoomTemp", CommandType.RoomTemp, false, false, true)]
        [InlineData("Hold", CommandType.Hold, false, true, true)]
        [InlineData("RepeatUntil", CommandType.RepeatUntil, true, true, false)]
        [InlineData("Stop", CommandType.Stop, false, false, false)]
        [InlineData("RepeatProgram", CommandType.RepeatProgram, false, true, false)]
        public void EachTypeKeepsOnlyItsValues(string text, CommandType type, bool temp, bool time, bool jet)
        {
            // Values a type does not use become NaN for temp and -1 for time and jet; for example,
            // Stop turns 12.5, 30, 40 into NaN, -1, -1.
            var command = new Command(text, 12.5f, 30, 40);
            Assert.Equal(type, command.Type);
            Assert.Equal(temp ? 12.5f : float.NaN, command.Temp);
            Assert.Equal(time ? 30 : -1, command.Time);
            Assert.Equal(jet ? 40 : -1, command.Jet);
        }

        [Fact]
        public void UnknownTextIsDropped()
        {
            var commands = new Commands();
            // Text that matches no command produces nothing the list keeps, so Count stays 0.
            commands.Add(new Command("Kaffee kochen", 1, 2, 3));
            Assert.Equal(0, commands.Count);
        }

        [Fact]
        public void EveryGridTextParsesBackToItsType()
        {
            // ToString gives the text a grid row shows, and parsing it back must give the same
            // type for every type except Nothing.
            foreach (CommandType type in Enum.GetValues(typeof(CommandType))) {
                if (type != CommandType.Nothing) {
                    Assert.Equal(type, new Command(new Command(type, 1, 2, 3).ToString(), 1, 2, 3).Type);
                }
            }
            // The cryo texts of the two set commands parse to the ordinary types.
            Assert.Equal(CommandType.SetAbsolute, new Command(Resources.SetAbsoluteCryo, 1, 2, 3).Type);
            Assert.Equal(CommandType.SetRelative, new Command(Resources.SetRelativeCryo, 1, 2, 3).Type);
        }

        [Fact]
        public void SavedProgramLoadsWithItsSteps()
        {
            var file = Path.GetTempFileName();
            var saved = Program(CommandType.SetRelative, CommandType.RepeatUntil, CommandType.Stop);
            // The temp file is deleted before the asserts run, so a failing assert leaves no file
            // behind.
            saved.Save(file);
            var loaded = new Commands();
            loaded.Load(file);
            File.Delete(file);
            Assert.Equal(new[] {CommandType.SetRelative, CommandType.RepeatUntil, CommandType.Stop},
                loaded.Cast<Command>().Select(c => c.Type).ToArray());
            // Stop still has 20, 10 and 50 after saving and loading, so neither the type
            // constructor nor Load clears values the way parsing text does.
            Assert.All(loaded.Cast<Command>(), c => Assert.Equal((20f, 10L, 50), (c.Temp, c.Time, c.Jet)));
        }
    }
}
