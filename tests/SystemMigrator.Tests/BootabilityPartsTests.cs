/*
 * These tests check two parts of the boot-repair code. The first is how raw registry value bytes
 * become typed values, or are rejected when the data is malformed. The second is the command line
 * and the success rule of BcdDriver's BCD export, which runs through FakeProcessProxy with a
 * preset exit code, standard output and standard error.
 */
using SystemMigrator.SystemBootability;
using SystemMigrator.SystemBootability.RegistryHive;
using SystemMigrator.Utils;
using SystemMigrator.Utils.OffregApi;
using Xunit;

namespace SystemMigrator.Tests
{
    public class BootabilityPartsTests
    {
        [Fact]
        public void RegistryValuesConvertByTypeAndRejectMalformedData()
        {
            object value;
            // The data has a two-byte zero after the first two characters, followed by more text.
            // Because the result is "AB", conversion stops at the first null. The next call shows
            // that data with no terminator is also accepted.
            Assert.True(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_SZ, new byte[] { 0x41, 0, 0x42, 0, 0, 0, 0x43, 0 }, out value));
            Assert.Equal("AB", value);
            Assert.True(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_SZ, new byte[] { 0x41, 0, 0x42, 0 }, out value));
            Assert.Equal("AB", value);
            // Each string ends in a two-byte zero, and a final empty string closes the list. The
            // calls further down show that data without that closing empty string is rejected.
            Assert.True(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_MULTI_SZ, new byte[] { 0x41, 0, 0, 0, 0x42, 0, 0, 0, 0, 0 }, out value));
            Assert.Equal(new[] { "A", "B" }, value);
            // The bytes are read high byte first, so 00 00 01 00 gives 0x100, which is 256.
            Assert.True(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_DWORD_BIG_ENDIAN, new byte[] { 0, 0, 1, 0 }, out value));
            Assert.Equal(256, value);
            Assert.True(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_QWORD, new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }, out value));
            Assert.Equal(1L, value);

            byte[] odd = { 0x41, 0, 0x42 };
            Assert.False(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_SZ, odd, out value));
            // On failure, the out value is the very array that was passed in, not a copy.
            Assert.Same(odd, value);
            Assert.False(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_MULTI_SZ, new byte[] { 0x41, 0, 0x42, 0 }, out value));
            Assert.False(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_MULTI_SZ, new byte[] { 0x41, 0 }, out value));
            Assert.False(RegistryKeyHelper.TryConvertValueDataToObject(RegValueType.REG_DWORD, new byte[] { 1, 0 }, out value));
        }

        [Fact]
        public void BcdEditExportCommandLineAndResults()
        {
            var driver = new BcdDriver(typeof(FakeProcessProxy), "bcdboot.exe", "bcdedit.exe", false);
            // The setup calls are made on the type, so they apply to the processes the driver
            // creates after them. That is why the test resets standard error to empty at its end.
            FakeProcessProxy.SetupExitCode(0);
            FakeProcessProxy.SetupStandardOutputContent("The operation completed successfully.");
            FakeProcessProxy.SetupStandardErrorContent(string.Empty);

            Assert.True(driver.ExportSystemBcdStore(@"S:\EFI\Microsoft\Boot\BCD"));
            var process = FakeProcessProxy.LastCreatedInstance();
            Assert.Equal("bcdedit.exe", process.StartInfo.FileName);
            Assert.Equal(@"/export ""S:\EFI\Microsoft\Boot\BCD""", process.StartInfo.Arguments);

            FakeProcessProxy.SetupExitCode(1);
            Assert.False(driver.ExportSystemBcdStore(@"S:\Boot\BCD"));
            FakeProcessProxy.SetupExitCode(0);
            FakeProcessProxy.SetupStandardErrorContent("The store could not be opened.");
            // A zero exit code is not enough: any text on standard error makes the export fail.
            Assert.False(driver.ExportSystemBcdStore(@"S:\Boot\BCD"));
            Assert.False(driver.ExportSystemBcdStore(string.Empty));
            FakeProcessProxy.SetupStandardErrorContent(string.Empty);
        }
    }
}
