using CalroVex.Utils;

namespace CalroVex
{
    /// <summary>
    /// The running host program; the program that loads this library sets App.
    /// </summary>
    public static class MainApp
    {
        public static IMainApp App { get; set; }
    }
}
