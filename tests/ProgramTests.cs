/*
 * Runs the split program's entry point in-process with console output captured, then checks its
 * printed messages and the numbered part files it writes beside the input. Each test writes input
 * through Input into a temporary directory unique to the test instance, calls Run, and asserts on
 * both; Dispose deletes that directory.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Split
{
    public class ProgramTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Run(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            // The previous writer is saved so the finally block can restore it even when the entry
            // point throws.
            Console.SetOut(output);
            try
            {
                // The args array is wrapped as the single object parameter, with a null target
                // because the entry point is static.
                Assembly.Load("split").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private string Input(string text)
        {
            string fileName = Path.Combine(_dir, "data.bin");
            File.WriteAllText(fileName, text);
            return fileName;
        }

        [Fact]
        public void SplitsIntoPartsOfPartSize()
        {
            string fileName = Input("0123456789");

            Assert.Contains("File was splitted to 3 parts", Run(fileName, "4"));
            // Part names append the index to the input path; 10 bytes at size 4 give 4, 4 and 2.
            Assert.Equal("0123", File.ReadAllText(fileName + 0));
            Assert.Equal("4567", File.ReadAllText(fileName + 1));
            Assert.Equal("89", File.ReadAllText(fileName + 2));
            Assert.False(File.Exists(fileName + 3));
        }

        [Fact]
        public void LeavesFileNoLargerThanOnePart()
        {
            string fileName = Input("0123");

            // Four bytes fit one part of size 4, so no part file is written.
            Assert.StartsWith("Nothing to do.", Run(fileName, "4"));
            Assert.False(File.Exists(fileName + 0));
        }

        [Fact]
        public void ReportsFileItCannotOpen()
        {
            string fileName = Path.Combine(_dir, "missing.bin");

            string output = Run(fileName, "4");

            Assert.Contains(fileName, output);
            Assert.DoesNotContain("Usage", output);
        }

        [Theory]
        [InlineData]
        [InlineData("data.bin", "four")]
        public void PrintsUsageOnMissingOrBadArguments(params string[] args)
        {
            Assert.StartsWith("Usage:", Run(args));
        }
    }
}
