/*
 * Holds an ordered list of Command objects together with a separate cursor, Index, that a
 * controller moves with Next, Previous and Reset and reads through Command. Add drops null
 * commands and commands of type Nothing, while Load and Save read or write the whole list as XML.
 * Validate checks how SetRelative and RepeatUntil rows are paired. When a check fails, it moves
 * the cursor to the row that broke the rule, so Command then returns that row. Enumeration keeps
 * its own position and never touches the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
    namespace KaltgasTool 
    {
        /// <summary>
        /// Stacks of commands for value control.
        /// </summary>
        [Serializable]
        public class CommandList : IEnumerable
        {
            /// <summary>
            /// Cursor into _cmdList. Next and Previous do not clamp it, so it can run past the end
            /// or below zero.
            /// </summary>
            private int _currentControllerRowIndex;
            /// <summary>
            /// Load replaces this list wholesale and skips the filtering that Add applies.
            /// </summary>
            private List<Command> _cmdList = new List<Command>();

            public CommandList()
            {
                // The list is already empty here, so the only effect of this call is to set the
                // cursor to zero.
                Clear();
            }

            /// <summary>
            /// Current command row index. 
            /// Use to iterate commands in controller.Cycle()
            /// </summary>
            public int Index { get { return _currentControllerRowIndex; } }

            /// <summary>
            /// Go to next Command for iterating within commands.
            /// </summary>
            public void Next()
            {
                _currentControllerRowIndex++;
            }

            /// <summary>
            /// Go to previous Command for iterating within commands.
            /// </summary>
            public void Previous()
            {
                // Nothing stops the cursor going below zero, and Command only checks the upper
                // bound, so callers keep Index at zero or more before reading Command.
                _currentControllerRowIndex--;
            }

            /// <summary>
            /// Go to first Command for iterating within commands.
            /// </summary>
            public void Reset()
            {
                _currentControllerRowIndex = 0;
            }

            /// <summary>
            /// Current command.
            /// Use to read the command at any time.
            /// To iterate through commands use Next(), 
            /// </summary>
            public Command Command
            {
                get
                {
                    // Reading past the end returns null: for example, Index 3 with three commands.
                    if (_currentControllerRowIndex >= _cmdList.Count)
                        return null;

                    return _cmdList[_currentControllerRowIndex];
                }
            }

            /// <summary>
            /// Get how many commands are in the list.
            /// </summary>
            public int Count { get { return _cmdList.Count; } }

            /// <summary>
            /// Clear the list and reset the iteration index.
            /// </summary>
            public void Clear()
            {
                _cmdList.Clear();
                _currentControllerRowIndex = 0;
            }

            /// <summary>
            /// Add a command to the list.
            /// Null and unknown commands are ignored.
            /// </summary>
            /// <param name="cmd">Command to add</param>
            public void Add(Command cmd)
            {
                if (cmd == null)
                    return;
                // Rows of type Nothing never enter the list, so Count and the validators see only
                // the remaining commands.
                if (cmd.Type == CommandType.Nothing)
                    return;

                _cmdList.Add(cmd);
            }

            private class CommandListEnumerator : IEnumerator
            {
                private readonly CommandList _commandList;
                /// <summary>
                /// A value of -1 means before the first element, which is the state IEnumerator
                /// requires before the first MoveNext.
                /// </summary>
                private int _currentMember = -1;

                public CommandListEnumerator(CommandList commandList)
                {
                    _commandList = commandList;
                }

                public bool MoveNext()
                {
                    _currentMember++;
                    // Each call reads the live list: with two commands, successive calls return
                    // true, true, then false.
                    return (_currentMember <= (_commandList._cmdList.Count - 1));
                }

                public void Reset()
                {
                    _currentMember = -1;
                }

                public object Current
                {
                    get
                    {
                        // Throws before the first MoveNext and after MoveNext has returned false.
                        if (_currentMember == -1 || _currentMember > (_commandList._cmdList.Count - 1))
                            throw new InvalidOperationException();

                        return _commandList._cmdList[_currentMember];
                    }
                }
            }


            public ValidationError Validate()
            {
                // SetRelative is checked first, so when both rules fail the SetRelative error is
                // the one returned.
                if (!ValidateSetRelative())
                {
                    return new ValidationError(ValidationError.Error.SetRelativeHeaterError, Properties.Resources.ValidateSetRelativeErrorMsg);
                }

                if (!ValidateRepeatUntil())
                {
                    return new ValidationError(ValidationError.Error.RepeatUntilError, Properties.Resources.ValidateRepeatUntilErrorMsg);
                }

                return new ValidationError(ValidationError.Error.None);
            }

            private bool ValidateRepeatUntil()
            {
                // Only the last RepeatUntil is checked; earlier ones are not examined.
                int index = _cmdList.FindLastIndex(c => c.Type == CommandType.RepeatUntil);

                if (index >= 0)
                {
                    if (index == 0)
                    {
                        _currentControllerRowIndex = index;
                        return false;
                    }

                    // A RepeatUntil must directly follow a SetRelative. If it does not, the cursor
                    // is moved onto the RepeatUntil row.
                    if (_cmdList[index - 1].Type != CommandType.SetRelative)
                    {
                        _currentControllerRowIndex = index;
                        return false;
                    }
                }

                return true;
            }

            private bool ValidateSetRelative()
            {
                int index = _cmdList.FindLastIndex(c => c.Type == CommandType.SetRelative);

                if (index >= 0)
                {
                    // A trailing SetRelative has no row after it: with [A, SetRelative], Count 2
                    // and index 1 give 1 <= 1, so the cursor goes to 1.
                    if (_cmdList.Count - 1 <= index)
                    {
                        _currentControllerRowIndex = index;
                        return false;
                    }
                    // The row after the last SetRelative must be a RepeatUntil: for [SetRelative,
                    // X, RepeatUntil], the cursor is set to 1, the X row.
                    if (_cmdList[index + 1].Type != CommandType.RepeatUntil)
                    {
                        _currentControllerRowIndex = index + 1;
                        return false;
                    }
                }

                return true;
            }

            public void Load(string filename)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<Command>));

                using (FileStream stream = new FileStream(filename, FileMode.Open))
                {
                    // Throws if the file does not exist or does not hold a serialized
                    // List<Command>. The cursor keeps its old value either way.
                    _cmdList = (List<Command>)serializer.Deserialize(stream);
                }
            }

            public void Save(string filename)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<Command>));

                // FileMode.Create overwrites any existing file.
                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    serializer.Serialize(stream, _cmdList);
                }
            }


            public IEnumerator GetEnumerator()
            {
                return new CommandListEnumerator(this);
            }
        }
    }
