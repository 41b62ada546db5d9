/*
 * Checks the licence behaviour with no dongle present. LicenceFixture starts the licence once per
 * process, unless another class already has, and disposes the licence's three static timers at the
 * end. The tests read and set LicenseInfo's private static fields through Field: they move the
 * start time back so the free run expires, or set a dongle index. Each changed value is restored
 * in a finally, so later tests see the free, unlimited edition again.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using License;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LicenseInfo.Initialize runs once per process: the fixture starts the licence as the main
    /// window does, behind the stand-in dongle (none present), and stops its timers afterwards.
    /// </summary>
    public class LicenceFixture : IDisposable
    {
        public LicenceFixture()
        {
            // Other test classes driving the output (DmxOutTests) may have started it already.
            if (LicenceTests.Field("AppStartDT").GetValue(null).Equals(DateTime.MinValue))
                LicenseInfo.Initialize();
            // With no dongle, the edition must be FreePreview before any test runs.
            Assert.Equal(LicenseInfo.EProductEdition.FreePreview, LicenseInfo.ProductEdition);
        }

        public void Dispose()
        {
            // The timers are private statics reached by reflection; disposing them stops their
            // callbacks once the tests are done.
            foreach (string timer in new[] { "DonglePollTimer", "DonglePollWatchdogTimer", "LicenseReadWatchdogTimer" })
                ((System.Threading.Timer)LicenceTests.Field(timer).GetValue(null)).Dispose();
        }
    }

    // Not beside the output tests (collection "Art-Net"): expiring the licence here caps their output.
    [Collection("Art-Net")]
    public class LicenceTests : IClassFixture<LicenceFixture>
    {
        /// <summary>
        /// Reads private static fields of LicenseInfo; returns null for an unknown name, and the
        /// callers then throw.
        /// </summary>
        internal static FieldInfo Field(string name) =>
            typeof(LicenseInfo).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);

        [Fact]
        public void NoDongleIsFreePreviewUnlimitedFor900SecondsThenNoOutputWithItsMessage()
        {
            Assert.Equal(LicenseInfo.EProductEdition.FreePreview, LicenseInfo.ProductEdition);
            Assert.Equal(0u, LicenseInfo.Number);
            // Before expiry, output addresses and universes are both unlimited (int.MaxValue).
            Assert.Equal(int.MaxValue, LicenseInfo.AllowedOutputAdresses);
            Assert.Equal(int.MaxValue, LicenseInfo.AllowedOutputUniverses);

            FieldInfo appStart = Field("AppStartDT");
            object started = appStart.GetValue(null);
            // Moves the start back by the free runtime plus 1 s, so now lies one second past the
            // allowed run.
            appStart.SetValue(null, DateTime.Now.AddSeconds(-LicenseInfo.MaxFreeDMXOutAppRuntime_s - 1));
            try
            {
                // Expiry is visible at once: no universes are allowed.
                Assert.Equal(0, LicenseInfo.AllowedOutputUniverses);
                Form message = null;
                // Polls up to 100 times at 50 ms, about 5 s, for the expiration message shown by
                // the licence code.
                for (int i = 0; i < 100 && message == null; i++)
                {
                    Thread.Sleep(50);
                    message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "License Expiration");
                }
                Assert.NotNull(message);
                // The message form belongs to another thread, so Close is marshalled there with
                // Invoke.
                message.Invoke((Action)message.Close);
            }
            finally { appStart.SetValue(null, started); }
            // Once the start time is restored, addresses are unlimited again.
            Assert.Equal(int.MaxValue, LicenseInfo.AllowedOutputAdresses);
        }

        [Fact]
        public void WatchdogsLeaveTheProgramRunningWhileTheLicenceIsRead()
        {
            Assert.Equal(LicenseInfo.EProductEdition.FreePreview, LicenseInfo.ProductEdition);
            // A watchdog that fires shows a message box first, so its callback does not return.
            foreach (string callback in new[] { "DongleWatchdogCallback", "LicenseReadWatchdogCallback" })
            {
                MethodInfo m = typeof(LicenseInfo).GetMethod(callback, BindingFlags.NonPublic | BindingFlags.Static);
                // Each callback runs on a task with a null state and must return within 3 s; the
                // callback name is the failure message.
                Assert.True(Task.Run(() => m.Invoke(null, new object[] { null })).Wait(3000), callback);
            }
        }

        [Fact]
        public void MalformedUpgradeCodeIsRefused()
        {
            // LicenseUpgrade asks for the code only with a dongle at hand: index 0 stands for one.
            FieldInfo index = Field("ActiveDongleIndex");
            // A short is stored, matching the field's type; it is reset to -1 in the finally.
            index.SetValue(null, (short)0);
            bool codeEntered = false;
            string refusal = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Answers the forms that LicenseUpgrade opens on this thread. The upgrade form gets
            // the code and OK once. The first other form titled "License Upgrade…" is recorded as
            // the refusal and closed. After 20 s the upgrade form is closed too, so the call
            // returns.
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is LicenseUpgradeForm && f.Visible && !codeEntered)
                    {
                        f.Controls["tbUpgradeCode"].Text = "0123-4567-89AB-CDEF";
                        ((Button)f.Controls["btnOK"]).PerformClick();
                        codeEntered = true;
                    }
                    else if (f.Text.StartsWith("License Upgrade") && (!(f is LicenseUpgradeForm) || DateTime.Now > deadline))
                    {
                        refusal = refusal ?? f.Text;
                        f.Close();
                    }
                }
            };
            timer.Start();
            try { LicenseInfo.LicenseUpgrade(); }
            finally { timer.Dispose(); index.SetValue(null, (short)-1); }
            // The code must have been entered, and the refusal must be the error box, with the
            // edition unchanged.
            Assert.True(codeEntered);
            Assert.Equal("License Upgrade Error", refusal);
            Assert.Equal(LicenseInfo.EProductEdition.FreePreview, LicenseInfo.ProductEdition);
        }
    }
}
