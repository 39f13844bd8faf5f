/*
 * Checks the counter's status-bar results against worked strings: a plain sentence, null, tabs and
 * line breaks, and text that is only whitespace.
 */
using Xunit;

namespace Scully.Tests
{
    // The status bar's character and word counts, as MainWindow takes them from the counter.
    public class NullSafeStringCounterTests
    {
        private readonly NullSafeStringCounter counter = new NullSafeStringCounter();

        [Fact]
        public void StatusBarCountsOfAShortText()
        {
            const string text = "Hello world, this is Scully";

            // The text has 27 characters and 4 spaces, giving 23; each space follows a letter or
            // comma, so words are 1 + 4.
            Assert.Equal(23, counter.countCharsWithoutSpaces(text));
            Assert.Equal(5, counter.countWords(text));
        }

        [Fact]
        public void NullGivesZeroForEveryCount()
        {
            Assert.Equal(0, counter.countChars(null));
            Assert.Equal(0, counter.countCharsWithoutSpaces(null));
            Assert.Equal(0, counter.countWords(null));
        }

        [Fact]
        public void CharacterCountRemovesOnlyTheSpaceCharacter()
        {
            // Trim drops the outer spaces and the inner one is removed, leaving a, tab, b,
            // newline, c, d: six.
            Assert.Equal(6, counter.countCharsWithoutSpaces(" a\tb\nc d "));
        }

        [Fact]
        public void WhitespaceRunIsOneSeparatorAndOuterWhitespaceAddsNoWord()
        {
            // After trimming, only the space after "one" follows a non-whitespace char, giving 1 +
            // 1; the second string trims to empty.
            Assert.Equal(2, counter.countWords(" \t one \t\n  two \n "));
            Assert.Equal(0, counter.countWords(" \t\n "));
        }
    }
}
