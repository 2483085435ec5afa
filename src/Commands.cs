namespace KaltgasTool
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    using KaltgasTool.Properties;

    /// <summary>
    /// A List of Commands, they will be generated on program load or runtime.
    /// </summary>
    [Serializable]
    public class Commands : IEnumerable
    {
        /// <summary>
        /// A List of standard Command class items.
        /// </summary>
        private List<Command> _cmdList = new List<Command>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Commands"/> class.
        /// </summary>
        public Commands()
        {
            // Starts with an empty list and Index 0.
            this.Clear();
        }

        /// <summary>
        /// Gets Command.
        /// </summary>
        /// <value> returns the the current index of the commandlist.</value>
        public Command Command => this.Index < this._cmdList.Count ? this._cmdList[this.Index] : null;

        /// <summary>
        /// Gets Count.
        /// </summary>
        /// <value> the amount of commands in the command list.</value>
        public int Count => this._cmdList.Count;

        /// <summary>
        /// This function will delete all items in the list AND will set the index to 0.
        /// </summary>
        public void Clear()
        {
            this._cmdList.Clear();
            // Index goes back to 0 so it does not point past the now empty list.
            this.Index = 0;
        }

        /// <summary>
        ///  Adds a Command object, with type Nothing will be ignored.
        /// </summary>
        /// <param name="cmd">command to be added, if not Nothing</param>
        public void Add(Command cmd)
        {
            // Null and Nothing are dropped silently, for example text the Command constructor did
            // not recognize.
            if (cmd != null && cmd.Type != CommandType.Nothing)
            {
                this._cmdList.Add(cmd);
            }
        }

        /// <summary>
        /// Checks if the commandlist will be allowed to run.
        /// Beware this will move the index to the position of a found error.
        /// </summary>
        /// <returns>a validation error object with knowledge of the error.</returns>
        public ValidationError Validate()
        {
            // SetRelative is checked first, so when both rules fail only the SetRelative error is
            // returned and Index points there. On success Index is left unchanged.
            if (!this.ValidateSetRelative())
            {
                return new ValidationError(
                    ValidationError.Error.SetRelativeHeaterError,
                    Resources.ValidateSetRelativeErrorMsg);
            }

            if (!this.ValidateRepeatUntil())
            {
                return new ValidationError(
                    ValidationError.Error.RepeatUntilError,
                    Resources.ValidateRepeatUntilErrorMsg);
            }

            return new ValidationError(ValidationError.Error.None);
        }

        /// <summary>
        /// Checks, if the last repeat until command is not at first position
        /// and is preceded by a SetRelative command.
        /// </summary>
        /// <returns>true if everything is ok, false if a problem was found.</returns>
        private bool ValidateRepeatUntil()
        {
            // Only the last RepeatUntil is checked; earlier ones are not looked at.
            var found = this._cmdList.FindLastIndex(c => c.Type == CommandType.RepeatUntil);

            if (found >= 0)
            {
                if (found == 0)
                {
                    this.Index = found;
                    return false;
                }

                // found is at least 1 here, so found - 1 is a valid index.
                if (this._cmdList[found - 1].Type != CommandType.SetRelative)
                {
                    this.Index = found;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks, if the last SetRelative command is followed by
        /// the RepeatUntil command.
        /// </summary>
        /// <returns>true if everything is ok, false if a problem was found.</returns>
        private bool ValidateSetRelative()
        {
            // Only the last SetRelative is checked; earlier ones are not looked at.
            var found = this._cmdList.FindLastIndex(c => c.Type == CommandType.SetRelative);

            if (found >= 0)
            {
                if (this._cmdList.Count - 1 <= found)
                {
                    // SetRelative is the last command, so Index points at the SetRelative itself.
                    this.Index = found;
                    return false;
                }

                if (this._cmdList[found + 1].Type != CommandType.RepeatUntil)
                {
                    // Index points at the command that should have been RepeatUntil.
                    this.Index = found + 1;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///  Gets or sets Index.
        /// </summary>
        /// <value> sets or returns the index of the commandlist.</value>
        public int Index { get; private set; }

        /// <summary>
        /// This function will increase the index by 1.
        /// </summary>
        public void Next()
        {
            // No bound check; once Index reaches Count, Command returns null.
            this.Index++;
        }

        /// <summary>
        /// This function will decrease the index by 1.
        /// </summary>
        public void Previous()
        {
            // No bound check; at 0 this makes Index -1, and Command then throws from the list
            // indexer.
            this.Index--;
        }

        /// <summary>
        /// This function will set the index to 0.
        /// </summary>
        public void Reset()
        {
            this.Index = 0;
        }

        /// <summary>
        /// This function will load a command list from a xml file.
        /// </summary>
        /// <param name="filename">The filename to be loaded.</param>
        public void Load(string filename)
        {
            // Load and Save must use the same type, List<Command>, or the files will not read
            // back.
            var serializer = new XmlSerializer(typeof(List<Command>));

            using (var fs = new FileStream(filename, FileMode.Open))
            {
                // The list is only replaced after deserializing succeeds, so a bad file keeps the
                // old list. Index is not reset, and entries of type Nothing are kept because Add
                // is bypassed.
                this._cmdList = (List<Command>)serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// This function will save a command list to a xml file.
        /// </summary>
        /// <param name="filename">The filename under which to save.</param>
        public void Save(string filename)
        {
            var serializer = new XmlSerializer(typeof(List<Command>));

            // FileMode.Create overwrites an existing file.
            using (var fs = new FileStream(filename, FileMode.Create))
            {
                serializer.Serialize(fs, this._cmdList);
            }
        }

        /// <summary>
        /// This function will return an enumerator for the foreach statement.
        /// </summary>
        /// <returns>The Enumerator IEnumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            // Each enumerator keeps its own position and does not move Index.
            return new CommandListEnumerator(this);
        }

        /// <summary>
        /// Enumerator over the commands of a command list.
        /// </summary>
        private class CommandListEnumerator : IEnumerator
        {
            /// <summary>
            /// The index of the current member of the command list enumerator.
            /// </summary>
            private int _currentMember = -1;

            /// <summary>
            /// The reference of the enumerator.
            /// </summary>
            private readonly Commands _commandList;

            /// <summary>
            /// Initializes a new instance of the <see cref="CommandListEnumerator"/> class.
            /// </summary>
            /// <param name="commandList">The command list to be enumerated.</param>
            public CommandListEnumerator(Commands commandList)
            {
                this._commandList = commandList;
            }

            /// <summary>
            /// This function indicates, if there is another member left at the list.
            /// </summary>
            /// <returns>True if there is another member.</returns>
            public bool MoveNext()
            {
                this._currentMember++;
                // Count is read on every call and _cmdList through the owner, so a Load or Clear
                // during enumeration is seen at once.
                return (this._currentMember <= this._commandList._cmdList.Count - 1);
            }

            /// <summary>
            /// This function will reset the enumerator to before the first member.
            /// </summary>
            public void Reset()
            {
                this._currentMember = -1;
            }

            /// <summary>
            /// This is needed for IEnumerator interface.
            /// </summary>
            public object Current
            {
                get
                {
                    // Throws before the first MoveNext and after the last member.
                    if ((this._currentMember == -1) || (this._currentMember > this._commandList._cmdList.Count - 1))
                    {
                        throw new InvalidOperationException();
                    }

                    return this._commandList._cmdList[this._currentMember];
                }
            }
        }
    }
}
