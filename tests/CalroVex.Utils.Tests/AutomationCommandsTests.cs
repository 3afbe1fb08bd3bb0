/*
 * Parses a semicolon-separated list of name=value pairs and checks lookup, bool reading and the
 * Handled flag.
 */
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class AutomationCommandsTests
    {
        [Fact]
        public void ParsesPairsAndFindsThemByName()
        {
            // "broken" has no '=' and is not counted, which leaves 2 commands.
            var commands = new AutomationCommands("a=b;c=true;broken");
            Assert.Equal(2, commands.Count);
            // Looking up "A" finds "a", so names match without regard to case.
            Assert.Equal("b", commands.GetCommandParameter("A"));
            Assert.Null(commands.GetCommandParameter("x"));
            Assert.True(commands.GetBoolCommandParameter("c"));
            // A value of "b" reads as false.
            Assert.False(commands.GetBoolCommandParameter("a"));
            commands.SetCommandHandled("c", true);
            Assert.True(commands.FindCommand("c").Handled);
            Assert.False(commands.FindCommand("a").Handled);
        }
    }
}
