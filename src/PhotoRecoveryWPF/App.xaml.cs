using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Win32;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using Forms = System.Windows.Forms;
using PhotoRecovery.Forms;
using PhotoRecovery.Nags;
using PhotoRecovery.DataClasses.Helper.Utility;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public class App : Application, ISingleInstanceApp, IDisposable, System.Windows.Markup.IComponentConnector
    {
        #region Global Variable's

        private MainWindow window;
        [DllImport("User32.dll")]
        private static extern Boolean SetForegroundWindow(IntPtr handle);
        [DllImport("User32.dll")]
        private static extern Boolean ShowWindow(IntPtr handle, Int32 nCmdShow);

        private string _IsTimerText = "Timer";
        public string IsTimerText
        {
            get { return _IsTimerText; }
            set { _IsTimerText = value; }
        }

        #endregion
        #region //-------------------------- App --------------------------//
        public App()
        {
            try
            {
                //To sync this routed event on its current thread and the exception alert window
                this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

            }
            catch (Exception ex) { }
        }

        #endregion
        //--------------- Called first ---------------
        #region //-------------------------- Main --------------------------//
        [STAThread]
        public static void Main()
        {
            try
            {
                #region Last Resort Exception Logging
                System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
                //To catch exception from thread other than the application thread
                System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(WinFormExceptionHandler);
                //To catch exception from the remaining thread, that are executed within the application domain
                System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExecptionHandler);
                #endregion
                // After a language change win_Settings sets this flag and starts a new copy: the
                // new copy waits for the closing one before it claims the single instance.
                if (Convert.ToInt32(cGlobal.GetUserAppDataRegistryValue(StringTable.Get(45654), 0)) == 1)
                {
                    cGlobal.SetUserAppDataRegistryValue(StringTable.Get(45654), 0, RegistryValueKind.DWord);
                    Process self = Process.GetCurrentProcess();
                    foreach (Process process in Process.GetProcessesByName(self.ProcessName))
                    {
                        if (process.Id != self.Id)
                            process.WaitForExit(10000);
                    }
                }
                if (SingleInstance<App>.InitializeAsFirstInstance("PhotosRecovery"))
                {
                    var application = new App();
                    application.InitializeComponent();
                    application.Run();
                    SingleInstance<App>.Cleanup();
                }
                else
                {
                    Process current = Process.GetCurrentProcess();
                    foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                    {
                        if (process.Id != current.Id)
                        {
                            SetForegroundWindow(process.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while starting application : " + ex.Message);
                cUtils.WriteToFile("Error message while starting application : " + ex.StackTrace);
            }
        }

        private static void WinFormExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                Exception ex = null;
                ex = e.Exception;
                cUtils.WriteToFile("Error message while starting application : " + Convert.ToString(ex));
                StackTrace st = new StackTrace(ex, true);
                int lineNumber = st.GetFrame(0).GetFileLineNumber();// Line number where exception occured in c       
                cUtils.WriteToFile("Line Number : " + lineNumber);
                cUtils.WriteToFile("Stack Track Code : " + st);
                if (EventLog.SourceExists("GraphifyEventLog") == false)
                {
                    EventLog.CreateEventSource("GraphifyEventLog", "Graphify Errors");
                }

                EventLog appLog = new EventLog();
                appLog.Source = "GraphifyEventLog";
                appLog.WriteEntry(ex.Message + "\nTrace:" + ex.StackTrace);
            }
            catch (Exception logEx)
            {
                cUtils.WriteToFile("Error message while starting application : " + logEx.ToString());
            }
        }

        private static void ExecptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                cUtils.WriteToFile("Error message while starting application : " + ex.Message);
                cUtils.WriteToFile("Error message while starting application This exception causes the application to terminate : " + e.IsTerminating.ToString());
            }
            catch (Exception logEx)
            {
                cUtils.WriteToFile("Error message while starting application : " + logEx.Message);
            }
        }

        #endregion

        #region //-------------------------- nag_Show_MainWindow --------------------------//
        private bool nag_Show_MainWindow()
        {
            bool lShowNagWindow = false;
            try
            {
                foreach (System.Windows.Window objCurWindow in Current.Windows)
                {
                    if (cProgramVariableMethods.bIs25PerNag)
                    {
                        if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                        {
                            if (objCurWindow is win_25_Percentage_Nags)
                            {
                                NudgeWindow(objCurWindow);
                                cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                                lShowNagWindow = true;
                            }
                        }
                    }
                    if (cProgramVariableMethods.bIsStartUpNag)
                    {
                        if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                        {
                            if (objCurWindow is win_NagFirstShowList)
                            {
                                NudgeWindow(objCurWindow);
                                cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                                lShowNagWindow = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
            }
            return lShowNagWindow;
        }

        public void NudgeWindow(System.Windows.Window window)
        {
            try
            {
                Int32 MaximumOffSet = 9;
                Int32 MinimumOffSet = 1;
                Int32 inititalLeftCoordinate = (Int32)window.Left;
                Int32 inititalTopCoordinate = (Int32)window.Top;
                Int32 randomX;
                Int32 randomY;
                Random rand = new Random();
                for (int ctrl = 0; ctrl <= 520; ctrl++)
                {
                    // Pick a random offset between the Maximum and Minimum offset.
                    randomX = rand.Next(inititalLeftCoordinate + MinimumOffSet, inititalLeftCoordinate + MaximumOffSet);
                    // Apply the offset to the current x-coordinate.
                    window.Left = randomX;
                    // Now calculate a new random offset in the same fashion as above.
                    randomY = rand.Next(inititalTopCoordinate + MinimumOffSet, inititalTopCoordinate + MaximumOffSet);
                    // Apply the offset to the current y-coordinate.
                    window.Top = randomY;
                }
                //jam nudge the window at the end of the animation to prevent the window from becoming 
                // misposition on the screen
                window.Left = inititalLeftCoordinate;
                window.Top = inititalTopCoordinate;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
            }
        }

        #endregion

        #region //-------------------------- wkr_Nag_Show_MainWindow_RunWorkerCompleted --------------------------//
        private void wkr_Nag_Show_MainWindow_RunWorkerCompleted()
        {
            try
            {
                if (!nag_Show_MainWindow())
                {
                    BackgroundWorker wkrNugdeShowMW = new BackgroundWorker();
                    wkrNugdeShowMW.DoWork += new DoWorkEventHandler(wkrNugdeShowMW_DoWork);
                    wkrNugdeShowMW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wkrNugdeShowMW_RunWorkerCompleted);
                    wkrNugdeShowMW.Disposed += new EventHandler(wkrNugdeShowMW_Disposed);
                    wkrNugdeShowMW.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
            }
        }

        private void wkrNugdeShowMW_Disposed(object sender, EventArgs e)
        {
        }

        private void wkrNugdeShowMW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void wkrNugdeShowMW_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DataSource();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while loading recovered photos : " + ex.Message);
            }
        }
        #endregion

        #region //-------------------------- Open_MainWindow --------------------------//
        private void Open_MainWindow()
        {
            try
            {
                if (cProgramVariableMethods.bIsStartUpNag)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        window.f_RemoveSettingsBoxRunningApplication();
                        window.Hide();
                        window.f_RemoveMessageBoxRunningApplication();
                        window.f_RemoveCloseNagUSBRunningApplication();
                        window.ClearEffect(window);
                        window.Hide();
                        cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                        wkr_Nag_Show_MainWindow_RunWorkerCompleted();
                        cProgramVariableMethods.bIsCountNag = false;
                        if (cProgramVariableMethods.bIsPhotoRecoveryCompleted)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
            }
        }
        #endregion

        #region //-------------------------- Open_25PerMainWindow --------------------------//
        private void Open_25PerMainWindow()
        {
            try
            {
                if (cProgramVariableMethods.bIs25PerNag)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        window.f_RemoveSettingsBoxRunningApplication();
                        window.Hide();
                        window.f_RemoveMessageBoxRunningApplication();
                        window.f_RemoveCloseNagUSBRunningApplication();
                        window.ClearEffect(window);
                        window.Hide();
                        cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                        wkr_Nag_Show_MainWindow_RunWorkerCompleted();
                        if (cProgramVariableMethods.bIsPhotoRecoveryCompleted)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
            }
        }
        #endregion

        #region //-------------------------- App_Startup --------------------------//
        private void App_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                PresentationTraceSources.Refresh();
                PresentationTraceSources.DataBindingSource.Listeners.Add(new ConsoleTraceListener());
                PresentationTraceSources.DataBindingSource.Listeners.Add(new DebugTraceListener());
                PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
                //For catch the Unhendled Exception
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                //CommandLines passed when open files directly using PhotoRecovery
                string commandline = string.Empty;
                //------------------- For About Passing Command line ------------------------//
                for (var i = 0; i != e.Args.Length; i++)
                {
                    commandline = e.Args[i].ToLower();
                    if (commandline.ToLower() == "/auto".ToLower())
                    {
                        cProgramVariableMethods.bSilent = true;
                        cProgramVariableMethods.bComplete = true;
                        cProgramVariableMethods.bIsStartUp = true;
                        cProgramVariableMethods.bAutoLanuch = true;
                    }
                    if (commandline.ToLower() == "/auto/complete".ToLower())
                    {
                        cProgramVariableMethods.bSilent = true;
                        cProgramVariableMethods.bComplete = true;
                        cProgramVariableMethods.bIsStartUp = true;
                        cProgramVariableMethods.bAutoLanuch = true;
                    }
                    #region Normal Nag line code
                    if (commandline.ToLower() == "/win100first".ToLower())
                    {
                        cProgramVariableMethods.bIsStartUpNag = true;
                    }
                    #endregion
                    #region "Customized Scan Mode - Nag Cmd - 25%"
                    if (commandline.ToLower() == "/win25secondrun".ToLower() || commandline.ToLower() == "/win25thrirdforthrun".ToLower())
                    {
                        cProgramVariableMethods.bIs25PerNag = true;
                    }
                    #endregion
                    #region  "This is Customized Scan Mode orr Normal Scan Mode Cmd"
                    if (commandline.ToLower() == "/silent".ToLower())
                    {
                        cProgramVariableMethods.bSilent = true;
                    }
                    if (commandline.ToLower() == "/customizedscan".ToLower())
                    {
                        cProgramVariableMethods.bCustomizedScan = true;
                    }
                    if (commandline.StartsWith("/") && commandline.TrimEnd(':', '\\').Length == 2) // a drive ("/e", "/e:"), not a mode switch
                    {
                        cProgramVariableMethods.SeldriveName = commandline.Replace("/", "");
                    }
                    #endregion
                    #region PMND(Pop-Under Nag)Process
                    if (commandline.ToLower() == "/win25secondrun".ToLower())
                    {
                        cProgramVariableMethods.bIs25PerNag = true;
                    }
                    #endregion
                    if (commandline.ToLower() == "/startup_pm".ToLower())
                    {
                        cProgramVariableMethods.bIsStartup_PM = true;
                    }
                    cProgramVariableMethods.oIFscyF34.Add(commandline.ToLower());
                }
                cProgramVariableMethods.bIsPhotoRecoveryCompleted = false;
                cGlobal.oScanSettings.ShowGeneralSettings(); // the nag, tray and autostart choices below read the saved options
                window = new MainWindow();
                //To Bring Forward if already Running and try to Run again while Normal Scan as well as customised Mode
                Open_MainWindow();
                Open_25PerMainWindow();
                //If New TaskCreated later It should Open further Accroding to the Commend line Check
                if (cProgramVariableMethods.bIsPhotoRecoveryCompleted)
                {                    
                    return;
                }
                bool is_Runing_Mode_StartUpNag = false;
                if (cProgramVariableMethods.bIsStartUp)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        is_Runing_Mode_StartUpNag = true;
                    }
                }
                if (cProgramVariableMethods.oIFscyF34.Contains("/silent"))
                {
                    is_Runing_Mode_StartUpNag = true;
                }
                //------------------- For About Passing Command line ------------------------//
                #region //To Load Splash Screen quickly while doing load Process
                Stopwatch objSW = new Stopwatch();
                PhotoRecovery.Forms.SplashScreen splash = new PhotoRecovery.Forms.SplashScreen();
                if (cProgramVariableMethods.bIsStartup_PM)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        if (cGlobal.oScanSettings.AutoTrayNags == true)
                        {
                            window.Schedule_StartupNag(cConstantValuesDeclaration.cFileAssociation);
                            System.Windows.Forms.Application.Exit();
                            Environment.Exit(0); //To exit after Normal Process Completed
                        }
                    }
                }
                if (!is_Runing_Mode_StartUpNag)  // Commendline Related condition Added "is_Runing_Mode_StartUpNag"
                {
                    splash.Show();
                    objSW.Start();
                }
                //To Show a initialize the window object of MainWindow
                cProgramVariableMethods.IsRunningApplication = true;
                if (window == null)
                {
                    window = new MainWindow();
                }
                objSW.Stop();
                int ielapsedTime = 1500 - (int)objSW.ElapsedMilliseconds;
                if (ielapsedTime > 0)
                {
                    Thread.Sleep(ielapsedTime);
                }
                splash.Close();
                splash = null;
                #endregion
                //To Check Run As  StartUp in this version
                if (cProgramVariableMethods.bIsStartUp == true)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        if (window == null)
                        {
                            window = new MainWindow();
                        }
                        window.Schedule_StartupNag(cConstantValuesDeclaration.cFileAssociation);
                    }
                }
                else
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        //Created a Scheduler Logic to Create a Task in Scheduler while App Started And end the App
                        if (cProgramVariableMethods.bIsStartUp == false && cProgramVariableMethods.bIsStartUpAutoNags)
                        {
                            if (cGlobal.oScanSettings.AutoTrayNags == true)
                            {
                                if (window == null)
                                {
                                    window = new MainWindow();
                                }
                                window.Schedule_StartupNag(cConstantValuesDeclaration.cFileAssociation);
                                System.Windows.Forms.Application.Exit();
                                Environment.Exit(0); //To exit after Normal Process Completed
                            }
                        }
                    }
                    else
                    {
                        window.DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);
                    }
                }
                if (cProgramVariableMethods.bIsStartUp)
                {                    
                    window.Topmost = true;
                    window.WindowState = WindowState.Normal;
                    window.Show();
                    window.WindowState = WindowState.Normal;
                    window.Activate();
                    window.Topmost = false;
                    return;
                }
                else
                {
                    if (is_Runing_Mode_StartUpNag)   // Commendline Related condition Added "is_Runing_Mode_StartUpNag"
                    {
                        window.MinimizeAppToTray(false);
                    }
                    else
                    {
                        window.Topmost = true;
                        window.WindowState = WindowState.Normal;
                        window.Show();
                        window.WindowState = WindowState.Normal;
                        window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        window.Activate();
                        window.Topmost = false;
                    }
                }
                if (cProgramVariableMethods.bCustomizedScan && !window.IsLoaded)
                {
                    // A fresh start has no scan view and no drive yet: they exist once the window's
                    // Loaded work (f_InitComponent) and the layout after it, which picks the drive, have run.
                    window.Loaded += delegate { window.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(window.StartScanPR)); };
                    return;
                }
                if (cProgramVariableMethods.bCustomizedScan)
                {
                    window.StartScanPR();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while starting application : " + ex.Message);
            }
        }
        #endregion
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                cUtils.WriteToFile("Error message while starting application : " + e.Exception.Message);
                cUtils.WriteToFile("Error message while starting application : " + e.Exception.StackTrace);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while starting application : " + ex.Message);
            }
        }
        //------------ Occur if Have a any problem (unhandled exception) at the application lavel ---------------
        #region //-------------------------- CurrentDomain_UnhandledException --------------------------//
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var exceptionObject = e.ExceptionObject as Exception;
                cUtils.WriteToFile("Error message while CurrentDomain_UnhandledException : " + exceptionObject.Message);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while CurrentDomain_UnhandledException : " + ex.Message);
            }
        }

        #endregion

        //------------------ When a second instance is started ----------------
        #region //-------------------------- SignalExternalCommandLineArgs --------------------------//
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            try
            {
                // handle command line args of second instance
                for (int i = 0; i != args.Count; ++i)
                {
                    if (args[i].ToLower() == "/auto".ToLower())
                    {
                        cProgramVariableMethods.bSilent = true;
                        cProgramVariableMethods.bComplete = true;
                        cProgramVariableMethods.bIsStartUp = true;
                    }

                    #region Normal Nag line code
                    if (args[i].ToLower() == "/win100first".ToLower())
                    {
                        cProgramVariableMethods.bIsStartUpNag = true;
                    }
                    #endregion
                    #region "Customized _25Per_Nag"
                    if (args[i].ToLower() == "/win25secondrun".ToLower() || args[i].ToLower() == "/win25thrirdforthrun".ToLower())
                    {
                        cProgramVariableMethods.bIs25PerNag = true;
                    }
                    #endregion
                    #region "Customized AutoLaunch"
                    if (args[i].ToLower() == "/auto/complete".ToLower())
                    {
                        cProgramVariableMethods.bAutoLanuch = true;
                        cProgramVariableMethods.bComplete = true;
                        cProgramVariableMethods.bIsStartUp = true;
                        cProgramVariableMethods.bIs25PerNag = true;
                    }
                    #endregion
                    #region "File Path"
                    if (args[i].ToLower() == "/customizedscan".ToLower())
                    {
                        cProgramVariableMethods.bCustomizedScan = true;
                    }
                    if (args[i].ToLower().StartsWith("/") && args[i].TrimEnd(':', '\\').Length == 2)
                    {
                        cProgramVariableMethods.SeldriveName = args[i].ToLower().Replace("/", "");
                    }
                    #endregion
                    cProgramVariableMethods.oIFscyF34.Add(Convert.ToString(args[i]));
                }
                cProgramVariableMethods.bIsPhotoRecoveryCompleted = false;
                if (cProgramVariableMethods.bIs25PerNag)
                {
                    if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                    {
                        //To Bring Forward the Nags if Application in Minimized and Opened from the twice Click 
                        if (window == null)
                        {
                            window = new MainWindow();
                        }
                        window.f_RemoveSettingsBoxRunningApplication();
                        window.Hide();
                        window.f_RemoveMessageBoxRunningApplication();
                        window.f_RemoveCloseNagUSBRunningApplication();
                        window.ClearEffect(window);
                        window.Hide();

                        cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                        wkr_Nag_Show_MainWindow_RunWorkerCompleted();
                        if (cProgramVariableMethods.bIsPhotoRecoveryCompleted)
                            return false;
                        cProgramVariableMethods.bIs25PerNag = false;
                    }
                }
                if (cProgramVariableMethods.bIsStartUpNag)
                {
                    if (window.WindowState == WindowState.Minimized || window.WindowState == WindowState.Normal)
                    {
                        //To Bring Forward the Nags if Application in Minimized and Opened from the twice Click 
                        window.f_RemoveSettingsBoxRunningApplication();
                        window.Hide();
                        window.f_RemoveMessageBoxRunningApplication();
                        window.f_RemoveCloseNagUSBRunningApplication();
                        window.ClearEffect(window);
                        window.Hide();
                        wkr_Nag_Show_MainWindow_RunWorkerCompleted();
                        cProgramVariableMethods.bIsCountNag = false;
                        if (cProgramVariableMethods.bIsPhotoRecoveryCompleted)
                            return false;                        
                    }
                    else
                    {                        
                        window.DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);
                    }
                }
                if (cProgramVariableMethods.bCustomizedScan)
                {
                    window.StartScanPR();
                }
                try
                {
                    window.f_ScheduleStarted();
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile("Error message while  : " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while  : " + ex.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region //-------------------------- ReadImageBytes --------------------------//
        /// <summary>
        /// Reads the byte stream contained in the data reader and returns it as an array of bytes
        /// </summary>
        /// <param name="dbData">SQLiteDataReader containing image data that was recovered</param>
        /// <returns>Array of bytes encoding the image that was recovered</returns>
        private byte[] ReadImageBytes(System.Data.SQLite.SQLiteDataReader dbData)
        {

            int bufferSize = 2048;
            byte[] outby = null;
            try
            {
                Byte[] blob2Get = new byte[bufferSize];
                long retcount;
                long startIndex = 0;
                MemoryStream stream = new MemoryStream();
                try
                {
                    while ((retcount = dbData.GetBytes(8, startIndex, blob2Get, 0, blob2Get.Length)) > 0)
                    {//unable to read, for some specific photo
                        stream.Write(blob2Get, 0, (int)retcount);
                        startIndex += retcount;
                    }
                    outby = stream.ToArray();
                }
                finally
                {
                    if (stream != null)
                        stream.Dispose();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
            }
            return outby;

        }
        #endregion

        #region //-------------------------- DataSource() --------------------------//
        private void DataSource()
        {
            try
            {                
                // The results database the scan writes (cData.ResultsTableSql).
                string pathToDatabase = @"Data Source=" + System.IO.Path.Combine(cGlobal.getCommonAppDataApplicationPath(), "PhotoRecovery.db") + cConstantValuesDeclaration.cVersion3 + ";FailIfMissing=True;";
                cGlobal.TotalNoofRecoverImage = cGlobal.AvailableImageCount();
                int DsAvailData = 0;
                using (System.Data.SQLite.SQLiteConnection cnn = new System.Data.SQLite.SQLiteConnection(pathToDatabase))
                {

                    string cs = string.Empty;
                    cs = cConstantValuesDeclaration.eWK8JsuJ3BIexKv6G9h;
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(cs, cnn))
                    {
                        cnn.Open();
                        //Check Data
                        using (System.Data.SQLite.SQLiteDataReader sqlite_datareader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                        {
                            while (sqlite_datareader.Read())
                            {
                                cUtils.WriteToFile(string.Format("Item number..." + DsAvailData.ToString() + " Item Name ..{0} {1}", ((string)sqlite_datareader.GetString(2)).ToString(), "@1 Image Name"));

                                byte[] blob = null;
                                DateTime dt = default(DateTime);
                                string sAllFiles = string.Empty;
                                string s1 = string.Empty;

                                try
                                {
                                    System.GC.SuppressFinalize(this);
                                    try
                                    {
                                        decimal longValue = Convert.ToDecimal(sqlite_datareader.GetDecimal(5));
                                        dt = DateTime.FromFileTime(Convert.ToInt64(longValue));
                                        dt = DateTimeOffset.FromFileTime(Convert.ToInt64(longValue)).UtcDateTime;
                                    }
                                    catch (Exception ex)
                                    {
                                        dt = DateTime.Now;
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                                try
                                {
                                    try
                                    {
                                        blob = new byte[sqlite_datareader.GetBytes(8, 0, null, 0, int.MaxValue) - 1];
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    try
                                    {
                                        blob = ReadImageBytes(sqlite_datareader);
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            blob = ReadImageBytes(sqlite_datareader);
                                        }
                                        catch (Exception ex1)
                                        {
                                            blob = null;
                                        }
                                    }
                                    if (blob != null)
                                    {
                                        DataInitialize(sqlite_datareader, blob, dt);
                                    }
                                    else
                                    {
                                        DataInitialize(sqlite_datareader, blob, dt);
                                    }

                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                    }
                }
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new WorkUpdateUIDelegate(delegate()
                {
                    System.GC.SuppressFinalize(this);
                    this.LoadListView();
                }));
                cGlobal.AlLW74mt22 = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
            }
            // No results (or no results database): there is no nag to show, so the hidden nag
            // process ends as it does when the nag is declined.
            if (cGlobal.PRImageAvailableList.Count == 0)
            {
                Environment.Exit(0);
            }
        }

        private delegate void WorkUpdateUIDelegate();

        #endregion

        #region //-------------------------- LoadListView() --------------------------//
        public void LoadListView()
        {
            try
            {
                try
                {
                    if (cGlobal.PRImageAvailableList.Count > 0)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                        {
                            cGlobal.TotalNoofRecoverImage = cGlobal.AvailableImageCount();
                            cUtils.WriteToFile(string.Format("Background client work Progressbar while Scan Over"));
                            if (cGlobal.PRImageAvailableList.Count > 0)
                            {
                                Task.Run(() => LoadImages());
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
                }
                try
                {
                    Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        window.f_RemoveMessageBoxRunningApplication();
                    }));
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
            }
        }
        #endregion

        private void LoadImages()
        {
            try
            {
                cUtils.WriteToFile(string.Format("LoadImages()"));
                cGlobal.PRImageAvailableList.ToList().ForEach(s => s.IsBackgroundProcess = "Transparent");
                    
                int sregi = 0;

               
                sregi = 0;
                foreach (PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList lst in cGlobal.PRImageAvailableList.ToList())
                {
                    cGlobal.wB2WkK6FsL = true;
                    System.GC.Collect();
                    try
                    {
                        cGlobal.isRecoveredPhotos = true;
                        System.Windows.Media.ImageSource Images_Data = null;
                        System.Drawing.Bitmap bmap = null;
                        System.Drawing.Image imgByte = null;
                        //COPY ACTUAL IMAGE DATA
                        switch (lst.FileExtension.ToLower())
                        {
                            #region
                            case ".jpeg":
                            case ".jpg":
                            case ".png":
                            case ".bmp":
                            case ".gif":
                            case ".mp4":
                            case ".mov":                            
                                imgByte = ImageLoader.GetImageOut(lst.imageBytes);                                

                                if (imgByte == null)
                                {
                                    cGlobal.isRecoveredPhotos = false;
                                    imgByte = ImageLoader.OnLoadBigEndianImage(lst.imageBytes);
                                }
                                if (imgByte == null)
                                {
                                    cGlobal.isRecoveredPhotos = false;
                                    imgByte = ImageLoader.getHydratePreview(lst.imageBytes);
                                }

                                #region "Bitmap - Process"
                                // Add Try catch for image Data View - action While Processing- Crash in Bitmap
                                try
                                {

                                    try
                                    {                                        
                                        MemoryStream sd = new MemoryStream(lst.imageBytes);
                                        bmap = new System.Drawing.Bitmap(sd);
                                        Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(bmap, lst.FileName.ToString());                                        
                                        sd.Close();
                                        sd.Dispose();
                                        sd = null;

                                    }
                                    catch (System.OutOfMemoryException oex)
                                    {
                                        cGlobal.isRecoveredPhotos = false;
                                    }

                                    catch (Exception ex)
                                    {
                                        if (Images_Data == null)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                        }
                                    }
                                    if (Images_Data == null)
                                    {
                                        try
                                        {
                                            using (MemoryStream sd = new MemoryStream(lst.imageBytes))
                                            {
                                                bmap = new System.Drawing.Bitmap(sd);
                                                Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(bmap, lst.FileName.ToString());
                                                
                                                if (Images_Data == null)
                                                {
                                                    cGlobal.isRecoveredPhotos = false;
                                                    Images_Data = PhotoRecovery.DataClasses.Helper.Utility.ImagingConversion.Convert(bmap);
                                                }
                                                else
                                                {
                                                    cGlobal.isRecoveredPhotos = true;
                                                }
                                                sd.Close();
                                                sd.Dispose();
                                            }
                                            
                                        }
                                        //Catch with out memory exception scenario
                                        catch (System.OutOfMemoryException oex)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            System.GC.Collect();
                                            System.GC.WaitForPendingFinalizers();
                                            System.GC.Collect();
                                        }
                                        catch (Exception ex)
                                        {
                                            System.GC.Collect();
                                            System.GC.WaitForPendingFinalizers();
                                            System.GC.Collect();
                                        }
                                    }
                                    BitmapSource objImgSrc = ImageLoader.GetBitmapImage(lst.imageBytes);
                                    if (Images_Data == null)
                                    { Images_Data = objImgSrc; }
                                    //COPY ACTUAL IMAGE DATA
                                    bmap = (System.Drawing.Bitmap)imgByte;
                                    if (bmap == null)
                                    {
                                        try
                                        {
                                            string tmpfn = System.Convert.ToString(lst.FileName);

                                            uint fnum = 0;
                                            fnum = System.Convert.ToUInt32(lst.PhotoID);

                                            string fn = "";
                                            fn = tmpfn;
                                            string mytemppath = System.IO.Directory.GetCurrentDirectory() + "\\" + fn;
                                            char[] destination = mytemppath.ToCharArray();
                                            window.Undelete_RecoverFile(window.mUndelete, fnum, destination);
                                            byte[] imasge = System.IO.File.ReadAllBytes(mytemppath);
                                            imgByte = ImageLoader.OnLoadBigEndianImage(imasge);
                                            bmap = (System.Drawing.Bitmap)imgByte;
                                            try
                                            {
                                                if (bmap == null)
                                                {
                                                    bmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(mytemppath, true);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                            try
                                            {
                                                if (System.IO.File.Exists(mytemppath)) { try { System.IO.File.Delete(mytemppath); } catch (Exception ex) { } }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                            objImgSrc = ImageLoader.GetBitmapImage(imasge);
                                            Images_Data = objImgSrc;
                                            objImgSrc = null;                                            
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    //--------------------------Mp4 Files-------------------------------------------------
                                    try
                                    {
                                        if (Images_Data == null)
                                        {
                                            Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                        }
                                        if (Images_Data == null)
                                        {
                                            var converter = new System.Windows.Media.ImageSourceConverter();
                                            var image = (BitmapSource)converter.ConvertFrom(lst.imageBytes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    if (Images_Data == null)
                                    {
                                        Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(imgByte,lst.FileName);
                                        if (Images_Data == null)
                                        {
                                            Images_Data = PhotoRecovery.DataClasses.Helper.Utility.ImagingConversion.Convert(imgByte);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    if (Images_Data == null)
                                    {
                                        Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                    }
                                }
                                #endregion

                                if (Images_Data == null)
                                {
                                    Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                }
                                if (Images_Data == null)
                                {
                                    try
                                    {
                                        Images_Data = new BitmapImage(new Uri("/PhotosRecovery;component/Images/No_Preview.png", UriKind.Relative));
                                        Images_Data.Freeze();
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        Images_Data = new BitmapImage(new Uri("/PhotosRecovery;component/Images/No_Preview.png", UriKind.Relative));
                                        Images_Data.Freeze();
                                    }
                                }
                                //Delete Tmp Files
                                try
                                {
                                    if (System.IO.File.Exists(lst.FileName)) { System.IO.File.Delete(lst.FileName); }
                                }
                                catch (Exception ex)
                                {
                                }
                                #region 
                                if (bmap != null)
                                {
                                    if (!ReferenceEquals(bmap, imgByte)) { bmap.Dispose(); }
                                    bmap = null;
                                }
                                #endregion
                                #region Remove DS (GetString(1) from grid Grid1
                                //     Sorting DS Code                               
                                try
                                {
                                    if (imgByte != null)
                                    {
                                        if (Images_Data != null)
                                        {
                                            int iBitmapHeight = ((BitmapSource)((Images_Data))).PixelHeight;
                                            int iBitmapWidth = ((BitmapSource)((Images_Data))).PixelWidth;
                                            if (iBitmapHeight == 106 && iBitmapWidth == 156 || iBitmapHeight == 109 && iBitmapWidth == 158)
                                            {
                                                cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                                {
                                                    s.ImageData = imgByte;
                                                    s.Images = Images_Data;
                                                    s.IsSucess = false;
                                                    s.Height = "Not Previewed";
                                                    s.Width = "Not Previewed";
                                                    s.HeigntWidth = "Not Previewed";
                                                    s.IsProcessing = cResourceManager.LoadString("cBadFileCorrupt1");
                                                    s.IsRecoveryPossible = cResourceManager.LoadString("cBadFileCorrupt2");
                                                    s.MarginSet = new Thickness(10, 20, 0, 0);
                                                    s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(cConstantValuesDeclaration.cc2d6Va1CiFhcC1tO53 + 0xffffff + "");
                                                    s.IsProcessPart = true;
                                                });
                                            }
                                            else {
                                                cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                                {
                                                    s.ImageData = imgByte;
                                                    s.Images = Images_Data;
                                                    s.HeigntWidth = ((BitmapSource)(Images_Data)).PixelWidth + " x " + ((BitmapSource)(Images_Data)).PixelHeight;
                                                    s.Height = ((BitmapSource)(Images_Data)).PixelHeight.ToString();
                                                    s.Width = ((BitmapSource)(Images_Data)).PixelWidth.ToString();
                                                    s.IsSucess = cGlobal.isRecoveredPhotos;
                                                    s.IsProcessing = "";
                                                    s.IsRecoveryPossible = "";
                                                    s.IsNoPreviewAvailable = "";
                                                    s.IsProcessPart = true;
                                                    s.IsSucess = true;
                                                });
                                            }
                                        }
                                        else
                                        {
                                            cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                            {
                                                s.ImageData = imgByte;
                                                s.Images = Images_Data;
                                                s.IsSucess = false;
                                                s.Height = "Not Previewed";
                                                s.Width = "Not Previewed";
                                                s.HeigntWidth = "Not Previewed";
                                                s.IsProcessing = cResourceManager.LoadString("cBadFileCorrupt1");
                                                s.IsRecoveryPossible = cResourceManager.LoadString("cBadFileCorrupt2");
                                                s.MarginSet = new Thickness(10, 20, 0, 0);
                                                s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(cConstantValuesDeclaration.cc2d6Va1CiFhcC1tO53 + 0xffffff + "");
                                                s.IsProcessPart = true;
                                            });
                                        }
                                    }
                                    else {
                                        cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                        {
                                            //Thumbnail 1
                                            s.ImageData = imgByte;
                                            s.Images = Images_Data;
                                            s.IsSucess = false;
                                            s.Height = "Not Previewed";
                                            s.Width = "Not Previewed";
                                            s.HeigntWidth = "Not Previewed";
                                            s.IsProcessing = cResourceManager.LoadString("cBadFileCorrupt1");
                                            s.IsRecoveryPossible = cResourceManager.LoadString("cBadFileCorrupt2");
                                            s.MarginSet = new Thickness(10, 20, 0, 0);
                                            s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(cConstantValuesDeclaration.cc2d6Va1CiFhcC1tO53 + 0xffffff + "");
                                            s.IsProcessPart = true;
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Images_Data = new BitmapImage(new Uri("/PhotosRecovery;component/Images/No_Preview.png", UriKind.Relative));
                                    Images_Data.Freeze();
                                    cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        //Thumbnail 1
                                        s.ImageData = imgByte;
                                        s.IsSucess = false;
                                        s.Images = Images_Data;
                                        s.Height = "Not Previewed";
                                        s.Width = "Not Previewed";
                                        s.HeigntWidth = "Not Previewed";
                                        s.IsProcessing = cResourceManager.LoadString("cBadFileCorrupt1");
                                        s.IsRecoveryPossible = cResourceManager.LoadString("cBadFileCorrupt2");
                                        s.MarginSet = new Thickness(10, 20, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(cConstantValuesDeclaration.cc2d6Va1CiFhcC1tO53 + 0xffffff + "");
                                        s.IsProcessPart = true;
                                    });
                                }                                
                                #endregion
                                if (Images_Data != null) { Images_Data = null; }
                                if (imgByte != null) { imgByte = null; }
                                break;
                            #endregion

                            default:
                                object img_default = Application.Current.TryFindResource("cNoPreivew");
                                PngBitmapEncoder encoder = new PngBitmapEncoder();
                                encoder.Frames.Add(BitmapFrame.Create((BitmapImage)img_default));
                                MemoryStream stream = new MemoryStream();
                                encoder.Save(stream);
                                stream.Flush();
                                stream.Position = 0;
                                bmap = new System.Drawing.Bitmap(stream);
                                if (bmap != null)
                                {
                                    cGlobal.PRImageAvailableList.ToList().Where(s => s.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = bmap;
                                        s.Images = (BitmapImage)img_default;
                                        s.IsSucess = false;
                                        s.Height = "Not Previewed";
                                        s.Width = "Not Previewed";
                                        s.HeigntWidth = "Not Previewed";
                                        s.IsProcessing = cResourceManager.LoadString("cBadFileCorrupt1");
                                        s.IsRecoveryPossible = cResourceManager.LoadString("cBadFileCorrupt2");
                                        s.MarginSet = new Thickness(10, 20, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(cConstantValuesDeclaration.cc2d6Va1CiFhcC1tO53 + 0xffffff + "");
                                        s.IsProcessPart = true;
                                    });
                                }
                                if (stream != null)
                                {
                                    stream.Dispose();
                                    stream = null;
                                }
                                img_default = null;
                                break;
                        }
                    }
                    catch (Exception ex) { }
                    sregi++;
                }

                cGlobal.PRImageAvailableList.ToList().ForEach(s => s.IsChecked = true);

                #region Hide window3 if Nag Condition Satisfy
                try
                {
                    if (window == null)
                    {
                        window = new MainWindow();
                    }
                    if (cProgramVariableMethods.bIsStartUpNag)
                    {
                        if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                        {
                            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                            {
                                window.f_RemoveSettingsBoxRunningApplication();
                                window.Hide();
                                window.f_RemoveMessageBoxRunningApplication();
                                window.f_RemoveCloseNagUSBRunningApplication();
                                window.ClearEffect(window);
                                window.Hide();

                                var msgBox = window.ShowTrayStartupNag();
                                if (msgBox == MessageBoxResult.Yes)
                                {
                                    cProgramVariableMethods.bIsStartUpNag = false;
                                    if (window == null)
                                    {
                                        window = new MainWindow();
                                    }
                                    window.FireBuyNowOrRenewLink("Buynow", null);
                                    window.WindowState = WindowState.Normal;
                                    window.Topmost = true;
                                    window.Show();
                                    window.WindowState = WindowState.Normal;
                                    window.Activate();
                                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                                    window.Topmost = false;
                                    window.Reg_Click(null, null);
                                    window.WindowState = WindowState.Normal;
                                    cProgramVariableMethods.bIsStartUpNag = false;
                                }
                                else
                                {
                                    System.Windows.Forms.Application.Exit();
                                    Environment.Exit(0);
                                    cProgramVariableMethods.bIsStartUpNag = false;
                                    cProgramVariableMethods.bIs25PerNag = false;
                                    cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                                }
                            }));
                        }
                    }
                    if (cProgramVariableMethods.bIs25PerNag)
                    {
                        if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                        {
                            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                            {
                                window.f_RemoveSettingsBoxRunningApplication();
                                window.Hide();
                                window.f_RemoveMessageBoxRunningApplication();
                                window.f_RemoveCloseNagUSBRunningApplication();
                                window.ClearEffect(window);
                                window.Hide();
                                var msgBox = window.Show25PerTrayNag();
                                if (msgBox == MessageBoxResult.Yes)
                                {
                                    cProgramVariableMethods.bIs25PerNag = false;
                                    if (window == null)
                                    {
                                        window = new MainWindow();
                                    }
                                    window.WindowState = WindowState.Normal;
                                    window.Topmost = true;
                                    window.WindowState = WindowState.Normal;
                                    window.Show();
                                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                                    window.Activate();
                                    window.Topmost = false;
                                    window.Reg_Click(null, null);
                                    window.WindowState = WindowState.Normal;
                                }
                                else
                                {
                                    System.Windows.Forms.Application.Exit();
                                    Environment.Exit(0);
                                    cProgramVariableMethods.bIs25PerNag = false;
                                    cProgramVariableMethods.bIsStartUpNag = false;
                                    cProgramVariableMethods.bIsPhotoRecoveryCompleted = true;
                                }
                            }));
                        }
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
                }
                #endregion
            }


            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
            }
        }

        //----------------- To Add Details to cGlobal.PRImageAvailableList while reading the DataObject ---------
        #region //--------DataInitialize-------///
        private void DataInitialize(System.Data.SQLite.SQLiteDataReader sqlite_datareader, byte[] blob, DateTime dt)
        {
            bool valIsCheckDone = false;
            bool valIsCheckDone1 = true;
            try
            {
                System.GC.Collect();                
                try
                {
                    try
                    {
                        object img_default = Application.Current.TryFindResource("cNoPreivew");
                        PngBitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create((BitmapImage)img_default));
                        MemoryStream stream = new MemoryStream();
                        encoder.Save(stream);
                        stream.Flush();
                        stream.Position = 0;
                        System.Drawing.Bitmap bmap = new System.Drawing.Bitmap(stream);
                        //COPY ACTUAL IMAGE DATA
                        if (bmap != null)
                        {
                            var imageList = cGlobal.PRImageAvailableList;
                            PhotoRecoveryImageList item = new PhotoRecoveryImageList()
                            {
                                IsChecked = valIsCheckDone,
                                IsRecovered = "Red",
                                MarginSet = new Thickness(10, 20, 0, 0),
                                ForgColor = System.Windows.Media.Colors.White,
                                IsProcessing = cResourceManager.LoadString("cDefaultLV"),
                                IsNoPreviewAvailable = "",
                                IsRecoveryPossible = "",
                                IsRegister = cGlobal.cRegDetails.IsRegistered,
                                IsChkActive = valIsCheckDone,
                                IsRecoverActive = valIsCheckDone1,
                                imageBytes = blob,
                                ShowFileName = cGlobal.AutoEllipsisStringValueView(System.IO.Path.GetFileNameWithoutExtension(((string)sqlite_datareader.GetString(2)))) + "." + ((string)sqlite_datareader.GetString(4)).ToString(),
                                ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(System.IO.Path.GetFileNameWithoutExtension(((string)sqlite_datareader.GetString(2)))) + "." + ((string)sqlite_datareader.GetString(4)).ToString(),
                                FileName = ((string)sqlite_datareader.GetString(2)).ToString(),
                                FileSize = Convert.ToDouble(sqlite_datareader.GetDouble(3)),
                                OrginalFileName =  cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(((string)sqlite_datareader.GetString(2))),10) + "." + ((string)sqlite_datareader.GetString(4)).ToString(),
                                CreatedDate = Convert.ToInt64(sqlite_datareader.GetInt64(6)).ToString(),
                                PhotoID = Convert.ToInt32(sqlite_datareader.GetInt64(1)),
                                id = Convert.ToInt32(sqlite_datareader.GetInt64(0)),
                                FileExtension = "." + ((string)sqlite_datareader.GetString(4)).ToString(),
                                ModifiedDate = sqlite_datareader.GetInt64(5).ToString(),
                                AccessedDate = sqlite_datareader.GetInt64(6).ToString(),
                                ImageData = bmap,
                                Images = (BitmapImage)img_default,
                                HeigntWidth = "Not Previewed",
                                Width = "Not Previewed",
                                Height = "Not Previewed",
                                Win_Width = 750,
                                Win_Height = 500,
                                IsProcessPart = false,
                                FileLength = ((string)sqlite_datareader.GetString(2)).ToString().Length,
                                IsSucess = false,
                                IsExpired = cGlobal.cRegDetails.IsExpired,
                                CDate = dt.ToString("d") + " , " + dt.ToShortTimeString() + " , " + "(" + dt.ToString("O"),
                                PImageSize = cProgramVariableMethods.StrFormatByteSize(Convert.ToInt64(sqlite_datareader.GetDouble(3))),
                                Location = ((string)sqlite_datareader.GetString(9)).ToString(),
                            };
                            imageList.Add(item);
                        }
                        if (encoder != null) { encoder = null; }
                        if (stream != null) { stream.Dispose(); stream = null; }
                        if (img_default != null) { img_default = null; }
                        if (bmap != null) { bmap = null; }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                catch (Exception ex)
                {
                }
                #region Check Cache and Thumb Size
                if (blob != null) { blob = null; }
                #region End Here the While
                if (sqlite_datareader != null) { sqlite_datareader = null; }
                #endregion
                #endregion
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} canceled due to exception : {1} ", this.GetType(), ex.Message));
            }
            if (sqlite_datareader != null) { sqlite_datareader = null; }
            System.GC.Collect();
        }
        #endregion
        public bool DoHandle { get; set; }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                // Without DoHandle, Handled keeps what the constructor's handler set.
                if (DoHandle)
                {
                    cUtils.WriteToFile("Error message while handling dispatcher exception : " + e.Exception.Message);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error message while handling dispatcher exception : " + ex.Message);
            }
        }

        #region //-------------------------- Dispose() --------------------------// 
        private void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        //----------To End THe Process Running Applcation -------------
        protected override void OnExit(ExitEventArgs e)
        {
            Dispose();            
            base.OnExit(e);
        }
        #endregion

        #region  //-------------------------- InitializeComponent --------------------------//
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            this.Startup += new System.Windows.StartupEventHandler(this.App_Startup);
            //------Last Resort  Exception Logging---------
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Application_DispatcherUnhandledException);
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PhotosRecovery;component/app.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
        bool _contentLoaded;
        #endregion
        #region "Controls"
        int _hookMessageId = 0;

        IntPtr HwndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            if (msg == _hookMessageId)
            {
                if (this.MainWindow.WindowState == WindowState.Minimized)
                {
                    this.MainWindow.WindowState = WindowState.Normal;
                }
                var topmost = this.MainWindow.Topmost;
                this.MainWindow.Topmost = true;
                this.MainWindow.Topmost = topmost;
            }

            return IntPtr.Zero;
        }
        #endregion

        public class DebugTraceListener : TraceListener
        {
            public override void Write(string message)
            {
                cUtils.WriteToFile("Trace message : " + message);
            }

            public override void WriteLine(string message)
            {
                cUtils.WriteToFile("Error message while  : " + message);
            }
        }
    }
}
