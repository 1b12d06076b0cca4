/*
 * Tests start the OpenFileLine entry point with captured console output, expecting one text
 * printed twice for a path and line, and nothing for fewer arguments.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
namespace OpenFileLine.Tests
{
    public class ProgramTests
    {
        // Starts the program as it is started: through its entry point, with Console.Out captured.
        static string Run(params string[] args)
        {
            // The original writer is restored in the finally block, so a throwing entry point does
            // not leave later tests writing into this capture.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The args array is wrapped so it reaches the static entry point as its one
                // parameter.
                Assembly.Load("OpenFileLine").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Theory]
        [InlineData("12")]
        [InlineData("abc")]
        public void WithNoEditorRunningPrintsTheLastTwoFailures(string line)
        {
            string output = Run(typeof(ProgramTests).Assembly.Location, line);
            // Halving checks for one repeated text: a 7-character output gives a 3-character half
            // whose doubling is 6 characters, so the test fails.
            string message = output.Substring(0, output.Length / 2);
            Assert.NotEmpty(message);
            Assert.Equal(message + message, output);
        }

        [Theory]
        [InlineData]
        [InlineData("file.cs")]
        public void WithMissingArgumentsPrintsNothing(params string[] args)
        {
            Assert.Equal("", Run(args));
        }
    }
}
