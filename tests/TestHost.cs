using System;
using System.Reflection;
using Xunit.Sdk;

[assembly: Tests.TestHost]
[assembly: Xunit.TestFramework("Tests.OneThreadFramework", "Tests")]
// The program's parts share static state (Art-Net port 6454, the licence, the log): one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The program's code reads its name, company and version from the entry assembly, which the
    /// test host leaves unset: before the first test the tests assembly (with the program's
    /// attributes) becomes it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class TestHost : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            // The receivers of Art-Net, MIDI and sound-to-light each hold a pool thread while
            // they live; Mono adds pool threads slowly.
            System.Threading.ThreadPool.SetMinThreads(64, 64);
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestHost).Assembly.Location);
        }

        static void Main() { }
    }
}

namespace Tests
{
    /// <summary>
    /// Runs every test on one thread, as the program runs its forms: Mono's WinForms hands posted
    /// work (BackgroundWorker, WebClient events) to the thread that made its first control, so a
    /// test on another pool thread never gets it, and views drawn from a pool thread crash cairo.
    /// </summary>
    public class OneThreadFramework : Xunit.Sdk.XunitTestFramework
    {
        public OneThreadFramework(Xunit.Abstractions.IMessageSink sink) : base(sink) { }

        protected override Xunit.Abstractions.ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName) =>
            new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);

        class Executor : Xunit.Sdk.XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName name, Xunit.Abstractions.ISourceInformationProvider info, Xunit.Abstractions.IMessageSink sink) : base(name, info, sink) { }

            protected override void RunTestCases(System.Collections.Generic.IEnumerable<Xunit.Sdk.IXunitTestCase> testCases, Xunit.Abstractions.IMessageSink sink, Xunit.Abstractions.ITestFrameworkExecutionOptions options) =>
                new MaxConcurrencySyncContext(1).Post(_ => base.RunTestCases(testCases, sink, options), null);
        }
    }
}
