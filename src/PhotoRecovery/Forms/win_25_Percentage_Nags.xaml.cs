using PhotoRecoveryWPF;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.ComponentModel;
using System.Windows.Media.Animation;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Timers;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for win_25_Percentage_Nags.xaml
    /// </summary>
    public partial class win_25_Percentage_Nags : Window
    {
        Timer Songtimer1 = new Timer();

        public MessageBoxResult oDialogResult = MessageBoxResult.No;

        public win_25_Percentage_Nags()
        {
            InitializeComponent();
            LoadStringsFromIni();

        }

        // Loads the string from ini
        public void LoadStringsFromIni()
        {
            try
            {
                this.btnSearchPhoto.Content = cResourceManager.LoadString("STR_MW_Srearch_Files");
                this.tbCaption.Text = cResourceManager.LoadString("STR_MW_PreviewSelectedFilesBeforeRecovery");
                // All three counters are formatted from the same cGlobal.AvailableImageCount() value, so
                // they show the same number.
                this.tbHeading.Text = String.Format(cResourceManager.LoadString("STR_MW_RecoverImageCounter"), cGlobal.AvailableImageCount());
                this.tbDescription.Text = String.Format(cResourceManager.LoadString("STR_MW_RecoverCounter"), cGlobal.AvailableImageCount());

                this.tbTotalCount.Text = String.Format(cResourceManager.LoadString("STR_MW_Recover_Counter"), cGlobal.AvailableImageCount());
                this.btnClose.ToolTip = cResourceManager.LoadString("STR_MW_Close");
            }

            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error-> {0} Message->{1}", this, ex.Message));
            }
        }//eof

        // Loads the data
        public void LoadData()
        {
            try
            {

                // The worker only queues work back onto the UI thread, because LoadFirstImage and
                // StartListLoading touch controls.
                BackgroundWorker bkw = new BackgroundWorker();
                bkw.DoWork += new DoWorkEventHandler(bkw_DoWork);
                bkw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkw_RunWorkerCompleted);
                bkw.Disposed += new EventHandler(bkw_Disposed);

                bkw.RunWorkerAsync();
            }//eof try
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error-> {0} Message->{1}", this, ex.Message));
            }

        }//eof


        // Shows the image at the given index
        private void ShowImage(int index)
        {
            try
            {

                // The lambda runs later on the UI thread, so index is read against the list as it
                // is at that point.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (InvokeDelegate)delegate()
                {
                    // An index past the end falls back to the first image. That fallback still
                    // throws if the list is empty, and the throw happens on the dispatcher,
                    // outside this try block.
                    if (index < cGlobal.PRImageAvailableList.Count)
                    {
                        imgPath.Source = cGlobal.PRImageAvailableList[index].Images;
                    }
                    else
                    {
                        imgPath.Source = cGlobal.PRImageAvailableList[0].Images;
                    }

                });//eof dispatcher

            }//eof try
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error -> {0} Message->{1}", this, ex.Message));
            }//eof catch
        }//eof method


        // Loads the list view with Slider
        public void LoadListView()
        {
            try
            {

                try
                {
                    if (cGlobal.PRImageAvailableList.Count > 0)
                    {
                        // The count is checked again inside the dispatcher call, because the list
                        // may change between the outer check and this one.
                        this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                            {
                                cGlobal.TotalNoofRecoverImage = cGlobal.AvailableImageCount();
                                if (cGlobal.PRImageAvailableList.Count > 0)
                                {
                                    MainWindow.UiInvoke(StartPreview);
                                }
                            })); //eof Dispatcher
                    }
                 

                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("Error-> {0} Message->{1}", this, ex.Message));

                }


                try
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                         {

                             // Runs whether or not any images were found.
                             MainWindow.MainWindowReference.f_RemoveMessageBoxRunningApplication();

                         }));//eof Dispatcher.Invoke
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("Error-> {0}, Message->{1}", this, ex.Message));
                }
            }//eof try
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error -> {0} Message->{1}", this, ex.Message));
            }//eof catch

        }//eof method

        // method is handling the dispose event from background process
        void bkw_Disposed(object sender, EventArgs e)
        {
        }//eof method

        // methos is handling the complete background process
        void bkw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }//eof method


        // Timer event 
        void myNewTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Do this on the UI thread, otherwise you'd get an exception
            try
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the slide change
                // has to be marshalled to the UI thread.
                this.Dispatcher.Invoke(new Action(ShowNextPreview), new object[0]);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error -> {0} Message->{1}", this, ex.Message));
            }
        }
        // Back ground process
        void bkw_DoWork(object sender, DoWorkEventArgs e)
        {
            // LoadFirstImage indexes element 0 and throws on an empty list. Nothing in DoWork
            // catches that.
            MainWindow.UiInvoke(LoadFirstImage);
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (InvokeDelegate)delegate()
                {
                    StartListLoading();

                });//eof dispatcher
            // This flag is cleared on the worker thread, without waiting for the queued UI work to
            // finish.
            cGlobal.AlLW74mt22 = false;
        }//eof mehtod


        //method is handling the window load event
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var workingArea = SystemParameters.WorkArea;

                // Docks the window in the bottom-right corner of the work area, so the taskbar
                // never covers it. The extra minus one keeps its edge one pixel inside the work
                // area.
                this.Top = workingArea.Height - this.Height + workingArea.Top -1;
                this.Left = workingArea.Width - this.Width + workingArea.Left - 1;
                this.Topmost = true;
                // The slider runs from 0 to the list count, one step past the last index. With an
                // empty list the maximum becomes 0.
                Slider.Maximum = cGlobal.PRImageAvailableList.Count;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error -> {0} Message->{1}", this, ex.Message));
            }
        }//eof method

        //method is handling the key down evernt of the window
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }//eof method


        //method is handling the mouse left button event of the window
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }//eof method

        //method is handling the mouse leave evernt of the window
        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
        }//eof method

        //method is handling the preview mouse left button event of window
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        { 
        }//eof method


        // stops the slideshow timer when the window closes
        protected override void OnClosed(EventArgs e)
        {
            Songtimer1.Stop();
            Songtimer1.Elapsed -= myNewTimer_Elapsed;
            Songtimer1.Dispose();
            base.OnClosed(e);
        }//eof method

        //method is handling the close button click event
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }//eof method
       
        //method is handling the tool tip event of the button Close
        private void btnClose_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
           
        }//eof method
        
       

        //method is handling the button Search Photo click event
        private void btnSearchPhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(PhotoRecoveryWPF.cProgramVariableMethods.combineUrlForIPBuild(cEnums.COMPANY_URL.BUY_NOW, null, "BUYNOW", false, false)) { UseShellExecute = true });
                // Only a successful Process.Start reaches this line, so Yes means the purchase
                // page was opened.
                oDialogResult = MessageBoxResult.Yes;
                this.Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Already Searching is happening - " + ex.Message);
            }   //eof catch

        }//eof method
        
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Going back from the first image wraps to the last one. With an empty list this
                // selects -1.
                if (selected == 0)
                {
                    selected = cGlobal.PRImageAvailableList.Count - 1;
                    ShowImage(selected);
                }
                else
                {
                    selected -= 1;
                    ShowImage(selected);
                }
                // Moves the slider to match selected so that the next click continues from the
                // shown image.
                Slider.Value = (double)selected;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile((string.Format("Error- > {0}-{1}", this, ex.Message)));

            }//eof catch
        }//eof method

        //method is handling the button Next click event
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.UiInvoke(ShowNextImage);

            }//eof try
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("Error ->{0}-{1}", this, ex.Message));
            }//eof catch
        }//eof method
        
        //Slider event
        private void Slider_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }//eof method


        string Astring;
        static string[] Keywords = { "Monsoon" };
        /// <summary>
        /// This field is static, so every instance of this window shares one position.
        /// </summary>
        public static int selected = 0;
        private int ChangeImageStates;
        /// <summary>
        /// automated silde changeing preogram
        /// </summary>

        private int nextImage = 0;
        /// <summary>
        /// automated slide changing program
        /// </summary>

        private int currentImage = 0;
        private static bool isclick = false;

        // next button logic

        void ShowNextImage()
        {
            // Slider.Value is clamped to Maximum. LoadFirstImage sets Maximum to Count, so one
            // step past the last index is reachable, and that triggers the wrap below.
            // Window_Loaded sets the same Maximum, so the wrap still happens.
            Slider.Value = Slider.Value + 1;
            selected = Convert.ToInt32(Slider.Value);
            isclick = true;
            // Wraps to the first image and replays the fade-in. Example: with 5 images, a value of
            // 5 resets to 0.
            if (selected >= cGlobal.PRImageAvailableList.Count)
            {
                selected = 0;
                Slider.Value = 0;
                ShowImage(selected);
                // Names the fade-in storyboard in the window resources. ChangeImageStates is never
                // assigned, so it stays 0 and always picks the single entry.
                Astring = Keywords[ChangeImageStates].ToString();
                (this.Resources[string.Format("{0}", Astring.ToString())] as Storyboard).Begin(imgPath);
                return;
            }
            ShowImage(selected);
        }//eof method

        // method is handling the teimer tick event to give the preveiw image
        void ShowNextPreview()
        {
            currentImage = (currentImage + 1) % 2; /* possible values: 0, 1 */
            // Throws DivideByZeroException if the list is empty.
            nextImage = (nextImage + 1) % cGlobal.PRImageAvailableList.Count;
            
            // The timer advances the slideshow through the same path as the Next button.
            btnNext_Click(null, null);
        }


        // method is logic for loading the image in the show images
       void StartPreview()
        {
            Slider.Value = 0;
            imgPath.Source = cGlobal.PRImageAvailableList[0].Images;
            // Iterates over a ToList() snapshot, so the loop does not depend on the list staying
            // unchanged while the items are updated.
            cGlobal.PRImageAvailableList.ToList().ForEach(s =>
            {
                s.IsChecked = true;
            });

            try
            {
                cGlobal.PRImageList.ToList().ForEach(s =>
                {
                    s.IsBackgroundProcess = "Already_Registered";
                });

                #region Timer

                // Each call to StartPreview adds another Elapsed handler. Repeated calls would
                // advance several slides per tick.
                Songtimer1.Elapsed += new System.Timers.ElapsedEventHandler(myNewTimer_Elapsed);
                // 15000 ms gives one slide every 15 seconds.
                Songtimer1.Interval = 15000;
                Songtimer1.Enabled = true;
                Songtimer1.Start();

                #endregion
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error-> {0} Message->{1}", this, ex.Message));
            }
        }//eof method

        // method shows the first image and sets the slider range
        void LoadFirstImage()
        {
            imgPath.Source = cGlobal.PRImageAvailableList[0].Images;
            // Sets Maximum to Count rather than Count - 1, which lets ShowNextImage detect when it
            // has run past the end.
            Slider.Maximum = cGlobal.PRImageAvailableList.Count;
        }//eof method

        // method suppresses finalization and loads the list view
        void StartListLoading()
        {
            // Finalization is suppressed for this window before the list view loads.
            GC.SuppressFinalize(this);
            LoadListView();
        }//eof method

        // method is a delegate
        private delegate void InvokeDelegate();
    }
}
