/*
 * Checks the date conversions: string parts build a DateTime, a DateTime prints as unpadded text,
 * and an impossible or non-numeric part throws FormatException.
 */
using System;
using Partners.CastObject;
using Xunit;

namespace Partners.Tests
{
    public class CastTests
    {
        [Fact]
        public void DatePartsBecomeADateTime()
        {
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 2), CastDateTime.FromString("2024", "3", "5", "9", "7", "2"));
        }

        [Fact]
        public void DateTimeBecomesUnpaddedText()
        {
            // No zero padding: month 3 and minute 7 print as one digit each.
            Assert.Equal("2024/3/5 9:7:2", CastString.FromDateTime_ToDateTime(new DateTime(2024, 3, 5, 9, 7, 2)));
        }

        [Fact]
        public void AnImpossibleDateIsRefused()
        {
            Assert.Throws<FormatException>(() => CastDateTime.FromInteger(2024, 2, 30));
            Assert.Throws<FormatException>(() => CastDateTime.FromString("2024", "x", "5"));
        }
    }
}
