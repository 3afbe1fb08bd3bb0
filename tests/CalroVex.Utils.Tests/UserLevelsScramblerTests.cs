/*
 * Checks that DeScramble restores the scrambled level list, and that scrambling text that is
 * already scrambled returns it unchanged.
 */
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class UserLevelsScramblerTests
    {
        [Fact]
        public void DeScrambleUndoesScramble()
        {
            const string levels = "Administrator;Operator~0";
            string scrambled = UserLevelsScrambler.Scramble(levels);
            Assert.NotEqual(levels, scrambled);
            // Scrambling a second time must be a no-op on scrambled input.
            Assert.Equal(scrambled, UserLevelsScrambler.Scramble(scrambled));
            Assert.Equal(levels, UserLevelsScrambler.DeScramble(scrambled));
        }
    }
}
