/*
 * Builds preview images for recovered photos by walking a snapshot of MainViewModel.products one
 * item at a time, then dispatches UpdateRecoveryView through UiInvoke once the loop ends. For
 * items with a listed image extension it tries a chain of decoders until a WPF image source
 * exists. The chain starts with ImageLoader's System.Drawing loaders over the in-memory bytes,
 * then Bitmap decoding from a MemoryStream, then WPF BitmapImage and stream decoders. If every
 * loader fails, the file is recovered to disk through Undelete_RecoverFile and read back, with the
 * ImgError.png asset as the final fallback. The resulting source is written into every entry with
 * the same FileName in both cGlobal.PRImageList and MainViewModel.products. The shared flag
 * cGlobal.isRecoveredPhotos is set true per item and cleared along fallback paths, and exceptions
 * inside an item are swallowed so the loop continues with the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecovery.DataClasses.Helper.Utility;


namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers, so it runs as its
        /// own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ProcessRecoveredPhotos()
        {
            try
            {
                // This applies to the whole MainWindow object: the runtime will not run its
                // finalizer, if it has one.
                GC.SuppressFinalize(this);

                CleanMemory();

                // processedPreviewCount counts items handled in this pass; it is incremented at
                // the bottom of the loop whether or not the item decoded, and is compared with 15,
                // 20 and 25 below.
                processedPreviewCount = 0;
                ProgressBarBackground(false);

                processedPreviewCount = 0;
                try
                {
                    // The delegate passed here has no body; any exception raised while invoking it
                    // is swallowed by the empty catch.
                    UiInvoke(() =>
                    {
                    });
                }
                catch (Exception ex) { }
                // The loop iterates a ToList copy, so items added to or removed from products
                // during the pass do not break the enumeration, and newly added items are not
                // processed in this pass.
                foreach (PhotoRecoveryImageList lst in MainViewModel.products.ToList())
                {
                    // This is set to true at the start of every item, before any decoding, and
                    // nothing in this method sets it back.
                    cGlobal.CancelRecovery = true;
                    ProgressBarBackground(false);
                    GC.Collect();
                    try
                    {
                        // processedPreviewCount is the number of items already finished, so this
                        // fires just before the 16th, 21st and 26th items; the delegate it passes
                        // is empty.
                        if (processedPreviewCount == 15 || processedPreviewCount == 20 || processedPreviewCount == 25 )
                        {
                            UiInvoke(() =>
                            {
                            });
                        }
                        UiInvoke(() =>
                        {
                        });
                    }
                    catch (Exception exxxxx) { }
                    try
                    {
                        // A fresh holder is created per item. Images_Data is the WPF source that
                        // ends up in the lists, and bmap is the System.Drawing bitmap used along
                        // the way.
                        Images_Data_ChecKTask Images_Data_ChecKTask_ = new Images_Data_ChecKTask();
                        // The flag starts true for the item; fallback paths below clear it when a
                        // primary decoder fails, and one path sets it back to true.
                        cGlobal.isRecoveredPhotos = true;

                        Images_Data_ChecKTask_.Images_Data = null;
                        Images_Data_ChecKTask_.bmap = null;

                        // Lower-casing makes ".JPG" and ".jpg" take the same case. A null
                        // FileExtension throws here, so the item's entries are left untouched but
                        // the item is still counted.
                        string fileExtension = lst.FileExtension.ToLower();
                        switch (fileExtension)
                        {
                            // All of the listed extensions share one decoder chain; only unlisted
                            // extensions take the default branch.
                            case ".jpeg":
                            case ".jpg":
                            case ".jfif":
                            case ".png":
                            case ".gif":
                            case ".tif":
                            case ".nef":
                            case ".heic":
                            case ".mpo":
                                // imgByte is the System.Drawing result for the whole case. It
                                // tries three loaders in turn, each only when the previous one
                                // returned null, and is later copied into bmap and used as the
                                // last conversion source.
                                System.Drawing.Image imgByte = ImageLoader.GetImageOut(lst.imageBytes);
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
                                try
                                {
                                    try
                                    {
                                        // In the first attempt, the raw bytes are decoded with
                                        // System.Drawing.Bitmap and then converted to a WPF source
                                        // by ConvertBitmapToBitmapSource_Orientation, which also
                                        // receives the file name.
                                        MemoryStream ms = new MemoryStream(lst.imageBytes);
                                        Images_Data_ChecKTask_.bmap = new System.Drawing.Bitmap(ms);
                                        Images_Data_ChecKTask_.Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(Images_Data_ChecKTask_.bmap, lst.FileName.ToString());
                                        ms.Close();
                                        ms.Dispose();
                                        ms = null;
                                    }
                                    catch (OutOfMemoryException out_ofmem_ex)
                                    {
                                        // System.Drawing raises OutOfMemoryException both for data
                                        // it cannot decode and for real memory exhaustion, so both
                                        // land here; Images_Data stays null and the retry below
                                        // runs.
                                        cGlobal.isRecoveredPhotos = false;
                                        CleanMemory();
                                    }
                                    catch (Exception ex2)
                                    {
                                        // This fallback runs only if no source had been produced;
                                        // if the exception came after Images_Data was set, that
                                        // value is kept.
                                        if (Images_Data_ChecKTask_.Images_Data == null)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            Images_Data_ChecKTask_.Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                        }
                                    }
                                    // The second attempt repeats the Bitmap decode inside a using
                                    // block, adds ImagingConversion.Convert as an alternative
                                    // converter, and reports which converter succeeded through
                                    // isRecoveredPhotos.
                                    if (Images_Data_ChecKTask_.Images_Data == null)
                                    {
                                        try
                                        {
                                            using (MemoryStream ms = new MemoryStream(lst.imageBytes))
                                            {
                                                Images_Data_ChecKTask_.bmap = new System.Drawing.Bitmap(ms);
                                                Images_Data_ChecKTask_.Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(Images_Data_ChecKTask_.bmap, lst.FileName.ToString());
                                                if (Images_Data_ChecKTask_.Images_Data == null)
                                                {
                                                    cGlobal.isRecoveredPhotos = false;
                                                    Images_Data_ChecKTask_.Images_Data = ImagingConversion.Convert(Images_Data_ChecKTask_.bmap);
                                                }
                                                else
                                                {
                                                    cGlobal.isRecoveredPhotos = true;
                                                }
                                                ms.Close();
                                                ms.Dispose();
                                            }
                                        }
                                        catch (OutOfMemoryException out_ofmem_ex)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            CleanMemory();
                                        }
                                        catch (Exception ex)
                                        {
                                            // The sequence forces a collection, waits for pending
                                            // finalizers, then collects again, so objects released
                                            // by those finalizers are reclaimed as well.
                                            GC.Collect();
                                            GC.WaitForPendingFinalizers();
                                            GC.Collect();
                                            CleanMemory();
                                        }
                                    }
                                    // GetBitmapImage is called every time execution reaches this
                                    // point, but its result is used only when no source exists
                                    // yet; otherwise it is discarded.
                                    var bitMapImage2 = ImageLoader.GetBitmapImage(lst.imageBytes);
                                    if (Images_Data_ChecKTask_.Images_Data == null)
                                    {
                                        Images_Data_ChecKTask_.Images_Data = bitMapImage2;
                                    }
                                    // This replaces whatever bmap held with the loader-chain
                                    // image. If imgByte is an Image that is not a Bitmap, the cast
                                    // throws and the outer catch falls back to
                                    // GetImageMemoryStream.
                                    Images_Data_ChecKTask_.bmap = (System.Drawing.Bitmap)imgByte;
                                    // This block runs only when all three ImageLoader calls
                                    // returned null: the photo is recovered to a file and decoded
                                    // from that file.
                                    if (Images_Data_ChecKTask_.bmap == null)
                                    {
                                        try
                                        {
                                            string strFileNameTest = Convert.ToString(lst.FileName);
                                            UInt32 photoID = 0;
                                            // Convert.ToUInt32 throws for negative or oversized
                                            // values, which sends the item to the exross catch
                                            // without any recovery attempt.
                                            photoID = Convert.ToUInt32(lst.PhotoID);

                                            string fullPath = "";
                                            fullPath = strFileNameTest;

                                            // The path is handed to Undelete_RecoverFile as a char
                                            // array, and the same path is read back and then
                                            // deleted afterwards.
                                            string z = Directory.GetCurrentDirectory() + "\\" + fullPath;
                                            char[] y = z.ToCharArray();

                                            // data defaults to the in-memory bytes, so if recovery
                                            // does not return 1, the BitmapImage built below uses
                                            // the same bytes the loaders already rejected.
                                            byte[] data = lst.imageBytes;

                                            // Only a return value of 1 counts as success. The
                                            // recovered file is then decoded with
                                            // OnLoadBigEndianImage, and with Image.FromFile if
                                            // that returns null.
                                            if (this.Undelete_RecoverFile(this.mUndelete, photoID, y) == 1)
                                            {
                                                data = File.ReadAllBytes(z);
                                                // imgByte is reassigned here, so the final list
                                                // update and the closing conversions use the
                                                // recovered image instead of null.
                                                imgByte = ImageLoader.OnLoadBigEndianImage(data);
                                                Images_Data_ChecKTask_.bmap = (System.Drawing.Bitmap)imgByte;
                                                try
                                                {
                                                    if (Images_Data_ChecKTask_.bmap == null)
                                                    {
                                                        Images_Data_ChecKTask_.bmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(z, true);
                                                    }
                                                }
                                                catch (Exception exx444444)
                                                {
                                                }
                                            }
                                            try
                                            {
                                                // The recovered file is removed whether or not it
                                                // decoded, and delete failures are ignored.
                                                if (File.Exists(z))
                                                {
                                                    try
                                                    {
                                                        File.Delete(z);
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                CleanMemory();
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            // Images_Data is overwritten here unconditionally,
                                            // using the recovered file's bytes when recovery
                                            // succeeded and the original bytes otherwise.
                                            var bitMapImage = ImageLoader.GetBitmapImage(data);
                                            Images_Data_ChecKTask_.Images_Data = bitMapImage;
                                            bitMapImage = null;
                                        }
                                        catch (Exception exross)
                                        {
                                            CleanMemory();
                                        }
                                    }

                                    try
                                    {
                                        // From here on, each fallback runs only while Images_Data
                                        // is still null.
                                        if (Images_Data_ChecKTask_.Images_Data == null)
                                        {
                                            Images_Data_ChecKTask_.Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                        }
                                        if (Images_Data_ChecKTask_.Images_Data == null)
                                        {
                                            System.Windows.Media.ImageSourceConverter ISC = new System.Windows.Media.ImageSourceConverter();
                                            System.Windows.Media.Imaging.BitmapSource srce = (System.Windows.Media.Imaging.BitmapSource)ISC.ConvertFrom(lst.imageBytes);
                                        }
                                    }
                                    catch (Exception ex444)
                                    {
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    // The last conversions use imgByte, first through
                                    // ConvertBitmapToBitmapSource_Orientation with the file name
                                    // and then through ImagingConversion.Convert.
                                    if (Images_Data_ChecKTask_.Images_Data == null)
                                    {
                                        Images_Data_ChecKTask_.Images_Data = ImageLoader.ConvertBitmapToBitmapSource_Orientation(imgByte, lst.FileName);
                                        if (Images_Data_ChecKTask_.Images_Data == null)
                                        {
                                            Images_Data_ChecKTask_.Images_Data = ImagingConversion.Convert(imgByte);
                                        }
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    // Any failure in the chain above arrives here with whatever
                                    // Images_Data had been set so far; GetImageMemoryStream is
                                    // tried only if it is still null.
                                    if (Images_Data_ChecKTask_.Images_Data == null)
                                    {
                                        Images_Data_ChecKTask_.Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                    }
                                    CleanMemory();
                                }
                                // This call sits outside any local try. If it throws, the item's
                                // entries stay unchanged and the loop moves on to the next item.
                                if (Images_Data_ChecKTask_.Images_Data == null)
                                {
                                    Images_Data_ChecKTask_.Images_Data = ImageLoader.GetImageMemoryStream(lst.imageBytes);
                                }
                                // The error asset is the final fallback. If loading it throws, the
                                // catch tries the same URI again, and a second failure escapes to
                                // the per-item catch.
                                if (Images_Data_ChecKTask_.Images_Data == null)
                                {
                                    try
                                    {
                                        Images_Data_ChecKTask_.Images_Data = new BitmapImage(new System.Uri("../Assets/ImgError.png", UriKind.Relative));
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    catch (Exception exx)
                                    {
                                        Images_Data_ChecKTask_.Images_Data = new BitmapImage(new System.Uri("../Assets/ImgError.png", UriKind.Relative));
                                    }
                                }
                                try
                                {
                                    // Any file at FileName is removed, resolved against the
                                    // current directory when the name is relative; failures are
                                    // ignored.
                                    if (File.Exists(lst.FileName))
                                    {
                                        File.Delete(lst.FileName);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // bmap can be the same object as imgByte because it was assigned
                                // from it; after this point imgByte is only compared with null
                                // before its own Dispose call at the end.
                                if (Images_Data_ChecKTask_.bmap != null)
                                {
                                    Images_Data_ChecKTask_.bmap.Dispose();
                                    Images_Data_ChecKTask_.bmap = null;
                                }

                                try
                                {
                                    // Entries are updated only when both the System.Drawing image
                                    // and the WPF source exist. Otherwise the else branch still
                                    // assigns whatever Images_Data holds, which may be null.
                                    // A decoded picture marks the entry previewable (IsSucess),
                                    // as the nags' loader does, so a double-click opens the viewer.
                                    if (imgByte != null && Images_Data_ChecKTask_.Images_Data != null)
                                    {
                                        // The casts assume Images_Data is a BitmapSource; any
                                        // other ImageSource throws InvalidCastException and sends
                                        // the item to the catch that shows ImgError.png.
                                        var imageHeight = ((BitmapSource)Images_Data_ChecKTask_.Images_Data).PixelHeight;
                                        var imageWidth = ((BitmapSource)Images_Data_ChecKTask_.Images_Data).PixelWidth;
                                        // Both branches assign the same values to the lists, and
                                        // only the else branch also runs the log.db step. For
                                        // example, a 156x106 image takes the first branch and
                                        // skips the database, while a 1024x768 image takes the
                                        // else branch.
                                        if (imageHeight == 106 && imageWidth == 156 || imageHeight == 109 && imageWidth == 158)
                                        {
                                            // Entries are matched by FileName in a ToList copy of
                                            // PRImageList, so several entries with the same name
                                            // are all updated. OrderBy on isSelected only changes
                                            // the order of updates, since every match receives the
                                            // same values.
                                            cGlobal.PRImageList.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                            {
                                                item.Images = Images_Data_ChecKTask_.Images_Data;
                                                item.IsSucess = true;
                                                item.isSelected = false;
                                            });
                                            // lst itself is one of the matched products, so its
                                            // Images, IsSucess and isSelected change too.
                                            MainViewModel.products.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                            {
                                                item.Images = Images_Data_ChecKTask_.Images_Data;
                                                item.IsSucess = true;
                                                item.isSelected = false;
                                            });
                                        }
                                        else
                                        {
                                            cGlobal.PRImageList.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                            {
                                                item.Images = Images_Data_ChecKTask_.Images_Data;
                                                item.IsSucess = true;
                                                item.isSelected = false;

                                            });
                                            MainViewModel.products.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                            {
                                                item.Images = Images_Data_ChecKTask_.Images_Data;
                                                item.IsSucess = true;
                                                item.isSelected = false;

                                            });

                                            try
                                            {
                                                // The PhotoIDTrace cleanup runs only when CTItunes
                                                // returns less than 15; at 15 or more the database
                                                // is not touched.
                                                if (cGlobal.CTItunes() < 15)
                                                {
                                                    DataClasses.Helper.Utility.cSQliteFunction MyCon = new DataClasses.Helper.Utility.cSQliteFunction();
                                                    // log.db is located under the path returned by
                                                    // getCommonAppDataApplicationPath, and it is opened
                                                    // explicitly if CreateConnection left it closed.
                                                    MyCon.CreateConnection(cGlobal.getCommonAppDataApplicationPath(), "log.db", false, true);
                                                    if (MyCon.DatabaseConnection.State == System.Data.ConnectionState.Closed)
                                                    {
                                                        MyCon.DatabaseConnection.Open();
                                                    }
                                                    if (MyCon.doesTableExist("PhotoIDTrace"))
                                                    {
                                                        MyCon.deleteData("select * from PhotoIDTrace where photoID = " + lst.PhotoID + " limit 1");
                                                    }
                                                    MyCon = null;
                                                    GC.Collect();
                                                }
                                            }
                                            catch (Exception ex444)
                                            {

                                                // Failures in the log.db step are written to the log
                                                // file and do not undo the preview already assigned
                                                // to the entries.
                                                cUtils.WriteToFile("" + this + " : Inside  bgWorker_RegisterMainWindow_DoWork : Error Given From : " + ex444.Message);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // IsSucess is not touched here, so a matching entry keeps
                                        // whatever value it had before this pass.
                                        cGlobal.PRImageList.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                        {
                                            item.Images = Images_Data_ChecKTask_.Images_Data;
                                            item.isSelected = false;
                                        });
                                        MainViewModel.products.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                        {
                                            item.Images = Images_Data_ChecKTask_.Images_Data;
                                            item.isSelected = false;
                                        });


                                    }
                                }
                                catch (Exception ex166)
                                {

                                    // This catch is reached when the casts or the list updates
                                    // throw. Entries get the error asset with IsSucess unchanged,
                                    // and if creating that asset throws, the per-item catch takes
                                    // over.
                                    Images_Data_ChecKTask_.Images_Data = new BitmapImage(new System.Uri("../Assets/ImgError.png", UriKind.Relative));
                                    cGlobal.PRImageList.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                    {
                                        item.Images = Images_Data_ChecKTask_.Images_Data;
                                        item.isSelected = false;
                                    });
                                    MainViewModel.products.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                    {
                                        item.Images = Images_Data_ChecKTask_.Images_Data;
                                        item.isSelected = false;

                                    });
                                    CleanMemory();
                                }

                                // Clearing the holder drops only its own reference; the entries
                                // still reference the same image source.
                                if (Images_Data_ChecKTask_.Images_Data != null)
                                {
                                    Images_Data_ChecKTask_.Images_Data = null;
                                }
                                // imgByte is disposed last, after every use of it above, including
                                // the null test that guards the list update.
                                if (imgByte != null)
                                {
                                    imgByte.Dispose();
                                    imgByte = null;
                                }
                                break;
                            default:

                                // This branch handles file extensions not in the case list. The
                                // ImgError.png resource is encoded to PNG in memory and loaded
                                // into a Bitmap, and matching items show it.
                                object rd = Application.Current.TryFindResource("ImgError.png");
                                // If TryFindResource returns null, the cast yields null and
                                // BitmapFrame.Create throws, so the item is skipped without
                                // updating its entries; a resource of another type fails the cast
                                // in the same way.
                                Images_Data_ChecKTask_.Images_Data = (BitmapImage)rd;
                                PngBitmapEncoder encoder = new PngBitmapEncoder();


                                // The resource is encoded as a single PNG frame into errorStream,
                                // so System.Drawing can build its own Bitmap from the same
                                // picture.
                                encoder.Frames.Add(BitmapFrame.Create((BitmapImage)rd));
                                MemoryStream errorStream = new MemoryStream();
                                encoder.Save(errorStream);
                                errorStream.Flush();
                                Images_Data_ChecKTask_.bmap = new System.Drawing.Bitmap(errorStream);
                                // Entries are updated only after the PNG round trip decodes; if
                                // the Bitmap constructor throws, the per-item catch skips the
                                // update and errorStream is not disposed on that path.
                                if (Images_Data_ChecKTask_.bmap != null)
                                {
                                    cGlobal.PRImageList.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                    {
                                        item.Images = Images_Data_ChecKTask_.Images_Data;
                                        item.isSelected = false;
                                    });
                                    MainViewModel.products.ToList().Where(item => item.FileName == lst.FileName).OrderBy(item => item.isSelected).ToList().ForEach(item =>
                                    {
                                        item.Images = Images_Data_ChecKTask_.Images_Data;
                                        item.isSelected = false;

                                    });
                                }
                                // The stream is disposed only on the success path through this
                                // branch.
                                if (errorStream != null)
                                {
                                    errorStream.Dispose();
                                    errorStream = null;
                                }
                                rd = null;
                                break;
                        }
                    }
                    catch (Exception exItem)
                    {
                    }
                    // The count increases for every item, including items whose processing threw
                    // and was swallowed above.
                    processedPreviewCount++;
                }

                // UpdateRecoveryView is dispatched once after all items are processed; it is
                // skipped if the outer try throws first.
                UiInvoke(new Action(UpdateRecoveryView));
            }
            catch (Exception ex001)
            {

                // Only failures outside the per-item handlers reach this log line, for example an
                // exception while taking the snapshot of products.
                cUtils.WriteToFile("" + this + " : Inside  bgWorker_RegisterMainWindow_DoWork : Error Given From : " + ex001.Message);

            }
        }
    }
}
