/*
 * Implements a modal message dialog that the static Show overloads create and display. Overloads
 * with fewer arguments forward to fuller ones. The fullest overloads put a new instance into one
 * shared static field, then set its text, title, visible buttons and icon, call ShowDialog, and
 * return a static result field. The button and close handlers write that result field before
 * closing the box. A caption equal to the application name keeps the localized default title. The
 * overload that takes an owner and an image also dims the owner with a translucent overlay while
 * the box is open. When desktop composition is on, the window gets a blur-behind background after
 * it loads.
 */
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace PhotoRecoveryWPF.CustomizedControl
{
    public partial class WpfMessageBox : Window 
    {
        /// <summary>
        /// Button labels and the default title come from localized resources. Cancel shows the
        /// upper-case form of the "LID_STRING_TITLE" string. The title set here stays unless a Show
        /// overload passes a caption other than the application name.
        /// </summary>
        public WpfMessageBox()
        {
            InitializeComponent();

            this.btnOk.Content = cResourceManager.LoadString("txtbtnok");
            this.btnYes.Content = cResourceManager.LoadString("SHOW_DIALOG_BOX_QUESTION_YES");
            this.btnNo.Content = cResourceManager.LoadString("SHOW_DIALOG_BOX_QUESTION_NO");
            string strClose = cResourceManager.LoadString("LID_STRING_TITLE");
            this.MessageTitle.Text = cResourceManager.LoadString("MsgBox_Lable_Text");
            this.btnCancel.Content = strClose.ToUpper();
        }
        /// <summary>
        /// The first Show overload turns each value into a button set and an icon; for example,
        /// Warning gives OK with the warning image.
        /// </summary>
        public enum MessageBoxType { ConfirmationWithYesNo = 0, ConfirmationWithYesNoCancel = 1, Information = 2, Error = 3, Warning = 4 }
        /// <summary>
        /// The values follow the Win32 message-box icon flags. Aliases share one value, for example
        /// Hand, Stop and Error are all 0x10, so one switch case covers each group.
        /// </summary>
        public enum MessageBoxImage : int
        {
            None = 0x00000000,
            Hand = 0x00000010,
            Stop = 0x00000010,
            Error = 0x00000010,

            Question = 0x00000020,

            Exclamation = 0x00000030,
            Warning = 0x00000030,

            Asterisk = 0x00000040,
            Information = 0x00000040
        }
        /// <summary>
        /// Set by SetWindowMode from a thickness of 2000 on every side.
        /// </summary>
        private static MARGINS DwmExtendFrame;
        /// <summary>
        /// The box currently being built or shown. It is static so the static helpers
        /// MessageBoxButtons and SetMessageBoxImage can reach it. Each Show replaces it, and the
        /// button handlers set it back to null.
        /// </summary>
        static WpfMessageBox Obj_WpfMessageBox = null;
        /// <summary>
        /// Shared by all instances. The close handlers write it, and every Show reads it after
        /// ShowDialog returns. Its initial value is No.
        /// </summary>
        static MessageBoxResult objMessageBoxResult = MessageBoxResult.No;

        #region [ DLL Import Code ]

        /// <summary>
        /// Extend Aero into the client area.
        /// </summary>
        /// <param name="handle">Window handle.</param>
        /// <param name="margins">Aero margins.</param>
        [System.Runtime.InteropServices.DllImport("dwmapi.dll", PreserveSig = false)]
        private static extern void DwmExtendFrameIntoClientArea(System.IntPtr handle, ref MARGINS margins);

        /// <summary>
        /// Returns a value that indicates whether Desktop Window Manager (DWM) composition is enabled.
        /// </summary>
        /// <returns>True if DWM composition is enabled; otherwise, false.</returns>
        [System.Runtime.InteropServices.DllImport("dwmapi.dll", PreserveSig = false)]
        private static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// Enables the blur effect behind a region of the client area.
        /// </summary>
        /// <param name="handle">Window handle.</param>
        /// <param name="blurBehind">Blur behind data.</param>
        /// <returns>True is successful, otherwise false.</returns>
        [System.Runtime.InteropServices.DllImport("dwmapi.dll")]
        private static extern IntPtr DwmEnableBlurBehindWindow(IntPtr handle, ref DWM_BLURBEHIND blurBehind);

        #endregion [ DLL Import Code ]


        /// <summary>
        /// Show custom messagebox.
        /// </summary>
        /// <param name="msg">MesaageBox Message</param>
        /// <param name="caption">MesaageBox Caption</param>
        /// <param name="type">MesaageBox MessageBoxType</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string msg, string caption, MessageBoxType type, bool isTrue = false, string MsgCaption = "")
        {
            // For example, ConfirmationWithYesNoCancel becomes YesNoCancel buttons with the
            // Question icon. A value outside the enum returns No without showing a box.
            switch (type)
            {
                case MessageBoxType.ConfirmationWithYesNo:
                    return Show(msg, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, isTrue, MsgCaption);
                case MessageBoxType.ConfirmationWithYesNoCancel:
                    return Show(msg, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, isTrue, MsgCaption);
                case MessageBoxType.Information:
                    return Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information, isTrue, MsgCaption);
                case MessageBoxType.Error:
                    return Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Error, isTrue, MsgCaption);
                case MessageBoxType.Warning:
                    return Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Warning, isTrue, MsgCaption);
                default: return MessageBoxResult.No;
            }
        }

        /// <summary>
        /// Show MessageBox
        /// </summary>
        /// <param name="owner">Owner of MessageBox</param>
        /// <param name="messageBoxText">Text displayed by the MessageBox</param>
        /// <returns>MessageBoxResult enumeration</returns>
        public static System.Windows.MessageBoxResult Show(Window owner, string messageBoxText, bool isTrue = false, string MsgCaption = "")
        {
            // Only the message text is set here, so the title and the buttons stay as the
            // constructor and the window markup leave them.
            Obj_WpfMessageBox = new WpfMessageBox { txtMsg = { Text = messageBoxText } };
            Obj_WpfMessageBox.Owner = owner;
            Obj_WpfMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Obj_WpfMessageBox.ShowDialog();
            return objMessageBoxResult;
        }

        /// <summary>
        /// Show MessageBox
        /// </summary>
        /// <param name="owner">Owner of MessageBox</param>
        /// <param name="messageBoxText">Text displayed by the MessageBox</param>
        /// <param name="caption">Header text displayed by the MessageBox</param>
        /// <returns>MessageBoxResult enumeration</returns>
        public static System.Windows.MessageBoxResult Show(Window owner, string messageBoxText, string caption, bool isTrue = false, string MsgCaption = "")
        {
            // When the caption is the application name, the localized title from the constructor
            // is kept instead of the plain application name.
            if (cGlobal.DATA_DIR_APP_NAME == caption)
            {
                Obj_WpfMessageBox = new WpfMessageBox { txtMsg = { Text = messageBoxText }};
            }
            else
            {
                Obj_WpfMessageBox = new WpfMessageBox { txtMsg = { Text = messageBoxText }, MessageTitle = { Text = caption } };
            }
            
            Obj_WpfMessageBox.Owner = owner;
            Obj_WpfMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;            
            Obj_WpfMessageBox.ShowDialog();
            return objMessageBoxResult;
        }

        /// <summary>
        /// Show custom messagebox.
        /// </summary>
        /// <param name="msg">MesaageBox Message</param>
        /// <param name="type">MesaageBox MessageBoxType</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string msg, MessageBoxType type, bool isTrue = false, string MsgCaption = "")
        {
            // Passing the application name as the caption keeps the default localized title.
            return Show(msg, cGlobal.DATA_DIR_APP_NAME, type, isTrue, MsgCaption);
        }        

        /// <summary>
        /// Show custom messagebox.
        /// </summary>
        /// <param name="msg">MesaageBox Message</param>
        /// <returns>MessageBoxResult</returns>
        public static MessageBoxResult Show(string msg, bool isTrue = false, string MsgCaption = "")
        {
            // None matches no case in SetMessageBoxImage, so no icon source is set.
            return Show(msg, cGlobal.DATA_DIR_APP_NAME, MessageBoxButton.OK, MessageBoxImage.None, isTrue, MsgCaption);
        }

        public static MessageBoxResult Show(string text, string caption, bool isTrue = false, string MsgCaption = "")
        {
            return Show(text, caption, MessageBoxButton.OK, MessageBoxImage.None, isTrue, MsgCaption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, bool isTrue = false, string MsgCaption = "")
        {
            return Show(text, caption, button, MessageBoxImage.None, isTrue, MsgCaption);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button,
        bool isTrue = false, string MsgCaption = "")
        {
            return Show(owner, text, caption, button, MessageBoxImage.None, isTrue, MsgCaption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image,
            bool isTrue = false, string MsgCaption = "")
        {
            // The instance must exist before the two helpers below run, because they read the
            // shared field and not a parameter.
            if (cGlobal.DATA_DIR_APP_NAME == caption)
            {
                Obj_WpfMessageBox = new WpfMessageBox { txtMsg = { Text = text } };
            }
            else
            {
                Obj_WpfMessageBox = new WpfMessageBox 
                { txtMsg = { Text = text }, MessageTitle = { Text = caption } };
            }

            // The helpers swallow their exceptions, so a failure here leaves buttons or icon as
            // they were and the box still opens.
            MessageBoxButtons(button);
            SetMessageBoxImage(image); 
            // Blocks until a handler closes the box. By then the handler has written the shared
            // result.
            Obj_WpfMessageBox.ShowDialog();
            return objMessageBoxResult;
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image,
            bool isTrue = false, string MsgCaption = "")
        {
            if (cGlobal.DATA_DIR_APP_NAME == caption)
            {
                Obj_WpfMessageBox = new WpfMessageBox { txtMsg = { Text = text } };
            }
            else
            {
                Obj_WpfMessageBox = new WpfMessageBox 
                { txtMsg = { Text = text }, MessageTitle = { Text = caption } };
            }

            MessageBoxButtons(button);
            SetMessageBoxImage(image); 
            Obj_WpfMessageBox.Owner = owner;
            Obj_WpfMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Builds a borderless black overlay at 70% opacity, sized like the owner and centered
            // on it, so the owner looks dimmed behind the box. AllowsTransparency is set together
            // with WindowStyle.None, which WPF requires for a transparent window.
            Window w1 = new Window();                      
            w1.ShowInTaskbar = false;
            w1.Background = Brushes.Black;
            w1.Opacity = 0.7;
            w1.AllowsTransparency = true;
            w1.WindowStyle = WindowStyle.None;
            w1.WindowState = WindowState.Normal;
            w1.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            w1.Height = owner.Height;
            w1.Width = owner.Width; 
            w1.Owner = owner;
            w1.Show();
            if (Obj_WpfMessageBox != null)
            {
                // The overlay is shown without blocking, and only the message box is modal.
                Obj_WpfMessageBox.ShowDialog();
            }
            // The overlay stays until the dialog returns, then it is removed and focus goes back
            // to the owner.
            w1.Close();
            owner.Activate();
            // Setting Topmost and then clearing it brings the owner to the front without leaving
            // it always on top.
            owner.Topmost = true;
            owner.Topmost = false;
            owner.Focus();
            return objMessageBoxResult;

        }

        /// <summary>
        /// Method to set the visible messagebox buttons
        /// </summary>
        /// <param name="a"></param>
        private static void MessageBoxButtons(MessageBoxButton a)
        {
            // Collapses every button that is not in the requested set and focuses the default one.
            // For example, YesNo hides OK and Cancel and focuses No, and OK hides all but OK.
            // OKCancel and YesNoCancel focus Cancel. Any exception is ignored.
            try
            {
                switch (a)
                {
                    case MessageBoxButton.OK:
                        {
                            Obj_WpfMessageBox.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnNo.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnYes.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnOk.Focus();
                            break;
                        }
                    case MessageBoxButton.OKCancel:
                        {
                            Obj_WpfMessageBox.btnNo.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnYes.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnCancel.Focus();
                            break;
                        }

                    case MessageBoxButton.YesNo:
                        {
                            Obj_WpfMessageBox.btnOk.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnCancel.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnNo.Focus();
                            break;
                        }
                    case MessageBoxButton.YesNoCancel:
                        {
                            Obj_WpfMessageBox.btnOk.Visibility = System.Windows.Visibility.Collapsed;
                            Obj_WpfMessageBox.btnCancel.Focus();
                            break;
                        }
                }

            }
            catch (Exception)
            {
                
            }  
        }

        /// <summary>
        /// Method to enable the blur behind effect on a window
        /// </summary>
        /// <param name="a"></param>
        internal static void SetWindowMode(Window a)
        {
            // Makes the window background transparent and turns on the blur-behind effect for the
            // whole client area. It returns early when composition is off, or when dwmapi.dll
            // cannot be loaded. The window must already have a native handle, because the
            // HwndSource is looked up from it.
            try
            {
                if (!DwmIsCompositionEnabled())
                {
                    return;
                }
                Thickness margins = new Thickness(2000);
                DwmExtendFrame = new MARGINS(margins);
                System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(a);
                IntPtr mainWindowPtr = helper.Handle;
                System.Windows.Interop.HwndSource mainWindowSrc = System.Windows.Interop.HwndSource.FromHwnd(mainWindowPtr);
                // Both the WPF background and the composition target's background must be
                // transparent for the blur to show through.
                a.Background = System.Windows.Media.Brushes.Transparent;
                mainWindowSrc.CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;
                DWM_BLURBEHIND bb = new DWM_BLURBEHIND();
                // With only the enable flag set, the Region and TransitionOnMaximized fields are
                // ignored. A zero region then means the whole window.
                bb.Flags = DWM_BB.Enable;
                bb.Enable = true;
                bb.Region = IntPtr.Zero;
                DwmEnableBlurBehindWindow(mainWindowPtr, ref bb);
            }
            catch (DllNotFoundException)
            {
                return;
            }
        }

        /// <summary>
        /// Method to set messagebox icon
        /// </summary>
        /// <param name="a"></param>
        private static void SetMessageBoxImage(MessageBoxImage a)
        {
            // Matches one name from each alias group, so Warning is caught by Exclamation,
            // Information by Asterisk, and Error and Stop by Hand. None and any other value leave
            // the image untouched. Exceptions from loading the image are ignored.
            try
            {
                switch (a)
                {
                    case MessageBoxImage.Exclamation:
                        {
                            Obj_WpfMessageBox.SetImageSource("Images/Warning.png");
                            break;
                        }
                    case MessageBoxImage.Question:
                        {
                            Obj_WpfMessageBox.SetImageSource("Images/Question.png");
                            break;
                        }
                    case MessageBoxImage.Asterisk:
                        {
                            Obj_WpfMessageBox.SetImageSource("Images/Information.png");
                            break;
                        }
                    case MessageBoxImage.Hand:
                        {
                            Obj_WpfMessageBox.SetImageSource("Images/Error.png");
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Button click event to handle messagebox button action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Senders are compared by reference with the four buttons. Any other sender records
            // None.
            if (sender == (object)btnOk)
            {
                objMessageBoxResult = MessageBoxResult.OK;
            }
            else if (sender == (object)btnYes)
            {
                objMessageBoxResult = MessageBoxResult.Yes;
            }
            else if (sender == (object)btnNo)
            {
                objMessageBoxResult = MessageBoxResult.No;
            }
            else if (sender == (object)btnCancel)
            {
                objMessageBoxResult = MessageBoxResult.Cancel;
            }
            else
            {
                objMessageBoxResult = MessageBoxResult.None;
            }

            if (Obj_WpfMessageBox != null)
            {
                // The instance in the shared field is the one closed, and ShowDialog in Show then
                // returns. The field is cleared afterward.
                Obj_WpfMessageBox.Close();

            }
            if (Obj_WpfMessageBox != null)
            {
                Obj_WpfMessageBox = null;
            }

            if(this.Owner != null)
            {
                // Removes any visual effect left on the owner, so it no longer looks dimmed.
                this.Owner.Effect = null;
            }
        }

        private void SetImageSource(string a)
        {
            // The given path is made relative with "../../" in front; for example,
            // "Images/Error.png" becomes "../../Images/Error.png".
            ImageSource s1 = new System.Windows.Media.Imaging.BitmapImage(new Uri("../../" + a, UriKind.Relative));
            this.img.Source = s1;
        }
        /// <summary>
        /// Loaded event, to set the message box window DWM mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Does the same work as SetWindowMode for this box. It runs at Loaded, when the
            // window's native handle already exists.
            if (!DwmIsCompositionEnabled())
            {
                return;
            }
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);
            IntPtr mainWindowPtr = helper.Handle;
            System.Windows.Interop.HwndSource mainWindowSrc = System.Windows.Interop.HwndSource.FromHwnd(mainWindowPtr);
            this.Background = System.Windows.Media.Brushes.Transparent;
            mainWindowSrc.CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;
            DWM_BLURBEHIND bb = new DWM_BLURBEHIND();
            bb.Flags = DWM_BB.Enable;
            bb.Enable = true;
            bb.Region = System.IntPtr.Zero;
            DwmEnableBlurBehindWindow(mainWindowPtr, ref bb);
        }

        /// <summary>
        /// Closes without a result; assumes the shared field is set, or it throws. A box shown
        /// without an owner has no effect to remove.
        /// </summary>
        private void Rectangle_MouseLeftButtonDown(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {            
            objMessageBoxResult = MessageBoxResult.None;
            Obj_WpfMessageBox.Close();
            Obj_WpfMessageBox = null;
            if (this.Owner != null)
            {
                this.Owner.Effect = null;
            }
        }

        /// <summary>
        /// MouseLeftButtonDown event to close the messagebox without a result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(System.Object sender, MouseButtonEventArgs e)
        {
            // The callee does not read its sender or event arguments, so passing null for both is
            // enough.
            Rectangle_MouseLeftButtonDown(null, null);
        }

        /// <summary>
        /// KeyDown event handle for Alt+F4, to prevent window close.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // WPF reports Alt combinations as Key.System and puts the real key in SystemKey.
                // Marking the event handled stops the default close on Alt+F4.
                if (e.Key == System.Windows.Input.Key.System && e.SystemKey == System.Windows.Input.Key.F4)
                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Click event to close messagebox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Records None and closes only this window. The shared field and the owner's effect
            // are not touched here.
            objMessageBoxResult = MessageBoxResult.None;
            this.Close();
        }

        /// <summary>
        /// The value 1 is the native flag that tells DWM to read only the Enable field.
        /// </summary>
        enum DWM_BB : uint
        {
            Enable = 1
        }

        /// <summary>
        /// DWM_BLURBEHIND structure
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        struct DWM_BLURBEHIND
        {
            /// <summary>
            /// The field order matches the native DWM_BLURBEHIND. Each bool marshals as a 4-byte
            /// Win32 BOOL, which that structure expects.
            /// </summary>
            public DWM_BB Flags;
            public bool Enable;
            public System.IntPtr Region;
            public bool TransitionOnMaximized;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        struct MARGINS
        {
            /// <summary>
            /// The order Left, Right, Top, Bottom matches the native MARGINS layout, which is not
            /// the order of WPF's Thickness.
            /// </summary>
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;

            /// <summary>
            /// Fields are assigned by name, so the different order of Thickness does not matter.
            /// The casts cut off any fraction, so 2000.7 becomes 2000.
            /// </summary>
            public MARGINS(Thickness a)
            {
                Left = (int)a.Left;
                Right = (int)a.Right;
                Top = (int)a.Top;
                Bottom = (int)a.Bottom;
            }
        }
    }
}
