using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class UndoableHelperTests
    {
        class Cmd : IUndoRedoCommand
        {
            readonly string _name;
            readonly List<string> _log;
            public Cmd(string name, List<string> log) { _name = name; _log = log; }
            public void Execute() { }
            public bool Do() { _log.Add("do " + _name); return true; }
            public bool Undo() { _log.Add("undo " + _name); return true; }
            public bool Redo() { _log.Add("redo " + _name); return true; }
            public string Name() { return _name; }
        }

        [Fact]
        public void DoUndoRedoFollowTheHistoryAndNameTheMenuItem()
        {
            var log = new List<string>();
            var helper = new UndoableHelper();
            helper.Do(new Cmd("a", log));
            helper.Do(new Cmd("b", log));
            Assert.True(helper.Undo());
            Assert.True(helper.Undo());
            Assert.False(helper.CanUndo());
            Assert.True(helper.Redo());
            Assert.True(helper.CanRedo());
            Assert.Equal(new[] { "do a", "do b", "undo b", "undo a", "redo a" }, log);

            helper.Do(new Cmd("c", log));
            Assert.False(helper.CanRedo());
            Assert.Equal("c", helper.UndoDescription);

            var item = new MenuItem { Tag = "EditUndo", Enabled = false };
            Assert.True(helper.TweakMenuItem(new MenuItemWrapper(item)));
            Assert.True(item.Enabled);
            Assert.Equal("Undo c", item.Text);
        }
    }
}
