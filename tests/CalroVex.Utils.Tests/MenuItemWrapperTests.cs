/*
 * Checks that MenuItemWrapper reads its command from the item's Tag and passes Text, Enabled and
 * Checked through to the wrapped ToolStrip item. MenuItemWrapperNoContainer keeps that state
 * itself. The second test follows ModalFormCounter through shows and closes.
 */
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class MenuItemWrapperTests
    {
        [Fact]
        public void WrapperReadsTheTagAndPassesStateToTheButton()
        {
            // The Tag splits at the first '|': "FileOpen" becomes MenuCmd and "a|b" becomes
            // Parameter.
            var button = new ToolStripButton { Tag = "FileOpen|a|b" };
            var wrapper = new MenuItemWrapper(button) { Text = "Open", Enabled = false, Checked = true };
            Assert.Equal("FileOpen", wrapper.MenuCmd);
            Assert.Equal("a|b", wrapper.Parameter);
            Assert.Equal(new object[] { "Open", false, true }, new object[] { button.Text, button.Enabled, button.Checked });

            var menuItem = new ToolStripMenuItem("Save") { Tag = "FileSave" };
            // Text is not set here, so wrapped.Text reads "Save" from the menu item.
            var wrapped = new MenuItemWrapper(menuItem) { Enabled = false, Checked = true };
            Assert.Equal(new object[] { "Save", false, true }, new object[] { wrapped.Text, menuItem.Enabled, menuItem.Checked });

            var alone = new MenuItemWrapperNoContainer("EditUndo") { Text = "Undo", Enabled = true, Checked = true };
            Assert.Equal("EditUndo", alone.MenuCmd);
            Assert.Equal(new object[] { "Undo", true, true }, new object[] { alone.Text, alone.Enabled, alone.Checked });
        }

        [Fact]
        public void ModalFormCounterCountsShownAndClosedForms()
        {
            // After 2 shows and 1 close it reports shown. Two more closes end at not shown. A
            // single show then reports shown again, so the extra close did not take the count
            // below zero.
            var counter = new ModalFormCounter();
            counter.OnModalFormShown();
            counter.OnModalFormShown();
            counter.OnModalFormClosed();
            Assert.True(counter.IsModalFormShown);
            counter.OnModalFormClosed();
            counter.OnModalFormClosed();
            Assert.False(counter.IsModalFormShown);
            counter.OnModalFormShown();
            Assert.True(counter.IsModalFormShown);
        }
    }
}
