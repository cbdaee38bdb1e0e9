/*
 * Pins down how SM turns loose values into typed ones: surrounding spaces are ignored, and null,
 * DBNull or unparsable input gives a fallback value that depends on the target type.
 */
using System;
using System.Globalization;
using Welnofen.Wpf.Base;
using Xunit;

namespace Welnofen.Tests
{
    public class SMTests
    {
        [Fact]
        public void BooleanAcceptsOnAndYesAndFallsBackToFalse()
        {
            Assert.True(SM.ToBoolean(" on "));
            Assert.True(SM.ToBoolean("Yes"));
            Assert.True(SM.ToBoolean("True"));
            // Lower-case "yes" is false while "Yes" is true, so the accepted words are matched
            // case-sensitively.
            Assert.False(SM.ToBoolean("yes"));
            Assert.False(SM.ToBoolean(null));
            Assert.False(SM.ToBoolean(DBNull.Value));
        }

        [Fact]
        public void IntegersGiveTheirOwnValuesForNullAndForFailure()
        {
            Assert.Equal(200, SM.ToByte("200"));
            Assert.Equal(0, SM.ToByte(null));
            // 300 is above the byte range of 0 to 255 and falls back to 0, the same as null.
            Assert.Equal(0, SM.ToByte("300"));

            Assert.Equal(12, SM.ToInt16("12"));
            Assert.Equal(0, SM.ToInt16(null));
            // Int16 differs: null gives 0, but 40000, above 32767, gives -1.
            Assert.Equal(-1, SM.ToInt16("40000"));

            // Int32 and Int64 give -1 for null, DBNull and unparsable text alike.
            Assert.Equal(12, SM.ToInt32(" 12 "));
            Assert.Equal(-1, SM.ToInt32(DBNull.Value));
            Assert.Equal(-1, SM.ToInt32("x"));

            Assert.Equal(5000000000L, SM.ToInt64("5000000000"));
            Assert.Equal(-1L, SM.ToInt64(null));
            Assert.Equal(-1L, SM.ToInt64("x"));
        }

        [Fact]
        public void DecimalAndDoubleFollowTheCultureAndDoubleDropsCommas()
        {
            // Sets the current thread to the invariant culture, so "." is the decimal separator
            // and "," the group separator.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal(1.5m, SM.ToDecimal("1.5"));
            Assert.Equal(0m, SM.ToDecimal(null));
            Assert.Equal(0m, SM.ToDecimal("x"));

            // The comma is dropped, so "1,250.5" reads as 1250.5.
            Assert.Equal(1250.5, SM.ToDouble("1,250.5"));
            Assert.Equal(0, SM.ToDouble(null));
            Assert.Equal(0, SM.ToDouble("x"));
        }

        [Fact]
        public void StringAndGuidTrimAndFallBackToEmpty()
        {
            var id = Guid.NewGuid();

            Assert.Equal("a b", SM.ToString("  a b "));
            Assert.Equal(string.Empty, SM.ToString(DBNull.Value));
            Assert.Equal(id, SM.ToGuid(" " + id + " "));
            Assert.Equal(Guid.Empty, SM.ToGuid("not a guid"));
            Assert.Equal(Guid.Empty, SM.ToGuid(null));
        }

        [Fact]
        public void DateTimeReadsPersianDates()
        {
            var expected = new PersianCalendar().ToDateTime(1402, 3, 15, 0, 0, 0, 0);

            // Both the compact yyyyMMdd form and the dash-separated form are read as Persian
            // calendar dates.
            Assert.Equal(expected, SM.ToDateTime("14020315"));
            Assert.Equal(expected, SM.ToDateTime("1402-3-15"));
            // A six-digit value carries a two-digit year read in the 1300s: "02" becomes 1302.
            Assert.Equal(new PersianCalendar().ToDateTime(1302, 3, 15, 0, 0, 0, 0), SM.ToDateTime("020315"));
            // Month 13 does not exist, so the result is DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, SM.ToDateTime("1402/13/01"));
            Assert.Equal(DateTime.MinValue, SM.ToDateTime(null));
        }

        [Fact]
        public void SqlStringDoublesQuotes()
        {
            // Wraps the text in N'...' and doubles each single quote; null gives N''.
            Assert.Equal("N'O''Neil'", SM.ToSqlString("O'Neil"));
            Assert.Equal("N''", SM.ToSqlString(null));
        }
    }
}
