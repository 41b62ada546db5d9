using System;
using System.Reflection;
using Xunit.Sdk;

[assembly: Tests.TestHost]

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
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestHost).Assembly.Location);
        }

        static void Main() { }
    }
}
