/*
 * Pages a shared collection of recovered-photo items for a WPF list. Initialization reads the
 * totals from cGlobal and loads the first page. The First, Previous, Next and Last commands move a
 * zero-based start offset by the page size and reload through GetItems, which asks a new
 * DataAccess for one page and raises change notifications for Start, End and Products. Previous,
 * Next and Last load on a BackgroundWorker, with a StartStopWait call on the main window and a
 * registry write before and after each load. checkRecoverDB marks the loaded items against rows
 * read by RecoveredPhotosReader, and progress reported by DataAccess is passed on through
 * oShowDeleteProgressEvent.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Windows.Input;
using PhotoRecoveryWPF;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.Data;
using PhotoRecoveryWPF.UserControls;
using PhotoRecoveryWPF.CustomizedControl;
using WPFApp.Commands;
using PhotoRecoveryWPF.DataClasses;
using System.Runtime.CompilerServices;

namespace PhotoRecovery.DataClasses
{
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Created on first use in ExposeDelegateProperties and overwritten on each report, so
        /// every subscriber receives this same instance rather than a fresh one.
        /// </summary>
        public Helper.cProgressArgs oProgressArgsClass;
        #region Commands
        /// <summary>
        /// GetItems passes these values to DataAccess.GetProducts as strings (via ToString). SORT
        /// is used by Sort and the rest by the paging commands.
        /// </summary>
        public enum ExecuteCommandPR { FIRST, PREVIOUS, NEXT, LAST, SORT }
        public delegate void delShowDeleteProgress(Helper.cProgressArgs oProgressArgs);
        /// <summary>
        /// Raised only from ExposeDelegateProperties, and only when at least one handler is
        /// attached.
        /// </summary>
        public event delShowDeleteProgress oShowDeleteProgressEvent;

        #endregion

        #region Events
		public event PropertyChangedEventHandler PropertyChanged;


		#endregion

		#region Properties and Fields
		/// <summary>
		/// Static, so every MainViewModel instance reads and replaces the same page. checkRecoverDB
		/// edits the items held here directly.
		/// </summary>
		public static ObservableCollection<PhotoRecoveryImageList> products;

		/// <summary>
		/// INDEX VALUE
		/// </summary>
		public static Int32 PageindexValue = 0;

		/// <summary>
		/// One-based number of the first item on the page: a startindex of 0 shows as 1, and 20
		/// shows as 21.
		/// </summary>
		public Int32 Start
		{
			get { return this.startindex + 1; }
		}
		private Int32 startindex;
        /// <summary>
        /// Kept apart from startindex; GetItems copies it into cGlobal.CurrentPageIndex before each
        /// load. PerformLastCommand sets it to the same item offset as startindex, not to a page
        /// count.
        /// </summary>
        public Int32 PageIndex
        {
            get { return this.currentpageindex; }
            set { this.currentpageindex = value; }
        }
		public Int32 End
		{
			// Clamped to the item total: with startindex 40, page size 20 and 50 items, 60 >= 50,
			// so End is 50; with 80 items it is 60.
			get { return (this.startindex + this.pageitemcount) >= totalitems ? totalitems : (this.startindex + this.pageitemcount); }
		}

		public Int32 TotalItems
		{
			get { return this.totalitems; }
		}

		/// <summary>
		/// Creates one RelayCommand on the first read and returns it after that. The command
		/// parameter is ignored, and both lambdas pass null.
		/// </summary>
		public ICommand FirstCommand
		{
			get
			{
                try
                {
                    if (this.firstcommand == null)
                    {
                        this.firstcommand = new RelayCommand(param => PerformFirstCommand(null), param => CanExecuteFirst(null));
                    }
                    return this.firstcommand;
                }
                catch (Exception ex)
                { }
                return this.firstcommand;
                
			}
		}

		/// <summary>
		/// Same lazy pattern as FirstCommand; executing it loads the page on workerA.
		/// </summary>
		public ICommand PreviousCommand
		{
			get
			{
                try
                {
                    if (this.previouscommand == null)
                    {
                        this.previouscommand = new RelayCommand(param => PerformPreviousCommand(null), param => CanExecutePrevious(null));
                    }
                    return this.previouscommand;
                }
                catch (Exception ex)
                { }
                return this.previouscommand;
			}
		}
		/// <summary>
		/// Same lazy pattern; executing it loads the page on workerB.
		/// </summary>
		public ICommand NextCommand
		{
			get
			{
                try
                {
                    if (this.nextcommand == null)
                    {
                        this.nextcommand = new RelayCommand(param => PerformNextCommand(null), param => CanExecuteNext(null));
                    }
                    return this.nextcommand;
                }
                catch (Exception ex)
                { }
                return this.nextcommand;
                
			}
		}

		/// <summary>
		/// Same lazy pattern; executing it loads the page on worker.
		/// </summary>
		public ICommand LastCommand
		{
			get
			{
                try
                {
                    if (this.lastcommand == null)
                    {
                        this.lastcommand = new RelayCommand(param => PerformLastCommand(null), param => CanExecuteLast(null));
                    }
                    return this.lastcommand;
                }
                catch (Exception ex)
                { }
                return this.lastcommand;
                
			}
		}

		public ObservableCollection<PhotoRecoveryImageList> Products
		{
			get
			{
				return products;
			}

			// Raises the notification only when the reference changes. GetItems raises "Products"
			// again after assigning, so bindings refresh even when DataAccess returns the same
			// collection.
			private set
			{
                try
                {
                    if (products != value)
                    {
                        products = value;
                        NotifyPropertyChanged("Products");
                    }
                }
                catch (Exception ex)
                { }
			}
		}
		public PhotoRecoveryWPF.UserControls.ucListView objResult;
        private ICollectionView view;
        public ICollectionView View
        {
            get
            {
                return this.view;
            }
            set
            {
                this.view = value;
            }
        }

		#endregion

		#region Private Member Variables
		private Int32 pageindex;
		/// <summary>
		/// Page size, read once from cGlobal when the instance is built. All paging arithmetic
		/// divides or steps by it, so it must be positive; zero makes the division in
		/// PerformLastCommand throw.
		/// </summary>
		private Int32 pageitemcount = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalShowItemCount;
		private string sortcolumn;
		private Boolean ascending = true;
		/// <summary>
		/// Set from the count in Initialization, then overwritten by the out value of GetProducts
		/// on every load.
		/// </summary>
		private Int32 totalitems;
		private ICommand firstcommand;
		private ICommand previouscommand;
		private ICommand nextcommand;
		private ICommand lastcommand;

		/// <summary>
		/// Held as Int64 but narrowed with Convert.ToInt32; a count above Int32.MaxValue throws
		/// OverflowException, which Initialization catches before any page is loaded.
		/// </summary>
		private Int64 dbcount;
		private Int32 currentpageindex;

        /// <summary>
        /// Each Perform method replaces its worker with a new instance before subscribing, so
        /// handlers from an earlier run are not attached to the new run. The instances made in the
        /// constructor are replaced before they are first run.
        /// </summary>
        private BackgroundWorker workerA;
        private BackgroundWorker workerB;
        private BackgroundWorker worker;

		#endregion

		#region Constructors


		public MainViewModel()
		{
            // The initial sort column comes from a string lookup; Sort replaces it.
            sortcolumn = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(100338);
            this.workerA = new BackgroundWorker();
            this.workerB = new BackgroundWorker();
            this.worker = new BackgroundWorker();
		}


		#endregion

		#region Public Methods

		/// <summary>
		/// GET TOTAL COUNT
		/// </summary>
		public void Initialization()
		{
			// Stores the image count and the size total in cGlobal, then loads a page
			// synchronously on the calling thread, using startindex as it stands (0 on a new
			// instance). An exception at any step leaves Products unchanged.
			try
			{
                this.pageindex = 0;
                // The chained assignment writes the count to cGlobal.TotalNoofRecoverImage and to
                // the local variable in one step.
                Int64 count = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverImage = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GET_TOTAL_COUNT();
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverSize = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.NoofFileSizeCount();
                this.dbcount = count;
                totalitems = Convert.ToInt32(this.dbcount);
                DataAccess.TotalCountValue = totalitems;
				this.pageindex += 1;
				GetItems(ExecuteCommandPR.NEXT.ToString());
			}
			catch (Exception ex)
			{ }
		}

		#endregion

		#region Command Helper Methods

        /// <summary>
        /// Unlike Previous, Next and Last, this loads on the calling thread, without a worker or
        /// the StartStopWait calls.
        /// </summary>
        private void PerformFirstCommand(Object o)
        {
			this.startindex = 0;
			PageIndex = 0;
			GetItems(ExecuteCommandPR.FIRST.ToString());
        }
		private Boolean CanExecuteFirst(Object o)
		{
			// Enabled only once startindex has reached one full page. With a page size of 20,
			// startindex 20 gives 0, which is not below 0, so the command is enabled; startindex 0
			// gives -20, so it is disabled.
			Boolean b = this.startindex - this.pageitemcount < 0 ? false : true;
			return b;
		}


        private void PerformPreviousCommand(Object o)
        {
            // Both offsets are moved before the worker starts, so GetItems on the worker thread
            // reads the new values.
            PageIndex -= 1;
			this.startindex -= this.pageitemcount;
            workerA = new BackgroundWorker();

            workerA.DoWork += new DoWorkEventHandler(workerA_DoWork);
            workerA.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerB_RunWorkerCompleted);
            workerA.Disposed += new EventHandler(workerA_Disposed);

            workerA.RunWorkerAsync();
        }
		private Boolean CanExecutePrevious(Object o)
		{
			Boolean b = this.startindex - this.pageitemcount < 0 ? false : true;
			return b;
		}

        private void PerformNextCommand(Object o)
        {
			// Advances by a whole page. CanExecuteNext has already checked that items remain
			// beyond this offset.
			this.startindex += this.pageitemcount;
            PageIndex += 1;
            // Clears this cGlobal flag before the worker starts; workerB_DoWork reads it after the
            // load to choose between NextItemList and clearing wB2WkK6FsL.
            PhotoRecoveryWPF.DataClasses.Helper.cGlobal.MiXWOhlCLB = false;
            workerB = new BackgroundWorker();

            workerB.DoWork += new DoWorkEventHandler(workerB_DoWork);
            workerB.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerA_RunWorkerCompleted);
            workerB.Disposed += new EventHandler(workerB_Disposed);

            workerB.RunWorkerAsync();
        }
		private Boolean CanExecuteNext(Object o)
		{
			// Disabled when the next page would start at or past the end: startindex 40, page size
			// 20 and 60 items give 60 >= 60, so it is disabled.
			Boolean b = (this.startindex + this.pageitemcount) >= this.totalitems ? false : true;
			return b;
		}

        private void PerformLastCommand(Object o)
        {
			// Finds the offset of the last page. With 45 items and a page size of 20, 45/20 = 2,
			// (2-1)*20 = 20, and the remainder 5 adds 20, giving 40 (items 41–45). With 40 items
			// there is no remainder, so the result is 20 (items 21–40). With 10 items, (0-1)*20 =
			// -20 and the remainder adds 20, giving 0.
			this.startindex = ((this.totalitems / this.pageitemcount) - 1) * this.pageitemcount;
			this.startindex += (this.totalitems % this.pageitemcount) == 0 ? 0 : this.pageitemcount;
            // Repeats the same calculation, so PageIndex holds the same item offset as startindex.
            PageIndex = ((this.totalitems / this.pageitemcount) - 1) * this.pageitemcount;
            PageIndex = PageIndex + ((this.totalitems % this.pageitemcount) == 0 ? 0 : this.pageitemcount);

            this.worker = new BackgroundWorker();

            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            this.worker.Disposed += new EventHandler(worker_Disposed);
            this.worker.RunWorkerAsync();
        }

		private Boolean CanExecuteLast(Object o)
		{
			// With 0 items this returns false (20 >= 0), which keeps PerformLastCommand from
			// computing -20 as the offset.
			Boolean b = (this.startindex + this.pageitemcount) >= this.totalitems ? false : true;
			return b;
		}

		#endregion

  
		/// <summary>
		/// Keeps startindex where it is and reloads the current page synchronously with the new
		/// column and direction.
		/// </summary>
		public void Sort(String sortColumn, Boolean ascending)
		{
			this.sortcolumn = sortColumn;
			this.ascending = ascending;
			this.GetItems(ExecuteCommandPR.SORT.ToString());
		}
		private void GetItems(String command)
		{
            
			// Runs on the UI thread from Initialization, First and Sort, and on a worker thread
			// from Previous, Next and Last, so Products and PropertyChanged can fire on either
			// thread. Each call builds a new DataAccess and attaches the progress relay to it. The
			// out argument refreshes totalitems, which the Can-execute checks and End read.
			try
			{
                cGlobal.CurrentPageIndex = PageIndex;

                DataAccess da = new DataAccess();
                da.oShowDeleteProgressEvent += new DataAccess.delShowDeleteProgress(da_oShowDeleteProgressEvent);

                Products = da.GetProducts(this.startindex, this.pageitemcount, this.sortcolumn, this.ascending, out this.totalitems, command);
                NotifyPropertyChanged("Start");
                NotifyPropertyChanged("End");
                NotifyPropertyChanged("Products");
			}
			catch (Exception ex)
			{ }
		}

        private static void ShowProgress(Helper.cProgressArgs oProgressArgs)
        {
            try
            {
                String message = oProgressArgs.CustomMessage;
            }
            catch
            {
            }
        }

        private static void ShowMessage(String CustomMessage, Boolean PrintOnNewLine)
        {
            ShowProgress(new Helper.cProgressArgs { CustomMessage = CustomMessage, PrintOnNewLine = PrintOnNewLine });
        }

        public void ExposeDelegateProperties(string CustomMessage, Boolean PrintOnNewLine,string sFileName,int Progress,int MaxCount)
        {
            // The args object is created even when nothing is subscribed. Its fields are filled
            // only when a handler exists to receive them.
            if (oProgressArgsClass == null)
            {
                oProgressArgsClass = new Helper.cProgressArgs();
            }
            if (oShowDeleteProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage; 
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowDeleteProgressEvent(oProgressArgsClass);
            }
        }

        void da_oShowDeleteProgressEvent(Helper.cProgressArgs oProgressArgs)
        {
            try
            {
                // Relays progress from DataAccess with PrintOnNewLine always set to false.
                ExposeDelegateProperties(oProgressArgs.CustomMessage, false, oProgressArgs.ScanItem, oProgressArgs.Progress, oProgressArgs.MaxCount);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// CHECK RECOVERY DB
        /// </summary>
        public void checkRecoverDB()
        {
            // Runs its body only for an unregistered, unexpired copy. It rebuilds
            // cGlobal.RecoveredPhotoIds from the RecoveredPhotos rows, marks matching items on the
            // current page as recovered, and gives every other item the countdown text. An
            // exception is logged with its message, and the remaining rows are skipped.
            try
            {
                // Reset on every call, so a registered or expired copy leaves the list empty.
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.RecoveredPhotoIds = new List<string>();

                if (!PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered)
                {
                    if (!PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired)
                    {
                        RecoveredPhotosReader recoveryData = new RecoveredPhotosReader();
                        DataTable dt = new DataTable();
                        dt = recoveryData.GetRecoveredPhotos();

                        string c = Convert.ToString(PhotoRecoveryWPF.cProgramVariableMethods.GetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(20562), ""));

                        int i = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // A value that cannot be converted to Int32 throws here, and the outer
                            // catch ends the loop.
                            Int32 photoID = Convert.ToInt32(dr[taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(21910)].ToString());
                            if (dr[taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(38410)].ToString() == c)
                            {
                                i++;
                            }
                            if (products != null)
                            {
                                // ToList forces the lazy Select to run. Without it the assignments
                                // inside the lambda would never execute on the matching items.
                                products.Where(usr => usr.PhotoID == photoID).Select(usr =>
                                {
                                    usr.RecocerText = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104834);
                                    usr.IsRecovered = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104856);
                                    return usr;
                                }).ToList();
                            }
                            // Adds the ID only when Any finds no stored string that contains its
                            // text.
                            if (!PhotoRecoveryWPF.DataClasses.Helper.cGlobal.RecoveredPhotoIds.Any(s => s.Contains(photoID.ToString())))
                            {
                                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.RecoveredPhotoIds.Add(photoID.ToString());
                            }
                        }
                        if (products != null)
                        {
                            // Works over a ToList snapshot. Items are compared by the string form
                            // of PhotoID, and each unmatched item gets a timer text that ends with
                            // the current cGlobal.CountDown value.
                            products.ToList().Where(w => !PhotoRecoveryWPF.DataClasses.Helper.cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString())).ToList().ForEach(s =>
                            {
                                s.IsTimer = s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104146) + PhotoRecoveryWPF.DataClasses.Helper.cGlobal.CountDown.ToString();
                                s.RecocerText = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104156);
                                s.IsRecovered = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104186);
                            });
                        }
                    }
                }
                // Called on the success path whether or not the copy is registered, but not after
                // an exception.
                PhotoRecoveryWPF.MainWindow.CleanMemory();
            }
            catch (Exception ex)
            {
                // CUTILS WRITE TO FILE
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(38432) + ex.Message);
            }
        }

		#region IPageableCollectionView Members

		private void NotifyPropertyChanged(String info)
		{
			// Checked before raising, so the call does nothing when no binding is listening.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		#endregion

        #region Event Handlers

        /// <summary>
        /// Runs on a thread-pool thread. The same registry value is written once before the load
        /// and once after it, with different strings, and StartStopWait is called on each side of
        /// GetItems. wB2WkK6FsL is cleared only after the load; GetItems catches its own
        /// exceptions, so the closing steps still run when a load fails.
        /// </summary>
        private void workerA_DoWork(object sender, DoWorkEventArgs e)
        {
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642), RegistryValueKind.String);
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.PREVIOUS);
            GetItems(ExecuteCommandPR.PREVIOUS.ToString());
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.PREVIOUS);
            PhotoRecoveryWPF.DataClasses.Helper.cGlobal.wB2WkK6FsL = false;
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), RegistryValueKind.String);
        }

        private void workerB_DoWork(object sender, DoWorkEventArgs e)
        {
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642), RegistryValueKind.String);
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.NEXT);
            GetItems(ExecuteCommandPR.NEXT.ToString());
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.NEXT);
            // MiXWOhlCLB was set to false in PerformNextCommand. If it is still false after the
            // load, the main window moves to its next item list; otherwise wB2WkK6FsL is cleared.
            if (!PhotoRecoveryWPF.DataClasses.Helper.cGlobal.MiXWOhlCLB)
            {
                PhotoRecoveryWPF.MainWindow.MainWindowReference.NextItemList();
            }
            else
            {
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.wB2WkK6FsL = false;
            }
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), RegistryValueKind.String);
        }

        /// <summary>
        /// Subscribed in PerformNextCommand as workerB's completion handler. It removes
        /// workerA_Disposed from the current workerA field.
        /// </summary>
        private void workerA_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.workerA.Disposed -= this.workerA_Disposed;
        }

        /// <summary>
        /// Subscribed in PerformPreviousCommand as workerA's completion handler. It removes
        /// workerB_Disposed from the current workerB field.
        /// </summary>
        private void workerB_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.workerB.Disposed -= this.workerB_Disposed;
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642), RegistryValueKind.String);
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.LAST);
            GetItems(ExecuteCommandPR.LAST.ToString());
            PhotoRecoveryWPF.MainWindow.MainWindowReference.StartStopWait(MainViewModel.ExecuteCommandPR.LAST);
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), RegistryValueKind.String);
        }

        /// <summary>
        /// Runs when the Last worker completes and removes workerA_Disposed from the current
        /// workerA field.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.workerA.Disposed -= this.workerA_Disposed;
        }

        /// <summary>
        /// Writes the same closing registry value that the end of workerA_DoWork writes.
        /// </summary>
        private void workerA_Disposed(object sender, EventArgs e)
        {
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), RegistryValueKind.String);
        }

        /// <summary>
        /// Writes the same closing registry value that the end of workerB_DoWork writes.
        /// </summary>
        private void workerB_Disposed(object sender, EventArgs e)
        {
            PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), RegistryValueKind.String);
        }

        private void worker_Disposed(object sender, EventArgs e)
        {
            
        }

        #endregion
    }

    /// <summary>
    /// Reads back the photos the trial has recovered (cData.RecoverSelectedASFPhotoNew).
    /// </summary>
    public class RecoveredPhotosReader
    {
        /// <summary>
        /// Returns an empty table when the database path check fails, the open fails, or the query
        /// throws; a thrown error is logged under the method's name. oData is disposed in finally
        /// on every path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetRecoveredPhotos()
        {
            DataTable dt = new DataTable();
            cData oData = new cData();
            try
            {
                // The && short-circuits, so OpenDatabase is tried only when IsExitsDBPath returns
                // true.
                if (oData.IsExitsDBPath() && oData.OpenDatabase())
                {
                    // Fills dt through ref with every column of RecoveredPhotos. checkRecoverDB
                    // reads columns from this table by looked-up names.
                    oData.SelectData("SELECT * FROM RecoveredPhotos", ref dt);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0}: {1}", "GetRecoveredPhotos", ex.Message));
            }
            finally
            {
                oData.Dispose();
            }
            return dt;
        }
    }
}
