/*
 * Checks StringHelpers and its string extensions on short inputs, including the null, empty and
 * zero-length edges. On those edges the methods return an empty string or null instead of
 * throwing.
 */
using System;
using ElreRia.Model;
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class StringHelpersTests
    {
        /// <summary>
        /// A separator goes after every second digit, and an odd last digit stays alone: 12345
        /// becomes 12.34.5.
        /// </summary>
        [Theory]
        [InlineData("12345", '.', "12.34.5")]
        [InlineData("1", '_', "1")]
        [InlineData("", '_', "")]
        public void AddCharBetweenNumbers_SeparatesEveryPairOfDigits_EvenAnOddOrEmptyOne(string digits, char separator, string expected)
        {
            Assert.Equal(expected, StringHelpers.AddCharBetweenNumbers(digits, separator));
        }

        /// <summary>
        /// Right and TruncateRight both keep the trailing characters. A length above the string's
        /// own length returns the string whole. Null or a zero length gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("abcdef", 3, "abc", "def", "def")]
        [InlineData("ab", 5, "ab", "ab", "ab")]
        [InlineData(null, 2, "", "", "")]
        [InlineData("abc", 0, "", "", "")]
        public void LeftRightAndTruncateRight_KeepAtMostTheGivenLength(string value, int length, string left, string right, string truncatedRight)
        {
            // value is null in one case, so these extension calls must accept a null receiver.
            Assert.Equal(left, value.Left(length));
            Assert.Equal(right, value.Right(length));
            Assert.Equal(truncatedRight, value.TruncateRight(length));
        }

        /// <summary>
        /// The result keeps the hh:mm:ss:ff part and drops everything after the frames, including a
        /// fractional frame.
        /// </summary>
        [Theory]
        [InlineData("10:20:30:04", "10:20:30:04")]
        [InlineData("10:20:30:04.1 extra", "10:20:30:04")]
        public void StandardTimecodeFormat_CutsTheTextAfterTheFrames(string text, string expected)
        {
            Assert.Equal(expected, StringHelpers.GetStandardTimecodeFormat(text));
        }

        [Fact]
        public void PersonalNoteCreationDate_IsWrittenInUsFormat()
        {
            // 15:04 is shown as 03:04 PM, month before day, with a two-digit year.
            var note = new PersonalNote { CreationDate = new DateTime(2024, 3, 7, 15, 4, 0) };

            Assert.Equal("Creation Date: 03/07/24 03:04 PM", StringHelpers.GetPersonalNoteCreationDateString(note));
        }

        [Fact]
        public void RemoveNewLine_RemovesCarriageReturnsAndLineFeeds()
        {
            Assert.Equal("ab", StringHelpers.RemoveNewLineFromString("a\r\nb"));
            Assert.Null(StringHelpers.RemoveNewLineFromString(null));
        }
    }
}
