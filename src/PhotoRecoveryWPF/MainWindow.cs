/*
 * Recovers scanned image records from a SQLite database into a chosen folder, sets up the window's
 * views, language and menu labels at start, and handles stopping a scan, drive letter lookup and
 * switching views. RecoverFiles reads the rows in one pass and reports each row's target and
 * percent to the UI through SetRecoveryLocationAsync. For each row that has image bytes, it tries
 * Undelete_RecoverFile first and falls back to writing the bytes by file signature, counting each
 * success. It then invokes OnRecoveryFinished and ShowRecoveryResult on the dispatcher.
 * f_InitComponent calls setLanguage, which loads strings from the ini through a resource manager,
 * before setResourceString reads them into the menu labels; it then builds the views, wires the
 * button handlers and starts the update worker. Most methods catch their own exceptions and write
 * them to the log through cUtils.WriteToFile instead of letting them reach the caller.
 */
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.UserControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Encodes an application image resource as PNG into a memory stream, reads it back as a
        /// System.Drawing.Bitmap and saves it into dirpath; savedCount is passed by ref so the
        /// caller's tally rises by one only when the save succeeds.
        /// </summary>
        private void SaveBitmapImageIntoFile(ref int savedCount, string dirpath, string file, string ext)
        {
            try
            {
                string sFile1 = string.Empty;
                // TryFindResource returns null when the key is not found.
                object imageSR = Application.Current.TryFindResource(EncodedStrings.Get(3796));
                System.Windows.Media.Imaging.PngBitmapEncoder _encoder1 = new System.Windows.Media.Imaging.PngBitmapEncoder();
                // If the resource is missing or is not a BitmapImage, this line throws; the catch
                // logs it and nothing is saved or counted.
                _encoder1.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapImage)imageSR));

                // The stream is rewound after Save, so the Bitmap reads it from the start. It
                // stays open until the bitmap is disposed below.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                _encoder1.Save(ms);
                ms.Flush();
                ms.Position = 0;

                // convert into bitmap
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);

                if (bitmap != null)
                {
                    // An existing file is not overwritten; a new name is built instead from the
                    // base name, a fixed separator, a tick number and a second fixed string,
                    // followed by ext.
                    if (System.IO.File.Exists(System.IO.Path.Combine(dirpath, file)))
                    {
                        // The (int) cast keeps only the low 32 bits of the tick count, so the
                        // number in the name can be negative. The original extension of file is
                        // dropped and replaced by ext.
                        sFile1 = System.IO.Path.GetFileNameWithoutExtension(file) + EncodedStrings.Get(2060) + ((int)(DateTime.Now.Ticks)).ToString() + EncodedStrings.Get(4056) + ext.ToString();
                    }
                    else
                    {
                        sFile1 = file.ToString();
                    }

                    // save image in user local directory
                    bitmap.Save(System.IO.Path.Combine(dirpath, sFile1));
                    // The count rises only after Save returns. Save gets only a path, so the file
                    // is written in the bitmap's own format, PNG here, whatever extension the name
                    // carries.
                    savedCount++;
                }

                // This cleanup runs only on the success path; if an earlier step throws, control
                // jumps to the catch and these lines are skipped.
                if (ms != null)
                {
                    ms.Flush();
                    ms.Position = 0;
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
                if (_encoder1 != null) _encoder1 = null;
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            catch (Exception exc)
            {
                /* Log Events */
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(14728), this, exc.Message));
            }
        }

        /// <summary>
        /// Save recovered items in Destination Folder
        /// </summary>
        private void RecoverFiles()
        {
            // All four database objects are declared outside the try so that both the catch and
            // the finally can dispose whichever of them were created.
            System.Data.SQLite.SQLiteConnection sqlconn = new System.Data.SQLite.SQLiteConnection();
            System.Data.SQLite.SQLiteCommand cmd = null;
            System.Data.SQLite.SQLiteCommand sqlcmd = null;
            System.Data.SQLite.SQLiteDataReader reader = null;

            try
            {
                MainWindow objMainWindow = this;
                int TotalRecovered = 0;

                // nDir is a field that is replaced by the chosen save location and created if it
                // is missing, so every later Path.Combine writes into an existing folder.
                nDir = cGlobal.getSaveLocationDirectory(nDir);

                if (!System.IO.Directory.Exists(nDir))
                {
                    System.IO.Directory.CreateDirectory(nDir);
                }

                TotalRecovered = 0;
                string rdFilePath = System.IO.Path.Combine(cGlobal.getCommonAppDataApplicationPath(), EncodedStrings.Get(2622));
                // dbpath is the connection string: the database file path under the common app
                // data folder, with fixed text before and after it.
                string dbpath = EncodedStrings.Get(2646) + rdFilePath + EncodedStrings.Get(14816);

                if (sqlconn == null)
                {
                    sqlconn = new System.Data.SQLite.SQLiteConnection();
                    cmd = sqlconn.CreateCommand();
                }

                sqlconn.ConnectionString = dbpath;

                // The total serves both as the row limit of the query and as the divisor for the
                // progress percentage.
                cGlobal.TotalNoofRecoverImage = cGlobal.GET_TOTAL_COUNT();

                int ProcessedCount = 0;

                string query1 = string.Empty;
                // The query asks for rows starting at 0, up to the total just read.
                using (sqlcmd = new System.Data.SQLite.SQLiteCommand(cGlobal.GetRecoverImageQuery(0, Convert.ToInt32(cGlobal.TotalNoofRecoverImage)), sqlconn))
                {
                    int Count = 0;
                    // The connection is opened only here, so the finally block finds it in the
                    // Open state and closes it.
                    sqlconn.Open();
                    Count = 0;
                    // The reader is opened with CommandBehavior.SequentialAccess. Its using block
                    // closes it before the completion callbacks below run.
                    using (reader = sqlcmd.ExecuteReader(System.Data.CommandBehavior.SequentialAccess))
                    {
                        while (reader.Read())
                        {
                            byte[] bytImg = null;
                            string sNewFileName = string.Empty;
                            string finalPath = "";
                            string sOldpath = string.Empty;

                            // This block only computes the progress and the target name for the
                            // UI. Any exception here is swallowed, and the row still goes on to
                            // the save step below.
                            try
                            {
                                double _progress = 0.0;
                                // Example: with 400 rows in total and 50 processed, 50 × 0.25 =
                                // 12.5. Convert.ToInt32 then rounds half to even, so the view
                                // shows 12.
                                _progress = Math.Round(ProcessedCount * (100.0 / cGlobal.TotalNoofRecoverImage), 1);

                                // The file name comes from column 2 with a fixed substring removed
                                // and is passed through unicodeEscape. It is reused below as the
                                // target name under nDir.
                                finalPath = cGlobal.unicodeEscape(reader.GetValue(2).ToString().Replace(EncodedStrings.Get(3710), "")).ToString();
                                sOldpath = reader.GetString(4).ToString();
                                string sNewPath = System.IO.Path.Combine(nDir, finalPath);

                                // Column 1 is read as a 64-bit value and narrowed to int. A value
                                // outside the int range throws OverflowException, which this try
                                // swallows. The same column is passed to Undelete_RecoverFile
                                // below as a uint.
                                int selStartIndex = Convert.ToInt32(reader.GetInt64(1));

                                Count = 0;
                                Count = Convert.ToInt32(_progress);
                                objMainWindow.Dispatcher.Invoke(
                                            new Action(delegate ()
                                            {
                                            }), new object[0]);
                                // The progress view shows the row's target and the percent.
                                SetRecoveryLocationAsync(sNewPath, Count);
                                sNewPath.ToCharArray();
                                sOldpath = string.Empty;
                            }
                            catch (Exception)
                            {
                            }

                            #region filepath and save file

                            try
                            {
                                // The image bytes are read by column name. A missing or non-byte
                                // value leaves bytImg null, so the row is skipped but still
                                // counted in ProcessedCount.
                                bytImg = (byte[])reader[EncodedStrings.Get(14954)];
                            }
                            catch (Exception) { }

                            if (bytImg != null)
                            {
                                try
                                {
                                    // Runs the same full collection and finalizer sequence as
                                    // CleanMemory, once for every row that has image bytes.
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();
                                    GC.Collect();
                                    try
                                    {
                                        // When the target already exists, a second name is built:
                                        // the base name, a separator, the current UTC time in a
                                        // fixed format, another separator, then column 4 as the
                                        // extension.
                                        if (System.IO.File.Exists(System.IO.Path.Combine(nDir, finalPath)))
                                        {
                                            try
                                            {
                                                // Every name collision costs a one-second pause
                                                // before the timestamped name is built.
                                                System.Threading.Thread.Sleep(1000);

                                                string finalPath1 = string.Empty;

                                                finalPath1 = cGlobal.unicodeEscape(reader.GetValue(2).ToString().Replace(EncodedStrings.Get(3710), "")).ToString();
                                                finalPath1 = System.IO.Path.GetFileNameWithoutExtension(finalPath1) + EncodedStrings.Get(2060) + DateTime.UtcNow.ToString(EncodedStrings.Get(14206)) + EncodedStrings.Get(4056) + reader.GetValue(4).ToString();

                                                // Recovery first calls Undelete_RecoverFile with
                                                // mUndelete, the column-1 value and the target path
                                                // as a char array, and treats a return value of 1 as
                                                // success. Otherwise it writes the row's bytes
                                                // through saveDataBasedTOFileSignature_JPEGInc.
                                                // Either way, a row adds at most one to
                                                // TotalRecovered.
                                                if (Undelete_RecoverFile(mUndelete, (uint)Convert.ToInt32(reader.GetInt64(1)), System.IO.Path.Combine(nDir, finalPath1).ToCharArray()) == 1)
                                                {
                                                    TotalRecovered += 1;
                                                }
                                                else if (sw_.saveDataBasedTOFileSignature_JPEGInc(System.IO.Path.Combine(nDir, finalPath1), bytImg))
                                                {
                                                    TotalRecovered += 1;
                                                }
                                            }
                                            catch (Exception ex2)
                                            {
                                                cUtils.WriteToFile(string.Format(EncodedStrings.Get(14976), this, ex2.Message));
                                            }
                                        }
                                        else
                                        {
                                            // The pause per row grows from 10 ms to 100 ms once
                                            // more than 1500 files have been recovered. For
                                            // example, after 2000 recovered files, each remaining
                                            // row waits 100 ms.
                                            if (TotalRecovered > 1500)
                                            {
                                                System.Threading.Thread.Sleep(100);
                                            }
                                            else
                                            {
                                                System.Threading.Thread.Sleep(10);
                                            }

                                            try
                                            {
                                                // The same two-step recovery as above, but under the
                                                // original name, because no file with that name
                                                // exists yet.
                                                if (Undelete_RecoverFile(mUndelete, (uint)Convert.ToInt32(reader.GetInt64(1)), System.IO.Path.Combine(nDir, finalPath).ToCharArray()) == 1)
                                                {
                                                    TotalRecovered += 1;
                                                }
                                                else if (sw_.saveDataBasedTOFileSignature_JPEGInc(System.IO.Path.Combine(nDir, finalPath), bytImg))
                                                {
                                                    TotalRecovered += 1;
                                                }
                                            }
                                            catch (Exception ex3)
                                            {
                                                cUtils.WriteToFile(string.Format(EncodedStrings.Get(14976), this, ex3.Message));
                                            }
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // Exceptions from File.Exists or the pause are logged
                                        // here. Failures inside the recovery calls are logged by
                                        // the inner catches.
                                        cUtils.WriteToFile(string.Format(EncodedStrings.Get(15096), this, exc.Message));
                                    }
                                }
                                catch (Exception exc2)
                                {
                                    cUtils.WriteToFile(string.Format(EncodedStrings.Get(15218), this, exc2.Message));
                                }
                            }

                            #endregion

                            // Every row read is counted, including rows that were skipped or
                            // failed, so the percentage advances through all rows even when few
                            // files are saved.
                            ProcessedCount += 1;
                        }
                    }
                }

                // OnRecoveryFinished and then ShowRecoveryResult run synchronously on the window's
                // dispatcher, in that order, after the reader and command using blocks have ended.
                objMainWindow.Dispatcher.Invoke(new System.Action(OnRecoveryFinished), new object[0]);
                System.Threading.Thread.Sleep(100);
                System.GC.Collect();
                CleanMemory();

                // The lambda captures the final TotalRecovered, so the result view shows only the
                // files that were actually written.
                objMainWindow.Dispatcher.Invoke(new System.Action(() => ShowRecoveryResult(TotalRecovered)), new object[0]);
                return;
            }
            catch (Exception exc4)
            {
                // On failure no result is shown. Each object is set to null after disposal, so the
                // finally block, which repeats the same checks, skips it.
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(15342), this, exc4.Message));
                if (sqlcmd != null) { sqlcmd.Dispose(); sqlcmd = null; }
                if (reader != null) { reader.Close(); reader = null; }
                if (cmd != null) { cmd.Dispose(); cmd = null; }

                if (sqlconn != null)
                {
                    if (sqlconn.State == System.Data.ConnectionState.Open)
                    {
                        sqlconn.Close();
                        sqlconn.Dispose();
                        sqlconn = null;
                    }
                    else
                    {
                        sqlconn.Dispose();
                        sqlconn = null;
                    }
                }
                return;
            }
            finally
            {
                // The finally runs on both paths. After the normal return, it is what closes the
                // connection, which stays open once the using blocks end.
                if (sqlcmd != null) { sqlcmd.Dispose(); sqlcmd = null; }
                if (reader != null) { reader.Close(); reader = null; }
                if (cmd != null) { cmd.Dispose(); cmd = null; }

                if (sqlconn != null)
                {
                    if (sqlconn.State == System.Data.ConnectionState.Open)
                    {
                        sqlconn.Close();
                        sqlconn.Dispose();
                        sqlconn = null;
                    }
                    else
                    {
                        sqlconn.Dispose();
                        sqlconn = null;
                    }
                }
            }
        }

        /// <summary>
        /// To set labels in menu as per selected language
        /// </summary>
        private void setResourceString()
        {
            try
            {
                // Each label reads a string by key. One failure stops the rest of the assignments
                // and is logged once, so the later labels keep their previous text.
                tbliveHelp.Text = cResourceManager.LoadString(EncodedStrings.Get(15410));
                tbContactNo.Text = cResourceManager.LoadString(EncodedStrings.Get(15438));
                settingBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15464));
                Scan_method_Btn.Text = cResourceManager.LoadString(EncodedStrings.Get(15492));
                Scan_Option_Btn.Text = cResourceManager.LoadString(EncodedStrings.Get(15524));
                RegBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15556));
                ChkForUpdateBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15584));
                TechSupportBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15624));
                btnFAQ.Text = cResourceManager.LoadString(EncodedStrings.Get(15658));
                webBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15676));
                aboutBtn.Text = cResourceManager.LoadString(EncodedStrings.Get(15702));
                TutorialBtn.Content = cResourceManager.LoadString(EncodedStrings.Get(15724));
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(15752), this, exc.Message));
            }
        }

        /// <summary>
        /// To set software language and Load all strings in respective language
        /// </summary>
        private void setLanguage()
        {
            try
            {
                // The language details are loaded first, and the resource manager is built from
                // cLanguageSettings.CurrentLangSettings.
                cLanguageSettings objLanguageSettings = new cLanguageSettings();
                objLanguageSettings.f_LoadLanguageDetails();

                cResourceManager objResourceManager = new cResourceManager(cLanguageSettings.CurrentLangSettings);

                // The language code and ID are copied into the scan settings before the strings
                // are loaded from the ini file.
                cGlobal.oScanSettings.LanguageCode = objLanguageSettings.LanguageCode;
                cGlobal.oScanSettings.LanguageID = objLanguageSettings.LanguageID;

                objResourceManager.LoadStringsFromIni();
                objLanguageSettings = null;
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(15824), this, exc.Message));
            }
        }

        /// <summary>
        /// # Navigation # : To Show Register form control
        /// </summary>
        public void UC_RegisterShow()
        {
            try
            {
                // Does nothing while a scan is running or when Register is already the selected
                // menu, so the tab is not shown again.
                if ((!isScanning) && (CurrentSelectMenu != cGlobal.eSelectMenu.Register))
                {
                    f_hideLeftPanel();
                    ShowRegisterTab();
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(15894), this, exc.Message));
            }
        }

        /// <summary>
        /// To initialize components
        /// </summary>
        private void f_InitComponent()
        {
            try
            {
                // Default settings are written only when no settings have been added yet.
                if (!cGlobal.IsSetingsAdded)
                {
                    setDefaultSettings();
                }
                // The saved general options replace the defaults, so they take effect from the start.
                cGlobal.oScanSettings.ShowGeneralSettings();
                setLanguage();
                setResourceString();
                cProgramVariableMethods.LoadSupportModule();

                // When the product is unregistered or expired, ExitOnClose is forced off.
                if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                {
                    cGlobal.oScanSettings.ExitOnClose = false;
                }
                if (cProgramVariableMethods.DeviceModels != null && cProgramVariableMethods.DeviceModels.Count > 0)
                {
                    // The device models are copied into a new list. If one particular entry is
                    // present, the install date values are written and the hardware hash is
                    // computed.
                    cGlobal.DeviceModelList = cProgramVariableMethods.DeviceModels.Select(x => x).ToList();
                    if (cGlobal.DeviceModelList.Contains(EncodedStrings.Get(7264)))
                    {
                        cRegistrySettings.utmInstalledDate = DateTime.UtcNow.Ticks.ToString();
                        RegistrySetting.Set_AppInstallDate(DateTime.Now.ToString(EncodedStrings.Get(7292)));
                        PhotoRecovery.DataClasses.Helper.Utility.HHash.GetHardwareHash();
                    }
                }

                // The four views are created here, so anything that touches them, such as
                // f_PostInitialize, must run after this point.
                recoveryView = new PhotoRecovery.UserControls.ucRecovery();
                resultView = new ucListView();
                homeView = new ucHome();
                ucScanProgress = new UC_Scan();

                ucScanProgress.btnStop.IsEnabled = true;
                // Removing a handler before adding it leaves exactly one subscription for each
                // event, even if this runs more than once on the same object.
                ucScanProgress.btnStop.Click -= new RoutedEventHandler(btnStopScan_Click);
                ucScanProgress.btnStop.Click += new RoutedEventHandler(btnStopScan_Click);

                ucScanProgress.hyperlink1.IsEnabled = true;
                ucScanProgress.hyperlink1.Click -= new RoutedEventHandler(btnStopScan_Click);
                ucScanProgress.hyperlink1.Click += new RoutedEventHandler(btnStopScan_Click);

                homeView.btnSearchPhoto.Click -= new RoutedEventHandler(btnStartScan_Click);
                homeView.btnSearchPhoto.Click += new RoutedEventHandler(btnStartScan_Click);

                updateCheckWorker.DoWork -= updater_DoWork;
                updateCheckWorker.DoWork += updater_DoWork;
                // RunWorkerAsync is called only when the worker is idle, because calling it on a
                // busy BackgroundWorker throws InvalidOperationException.
                if (!updateCheckWorker.IsBusy)
                {
                    updateCheckWorker.RunWorkerAsync();
                }

                updateCheckWorker.WorkerReportsProgress = true;
                updateCheckWorker.WorkerSupportsCancellation = true;
                f_PostInitialize();
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(EncodedStrings.Get(15960) + exc.Message);
            }
        }

        /// <summary>
        /// Once the views exist, the home tab is selected and laid out again, so it shows ucHome
        /// even when the first selection happened before ucHome was created.
        /// </summary>
        private void f_PostInitialize()
        {
            SelectHomeTab();
            // The handler is called with a null sender and null arguments, so it has to accept
            // both.
            MainTabControl_SelectionChanged(null, null);
        }

        /// <summary>
        /// Frees what the scan and preview code leave behind: a full collection, then the
        /// finalizers, then a second collection for what they released.
        /// </summary>
        public static void CleanMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// To stop scanning
        /// </summary>
        public void stopScan()
        {
            try
            {
                // Both flags are set on the calling thread first. RestoreScanning then runs
                // synchronously on the application dispatcher.
                isScanning = false;
                cGlobal.AbortPRScan = true;
                try
                {
                    Application.Current.Dispatcher.Invoke(new System.Action(RestoreScanning), new object[0]);
                }
                catch (Exception exc1)
                {
                    cUtils.WriteToFile(string.Format(EncodedStrings.Get(20190), this, exc1.Message));
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(20190), this, exc.Message));
            }
        }

        /// <summary>
        /// To get index of the given drive letter
        /// </summary>
        public int f_GetDriveIndex(string chr)
        {
            // The result is 0 when nothing matches, which is the same value as the letter A. A
            // null chr throws inside the try, is logged, and also returns 0.
            int index = 0;
            try
            {
                string[] arr = { EncodedStrings.Get(20242), EncodedStrings.Get(3710) };
                // Two fixed substrings are removed from chr; only what remains is compared with
                // the letters.
                foreach (string Str in arr) { chr = chr.Replace(Str, string.Empty); }
                // Builds the strings "A" through "Z" from character codes 65 to 90.
                List<string> letters = (Enumerable.Range(65, 26).Select(x => (char)x).ToList()).Select(x => x.ToString()).ToList();

                int indx = 0;
                // indx++ runs as ToList enumerates the letters, pairing them with 0 to 25 in
                // order. For example, a leftover "C" gives 2. The comparison is case-sensitive, so
                // "c" gives 0.
                var objList = letters.Select(x => new { DisplayMember = x, Index = indx++ }).ToList();
                foreach (var item in objList)
                {
                    if (chr == item.DisplayMember)
                    {
                        index = item.Index;
                    }
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(20248), this, exc.Message));
            }
            return index;
        }

        /// <summary>
        /// To Get Scan Control
        /// </summary>
        private UC_Scan getScanControl()
        {
            try
            {
                // PrepareScanView runs synchronously on the dispatcher. The ucScanProgress field
                // is returned even if that call failed.
                Dispatcher.Invoke(new System.Action(PrepareScanView), new object[0]);
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(20314), this, exc.Message));
            }
            return ucScanProgress;
        }


        /// <summary>
        /// To load scanning screen
        /// </summary>
        public void LoadScanControl()
        {
            try
            {
                // BeginInvoke queues ShowScanTab at Render priority and returns at once, so this
                // catch does not see exceptions thrown inside ShowScanTab.
                Application.Current.Dispatcher.BeginInvoke(new System.Action(ShowScanTab)
                    , DispatcherPriority.Render, null);
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(20388), this, exc.Message));
            }
        }

        /// <summary>
        /// To Delete Preview ID file if already exists
        /// </summary>
        private void deletePreviewID()
        {
            try
            {
                // The path is joined by plain string concatenation, not Path.Combine. A failed
                // delete is logged rather than thrown.
                string path = cGlobal.getCommonAppDataApplicationPath() + EncodedStrings.Get(20454);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format(EncodedStrings.Get(20492), this, exc.Message));
            }
        }
    }
}
