using System;
using System.Collections;
using System.Text;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    public sealed class Utility
    {
        private Utility()
        {
        }

        /// <summary>
        /// Removes whitespace from within the parameters passed in.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static ArrayList ArrayTakeOutSpaces(string[] parameters)
        {
            // Each entry is trimmed at both ends, and entries that are empty after trimming are
            // dropped. Only leading and trailing whitespace is removed, not inner spaces.
            ArrayList al = new ArrayList();

            for (int numParams = 0; numParams < parameters.Length; numParams++)
            {
                string param = "";

                param = parameters[numParams].TrimStart(null);
                param = param.TrimEnd(null);

                if (param.Length != 0)
                {
                    al.Add(param);
                }
            }

            return al;
        }

        /// <summary>
        /// Returns the trimmed, non-empty entries in their original order. A null element throws on
        /// Trim.
        /// </summary>
        public static string[] RemoveWhitespaceParams(string[] parameters)
        {
            ArrayList paramArray = new ArrayList();
            lock (parameters)
            {
                for (int i = 0; i < parameters.Length; ++i)
                {
                    string temp = parameters[i].Trim();
                    if (!object.Equals(temp, string.Empty) && temp.Length > 0)
                    {
                        paramArray.Add(temp);
                    }
                }
            }

            return (string[])paramArray.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns the first knownParamCount non-empty trimmed entries. Everything after the last
        /// of them is joined untrimmed, then trimmed once, as one final element. Example: {"a","
        /// b","x"," y"} with count 2 gives {"a","b","x y"}.
        /// </summary>
        public static string[] RemoveWhitespaceParams(string[] parameters, int knownParamCount)
        {
            if (parameters.Length < knownParamCount)
            {
                throw new ApplicationException("Invalid parameter count.");
            }
            // Make sure we have the number of params needed, any additional are assumed
            // to be the task name.
            if (RemoveWhitespaceParams((string[])parameters.Clone()).Length < knownParamCount)
            {
                throw new ApplicationException("Invalid parameter count.");
            }

            int foundParamCount = 0;
            StringBuilder taskName = new StringBuilder();
            ArrayList paramArray = new ArrayList();
            lock (parameters)
            {
                for (int i = 0; i < parameters.Length; ++i)
                {
                    // We want to find all the known parameters and pass them on.
                    // After that, everything else is just part of the task name.
                    if (foundParamCount < knownParamCount)
                    {
                        string temp = parameters[i].Trim();
                        if (!object.Equals(temp, string.Empty) && temp.Length > 0)
                        {
                            paramArray.Add(temp);
                            ++foundParamCount;
                        }
                    }
                    else
                    {
                        // Just append the whole param to the beginning task name piece.
                        taskName.Append(parameters[i]);
                    }
                }
            }

            // Last one is the task name found.
            paramArray.Add(taskName.ToString().Trim());
            return (string[])paramArray.ToArray(typeof(string));
        }
    } // end class Utility

} // end namespace RallaRia.EIC.Models.GSx.FileParser
