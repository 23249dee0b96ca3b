/*
 * Prints a generated long directory path, its length and the detected long-path support.
 */
using System;
using Belveza.IO.FileSystem;

string firstDir = null;
string path = LongFileNameTester.GenerateLongDirName(ref firstDir);
Console.WriteLine(path);
Console.WriteLine(path.Length);
Console.WriteLine(LongFileNameTester.Test());
