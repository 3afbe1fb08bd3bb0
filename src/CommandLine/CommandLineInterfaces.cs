/*
 * Declares the command-line parsing contracts: a flags enum of parse states, a callback that takes
 * a HelpText, a cursor over argument strings that can step both ways, and the public entry point
 * that fills an options object from args, with an optional TextWriter for help output.
 */
#region Using directives

using System;
using System.IO;
using CommandLine.Text;

#endregion

namespace CalroVex.Utils.CommandLine
{
    #region Enumerations

    /// <summary>
    /// Flags with ushort storage, so states combine bitwise. For example, Success |
    /// MoveOnNextElement is 5. No member is 0, so default(ParserState) has no name.
    /// </summary>
    [Flags]
    internal enum ParserState : ushort
    {
        Success = 1,
        Failure = 2,
        MoveOnNextElement = 4
    }

    #endregion

    public delegate void HandleParsingErrorsDelegate(HelpText current);

    internal interface IArgumentEnumerator : IDisposable
    {
        string GetRemainingFromNext();

        string Next
        {
            get;
        }

        bool IsLast
        {
            get;
        }

        bool MoveNext();

        bool MovePrevious();

        string Current
        {
            get;
        }
    }

    public interface ICommandLineParser
    {
        bool ParseArguments(string[] args, object options);

        bool ParseArguments(string[] args, object options, TextWriter helpWriter);
    }
}
