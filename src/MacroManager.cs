/*
 * Holds one process-wide, settable IMacroManager instance that callers read and assign.
 */
namespace CalroVex.Utils
{
	public static class MacroManager
	{
		public static IMacroManager MacroMgr { get; set; }
	}
}
