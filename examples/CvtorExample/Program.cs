using System;
using System.IO;
using System.Linq;
using RENVORA.Cvtor;

namespace CvtorExample
{
    /// <summary>
    /// CvtorExample &lt;file&gt; prints the XPS path that Cvtor.ToXps returns;
    /// CvtorExample &lt;file&gt; &lt;folder&gt; prints the page images that Cvtor.ToImage writes.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                Console.WriteLine(Cvtor.ToXps(args[0]));
            }
            else if (args.Length == 2)
            {
                string[] before = Directory.Exists(args[1]) ? Directory.GetFiles(args[1]) : new string[0];
                Cvtor.ToImage(args[0], args[1]);
                string[] after = Directory.Exists(args[1]) ? Directory.GetFiles(args[1]) : new string[0];
                foreach (string file in after.Except(before).OrderBy(f => f))
                {
                    Console.WriteLine(file);
                }
            }
            else
            {
                Console.WriteLine("usage: CvtorExample <file> [<folder>]");
            }
        }
    }
}
