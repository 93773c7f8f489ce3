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
        /// <summary>
        /// Loads the scanned photos from the local database into PRImageList, one preview item per
        /// row, then either hands over to the list view or switches the screen to its "nothing
        /// found" state. Each row is handled in its own try block, so a row that fails to decode or
        /// convert is skipped without stopping the rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadData()
        {
            // Default for an unlicensed or expired licence: the check box is off and the recover
            // action is on. The licence check below inverts both together, so every item added in
            // this call gets the same pair.
            bool isChkActive = false;
            bool isRecoverActive = true;

            // Stays true until the row counter reaches the row count near the end of the loop, and
            // is also not cleared when the table is empty.
            cGlobal.IsFirstTimeLoad = true;
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = GetPhotosFromDatabase();
            // Called before the empty-table retry, so it always sees the first query result, even
            // when that result has no rows.
            f_ScanComplete(ref dt);

            // A single re-query when the first read came back empty. It is not repeated, so a
            // second empty result leads straight to the "nothing found" branch.
            if (dt.Rows.Count == 0)
            {
                dt = GetPhotosFromDatabase();
            }
            // Fallback placeholder image, used only when a row's bytes cannot be turned into both
            // a drawing image and an ImageSource. It is cast to BitmapImage later, so a missing
            // resource or one of another type lands in that branch's catch and the row is dropped.
            object Pobject = Application.Current.TryFindResource(cf5.ff("img_obj132"));
            try
            {
                // Any failure while reading the licence details is only logged, and the defaults
                // above stay in force.
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    isChkActive = true;
                    isRecoverActive = false;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg373"), this, ex.Message));
            }
            PRImageList = new ObservableCollection<PhotoRecoveryImageList>();
            int i = 1;
            try
            {
                // Invoke is synchronous, so the label and the cleared list are in place before the
                // first row is read. This also makes the method usable from a worker thread.
                this.Dispatcher.Invoke(new Action(delegate
                   {
                       pbStatus.IsIndeterminate = false;
                       PRImageList.Clear();
                       lblFileCount.Content = cf5.ff("frm_dsgn9041") + cf5.ff("lbl_id3657");
                   }));
                int intcount = 0;
                foreach (DataRow oDataRow in dt.Rows)
                {
                    try
                    {
                        double nFileCountPercentage = 0;
                        // Percentage of rows done before this one, rounded to one decimal place.
                        // With 8 rows, the fourth row gives 3 * 12.5 = 37.5. The first row always
                        // gives 0, so the label is not refreshed for it, and the loop never
                        // reaches 100. The value only gates the refresh and is not shown in the
                        // label text.
                        nFileCountPercentage = Math.Round(intcount * (100d / dt.Rows.Count), 1);
                        if (nFileCountPercentage > 0)
                            this.Dispatcher.Invoke(new Action(delegate
                               {
                                   lblFileCount.Content = cf5.ff("frm_dsgn9041") + PhotoRecovery.DataClasses.GlobalAccess.ObjResourceManager.GetString("lbl_id3657");
                               }));
                    }
                    catch (Exception ex)
                    {
                        cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg374"), this, ex.Message));
                    }
                    try
                    {
                        byte[] bytes = null;
                        DateTime gDate;
                        try
                        {
                            // The "ModifiedDate" column is read as a Windows FILETIME. If it is
                            // null, not numeric or out of range, the current time is used, so the
                            // display date always has a value.
                            gDate = DateTime.FromFileTime(Convert.ToInt64(oDataRow["ModifiedDate"]));
                        }
                        catch
                        {
                            gDate = DateTime.Now;
                        }

                        try
                        {
                            // A DBNull cell fails this cast and is caught by the handler below, so
                            // rows without data are skipped rather than added.
                            bytes = (byte[])oDataRow["ImageData"];
                            if (bytes != null)
                            {
                                // This image supplies the dimensions and the ThumbImage. The
                                // separate Bitmap below exists only to build the WPF ImageSource.
                                System.Drawing.Image objImage = cUtils.ConvertByteArrayToImage(bytes);

                                System.Drawing.Bitmap gpStream = null;
                                System.Windows.Media.ImageSource ImageList = null;
                                try
                                {
                                    Stream stream = new MemoryStream(bytes);
                                    gpStream = new System.Drawing.Bitmap(stream);
                                    ImageList = cUtils.GetBitmapImageFromDrawingBitmap(gpStream, oDataRow["FileName"].ToString());
                                    // On a decode failure this close is skipped and the stream is
                                    // left to the collector.
                                    stream.Close();
                                    stream.Dispose();
                                    CleanMemory();
                                }

                                catch (Exception)
                                {
                                    if (ImageList == null)
                                    {
                                        // Second attempt, decoding the same bytes straight into a
                                        // BitmapImage when the Bitmap route threw.
                                        ImageList = cUtils.ConvertByteArrayToBitmapImage(bytes);
                                    }
                                    CleanMemory();
                                }
                                // Also covers the case where the Bitmap route finished without an
                                // exception but returned null.
                                if (ImageList == null)
                                {
                                    ImageList = cUtils.ConvertByteArrayToBitmapImage(bytes);
                                }

                                try
                                {
                                    // Both images are required for a normal item. If either is
                                    // missing, the row falls through to the placeholder branch,
                                    // which marks it IsSucess = false.
                                    if (objImage != null && ImageList != null)
                                    {
                                        try
                                        {
                                            // AccessedDate holds the raw "ImageSize" text. A non-numeric
                                            // value in any of the Convert calls throws, and the
                                            // row is not added.
                                            PRImageList.Add(new PhotoRecoveryImageList
                                            {
                                                IsChecked = false,
                                                IsRecovered = "No",
                                                IsRegister = cGlobal.cRegDetails.IsRegistered,
                                                IsChkActive = isChkActive,
                                                IsRecoverActive = isRecoverActive,
                                                imageBytes = bytes,
                                                ShowFileName = cGlobal.AutoEllipsisStringValueView(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString())) + "." + oDataRow["ImageExtension"].ToString(),
                                                ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString())) + "." + oDataRow["ImageExtension"].ToString(),
                                                FileName = oDataRow["FileName"].ToString(),
                                                FileSize = Convert.ToInt64(oDataRow["ImageSize"]),
                                                OrginalFileName = cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString()), 13) + "." + oDataRow["ImageExtension"].ToString(),
                                                CreatedDate = (Convert.ToInt64(oDataRow["CreatedDate"])).ToString(),
                                                PhotoID = Convert.ToInt32(oDataRow["PhotoID"].ToString()),
                                                id = Convert.ToInt32(oDataRow["ID"].ToString()),
                                                FileExtension = "." + oDataRow["ImageExtension"].ToString(),
                                                ModifiedDate = oDataRow["ModifiedDate"].ToString(),
                                                AccessedDate = oDataRow["ImageSize"].ToString(),
                                                ImageData = objImage,
                                                Images = ImageList,
                                                HeigntWidth = objImage.Width + " * " + objImage.Height,
                                                Width = objImage.Width.ToString(),
                                                Height = objImage.Height.ToString(),
                                                Win_Width = 750,
                                                Win_Height = 500,
                                                FileLength = oDataRow["FileName"].ToString().Length,
                                                ThumbImage = objImage,
                                                IsSucess = true,
                                                IsExpired = cGlobal.cRegDetails.IsExpired,
                                                CDate = gDate.ToString(cf5.ff("gbl_8481179")),
                                                PImageSize = cUtils.FormatBytes(Convert.ToInt64(oDataRow["ImageSize"])),
                                            });

                                            if (gpStream != null)
                                            {
                                                gpStream.Dispose();
                                                gpStream = null;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // If the item cannot be built, the row is dropped
                                            // silently. In that case gpStream is not disposed
                                            // here.
                                            GC.Collect();
                                        }
                                        if (ImageList != null)
                                        {
                                            ImageList = null;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Re-encodes the placeholder to PNG in memory so that
                                            // a System.Drawing.Bitmap can be made from it for
                                            // ImageData and the size fields. If this branch was
                                            // reached because objImage is null, ThumbImage below
                                            // is null too.
                                            System.Windows.Media.Imaging.PngBitmapEncoder encoder = new PngBitmapEncoder();
                                            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapImage)Pobject));
                                            MemoryStream ms = new MemoryStream();
                                            encoder.Save(ms);
                                            ms.Flush();
                                            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);
                                            if (bitmap != null)
                                            {
                                                PRImageList.Add(new PhotoRecoveryImageList
                                                {
                                                    IsChecked = false,
                                                    IsRecovered = "No",
                                                    IsRegister = cGlobal.cRegDetails.IsRegistered,
                                                    IsChkActive = isChkActive,
                                                    IsRecoverActive = isRecoverActive,
                                                    imageBytes = bytes,
                                                    ShowFileName = cGlobal.AutoEllipsisStringValueView(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString())) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["ImageExtension"].ToString(),
                                                    ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString())) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["ImageExtension"].ToString(),
                                                    FileName = oDataRow["FileName"].ToString(),
                                                    FileSize = Convert.ToInt64(oDataRow["ImageSize"]),
                                                    OrginalFileName = cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(oDataRow["FileName"].ToString()), 13) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["ImageExtension"].ToString(),
                                                    CreatedDate = (Convert.ToInt64(oDataRow["CreatedDate"])).ToString(),
                                                    PhotoID = Convert.ToInt32(oDataRow["PhotoID"].ToString()),
                                                    id = Convert.ToInt32(oDataRow["ID"].ToString()),
                                                    FileExtension = "." + oDataRow["ImageExtension"].ToString(),
                                                    ModifiedDate = oDataRow["ModifiedDate"].ToString(),
                                                    AccessedDate = oDataRow["ImageSize"].ToString(),
                                                    ImageData = bitmap,
                                                    Images = (System.Windows.Media.Imaging.BitmapImage)Pobject,
                                                    HeigntWidth = bitmap.Width + " * " + bitmap.Height,
                                                    Width = bitmap.Width.ToString(),
                                                    Height = bitmap.Height.ToString(),
                                                    Win_Width = 750,
                                                    Win_Height = 500,
                                                    FileLength = oDataRow["FileName"].ToString().Length,
                                                    ThumbImage = objImage,
                                                    IsSucess = false,
                                                    IsExpired = cGlobal.cRegDetails.IsExpired,
                                                    CDate = gDate.ToString(cf5.ff("gbl_8481179")),
                                                    PImageSize = cUtils.FormatBytes(Convert.ToInt64(oDataRow["ImageSize"])),
                                                });
                                            }
                                            if (ms != null)
                                            {
                                                ms.Close();
                                                ms.Dispose();
                                                ms = null;
                                            }
                                            // ImageData was given this same bitmap, so the list
                                            // item keeps a reference to a disposed Bitmap after
                                            // this point.
                                            if (bitmap != null)
                                            {
                                                bitmap.Dispose();
                                                CleanMemory();
                                                bitmap = null;
                                            }
                                            CleanMemory();
                                        }
                                        catch (Exception)
                                        {
                                            CleanMemory();
                                        }
                                    }
                                }
                                catch (Exception) { CleanMemory(); }
                                CleanMemory();
                                if (objImage != null)
                                {
                                    // Disposed after the item was added, yet the item still holds
                                    // it as ImageData and ThumbImage, so those references point at
                                    // a disposed image.
                                    objImage.Dispose();
                                    objImage = null;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            CleanMemory();
                        }
                        CleanMemory();
                        i++;
                        intcount++;
                        // i starts at 1 and is incremented before this test, so the flag is
                        // cleared while handling the second-to-last row. It is not cleared when
                        // the table has only one row, since i is then 2 while the count is 1.
                        if (i == dt.Rows.Count)
                        {
                            cGlobal.IsFirstTimeLoad = false;
                        }
                        bytes = null;
                    }
                    catch (Exception ex)
                    {
                        cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg375"), this, ex.Message));
                    }
                }
                try
                {
                    // The row count of the table is tested, not how many items were actually
                    // added. If every row failed to decode, LoadListView still runs, with an empty
                    // list.
                    if (dt.Rows.Count > 0)
                    {
                        UiInvoke(() => pbStatus.IsIndeterminate = false);
                        LoadListView();
                    }
                    else
                    {
                        // Empty result: the scan flag is cleared and the window goes back to Home.
                        isScanning = false;
                        UiInvoke(new Action(cancelRecovery));
                    }

                    dt.Dispose();
                    dt = null;
                }
                catch { CleanMemory(); }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg375"), this, ex.Message));
            }
        }

        /// <summary>
        /// Resets a pending abort on the current thread. If no abort was requested, ResetAbort
        /// throws and the exception is logged by the second handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DummySubmitData()
        {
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

                // Queued at Send, the highest dispatcher priority, and asynchronously, so the
                // caller does not wait for the refresh to finish.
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
            // Stores a string value under the user's application-data registry key before clearing
            // the AllLoad flag, which the first option does not do.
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
            LoadProductResults();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The list is copied first, so the loop does not walk a collection that may change
                // while items are added. Any failure is ignored and AllLoad then stays as it was.
                // This handler normally runs on the thread that started the worker, which is what
                // allows PRImageList to be changed here.
                MainViewModel.products.ToList().ForEach(photo => PRImageList.Add(photo));
                cGlobal.AllLoad = false;
            }
            catch (Exception)
            {
            }
        }

    }
}
