/*
 * Parses a file name and part size from the command line and passes them to SplitFile.Do, printing
 * the message of any I/O or access error.
 */
using System;
using System.IO;

namespace Split
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string fileName = args[0];
                long partSize = long.Parse(args[1]);
                
                var splitter = new SplitFile();
                splitter.Do(fileName, partSize);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Console.WriteLine("\n{0}", ex.Message);
            }
            catch (Exception)
            {
                // Missing arguments or a non-numeric size end up here.
                Console.WriteLine("Usage:\r\nsplit.exe [fileName] [partSize]\r\n\r\n    fileName - input file\r\n    bytes - size of one part to split (in bytes)");
            }
        }
    }
}
