/*
 * Checks the string helpers in Taldario.Extensions: character-based Left, Right and Extract, and
 * byte-based LeftB, RightB, MidB and LengthB. The expected values count ASCII as one byte and each
 * hiragana here as two, so "aあい" is five bytes, and a character cut in two is dropped rather than
 * split.
 */
using System;
using Taldario.Extensions;
using Xunit;

namespace Taldario.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void LeftAndRightTakeCharacters()
        {
            Assert.Equal("ab", "abcde".Left(2));
            Assert.Equal("de", "abcde".Right(2));
            // A count past the length returns the whole string, while a negative count throws
            // ArgumentException.
            Assert.Equal("ab", "ab".Left(5));
            Assert.Equal("ab", "ab".Right(5));
            Assert.Throws<ArgumentException>(() => "ab".Left(-1));
            Assert.Throws<ArgumentException>(() => "ab".Right(-1));
        }

        [Fact]
        public void ExtractTakesTheTextBetweenDelimiters()
        {
            Assert.Equal("bc", "a[bc]d".Extract("[", "]"));
            // An empty start delimiter reads from the beginning. A missing end gives "" unless the
            // fourth argument is true, which then reads to the end of the string. A missing start
            // gives "".
            Assert.Equal("a", "a]".Extract("", "]"));
            Assert.Equal("", "a[bc".Extract("[", "]"));
            Assert.Equal("bc", "a[bc".Extract("[", "]", false, true));
            Assert.Equal("", "a[bc]".Extract("(", "]"));
            // Delimiters match regardless of case by default; passing true as the third argument
            // makes "a" no longer match "A".
            Assert.Equal("12", "xA12B".Extract("a", "b"));
            Assert.Equal("", "xA12B".Extract("a", "b", true));
            Assert.Equal("12", "xa12b".Extract("a", "b", true));
        }

        [Fact]
        public void LeftBDropsADoubleByteCharacterCutInTwo()
        {
            string rest;

            // Two bytes cover "a" plus half of あ, so あ is dropped and goes to rest. Three bytes
            // fit "aあ" exactly. Zero returns the whole string and a negative count returns "".
            Assert.Equal("a", "aあい".LeftB(2, out rest));
            Assert.Equal("あい", rest);
            Assert.Equal("aあ", "aあい".LeftB(3, out rest));
            Assert.Equal("い", rest);
            Assert.Equal("aあい", "aあい".LeftB(0));
            Assert.Equal("", "aあい".LeftB(-1));
        }

        [Fact]
        public void RightBDropsADoubleByteCharacterCutInTwo()
        {
            string rest;

            // The same trimming from the right: 2 bytes keep only "a", 3 bytes keep "いa", and 9
            // exceeds the 5 bytes so the whole string is returned.
            Assert.Equal("a", "あいa".RightB(2, out rest));
            Assert.Equal("あい", rest);
            Assert.Equal("いa", "あいa".RightB(3, out rest));
            Assert.Equal("あ", rest);
            Assert.Equal("あいa", "あいa".RightB(9));
        }

        [Fact]
        public void ByteLengthHelpers()
        {
            // The start is a zero-based byte offset: byte 1 is where あ begins, and a length past
            // the end is clipped. PadZero pads to the width, treats null as empty and never
            // truncates a longer value.
            Assert.Equal("あ", "aあい".MidB(1, 2));
            Assert.Equal("aあい", "aあい".MidB(1, 9));
            Assert.Equal(5, "aあい".LengthB());
            Assert.Equal("007", 7.PadZero(3));
            Assert.Equal("00", ((object)null).PadZero(2));
            Assert.Equal("1234", "1234".PadZero(2));
            Assert.Equal(new[] { 1, 2, 3 }, "1,2,3".Split(',', int.Parse));
            Assert.Equal("12", "a1b2".RemoveNonNumeric());
            Assert.Equal("", "ab".RemoveNonNumeric());
        }
    }
}
