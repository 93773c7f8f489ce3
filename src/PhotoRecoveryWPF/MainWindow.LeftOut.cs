/*
 * Adds more MainWindow members: list refreshes, folder and save-location checks, loading scanned
 * photos, and small UI dispatch helpers. AddCatalogImages and LoadData both work on shared
 * collections: AddCatalogImages updates entries of cGlobal.PRImageFullyList that match the items
 * listed in lstInfo, and LoadData rebuilds PRImageList from database rows before handing over to
 * LoadListView or to the empty-result screen. IsValidAlternateFolder and the expiry checks walk
 * the ListView items and act on the first item that meets their test. Most UI work goes through
 * Dispatcher.Invoke or the UiInvoke overloads, and exceptions are caught and written to the log
 * through cUtils.WriteToFile. The nested state classes only hold fields that one method reads
 * later, so each field must be set before that method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Income;
using PhotoRecoveryWPF.DataClasses.Information;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Drawing;
using System.Windows.Threading;
using PhotoRecoveryWPF.CustomizedControl;
using System.Security.Permissions;
using System.IO;
using System.ComponentModel;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Management;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using PhotoRecoveryWPF.DataClasses;
using System.Windows.Media.Effects;
using PhotoRecoveryWPF.DataClasses.Properties.Settings;
using PhotoRecoveryWPF.DataClasses.Helper.SplashScreen;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Web;
using System.ServiceProcess;
using PhotoRecoveryWPF.DataClasses.UserDefinedExceptions;
using Microsoft.Win32;
using System.Data;
using System.Web.Util;
using PhotoRecovery.DataClasses;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Security;
using PhotoRecovery.Forms;
using PhotoRecoveryWPF;
using System.Windows.Resources;
using System.Windows.Markup;
using PhotoRecoveryWPF.UserControls;
using System.ComponentModel.Design;
using static PhotoRecoveryWPF.DataClasses.Helper.cGlobal;
using static PhotoRecoveryWPF.DataClasses.Helper.cUtils;
using static PhotoRecoveryWPF.DataClasses.Helper.cEnums;
using PhotoRecoveryWPF.DataClasses.Db;
using PhotoRecoveryWPF.DataClasses.RegProtection;
using PhotoRecoveryWPF.DataClasses.ScanData;
using System.Data.Common;
using System.Resources;
using System.Text;
using System.Windows.Automation;
using System.Windows.Shell;
using System.Configuration;
using System.Data.SQLite;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Cryptography;
using Microsoft.Win32.TaskScheduler;
using PhotoRecoveryWPF.DataClasses.gzip2;
using PhotoRecoveryWPF.Models;
using WPFToolkit.MessageBox;

// Left out of the build (see PhotosRecovery.csproj and README): MainWindow members from the first
// commit that no job reaches and that need names the program does not have. Each is copied verbatim
// from its first-commit file, grouped by that file.
namespace PhotoRecoveryWPF
{
    public partial class MainWindow
    {
        // From MainWindow.InfoList.cs
        /// <summary>
        /// Rebinds lstInfo to the information list of the last selected catalog item. For each
        /// listed item it finds the matching entries in cGlobal.PRImageFullyList by file name and
        /// fills in their image, size, status texts, margin and colour. It then rebinds the list so
        /// the updated values are shown.
        /// </summary>
        private void AddCatalogImages()
        {
            // Application guid
            string appGuid = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43620);
            // The image folder is LocalApplicationData, then the value from the first lookup, then
            // the value from a second lookup. cImages.loadImage reads each image from this folder
            // below, by appending a separator and ImgName.
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // List of all Recover Images path
            string strImagesPath = System.IO.Path.Combine(localAppData, appGuid, taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43668));

            // These two are declared outside the loops, so a value set for one catalog item is
            // still there for the next one. Images_Data is assigned again in each inner pass
            // before it is used, and bmap is only set and read in the last branch.
            ImageSource Images_Data = null;
            Bitmap bmap = null;

            // Clearing ItemsSource first makes the next assignment a real change. If
            // getInformationItemList returned the same list instance again, setting it directly
            // would be the same dependency property value and the list would not be rebuilt.
            lstInfo.ItemsSource = null;
            this.lstInfo.ItemsSource = cInformation.getInformationItemList(Catalog.lastSelectedCatalogItem);

            // Runs a layout pass right after the rebind, so the control is laid out for the new
            // list before HasItems and Items are read.
            this.lstInfo.UpdateLayout();

            // With an empty list nothing below runs, and that includes the second rebind at the
            // end.
            if (lstInfo.HasItems)
            {
                for (int i = 0; i < lstInfo.Items.Count; i++)
                {
                    // Every item in lstInfo must be a cGlobal.Catalog. Any other type throws
                    // InvalidCastException here, and nothing in this method catches it.
                    cGlobal.Catalog lt = (cGlobal.Catalog)lstInfo.Items.GetItemAt(i);

                    // ImgName is the last segment of BitmapPath, with one substring from a lookup
                    // replaced by another. Entries in PRImageFullyList are matched against this
                    // changed name, not against the raw file name. The last branch is the only
                    // place that also matches the raw name.
                    string ImgName = System.IO.Path.GetFileName(lt.BitmapPath).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43606), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43654));

                    // The ToList before Where enumerates a copy of the shared list, and the ToList
                    // after it fixes the matches before the loop changes their fields. Matching is
                    // exact and case-sensitive. If no entry has this Name, the item is skipped.
                    List<PhotoRecoveryImageList> lstName = cGlobal.PRImageFullyList.ToList().Where(w => w.Name == ImgName).ToList();

                    foreach (PhotoRecoveryImageList lst in lstName)
                    {
                        // The result is tested with "is string" to tell one outcome of loadImage
                        // from the other. Only the last branch uses a non-string result, and it
                        // casts that result to BitmapImage. loadImage is called once for each
                        // matching entry, even though the path depends only on ImgName.
                        object res = cImages.loadImage(strImagesPath.ToString() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104396) + ImgName);
                        System.Drawing.Image imgByte;

                        // When the catalog item carries poi, its dt image is used. Otherwise a new
                        // Bitmap is read from BitmapPath. That constructor throws if the file
                        // cannot be loaded, and GDI+ keeps the file open for as long as the Bitmap
                        // lives.
                        if (lt.poi != null)
                        {
                            imgByte = lt.poi.dt;
                            Images_Data = appImgGAll.gReturnSourceOfCatalogImages(lt.poi.dt);
                        }
                        else
                        {
                            imgByte = new Bitmap(lt.BitmapPath);
                            Images_Data = appImgGAll.gReturnSourceOfCatalogImages(lt.BitmapPath);
                        }

                        // The branches are tried in this order: preview entries, then
                        // recovered-photo mode, then items with poi, then a non-string res. An
                        // entry that is not a preview in normal mode, with poi null and a string
                        // res, is left as it was.
                        if (lst.IsPreview)
                        {
                            // All four arms for preview entries set the same fields to the same
                            // values, so for a preview entry the result depends neither on
                            // isRecoveredPhotos nor on res.
                            if (!cGlobal.isRecoveredPhotos)
                            {
                                if (res is string)
                                {
                                    // The update selects by PhotoID, compared as strings, across
                                    // the whole shared list. Every entry with that PhotoID
                                    // changes, including entries whose Name differs from ImgName.
                                    // The ToList is needed because ForEach is a List method.
                                    cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = imgByte;
                                        s.Images = Images_Data;
                                        s.IsSucess = false;
                                        s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                        // The IsProcessing and IsRecoveryPossible texts come from
                                        // cResourceManager, so they follow the current language
                                        // resources. Height, Width and HeigntWidth above all get
                                        // the same looked-up string instead of real pixel sizes.
                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                        // The fixed margin is 20 on the left and 40 on the top,
                                        // with 0 on the right and bottom. The colour string is
                                        // parsed by ColorConverter, and the cast throws if the
                                        // parse does not produce a Color.
                                        s.MarginSet = new Thickness(20, 40, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                        s.IsProcessPart = true;
                                        // Two replacements are chained on CDate, each swapping one
                                        // looked-up substring for another. CDate must not be null,
                                        // or the first Replace throws NullReferenceException.
                                        s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                    });
                                }
                                else
                                {
                                    cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = imgByte;
                                        s.Images = Images_Data;
                                        s.IsSucess = false;
                                        s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                        s.MarginSet = new Thickness(20, 40, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                        s.IsProcessPart = true;
                                        s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                    });
                                }
                            }
                            else
                            {
                                if (res is string)
                                {
                                    cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = imgByte;
                                        s.Images = Images_Data;
                                        s.IsSucess = false;
                                        s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                        s.MarginSet = new Thickness(20, 40, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                        s.IsProcessPart = true;
                                        s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                    });
                                }
                                else
                                {
                                    cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = imgByte;
                                        s.Images = Images_Data;
                                        s.IsSucess = false;
                                        s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                        s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                        s.MarginSet = new Thickness(20, 40, 0, 0);
                                        s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                        s.IsProcessPart = true;
                                        s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                    });
                                }
                            }
                        }
                        else if (cGlobal.isRecoveredPhotos)
                        {
                            // In recovered-photo mode both arms also set the same values. These
                            // entries get the real pixel size and empty status texts instead of
                            // the looked-up placeholders.
                            if (res is string)
                            {
                                cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                {
                                    s.ImageData = imgByte;
                                    s.Images = Images_Data;

                                    // Images_Data must be a BitmapSource, or the cast throws. For
                                    // a 640 by 480 image, Width becomes "640", Height "480", and
                                    // HeigntWidth becomes "640", then the looked-up separator,
                                    // then "480".
                                    s.HeigntWidth = ((BitmapSource)Images_Data).PixelWidth + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(21964) + ((BitmapSource)Images_Data).PixelHeight;
                                    s.Height = ((BitmapSource)Images_Data).PixelHeight.ToString();
                                    s.Width = ((BitmapSource)Images_Data).PixelWidth.ToString();

                                    // IsSucess is assigned twice. isRecoveredPhotos is true in
                                    // this branch, so both assignments leave it true.
                                    s.IsSucess = cGlobal.isRecoveredPhotos;
                                    s.IsProcessing = "";
                                    s.IsRecoveryPossible = "";
                                    s.IsNoPreviewAvailable = "";
                                    s.IsProcessPart = true;
                                    s.IsSucess = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });
                            }
                            else
                            {
                                cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                {
                                    s.ImageData = imgByte;
                                    s.Images = Images_Data;

                                    s.HeigntWidth = ((BitmapSource)Images_Data).PixelWidth + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(21964) + ((BitmapSource)Images_Data).PixelHeight;
                                    s.Height = ((BitmapSource)Images_Data).PixelHeight.ToString();
                                    s.Width = ((BitmapSource)Images_Data).PixelWidth.ToString();

                                    s.IsSucess = cGlobal.isRecoveredPhotos;
                                    s.IsProcessing = "";
                                    s.IsRecoveryPossible = "";
                                    s.IsNoPreviewAvailable = "";
                                    s.IsProcessPart = true;
                                    s.IsSucess = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });
                            }
                        }
                        else if (lt.poi != null)
                        {
                            // Reached only by entries that are not previews in normal mode where
                            // the catalog item has poi. They get the same placeholder values as
                            // preview entries, whatever res is.
                            if (res is string)
                            {
                                cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                {
                                    s.ImageData = imgByte;
                                    s.IsSucess = false;
                                    s.Images = Images_Data;
                                    s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                    s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                    s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                    s.MarginSet = new Thickness(20, 40, 0, 0);
                                    s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                    s.IsProcessPart = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });
                            }
                            else
                            {
                                cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                {
                                    s.ImageData = imgByte;
                                    s.IsSucess = false;
                                    s.Images = Images_Data;
                                    s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                    s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                    s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                    s.MarginSet = new Thickness(20, 40, 0, 0);
                                    s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                    s.IsProcessPart = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });
                            }
                        }
                        else if (!(res is string))
                        {
                            // Reached only when poi is null, the entry is not a preview, the mode
                            // is normal, and res is not a string. bmap is a second Bitmap read
                            // from the same file, separate from the one at 141, and res must be a
                            // BitmapImage or the cast throws.
                            bmap = new Bitmap(lt.BitmapPath);

                            // The lock on the list object applies only inside this branch. The
                            // other branches update the same list without taking it, so the lock
                            // orders this branch only against other code that locks the same
                            // object.
                            lock (cGlobal.PRImageFullyList)
                            {
                                // The first pass matches entries by the changed ImgName. The
                                // second pass matches by the raw file name of BitmapPath. If the
                                // replacement left the name unchanged, the same entries are
                                // written twice with identical values.
                                cGlobal.PRImageFullyList.ToList().Where(w => w.Name == ImgName).ToList().ForEach(s =>
                                {
                                    s.ImageData = bmap;
                                    s.Images = (BitmapImage)res;
                                    s.IsSucess = false;
                                    s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                    s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                    s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                    s.MarginSet = new Thickness(20, 40, 0, 0);
                                    s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                    s.IsProcessPart = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });

                                cGlobal.PRImageFullyList.ToList().Where(w => w.Name == System.IO.Path.GetFileName(lt.BitmapPath)).ToList().ForEach(s =>
                                {
                                    s.ImageData = bmap;
                                    s.Images = (BitmapImage)res;
                                    s.IsSucess = false;
                                    s.Height = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.Width = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);
                                    s.HeigntWidth = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4062);

                                    s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103720));
                                    s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103780));

                                    s.MarginSet = new Thickness(20, 40, 0, 0);
                                    s.ForgColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(103594));
                                    s.IsProcessPart = true;
                                    s.CDate = s.CDate.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49206), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49220)).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49184), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49198));
                                });
                            }
                        }
                    }
                }

                // The second rebind shows the updated values. Because the old list is cleared
                // first, the control rebuilds its items even if the same list instance comes back.
                lstInfo.ItemsSource = null;
                this.lstInfo.ItemsSource = cInformation.getInformationItemList(Catalog.lastSelectedCatalogItem);
                lstInfo.UpdateLayout();
            }
        }

        // From MainWindow.WindowAndImageMenu.cs
        public bool FolderDialogBox(ref string sSelectedFolderName)
        {
            // Any exception from the dialog gives false, the same result as cancelling. Nothing is
            // logged, so a caller cannot tell a failure from a cancel.
            try
            {
                return
                    ShowFolderSelectionDialog(ref sSelectedFolderName, cResourceManager.LoadString("lngrecoverfile02"));
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool ShowFolderSelectionDialog(ref string dirName, string title)
        {
            // The dialog takes dirName by reference, with this window as owner. The method itself
            // writes dirName only when the result is Yes.
            PhotoRecoveryWPF.CustomizedControl.FolderBrowse folderBrowse = new
            PhotoRecoveryWPF.CustomizedControl.FolderBrowse(this, ref dirName, title);
            folderBrowse.ShowDialog();
            // Only DialogResult.Yes counts as a choice. Any other result returns false, and
            // FinalPath is not copied.
            if (folderBrowse.DialogResult == System.Windows.Forms.DialogResult.Yes)
                dirName = folderBrowse.FinalPath;
            else return false;
            return true;
        }

        private MainWindow_Methods vMainWindow_Methods = null;

        /// <summary>
        /// The backing field is static while the property is an instance member. Every MainWindow
        /// instance reads and writes the same control, so setting it through one window changes it
        /// for all of them.
        /// </summary>
        private static PhotoBoxControl m_PhotoBoxControl;
        public PhotoBoxControl PhotoBoxControl
        {
            get
            {
                return m_PhotoBoxControl;
            }
            set
            {
                m_PhotoBoxControl = value;
            }
        }

        private IndividualScanTerminateControl m_Terminate_Control = null;
        /// <summary>
        /// Static, so a single splash control reference is shared by all windows of the process. It
        /// starts as null until something assigns it.
        /// </summary>
        public static SplashScreenControl splashScreenControl = null;

        /// <summary>
        /// Each window starts with its own empty list of bottom message data.
        /// </summary>
        public List<PopupSettingControl.BottomMessageData> m_OldMessagesList = new List<PopupSettingControl.BottomMessageData>();

        // PhotoDetails clashes with the one of MainWindow.MenuAndHelpLinks.cs (same signature, other body).
        public void PhotoDetails(PhotoRecoveryImageList photoRecoveryImageList)
        {
            // The property dialog opens only when cGlobal.CountDown is exactly 59. Any other value
            // shows the recover nag for cGlobal.RecoverImageName instead. ShowDialog blocks until
            // the property dialog closes.
            if (cGlobal.CountDown == 59)
            {
                PhotoPropertyControl popupPhotoProperty = new PhotoPropertyControl(this, photoRecoveryImageList);
                popupPhotoProperty.ShowDialog();
            }
            else
            {
                RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
            }
        }

        public static void AddDocumentsItems()
        {
            // A static pass-through, so it needs no MainWindow instance.
            ConfigureDocuments.AddDBItems();
        }

        /// <summary>
        /// Each list is scanned up to the first item for which ShowExpiredPopup returns true. The
        /// break leaves only the inner loop, so the archival list is still checked, and up to two
        /// true results can occur. Items must be ListViewItem, or the foreach cast throws. Items
        /// whose Content is not a PhotoRecoveryImageList are skipped. The lists are read from
        /// MainClassReference, not from this instance.
        /// </summary>
        public void CheckIfAnyExpiredDocs()
        {
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwDocumentImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwArchivalImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }
        /// <summary>
        /// Same pattern as the document check, over the email list and then the email archival
        /// list, with at most one true result from each.
        /// </summary>
        public void CheckIfAnyExpiredEmails()
        {
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwEmailImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwEmailArchivalImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }

        /// <summary>
        /// Checks the selected items of lvwImageList and sets dtSaveLocationItem to its first or
        /// last item. Items whose FilePath is an existing directory, or an existing file after the
        /// drive prefix is stripped, select the last item and the loop goes on. Handling the first
        /// other selected item ends the loop. The result is true except when a selected item with
        /// an empty FileName comes first, which returns whether a save location is selected. An
        /// empty dtSaveLocationItem makes Items[Count - 1] throw, since the index is -1.
        /// </summary>
        private bool IsValidAlternateFolder()
        {
            foreach (System.Windows.Controls.ListViewItem lstItem in this.lvwImageList.Items)
            {
                if (!((PhotoRecoveryImageList)lstItem.Content).IsSelected)
                    continue;

                // Only an exact empty string returns here. A null FileName passes on to the
                // FilePath checks.
                if (((PhotoRecoveryImageList)lstItem.Content).FileName == "")
                    return dtSaveLocationItem.SelectedItem != null;

                // Items with a null, empty or whitespace-only FilePath are passed over without
                // changing the selection.
                if (((PhotoRecoveryImageList)lstItem.Content).FilePath == null
                    || ((PhotoRecoveryImageList)lstItem.Content).FilePath.Trim() == "") continue;
                if (System.IO.Directory.Exists(((PhotoRecoveryImageList)lstItem.Content).FilePath))
                {
                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                }
                else
                {
                    bool lbValidPath = false;

                    // The first drive whose DeviceName starts FilePath is the one handled. If
                    // FilePath also starts with the volume label, or with the vault location
                    // (invariant culture, case ignored), that drive is skipped and the next is
                    // tried. The other StartsWith calls use the culture-sensitive, case-sensitive
                    // overload.
                    foreach (DriveInfo lstDrive in cGlobal.CurrentScanDrives)
                    {
                        if (((PhotoRecoveryImageList)lstItem.Content).FilePath == null) continue;
                        if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(lstDrive.DeviceName))
                        {
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(lstDrive.VolumeLabel))
                            {
                                continue;
                            }
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(cGlobal.VaultedLocationFullPath, StringComparison.InvariantCultureIgnoreCase)) continue;
                            // The prefix removed is the DeviceName when the label is null or
                            // empty, and otherwise as many characters as the label has. For
                            // example, with DeviceName "D:", an empty label and FilePath
                            // "D:\Pics", Remove(0, 2) leaves "\Pics".
                            lbValidPath = true;
                            if (lstDrive.VolumeLabel == null || lstDrive.VolumeLabel == "")
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath =
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath.Remove(0,
                                lstDrive.DeviceName.Length);
                            else
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath =
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath.Remove(0,
                                lstDrive.VolumeLabel.Length);
                            // In vault mode, an item whose ExtendedDatas contains the looked-up
                            // marker keeps only the directory part of its stripped path.
                            // ExtendedDatas must not be null here.
                            if (cGlobal.IsVaultMode)
                            {
                                if (((PhotoRecoveryImageList)lstItem.Content).ExtendedDatas.Contains(asSI76SFWFACVCGIVq.IeUisFoksVFdd3NSDS.upuVHIqKkr(137630)))
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = System.IO.Path.GetDirectoryName(((PhotoRecoveryImageList)lstItem.Content).FilePath);
                            }
                            // Only one drive ever strips the path, so a path is never shortened
                            // twice.
                            break;
                        }
                    }

                    // No drive qualified, so the item cannot be resolved. It warns through the
                    // plain WPF MessageBox, selects the last location and stops checking further
                    // items.
                    if (!lbValidPath)
                    {
                        System.Windows.MessageBox.Show(cResourceManager.LoadString("lngdrivenotexisit"),
                            Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                        break;
                    }
                    // The root is taken from the already stripped FilePath. If that root directory
                    // does not exist, the same warning is shown through the custom WpfMessageBox
                    // owned by this window, and the loop ends.
                    String lsRootDir =
                    System.IO.Directory.GetDirectoryRoot(((PhotoRecoveryImageList)lstItem.Content).FilePath);
                    if (!System.IO.Directory.Exists(lsRootDir))
                    {
                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show((Window)this,
                            cResourceManager.LoadString("lngdrivenotexisit"),
                            Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                        break;
                    }
                    // When the stripped path names an existing file, the last location is selected
                    // and the loop goes on to the next item, unlike every other outcome in this
                    // branch.
                    if (System.IO.File.Exists(((PhotoRecoveryImageList)lstItem.Content).FilePath))
                    {
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                    }
                    else
                    {
                        try
                        {
                            // The vault folder name is vaultedDirPath, a backslash, "Max_Folder_"
                            // and the FileName. For FileName "a.jpg" that gives
                            // vaultedDirPath\Max_Folder_a.jpg. If that folder exists it becomes
                            // the FilePath and the last location is selected. Otherwise FilePath
                            // is cleared and the first location is selected.
                            if (cGlobal.IsVaultMode)
                            {
                                var path = cGlobal.vaultedDirPath + @"\" + "Max_Folder_" + ((PhotoRecoveryImageList)lstItem.Content).FileName;
                                if (System.IO.Directory.Exists(path))
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = path;
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                                }
                                else
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = "";
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                }
                            }
                            else
                            {
                                // Outside vault mode, an empty FilePath keeps the last location.
                                // Any other value is cleared and the first location is selected.
                                if (((PhotoRecoveryImageList)lstItem.Content).FilePath == "")
                                {
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                                }
                                else
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = "";
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // If the code above throws, FilePath is compared with
                            // cGlobal.getSaveLocationFile(). If it already matches, the last
                            // location is selected. Otherwise FilePath is set to it and the first
                            // location is selected.
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath == cGlobal.getSaveLocationFile())
                            {
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                            }
                            else
                            {
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath = cGlobal.getSaveLocationFile();
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                            }
                        }
                        // Handling one missing path ends the whole check, so later selected items
                        // are not examined.
                        break;
                    }
                }
            }
            return true;
        }

        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the document's DataContext first drops the image it showed before the
            // magnifier panel is shown. m_IsSmaller set to true is the only thing that differs
            // from btnNext_Click.
            imgDocument.DataContext = null;
            m_IsSmaller = true;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // The DataContext is cleared on MainClassReference and on this instance. When this
            // window is the main one, both lines clear the same control.
            MainWindow.MainClassReference.imgDocument.DataContext = null;
            imgDocument.DataContext = null;
            m_IsSmaller = false;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }

        private void fileTypeName_SelectionChanged(object sender, RoutedEventArgs e)
        {

            // Only a selection past index 0 whose DisplayName is exactly "Uncategorized" rebinds
            // PhotoImageLB to that entry's GroupNames and selects the first group. The progress
            // bars and the filter run for every selection change.
            if (PhotoLB.SelectedIndex != -1 && PhotoLB.SelectedIndex != 0 &&
                ((PhotoRecoveryWPF.DataClasses.FileTypess)PhotoLB.SelectedItem).DisplayName ==
                "Uncategorized")
            {
                PhotoImageLB.ItemsSource = ((PhotoRecoveryWPF.DataClasses.FileTypess)PhotoLB.SelectedItem).GroupNames;
                PhotoImageLB.SelectedIndex = 0;
            }


            pbTimeBar.Visibility = Visibility.Visible;
            pbTimeBar2.Visibility = Visibility.Visible;

            ApplyFilterToDataBindings();
        }

        /// <summary>
        /// Returns true for an empty list. Items must be ListViewItem with PhotoRecoveryImageList
        /// content, or the cast throws and the exception reaches the caller.
        /// </summary>
        public bool AreAllImagesDeselected
        {
            get
            {
                foreach (System.Windows.Controls.ListViewItem lstItem in lvwImageList.Items)
                {
                    if (((PhotoRecoveryImageList)(lstItem).Content).IsSelected)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The same walk as AreAllImagesDeselected, but any exception gives false. On a failed
        /// cast, neither check reports the list as having a selection.
        /// </summary>
        public bool AreAnyRollerImagesSelected()
        {
            try
            {

                foreach (System.Windows.Controls.ListViewItem lstItem in lvwImageList.Items)
                {
                    if (((PhotoRecoveryImageList)(lstItem).Content).IsSelected)
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        // From MainWindow.RecoveredFileOptions.cs
        /// <summary>
        /// Loads the scanned photos from the local database into PRImageList, one preview item per
        /// row, then either hands over to the list view or switches the screen to its "nothing
        /// found" state. Each row is handled in its own try block, so a row that fails to decode or
        /// convert is skipped without stopping the rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadData()
        {
            // The defaults fit an unregistered copy: check boxes inactive and recovery active. The
            // registration check below swaps both when the copy is registered and not expired.
            bool isChkActive = false;
            bool isRecoverActive = true;

            cGlobal.IsFirstTimeLoad = true;
            System.Data.DataTable dt = new System.Data.DataTable();
            // The first table goes to f_ScanComplete. If it has no rows, the database is read once
            // more and that second table is the one used below. The second table is not passed to
            // f_ScanComplete.
            dt = GetPhotosFromDatabase();
            f_ScanComplete(dt);

            if (dt.Rows.Count == 0)
            {
                dt = GetPhotosFromDatabase();
            }
            // The fallback image resource is looked up once for all rows. If it is missing or is
            // not a BitmapImage, building the placeholder throws inside its own try, and such a
            // row adds nothing.
            object Pobject = Application.Current.TryFindResource(cf5.ff("img_obj132"));
            try
            {
                // If reading the registration details throws, the error is logged and the
                // unregistered defaults stay.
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
            // A new collection replaces the old one. The Clear inside the dispatcher call below
            // therefore acts on this new, still empty collection.
            PRImageList = new ObservableCollection<PhotoRecoveryImageList>();
            int i = 1;
            try
            {
                // Dispatcher.Invoke waits until the delegate has run, so the progress bar and
                // label are set before the first row is read, whichever thread calls LoadData.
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
                        // The share is intcount times 100 over the row count, rounded to one
                        // decimal. With 200 rows and intcount 3 it is 1.5. The first row gives 0,
                        // so its label refresh is skipped. The label text itself comes only from
                        // the two resource lookups. Inside the loop the row count is at least 1,
                        // so there is no division by zero.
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
                            // Header_Length is read as a Windows file time and converted to local
                            // time. A DBNull, a bad value or an out-of-range time falls back to
                            // the current time.
                            gDate = DateTime.FromFileTime(Convert.ToInt64(oDataRow["Header_Length"]));
                        }
                        catch
                        {
                            gDate = DateTime.Now;
                        }

                        try
                        {
                            // A DBNull in Data_Block makes this cast throw. The catch at 911 then
                            // skips the image work, but the counters at 916 still advance for the
                            // row.
                            bytes = (byte[])oDataRow["Data_Block"];
                            if (bytes != null)
                            {
                                // The bytes are decoded twice: once into a GDI+ image for size and
                                // data, and once into a WPF source for display. The display source
                                // falls back to ConvertByteArrayToBitmapImage when the stream
                                // route throws or returns null.
                                System.Drawing.Image objImage = cUtils.ConvertByteArrayToImage(bytes);

                                System.Drawing.Bitmap gpStream = null;
                                System.Windows.Media.ImageSource ImageList = null;
                                try
                                {
                                    // The memory stream is closed right after the WPF source is
                                    // built. gpStream is only disposed later and is not read again
                                    // after this point.
                                    Stream stream = new MemoryStream(bytes);
                                    gpStream = new System.Drawing.Bitmap(stream);
                                    ImageList = cUtils.GetBitmapImageFromDrawingBitmap(gpStream, oDataRow["Original_File_Name"].ToString());
                                    stream.Close();
                                    stream.Dispose();
                                    CleanMemory();
                                }

                                catch (Exception)
                                {
                                    if (ImageList == null)
                                    {
                                        ImageList = cUtils.ConvertByteArrayToBitmapImage(bytes);
                                    }
                                    CleanMemory();
                                }
                                // Covers the case where the stream route returned null without
                                // throwing, since the catch above only runs on an exception.
                                if (ImageList == null)
                                {
                                    ImageList = cUtils.ConvertByteArrayToBitmapImage(bytes);
                                }

                                try
                                {
                                    // Both decodes succeeded, so the real item is added with
                                    // IsSucess true. If either is null, a placeholder item is
                                    // built from the fallback resource with IsSucess false.
                                    if (objImage != null && ImageList != null)
                                    {
                                        try
                                        {
                                            // For Original_File_Name "holiday" plus File_Extension
                                            // "jpg", FileName is "holiday", FileExtension ".jpg",
                                            // and ShowFileName is the shortened "holiday" followed
                                            // by ".jpg". ModifiedDate holds Header_Length,
                                            // AccessedDate holds Data_Length and CreatedDate holds
                                            // Blank. If any Convert in this initializer throws,
                                            // nothing is added, and the catch at 820 leaves
                                            // objImage set, so it is disposed at 903.
                                            PRImageList.Add(new PhotoRecoveryImageList
                                            {
                                                IsChecked = false,
                                                IsRecovered = "No",
                                                IsRegister = cGlobal.cRegDetails.IsRegistered,
                                                IsChkActive = isChkActive,
                                                IsRecoverActive = isRecoverActive,
                                                imageBytes = bytes,
                                                ShowFileName = cGlobal.AutoEllipsisStringValueView(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString())) + "." + oDataRow["File_Extension"].ToString(),
                                                ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString())) + "." + oDataRow["File_Extension"].ToString(),
                                                FileName = oDataRow["Original_File_Name"].ToString(),
                                                FileSize = Convert.ToInt64(oDataRow["Data_Length"]),
                                                OrginalFileName = cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString()), 13) + "." + oDataRow["File_Extension"].ToString(),
                                                CreatedDate = (Convert.ToInt64(oDataRow["Blank"])).ToString(),
                                                PhotoID = Convert.ToInt32(oDataRow["PhotoID"].ToString()),
                                                id = Convert.ToInt32(oDataRow["ID"].ToString()),
                                                FileExtension = "." + oDataRow["File_Extension"].ToString(),
                                                ModifiedDate = oDataRow["Header_Length"].ToString(),
                                                AccessedDate = oDataRow["Data_Length"].ToString(),
                                                ImageData = objImage,
                                                Images = ImageList,
                                                HeigntWidth = objImage.Width + " * " + objImage.Height,
                                                Width = objImage.Width.ToString(),
                                                Height = objImage.Height.ToString(),
                                                Win_Width = 750,
                                                Win_Height = 500,
                                                FileLength = oDataRow["Original_File_Name"].ToString().Length,
                                                ThumbImage = objImage,
                                                IsSucess = true,
                                                IsExpired = cGlobal.cRegDetails.IsExpired,
                                                CDate = gDate.ToString(cf5.ff("gbl_8481179")),
                                                PImageSize = cUtils.FormatBytes(Convert.ToInt64(oDataRow["Data_Length"])),
                                            });
                                            // The item now holds objImage, so it is not disposed below.
                                            objImage = null;

                                            // gpStream is disposed only after a successful Add. If
                                            // the Add threw, it is left for the garbage collector.
                                            if (gpStream != null)
                                            {
                                                gpStream.Dispose();
                                                gpStream = null;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A failed Add forces a full collection before the row
                                            // is left.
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
                                            // The fallback resource is encoded as PNG into a
                                            // memory stream, and a GDI+ Bitmap is built from that
                                            // stream. The display name uses a GlobalAccess
                                            // constant in place of the plain dot. ThumbImage gets
                                            // objImage, which can be null in this branch.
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
                                                    ShowFileName = cGlobal.AutoEllipsisStringValueView(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString())) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["File_Extension"].ToString(),
                                                    ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString())) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["File_Extension"].ToString(),
                                                    FileName = oDataRow["Original_File_Name"].ToString(),
                                                    FileSize = Convert.ToInt64(oDataRow["Data_Length"]),
                                                    OrginalFileName = cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(oDataRow["Original_File_Name"].ToString()), 13) + PhotoRecovery.DataClasses.GlobalAccess.RENRENIX_DOTNoImageWithoutExt + oDataRow["File_Extension"].ToString(),
                                                    CreatedDate = (Convert.ToInt64(oDataRow["Blank"])).ToString(),
                                                    PhotoID = Convert.ToInt32(oDataRow["PhotoID"].ToString()),
                                                    id = Convert.ToInt32(oDataRow["ID"].ToString()),
                                                    FileExtension = "." + oDataRow["File_Extension"].ToString(),
                                                    ModifiedDate = oDataRow["Header_Length"].ToString(),
                                                    AccessedDate = oDataRow["Data_Length"].ToString(),
                                                    ImageData = bitmap,
                                                    Images = (System.Windows.Media.Imaging.BitmapImage)Pobject,
                                                    HeigntWidth = bitmap.Width + " * " + bitmap.Height,
                                                    Width = bitmap.Width.ToString(),
                                                    Height = bitmap.Height.ToString(),
                                                    Win_Width = 750,
                                                    Win_Height = 500,
                                                    FileLength = oDataRow["Original_File_Name"].ToString().Length,
                                                    ThumbImage = objImage,
                                                    IsSucess = false,
                                                    IsExpired = cGlobal.cRegDetails.IsExpired,
                                                    CDate = gDate.ToString(cf5.ff("gbl_8481179")),
                                                    PImageSize = cUtils.FormatBytes(Convert.ToInt64(oDataRow["Data_Length"])),
                                                });
                                                // The item now holds both images, so neither is
                                                // disposed below, nor the stream the Bitmap reads.
                                                bitmap = null;
                                                objImage = null;
                                                ms = null;
                                            }
                                            // The stream is disposed only when no item took the
                                            // Bitmap that reads from it.
                                            if (ms != null)
                                            {
                                                ms.Close();
                                                ms.Dispose();
                                                ms = null;
                                            }
                                            // Set only when no item was added.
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
                                // The memory cleanup is called after every row, whether or not an
                                // item was added.
                                CleanMemory();
                                if (objImage != null)
                                {
                                    // Set only when no item took it.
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
                        // i starts at 1, so it equals the row count after the second-to-last row.
                        // With 3 rows, i reaches 3 after row two, and IsFirstTimeLoad turns false
                        // there. With a single row, i becomes 2 and never equals 1, so the flag
                        // stays true.
                        i++;
                        intcount++;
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
                    // This path depends on the row count, not on how many items were added. Even
                    // if every row failed, a non-empty table goes to LoadListView with an empty
                    // PRImageList.
                    if (dt.Rows.Count > 0)
                    {
                        UiInvoke(() => pbStatus.IsIndeterminate = false);
                        LoadListView();
                    }
                    else
                    {
                        // The empty-result screen is built by nine separate UI calls in this
                        // order. isScanning is cleared on the calling thread, between the first
                        // call and the rest.
                        UiInvoke(new Action(BeginTimerUI));
                        isScanning = false;
                        UiInvoke(new Action(lblFileCountHide));
                        UiInvoke(new Action(PreviewPageTextChecked_HU));
                        UiInvoke(new Action(ScanPageTextChecked_HU));
                        UiInvoke(new Action(ShowLbl1));
                        UiInvoke(new Action(ShowLbl2));
                        UiInvoke(new Action(ShowMask));
                        UiInvoke(new Action(ShowLbl3));
                        UiInvoke(new Action(ShowLbl4));
                    }

                    // Disposed in both outcomes. If LoadListView throws, this is skipped and the
                    // catch only runs the memory cleanup.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UiInvoke(bool flag)
        {
            try
            {
                UiInvoke(new Action(delegate
                   {
                       progButton2.IsIndeterminate = false;
                       if (flag)
                       {
                           if (PRImageList.Count > 0)
                           {
                               PreviewPage.IsEnabled = true;
                               btnScanPluginPage.Background = (ImageBrush)Application.Current.TryFindResource(cf5.ff("Ctrl_537533"));
                               icoPreview.Foreground = System.Windows.Media.Brushes.White;
                               btnScanPluginPage.BorderBrush = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(cf5.ff("srt_333"));
                               // This second Background assignment replaces the ImageBrush set a
                               // few lines above, so the button ends up with the solid brush.
                               btnScanPluginPage.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(cf5.ff("srt_17120"));

                               bdrPreviewRound.Background = (ImageBrush)Application.Current.TryFindResource(cf5.ff("Btn_08894730"));
                               bdrPreviewRound.CornerRadius = new CornerRadius(10, 10, 10, 10);
                               blPreview_ClK();
                               SetStatusHeader(cf5.ff("frm_dsgn8625") + PhotoRecovery.DataClasses.GlobalAccess.ObjResourceManager.GetString("clBtn_2470609776"));
                           }
                           else
                           {
                               lblFileCount.Content = cf5.ff("gbl_8441234") + PhotoRecovery.DataClasses.GlobalAccess.ObjResourceManager.GetString("gbl_15544");
                               PreviewPage.IsEnabled = true;
                               RecoveryPage.IsEnabled = true;
                               // A registered copy disables and hides StartRecoveryPage. An
                               // unregistered copy only enables it and leaves its visibility as it
                               // was.
                               if (cGlobal.cRegDetails.IsRegistered)
                               {
                                   StartRecoveryPage.IsEnabled = false;
                                   StartRecoveryPage.Visibility = Visibility.Collapsed;
                               }
                               else
                               {
                                   StartRecoveryPage.IsEnabled = true;
                               }
                               PreviewPage.CornerRadius = new CornerRadius(10, 10, 10, 10);
                               imgCDCircle_ClK();
                               SetStatusHeader(cf5.ff("frm_dsgn9864") + PhotoRecovery.DataClasses.GlobalAccess.ObjResourceManager.GetString("tcLF_1811454056"));
                               bdrPreviewRound.CornerRadius = new CornerRadius(10, 10, 10, 10);
                           }
                           lbl1.Visibility = Visibility.Visible;
                           lbl2.Visibility = Visibility.Visible;
                           mask.Visibility = Visibility.Visible;
                           lbl3.Visibility = Visibility.Visible;
                           lbl4.Visibility = Visibility.Visible;
                           lbl5.Visibility = Visibility.Visible;
                       }
                       else
                       {
                           // With flag false, StartRecoveryPage is always collapsed. A registered
                           // copy also disables it.
                           if (!cGlobal.cRegDetails.IsRegistered)
                           {
                               StartRecoveryPage.Visibility = Visibility.Collapsed;
                           }
                           else
                           {
                               StartRecoveryPage.IsEnabled = false;
                               StartRecoveryPage.Visibility = Visibility.Collapsed;
                           }
                           lblFileCount.Content = cf5.ff("gbl_8441234") + PhotoRecovery.DataClasses.GlobalAccess.ObjResourceManager.GetString("lbl_2126963794");
                           PreviewPage.IsEnabled = true;
                           RecoveryPage.IsEnabled = true;
                           PreviewPage.CornerRadius = new CornerRadius(10, 10, 10, 10);
                           imgCDCircle_ClK();
                           // The count text is the literal " Found 0" appended to the looked-up
                           // header, not a computed count.
                           SetStatusHeader(cf5.ff("lbl_id4252") + " Found 0");
                           bdrPreviewRound.CornerRadius = new CornerRadius(10, 10, 10, 10);
                           btnScanPluginPage.Background = (ImageBrush)Application.Current.TryFindResource(cf5.ff("Ctrl_537533"));
                           btnScanPluginPage.BorderBrush = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(cf5.ff("srt_333"));
                           blPreview_ClK();
                           bdrPreviewRound.Background = (ImageBrush)Application.Current.TryFindResource(cf5.ff("Btn_08894730"));
                           icoPreview.Foreground = System.Windows.Media.Brushes.White;
                           lbl1.Visibility = Visibility.Visible;
                           lbl2.Visibility = Visibility.Visible;
                           mask.Visibility = Visibility.Visible;
                           lbl3.Visibility = Visibility.Visible;
                           lbl4.Visibility = Visibility.Visible;
                           lbl5.Visibility = Visibility.Visible;
                       }
                   }));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg379"), this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetScanUI()
        {
            try
            {
                // The reset runs through the Action overload of UiInvoke. An exception that
                // reaches this method is logged, not rethrown.
                UiInvoke(new Action(ResetScanUIState));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(cf5.ff("wterr_msg380"), this, ex.Message));
            }
        }

        // From MainWindow.MenusAndRecoverNags.cs
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UiInvoke()
        {
            try
            {
                // Dispatcher.Invoke runs UiInvokeVisibility on the UI thread and waits for it to
                // finish. An exception thrown inside the delegate comes back to this call and is
                // logged here.
                Dispatcher.Invoke(new Action(UiInvokeVisibility));
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BgWork1_DoWork(object s, DoWorkEventArgs e)
        {
            try
            {
                // A BackgroundWorker DoWork handler runs on a worker thread, so the first-view
                // setup is marshalled to the UI thread and this thread waits for it. e.Result is
                // never set, so RunWorkerCompleted sees null.
                Dispatcher.Invoke(new Action(ViewFirstTime));
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                {
                    // When cGlobal.isTestWindow is set, a tab change does nothing. Otherwise the
                    // tab update runs through the Action overload of UiInvoke.
                    if (!cGlobal.isTestWindow)
                    {                        
                            UiInvoke(new Action(UiInvokeChange));
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToFile("Error : TabSelectionChange  Detail : " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecoverTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Same guard as TabControl_SelectionChanged. Failures go to the log under the same
                // "TabSelectionChange" text.
                if (!cGlobal.isTestWindow)
                {                   
                        UiInvoke(new Action(UiInvokeChangeRecoverSessionTab));
                }
            }
            catch (Exception ex)
            {
                WriteToFile("Error : TabSelectionChange  Detail : " + ex.Message);
            }
        }

        // From MainWindow.ScanAndFilter.cs
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshRenderTier()
        {
            try
            {
                // ApplyRenderTier runs on this window's dispatcher, and the call waits for it. Its
                // exceptions come back here and are logged with a looked-up format.
                base.Dispatcher.Invoke(new Action(this.ApplyRenderTier));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(20742), this, ex.Message));
            }
        }

        // From MainWindow.BuildAndScanView.cs
        private void TouchSharedState()
        {
            // The value of D7C96PShKB is read and thrown away. If it is a property, its getter
            // runs; if it is a field, the read changes nothing.
            _ = D7C96PShKB;
        }
        private void TouchSharedStateAgain()
        {
            _ = D7C96PShKB;
        }

        // From MainWindow.ClosureStates.cs
		private sealed class NagTrackingState
		{
			// Fields
			public bool bFireNagTracking;

			/// <summary>
			/// When this is non-empty, FireNagTracking sends it as is, and the tracking parameters
			/// below are not used to build a URL.
			/// </summary>
			public string urlForTrackingSilently;

			public string param1;

			public string param2;

			public string nagSource;

			public string dayNagNum;

			public string nagParent;

			public string sReminderOfferType;

			public bool bFireGA;

			/// <summary>
			/// Both calls in FireNagTracking go through owner, so it must be set before that method
			/// runs.
			/// </summary>
			public MainWindow owner;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void FireNagTracking()
			{
				if (bFireNagTracking)
				{						
					// The URL is either urlForTrackingSilently or one built by BuildNagTrackingUrl
					// from the app setting named by NagTrackingUrlSetting() and the six text
					// fields. It is passed with false as the second argument.
					owner.LoadUrlForTrackingSilently(!string.IsNullOrEmpty(urlForTrackingSilently) ? urlForTrackingSilently : owner.BuildNagTrackingUrl(Convert.ToString(ConfigurationManager.AppSettings[NagTrackingUrlSetting()]),
						param1, param2, nagSource,
						dayNagNum, nagParent, sReminderOfferType), false);
				}		

				if (bFireGA)
				{	
					// bFireGA is checked on its own, so both calls, either one or neither can run.
					// It passes NagEventText() with param1 and param2.
					owner.FireEventTrackingPixelInThread(NagEventText(), param1, param2);
				}
			}
		}

		// SetBackgroundProcess1/2/3 and CheckRecoverDb1/2 are members of the nested class CachedLambdas of MainWindow.ClosureStates.cs.
		private sealed partial class CachedLambdas
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcess1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				// Each of the three methods writes the same BackgroundProcessText() value into one
				// item. Their shape fits List.ForEach, which calls them once per item.
				s.IsBackgroundProcess = BackgroundProcessText();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcess2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = BackgroundProcessText();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcess3(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = BackgroundProcessText();
			}

			// CheckRecoverDb1/2 call ucListView.checkRecoverDB, which is left out too (ucListView.LeftOut.cs).
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckRecoverDb1()
			{
				// Both methods make the same call on CurrentInstance, which must not be null when
				// they run.
				CurrentInstance.checkRecoverDB();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckRecoverDb2()
			{
				CurrentInstance.checkRecoverDB();
			}
		}

		// FormattedLogState is a nested class of MainWindow.ClosureStates.cs; nothing creates it, and
		// WriteFormattedLog stands nowhere.
		private sealed class FormattedLogState
		{
			// Fields
			public string format;

			public object[] args;

			public MainWindow owner;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void WriteLog(object a)
			{
				// The parameter is not used, so the single-object signature only has to match the
				// callback it is handed to. The log content comes from format and args alone,
				// which must be set first.
				owner.WriteFormattedLog(format, args);
			}
		}

		// RecoverPhotoState.context is a field of the nested class RecoverPhotoState of MainWindow.ClosureStates.cs.
		private sealed partial class RecoverPhotoState
		{
			/// <summary>
			/// Holds the RecoverPhotoContext for one recover operation, so that the other members
			/// of RecoverPhotoState can share it.
			/// </summary>
			public RecoverPhotoContext context;
		}
    }
}
