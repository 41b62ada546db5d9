using System;
using System.Reflection;
using Xunit.Sdk;

[assembly: Tests.TestHost]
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
