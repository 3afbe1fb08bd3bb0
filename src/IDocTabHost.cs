/*
 * Holds tab views by index and by name, adds them, deletes one, all or all but one, activates one,
 * and can hide a lone tab.
 */
using System.Collections.Generic;

namespace CalroVex.Utils
{
    public interface IDocTabHost
    {
        bool Delete(IDocTab tabToDelete);
        bool DeleteAll();
        bool DeleteAllButOne(IDocTab tab);
        bool Add(IDocTab docTab);
        void MakeActive(IDocTab tab, bool alwaysActivate, IDocTab oldTab = null);

        int ActiveTab { get; }
        List<string> TabNames { get; }
        int Count { get; }
        IDocTab this[int index] { get; }

        bool HideSingleTab { get; set; }

    }
}
