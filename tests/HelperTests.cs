/*
 * Tests RegistryAccess against the live registry, and DateTimeUtils' date and number parsing. Each
 * RegistryAccessTests instance works under its own subkey, named by a new GUID below one shared
 * parent. Dispose deletes that parent from both LocalMachine and CurrentUser, so no values outlive
 * a test.
 */
using System;
using Microsoft.Win32;
using Xunit;

public class RegistryAccessTests : IDisposable
{
    private readonly string key = @"Software\RegistryAccessTests\" + Guid.NewGuid().ToString("N");
    private readonly RegistryAccess registry = new RegistryAccess();

    public void Dispose()
    {
        // Passing false makes a missing parent no error, as when a test wrote nothing to that
        // hive.
        Registry.LocalMachine.DeleteSubKeyTree(@"Software\RegistryAccessTests", false);
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\RegistryAccessTests", false);
    }

    [Fact]
    public void ValuesWrittenAreReadBack()
    {
        string value = null;
        Assert.True(registry.WriteNamedValue(key, "Station", "廣州新聞頻率"));
        Assert.True(registry.ReadNamedValue(key, "Station", ref value));
        Assert.Equal("廣州新聞頻率", value);

        // The default value is named after the subkey path.
        Assert.True(registry.WriteDefaultValue(key + @"\Default", "on"));
        Assert.True(registry.ReadLocalMachineValue(key + @"\Default", ref value));
        Assert.Equal("on", value);

        using (RegistryKey user = Registry.CurrentUser.CreateSubKey(key))
        {
            // The value is set under CurrentUser with the key path itself as its name, which is
            // where ReadCurrentUserValue(key) is expected to look.
            user.SetValue(key, "user");
        }
        Assert.True(registry.ReadCurrentUserValue(key, ref value));
        Assert.Equal("user", value);
    }

    [Fact]
    public void AMissingKeyGivesFalse()
    {
        string value = null;
        // This instance's subkey was never created, so every read reports false.
        Assert.False(registry.ReadNamedValue(key, "Station", ref value));
        Assert.False(registry.ReadLocalMachineValue(key, ref value));
        Assert.False(registry.ReadCurrentUserValue(key, ref value));
    }
}

public class DateTimeUtilsTests
{
    [Fact]
    public void DatesAreReadDayFirstWithAFallback()
    {
        // "03/04/2010" reads day first as 3 April, and a string that won't parse gives the fixed
        // fallback date instead of throwing.
        Assert.Equal(new DateTime(2010, 4, 3), DateTimeUtils.ParseDateTime("03/04/2010"));
        Assert.Equal(new DateTime(2005, 9, 23, 0, 44, 9), DateTimeUtils.ParseDateTime("no date"));
    }

    [Fact]
    public void OnlyALaterDateIsAfter()
    {
        // 3 April 2010 is after 4 March 2010, but an equal date is not after itself.
        Assert.True(DateTimeUtils.IsDateAfter("03/04/2010", "04/03/2010"));
        Assert.False(DateTimeUtils.IsDateAfter("03/04/2010", "03/04/2010"));
    }

    [Fact]
    public void FormatsWithoutLeadingZerosAndParsesNumbers()
    {
        // Only the date is formatted, with month and day unpadded: 3 September 2005 gives
        // 2005-9-3. A non-number parses as 0.
        Assert.Equal("2005-9-3", DateTimeUtils.FormatDateTime(new DateTime(2005, 9, 3, 8, 5, 0)));
        Assert.Equal(42, DateTimeUtils.ParseDouble("42"));
        Assert.Equal(0, DateTimeUtils.ParseDouble("forty-two"));
    }
}
