/*
 * Event handlers and helpers for the main window's recovered-file options and product result
 * loading. LoadProductResults is reached either by queuing it on the window's dispatcher or by
 * running it from a BackgroundWorker, whose completion copies MainViewModel.products into
 * PRImageList. Several handlers clear the shared cGlobal.AllLoad flag.
 */
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Win32;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DummySubmitData()
        {
            // Cancels a pending abort on the current thread; an abort exception is logged with a
            // fixed message, and any other exception is logged with this window and its message.
            try
            {
                Thread.ResetAbort();
            }
            catch (System.Threading.ThreadAbortException)
            {
                cUtils.WriteToFile(cf5.ff("gbl_159"));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg376"), this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefershDetails()
        {
            try
            {
                Action PRDelegate = new Action(LoadProductResults);

                // BeginInvoke returns at once, and Send is the highest dispatcher priority, so the
                // load runs on the UI thread ahead of other queued work.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, PRDelegate);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg331"), this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FirstChkRecoverdFileOpt_Click(object sender, EventArgs e)
        {
            cGlobal.AllLoad = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SecondChkRecoverdFileOpt_Click(object sender, EventArgs e)
        {
            // Stores a string value in the user's application-data registry area before clearing
            // the flag.
            cProgramVariableMethods.SetUserAppDataRegistryValue(cf5.ff("App_Name378"), cf5.ff("wterr_msg377"), RegistryValueKind.String);
            cGlobal.AllLoad = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThirdChkRecoverdFileOpt_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FourthChkRecoverdFileOpt_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker's background thread, not the UI thread.
            LoadProductResults();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // ToList takes a snapshot first, so adding to PRImageList never enumerates the
                // live products collection; any exception is swallowed and leaves AllLoad
                // unchanged.
                MainViewModel.products.ToList().ForEach(photo => PRImageList.Add(photo));
                cGlobal.AllLoad = false;
            }
            catch (Exception)
            {
            }
        }

    }
}
