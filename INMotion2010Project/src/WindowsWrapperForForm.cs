/*
 * Wraps a raw window handle as an IWin32Window, so WinForms dialogs and message boxes can use that
 * window as their owner.
 */
using System;
using System.Windows.Forms;

namespace INMotion2010Project
{
    public class WindowsWrapperForForm : System.Windows.Forms.IWin32Window
    {
        IntPtr m_hwnd;

        public WindowsWrapperForForm(IntPtr handle)
        {
            m_hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return m_hwnd; }
        }
    }
}
