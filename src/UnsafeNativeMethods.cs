using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CalroVex.Utils
{
    /*
     https://docs.microsoft.com/en-us/dotnet/api/system.uisecurity.suppressunmanagedcodesecurity?view=netframework-4.7.2
      A method that is decorated with the SuppressUnmanagedCodeSecurityAttribute attribute instructs 
      the runtime to allow the code to continue executing without a full security check. 
      For additional notes and restrictions, see the Security Considerations for COM Interoperation topic.
      */
    /// <summary>
    /// Wrappers for the P/Invoke functions.  This "unsafe" class centralizes the P/Invoke wrappers for 
    /// clarity and consistency.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]  // performance improvement (less audit of the stack walk)
    internal class UnsafeNativeMethods
    {               
        /// <summary>
        /// ExactSpelling uses the entry point exactly as named. These functions take no strings, so
        /// CharSet has no effect on them.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// HandleRef keeps the object that owns hWnd alive until the call returns.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr SetFocus(HandleRef hWnd);

        public const int OBJID_CLIENT = -4;

        /// <summary>
        /// Holds only static members, so no instances are created.
        /// </summary>
        private UnsafeNativeMethods()
        {
        }
    }
}
