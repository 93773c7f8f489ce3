using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.CustomizedControl;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for frm_RecoverSuccesfully.xaml
    /// </summary>
    public class frm_RecoverSuccesfully : Window, IDisposable, IComponentConnector
    {
        public MessageBoxResult oDialogResult;

        private System.Drawing.Image selectedPhoto;

        public PhotoRecoveryImageList ImgList;

        internal TextBlock SuccessFileName;

        internal TextBlock txtsucess;

        internal TextBlock txtfreetrial;

        internal TextBlock lblSuccessUpgrade;

        internal TextBlock txtClickRecover;

        internal TextBlock txtAutosche;

        internal TextBlock txtLatestUpdate;

        internal TextBlock txtAvoidFrustrtion;

        internal Button btnUpgradeNow;

        internal TextBlock Txt_NoQuestionsAsked;

        internal TextBlock Txt_FullRefund;

        internal TextBlock lblTimer;

        private bool _contentLoaded;

        public System.Drawing.Image SelectedPhoto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return selectedPhoto;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                selectedPhoto = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public frm_RecoverSuccesfully()
        {
            oDialogResult = MessageBoxResult.No;
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error at photosucessfull 80 " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadLanguageStrings()
        {
            try
            {
                lblSuccessUpgrade.Text = cResourceManager.LoadString("lblSuccessUpgrade");
                txtfreetrial.Text = cResourceManager.LoadString("txtfreetrial");
                txtClickRecover.Text = cResourceManager.LoadString("txtClickRecover");
                txtAutosche.Text = cResourceManager.LoadString("txtAutosche");
                txtLatestUpdate.Text = cResourceManager.LoadString("txtLatestUpdate");
                txtAvoidFrustrtion.Text = cResourceManager.LoadString("txtAvoidFrustrtion");
                btnUpgradeNow.Content = cResourceManager.LoadString("BtnUpgradeNow");
                Txt_NoQuestionsAsked.Text = cResourceManager.LoadString("Txt_NoQuestionsAsked");
                Txt_FullRefund.Text = cResourceManager.LoadString("Txt_FullRefund");
                Run inlines = new Run(cResourceManager.LoadString("txt_YouCanUpgrade"));
                Run run = new Run(cResourceManager.LoadString("lbl60daymoneyback"));
                Hyperlink hyperlink = new Hyperlink(inlines);
                hyperlink.Click -= UpgradeLink_Click;
                hyperlink.Click += UpgradeLink_Click;
                hyperlink.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#00A9FB");
                hyperlink.FontSize = 13.5;
                txtfreetrial.Inlines.Add(" ");
                txtfreetrial.Inlines.Add(hyperlink);
                txtfreetrial.Inlines.Add(run);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(ex.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void imgClose_MouseLeftButton(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in frmRecoverSuccessfully Control btnClose_Click Panel:" + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadLanguageStrings();
                SuccessFileName.Text = cGlobal.AutoEllipsisStringValue(ImgList.FileName, 10) + (ImgList.FileName.Length > 10 ? ImgList.FileExtension : "");
                SuccessFileName.ToolTip = ImgList.FileName;
                txtsucess.Text = string.Format(cResourceManager.LoadString("txtSucess")).ToLower();
                int countDown = cGlobal.CountDown;
                MainWindow.CleanMemory();
                cGlobal.IsRecoveryInProgress = false;
                if (countDown == 59)
                {
                    StartAutoCloseTimer();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in recover successfull window loaded event:- " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAutoCloseTimer()
        {
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(15.0)
            };
            dispatcherTimer.Tick += AutoCloseTimer_Tick;
            dispatcherTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoCloseTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Threading.DispatcherTimer dispatcherTimer = (System.Windows.Threading.DispatcherTimer)sender;
            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= AutoCloseTimer_Tick;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnUpgradeNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.FireBuyNowOrRenewLink("upgrade", null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in frm Photo Success Forms BuynowButtonclick:" + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpgradeLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.MainWindowReference.FireBuyNowOrRenewLink("PurchaseNowVSS", null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in MidSale click event:" + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    _ = e.ChangedButton;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in Window mouse down event :- " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void imgSmx_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkSmx) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception in frmRecoverySuccessFull smxImg mouse down event:- " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/photosrecovery;component/forms/frm_recoversuccesfully.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    Loaded += Window_Loaded;
                    MouseDown += Window_MouseDown;
                    break;
                case 2:
                    ((Image)target).MouseLeftButtonDown += imgClose_MouseLeftButton;
                    ((Image)target).MouseLeftButtonUp += imgClose_MouseLeftButton;
                    break;
                case 3:
                    SuccessFileName = (TextBlock)target;
                    break;
                case 4:
                    txtsucess = (TextBlock)target;
                    break;
                case 5:
                    txtfreetrial = (TextBlock)target;
                    break;
                case 6:
                    lblSuccessUpgrade = (TextBlock)target;
                    break;
                case 7:
                    ((Image)target).MouseLeftButtonDown += imgClose_MouseLeftButton;
                    ((Image)target).MouseLeftButtonUp += imgClose_MouseLeftButton;
                    break;
                case 8:
                    txtClickRecover = (TextBlock)target;
                    break;
                case 9:
                    ((Image)target).MouseLeftButtonDown += imgClose_MouseLeftButton;
                    ((Image)target).MouseLeftButtonUp += imgClose_MouseLeftButton;
                    break;
                case 10:
                    txtAutosche = (TextBlock)target;
                    break;
                case 11:
                    ((Image)target).MouseLeftButtonDown += imgClose_MouseLeftButton;
                    ((Image)target).MouseLeftButtonUp += imgClose_MouseLeftButton;
                    break;
                case 12:
                    txtLatestUpdate = (TextBlock)target;
                    break;
                case 13:
                    ((Image)target).MouseLeftButtonDown += imgClose_MouseLeftButton;
                    ((Image)target).MouseLeftButtonUp += imgClose_MouseLeftButton;
                    break;
                case 14:
                    txtAvoidFrustrtion = (TextBlock)target;
                    break;
                case 15:
                    btnUpgradeNow = (Button)target;
                    btnUpgradeNow.Click += btnUpgradeNow_Click;
                    break;
                case 16:
                    ((Image)target).MouseDown += imgSmx_MouseDown;
                    break;
                case 17:
                    Txt_NoQuestionsAsked = (TextBlock)target;
                    break;
                case 18:
                    Txt_FullRefund = (TextBlock)target;
                    break;
                case 19:
                    lblTimer = (TextBlock)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
