using System;
using System.IO;
using System.Reflection;
using Agilent.BasebandStudio.Licensing;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    /// <summary>
    /// xUnit disposes each test-class instance after its test. N5101A_CARDS is process-wide, so
    /// Dispose clears it to stop one test's card list from reaching the next test.
    /// </summary>
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("N5101A_CARDS", null);
        }

        private static Exception RunMain()
        {
            // Main is static and non-public, so it can only be found by reflection with the
            // NonPublic flag.
            MethodInfo main = typeof(RETest).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Invoke wraps whatever Main throws in a TargetInvocationException, so the inner
            // exception is what the tests check. Main returning normally fails the test.
            return Assert.Throws<TargetInvocationException>(() => main.Invoke(null, null)).InnerException;
        }

        [Fact]
        public void MainWithoutCardEndsNotDetected()
        {
            Exception e = RunMain();
            Assert.IsType<ApplicationException>(e);
            Assert.Equal("N5101A not detected.", e.Message);
        }

        [Fact]
        public void MainWithCardPassesItsTestsThenTheLicenceRefuses()
        {
            Environment.SetEnvironmentVariable("N5101A_CARDS", "PCI0");
            Assert.IsType<LicensingFailedException>(RunMain());
        }

        [Fact]
        public void SelectHardwareSystem()
        {
            RETest test = new RETest();
            // With no card list set, detection gives null rather than an empty array.
            Assert.Null(test.AutoDetectN5101A());
            Environment.SetEnvironmentVariable("N5101A_CARDS", "PCI0,PCI1");
            Assert.Equal(new[] { "PCI0", "PCI1" }, test.AutoDetectN5101A());

            Assert.Throws<ArgumentException>(() => test.SetHardwareSystem(null));
            Assert.Throws<ArgumentException>(() => test.SetHardwareSystem("PCI7"));
            Assert.Throws<LicensingFailedException>(() => test.SetHardwareSystem("PCI1"));
            Assert.Equal(100, test.RunDiagnosticTest());
        }

        [Fact]
        public void NoLicenceIsFoundWithOrWithoutLicenceFolders()
        {
            RETest test = new RETest();
            // Directory.Delete throws if the folder is absent, so it is checked first. The
            // recursive delete removes any licence folders already on the machine.
            if (Directory.Exists(FlexLM.LicenseDirectoryBase))
                Directory.Delete(FlexLM.LicenseDirectoryBase, true);
            Assert.Empty(test.GetApplicationLicensesFound());

            Directory.CreateDirectory(Path.Combine(FlexLM.LicenseDirectoryBase, "N5120A"));
            // The finally block removes the folder even when the assertion fails, so later tests
            // start without it.
            try
            {
                Assert.Empty(test.GetApplicationLicensesFound());
            }
            finally
            {
                Directory.Delete(FlexLM.LicenseDirectoryBase, true);
            }
        }

        [Fact]
        public void SelfTestsOnTheSimulatedSystem()
        {
            RETest test = new RETest();
            Assert.Equal("The system is simulated", Assert.Throws<ApplicationException>(() => test.RunBasicTest()).Message);
            Assert.Equal(100, test.RunDiagnosticTest());
        }
    }
}
