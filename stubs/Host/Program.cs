// Stand-in for the Xamarin.Forms desktop platform (headless text console host): the program that loads App,
// as a platform head would. Reads commands from stdin, prints the screen after each one.
using System;

namespace CalsaRia.Host
{
    public static class Program
    {
        public static int Main()
        {
            // The screen goes to stdout; the app's own log lines (Console.WriteLine) go to stderr.
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            return new ConsoleHost(Console.In, screen).Run();
        }
    }
}
