/*
 * Plays a Windows alert sound through MessageBeep in User32.dll, casting the chosen Type to the
 * uint it takes; the parameterless overload plays Asterisk.
 */
using System;
using System.Runtime.InteropServices;

namespace CalroVex.Utils
{
    public class Beeper
    {
        public static bool Beep()
        {
            return Beep(Beeper.Type.Asterisk);
        }

        public static bool Beep(Beeper.Type beepType)
        {
            return MessageBeep((uint)beepType);
        }

        [DllImport("User32.dll")]
        private static extern bool MessageBeep(uint type);

        public enum Type
        {
            /// <summary>
            /// In the default unchecked context, -1 casts to the uint 0xFFFFFFFF.
            /// </summary>
            SimpleBeep = -1,
            Ok = 0,
            Question = 32, // 0x00000020
            Exclamation = 48, // 0x00000030
            Asterisk = 64, // 0x00000040
        }
    }
}
