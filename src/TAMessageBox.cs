/*
 * Shows a modal message on the UI thread. On systems reporting a major OS version of 6 or higher,
 * it tries the comctl32 TaskDialog through P/Invoke, and otherwise, or when that call throws, it
 * uses MessageBox.Show. The ShowWithRequest entry points also send an "ExternalDisplay" request
 * through RequestCenter when the box opens and again when it closes. CloseMessageBox presses a
 * button on the open box from code by finding its window by caption and posting a click message.
 * The static fields _messageBoxTitle, _isVistaMessageBox and SendRequest hold the state of the box
 * opened last, so only one box at a time can be tracked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Creates a message box similar to the one used in the official
// Windows Vista applications, if the application is running in Windows Vista,
// else creates a simple MessageBox.
namespace CalroVex.Utils
{
    // This code provides a wrapper for the Vista Task Dialog
    public class TAMessageBox
    {
        /// <summary>
        /// Written by ShowMe before the dialog opens and read by CloseMessageMethod to find the
        /// window, so it always names the box opened most recently.
        /// </summary>
        private static string _messageBoxTitle;

        #region External information
        /// <summary>
        /// With PreserveSig false, a failing HRESULT becomes a thrown exception and the native out
        /// parameter (the pressed button) becomes the return value; ShowMe's catch depends on that
        /// exception to fall back.
        /// </summary>
        [DllImport("comctl32.dll", EntryPoint = "TaskDialog", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern TaskDialogResult TaskDialog(
            IntPtr hwndParent,
            IntPtr hInstance,
            string title,
            string mainInstructions,
            string content,
            TaskDialogButtons buttons,
            TaskDialogIcon icon);

        /// <summary>
        /// Passing IntPtr.Zero as the class name makes FindWindow match on the caption alone.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError= true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// PostMessage queues the message and returns at once, so CloseMessageBox does not wait for
        /// the box to react.
        /// </summary>
        [DllImport("user32.Dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        private const UInt32 WM_USER = 0x0400;
        /// <summary>
        /// Works out to 0x0466: a task dialog message that presses the button whose ID is in
        /// wParam.
        /// </summary>
        private const UInt32 TDM_CLICK_BUTTON = WM_USER + 102;
        /// <summary>
        /// Posted to a plain MessageBox to press the button whose ID is in wParam.
        /// </summary>
        private const UInt32 WM_COMMAND = 0x0111;

        /// <summary>
        /// Each member is a single bit so several buttons combine with |; for example Ok | Cancel
        /// is 0x0009.
        /// </summary>
        [Flags]
        private enum TaskDialogButtons
        {
            Ok = 0x0001,
            Yes = 0x0002,
            No = 0x0004,
            Cancel = 0x0008,
            Retry = 0x0010,
            Close = 0x0020
        }

        private enum TaskDialogIcon
        {
            Warning = 65535,
            Error = 65534,
            Information = 65533
        }
        
        /// <summary>
        /// Ok, Cancel, Retry, Yes and No share their numbers with the matching DialogResult
        /// members. Close (8) has no DialogResult twin, which is why CloseMessageMethod converts
        /// values for a plain MessageBox.
        /// </summary>
        public enum TaskDialogResult
        {
            Ok = 1,
            Cancel = 2,
            Retry = 4,
            Yes = 6,
            No = 7,
            Close = 8
        }

        /// <summary>
        /// MessageBoxIcon.Error, Warning and Information share values with Hand, Exclamation and
        /// Asterisk, so they map the same way. Question and None fall to Information.
        /// </summary>
        private static TaskDialogIcon TaskDialogIconFromMessageBoxIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand: return TaskDialogIcon.Error;
                case MessageBoxIcon.Exclamation: return TaskDialogIcon.Warning;
                case MessageBoxIcon.Asterisk: return TaskDialogIcon.Information;
                default: return TaskDialogIcon.Information;
            }
        }

        /// <summary>
        /// Close becomes Abort. Ok and any unlisted value, including 0, become OK.
        /// </summary>
        private static DialogResult DialogResultFromTaskResult(TaskDialogResult result)
        {
            switch (result)
            {
                case TaskDialogResult.Cancel: return DialogResult.Cancel;
                case TaskDialogResult.Close: return DialogResult.Abort;
                case TaskDialogResult.Retry: return DialogResult.Retry;
                case TaskDialogResult.No: return DialogResult.No;
                case TaskDialogResult.Yes: return DialogResult.Yes;
                default: return DialogResult.OK;
            }
        }

        /// <summary>
        /// AbortRetryIgnore is shown as Ok, Retry and Close, which come back as OK, Retry and
        /// Abort. Any unlisted enum value keeps the Ok default.
        /// </summary>
        private static TaskDialogButtons TaskDialogButtonsFromMessageBoxButtons(MessageBoxButtons buttons)
        {
            TaskDialogButtons returnButton = TaskDialogButtons.Ok;

            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    returnButton = TaskDialogButtons.Ok;
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    returnButton = TaskDialogButtons.Ok | TaskDialogButtons.Retry | TaskDialogButtons.Close;
                    break;

                case MessageBoxButtons.OKCancel:
                    returnButton = TaskDialogButtons.Ok | TaskDialogButtons.Cancel;
                    break;

                case MessageBoxButtons.RetryCancel:
                    returnButton = TaskDialogButtons.Cancel | TaskDialogButtons.Retry;
                    break;

                case MessageBoxButtons.YesNo:
                    returnButton = TaskDialogButtons.Yes | TaskDialogButtons.No;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    returnButton = TaskDialogButtons.Yes | TaskDialogButtons.No | TaskDialogButtons.Cancel;
                    break;
            }

            return returnButton;
        }
        #endregion

        public static bool IsVista
        {
            get { return (Environment.OSVersion.Version.Major >= 6); }
        }

        /// <summary>
        /// Tells CloseMessageMethod which message and which button numbering to use for the open
        /// box.
        /// </summary>
        private static bool _isVistaMessageBox = false;
        /// <summary>
        /// Static and set by each public entry point before ShowMe runs; ShowMe sends its close
        /// notice by the value it started with.
        /// </summary>
        private static bool SendRequest = false;
  
        public static DialogResult Show(IWin32Window owner, string title, string mainInstructions, MessageBoxButtons buttons, MessageBoxIcon icon, string content)
        {
            DialogResult returnResult = DialogResult.OK;
            // Cleared so that a plain Show never reaches the external display, even if an earlier
            // ShowWithRequest left the flag set.
            SendRequest = false;

            // Off the UI thread, ShowMe runs inside the lambda, which writes the captured
            // returnResult. The method returns whatever has been written by the time InvokeForUI
            // returns, and otherwise OK.
            if (CalroVex.MainApp.App != null && CalroVex.MainApp.App.InvokeRequiredForUI)
                CalroVex.MainApp.App.InvokeForUI(new MethodInvoker(() => ShowMe(owner, title, mainInstructions, buttons, icon, content, out returnResult)));
            else
                ShowMe(owner, title, mainInstructions, buttons, icon, content, out returnResult);
            return returnResult;
        }


        public static DialogResult Show(string message, string caption = "CalroVex TRIOS", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {           
            // Uses the main form as owner when there is one, and null otherwise. The caption
            // becomes the title, the message becomes the main instruction, and there is no content
            // text.
            return Show((CalroVex.MainApp.App != null && CalroVex.MainApp.App.MainForm != null) ? CalroVex.MainApp.App.MainForm : null, caption,
                message, buttons, icon, null);
        }

        private static void ShowMe(IWin32Window owner, string title, string mainInstructions, MessageBoxButtons buttons, MessageBoxIcon icon, string content, out DialogResult returnResult)
        {
            // Stored before the box exists so CloseMessageBox can find it while the box is open.
            // The opening request below sends -1, the buttons as an int, title, main instruction
            // and content.
            _messageBoxTitle = title;
            // Another box shown while this one is open may change SendRequest.
            bool sendRequest = SendRequest;

            // Shows a message or hide a message
            DoSendRequest(new object[] { -1, (int)buttons, title, mainInstructions, content });
            
            if (!IsVista)
            {
                _isVistaMessageBox = false;
                // MessageBox has no content argument, so only mainInstructions is shown as body
                // text.
                returnResult = MessageBox.Show(owner, mainInstructions, title, buttons, icon);
            }
            else
            {
                // Vista code
                _isVistaMessageBox = true;
                try
                {
                    // Blocks until the user presses a button or CloseMessageBox posts a click. A
                    // null owner throws at owner.Handle, which lands in the catch below.
                    returnResult = DialogResultFromTaskResult(TaskDialog(
                        owner.Handle,
                        IntPtr.Zero,
                        title,
                        mainInstructions,
                        content,
                        TaskDialogButtonsFromMessageBoxButtons(buttons),
                        TaskDialogIconFromMessageBoxIcon(icon)));
                }
                catch
                {
                    // Any exception leads here, such as a failing HRESULT, a missing entry point
                    // or a null owner. The flag is cleared so that a later close posts WM_COMMAND
                    // instead of TDM_CLICK_BUTTON.
                    _isVistaMessageBox = false;
                    returnResult = MessageBox.Show(owner, mainInstructions, title, buttons, icon);
                }
            }           

            // Closees the message on the virtual monitor
            SendRequest = sendRequest;
            // The closing request {1} follows the flag value this call started with, so the open
            // and close notices always come as a pair.
            DoSendRequest(new object[] { 1 });
        }

        public static void CloseMessageBox(TaskDialogResult result)
        {
            // Marshalled to the UI thread in the same way as Show.
            if (CalroVex.MainApp.App != null && CalroVex.MainApp.App.InvokeRequiredForUI)
                CalroVex.MainApp.App.InvokeForUI(new MethodInvoker(() => CloseMessageMethod(result)));
            else
                CloseMessageMethod(result);
        }

        private static void CloseMessageMethod(TaskDialogResult result)
        {      
            // For a task dialog, the enum value is posted unchanged as the button ID; for example
            // Yes posts 6.
            int resultInt =(int) result;

            // if it is not vista message box - we need to
            // convert to value expected by the message box
            if (_isVistaMessageBox == false)
            {
                // Only Close changes number here: 8 becomes Abort (3). Ok 1, Cancel 2, Retry 4,
                // Yes 6 and No 7 keep their values as WM_COMMAND IDs.
                DialogResult simpleMBResult = DialogResultFromTaskResult(result);
                resultInt = (int)simpleMBResult;
            }

            // If no window has that caption, for example because the box has already closed,
            // nothing is posted.
            IntPtr handle = FindWindowByCaption(IntPtr.Zero, _messageBoxTitle);
			if (handle != IntPtr.Zero)
            PostMessage(handle, _isVistaMessageBox ? TDM_CLICK_BUTTON : WM_COMMAND, resultInt, 0);
        }

        /// <summary>
        /// Does nothing unless SendRequest is set. Otherwise it hands one request to the
        /// RequestCenter manager, with the array under the key "MessageBoxDetail".
        /// </summary>
        private static void DoSendRequest(object[] requestContent)
        {
            if (SendRequest)
            {                
                RequestCenter.IRequest rq = new RequestCenter.Request();
                rq.Facility = "ExternalDisplay";
                rq.Command = "DisplayMessageBox";

                rq.InfoEx = new Dictionary<string, object>();
                rq.InfoEx.Add("MessageBoxDetail", requestContent);

                // Send request to display message the message on the virtual machine    
                ((RequestCenter.IRequestHandler)RequestCenter.RequestCenter.Manager).HandleRequest(rq);
            }
           
        }

        public static DialogResult ShowWithRequest(IWin32Window owner, string title, 
            string mainInstructions, MessageBoxButtons buttons, MessageBoxIcon icon, string content)
        {
            DialogResult returnResult = DialogResult.OK;
            // Set before ShowMe runs, because ShowMe reads the flag once at its start and uses
            // that value for both notices.
            SendRequest = true;

            if (CalroVex.MainApp.App != null && CalroVex.MainApp.App.InvokeRequiredForUI)
                CalroVex.MainApp.App.InvokeForUI(new MethodInvoker(() => ShowMe(owner, title, mainInstructions, buttons, icon, content, out returnResult)));
            else
                ShowMe(owner, title, mainInstructions, buttons, icon, content, out returnResult);
            return returnResult;
        }


        public static DialogResult ShowWithRequest(string message, string caption = "CalroVex TRIOS", 
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {
            return ShowWithRequest((CalroVex.MainApp.App != null && CalroVex.MainApp.App.MainForm != null) ? CalroVex.MainApp.App.MainForm : null, caption,
                message, buttons, icon, null);
        }
    }
}
