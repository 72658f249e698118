/*
 * Copies an input file byte by byte into numbered part files, named by appending the part index to
 * the input path (data.bin0, data.bin1, and so on). Do reads bytes until end of stream and passes
 * each byte with its part index to Write. Write opens a new output writer whenever the index
 * changes, closing the previous writer held in the shared _writer field.
 */
using System;
using System.IO;
using System.Text;

namespace Split
{
    class SplitFile
    {
        private string _fileName;
        private FileStream _stream;
        private BinaryWriter _writer;

        public void Do(string fileName, long partSize)
        {
            _fileName = fileName;
            
            byte b;

            using (var reader = new BinaryReader(new FileStream(_fileName, FileMode.Open, FileAccess.Read), Encoding.Default))
            {
                long fileSize = reader.BaseStream.Length;

                // A file no larger than one part, including an empty file, is left unsplit.
                if (partSize >= fileSize)
                {
                    Console.WriteLine("Nothing to do. File size is less then {0} bytes", partSize);
                    return;
                }

                // For example, a 10-byte file with 4-byte parts gives 3 parts.
                double partsCount = Math.Ceiling((double) fileSize / partSize);
                
                int currentPart = 0;
                long position = 0;
                long mod = 0;
                try
                {
                    while (true)
                    {
                        b = reader.ReadByte();

                        Math.DivRem(position, partSize, out mod);

                        // Each multiple of partSize after position 0 starts a new part; with
                        // partSize 4, bytes 4 and 8 open parts 1 and 2.
                        if (mod == 0 && position > 0)
                        {
                            currentPart++;
                        }

                        Write(currentPart, b);

                        position++;
                    }
                }
                catch (EndOfStreamException)
                {
                    _writer?.Dispose();
                    Console.WriteLine("File was splitted to {0} parts", partsCount);
                }
                finally
                {
                    _writer?.Dispose();
                }
            }
        }

        private int _prevPart = -1;

        public void Write(int part, byte b)
        {
            if (_prevPart != part)
            {
                _prevPart = part;
                if (_writer != null)
                {
                    _writer.Dispose();
                }
                _writer = new BinaryWriter(new FileStream(_fileName + part, FileMode.Create, FileAccess.Write), Encoding.Default);
            }

            _writer.Write(b);
        }
    }
}
