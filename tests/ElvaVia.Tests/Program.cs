using System.Linq;
using Xunit.MicrosoftTestingPlatform;
using Xunit.Runner.InProc.SystemConsole;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The test program's entry point: xunit's own, except that the console run goes through
    /// ConsoleRunner.EntryPoint without ConsoleRunner.Run's exit watchdog, a thread-pool item that
    /// starts a timer while Mono shuts down and so at times crashed the exiting process.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Any(arg => arg == "--server" || arg == "--internal-msbuild-node"))
                return TestPlatformTestFramework.RunAsync(args, SelfRegisteredExtensions.AddSelfRegisteredExtensions).GetAwaiter().GetResult();
            using (var runner = new ConsoleRunner(args))
                return runner.EntryPoint().GetAwaiter().GetResult();
        }
    }
}
