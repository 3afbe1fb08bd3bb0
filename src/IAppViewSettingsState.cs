/*
 * State marking view settings as temporary and tying them to a view id and offset.
 */
using System;

namespace CalroVex.Utils
{
    public interface IAppViewSettingsState
    {

        bool IsTemporary { get; set; }

        Guid AssociatedViewId { get; set; }
        int AssociatedViewOffset { get; set; }

    }

}
