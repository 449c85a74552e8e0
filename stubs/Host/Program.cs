// Stand-in for the Xamarin.Forms desktop platform (headless text console host): the program that loads App,
// as a platform head would. Reads commands from stdin, prints the screen after each one.
using System;
using System.Text;

namespace CalsaRia.Host
{
    public static class Program
    {
        public static int Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return new ConsoleHost(Console.In, Console.Out).Run();
        }
    }
}
