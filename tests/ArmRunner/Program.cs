using System;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using System.Threading;
using Xunit.Runners;

namespace ArmRunner
{
    // ArmRunner TESTS.dll [CLASS...] [-CLASS...]: runs the tests of the classes named (of all, without any),
    // less those named with '-', and prints "N passed, N failed"; what the tests print is dropped, as the test host does.
    static class Program
    {
        static int Main(string[] args)
        {
            int passed = 0, failed = 0, skipped = 0;
            ManualResetEventSlim done = new ManualResetEventSlim();
            TextWriter report = Console.Out;
            Console.SetOut(TextWriter.Null);
            Console.SetError(TextWriter.Null);
            // The tests and what they use are loaded from the tests' own folder.
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                string path = Path.Combine(folder, name.Name + ".dll");
                return File.Exists(path) ? context.LoadFromAssemblyPath(path) : null;
            };
            using (AssemblyRunner runner = AssemblyRunner.WithoutAppDomain(args[0]))
            {
                runner.OnTestPassed = i => passed++;
                runner.OnTestSkipped = i => skipped++;
                runner.OnTestFailed = i =>
                {
                    failed++;
                    report.WriteLine("FAIL " + i.TestDisplayName + ": " + i.ExceptionMessage + "\n" + i.ExceptionStackTrace);
                };
                runner.OnExecutionComplete = i => done.Set();
                string[] only = args.Skip(1).Where(a => !a.StartsWith("-")).ToArray();
                string[] without = args.Skip(1).Where(a => a.StartsWith("-")).Select(a => a.Substring(1)).ToArray();
                runner.TestCaseFilter = t =>
                {
                    string name = t.TestMethod.TestClass.Class.Name;
                    name = name.Substring(name.LastIndexOf('.') + 1);
                    return (only.Length == 0 || only.Contains(name)) && !without.Contains(name);
                };
                runner.Start();
                done.Wait();
                while (runner.Status != AssemblyRunnerStatus.Idle)
                    Thread.Sleep(50);
            }
            report.WriteLine(passed + " passed, " + failed + " failed, " + skipped + " skipped");
            return failed == 0 && passed > 0 ? 0 : 1;
        }
    }
}
