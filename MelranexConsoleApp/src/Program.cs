/*
 * Prints a greeting, then blocks until a key is pressed.
 */
using System;

namespace Melranex.ConsoleApp
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Helow melranex");
            Console.ReadKey();
        }
    }
}
