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

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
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
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // List of all Recover Images path
            string strImagesPath = System.IO.Path.Combine(localAppData, appGuid, taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43668));

            ImageSource Images_Data = null;
            Bitmap bmap = null;

            // Clearing ItemsSource first makes the list drop its old items before the new list is
            // assigned, even when the same list object comes back.
            lstInfo.ItemsSource = null;
            this.lstInfo.ItemsSource = cInformation.getInformationItemList(Catalog.lastSelectedCatalogItem);

            // Forces a layout pass so HasItems and Items reflect the new source before the loop
            // reads them.
            this.lstInfo.UpdateLayout();

            if (lstInfo.HasItems)
            {
                for (int i = 0; i < lstInfo.Items.Count; i++)
                {
                    cGlobal.Catalog lt = (cGlobal.Catalog)lstInfo.Items.GetItemAt(i);

                    // Entries in PRImageFullyList are matched by this modified file name, not the
                    // raw one. Changing the replacement changes which entries are found here and
                    // which file loadImage is asked for.
                    string ImgName = System.IO.Path.GetFileName(lt.BitmapPath).Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43606), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(43654));

                    // The shared list is copied before filtering, so the loop works on a snapshot
                    // while entries are being updated. If no entry has this name, nothing is
                    // changed for this catalog item.
                    List<PhotoRecoveryImageList> lstName = cGlobal.PRImageFullyList.ToList().Where(w => w.Name == ImgName).ToList();

                    foreach (PhotoRecoveryImageList lst in lstName)
                    {
                        // Only the type of the result is used to pick a branch: a string result is
                        // treated differently from an image result. The load runs once for each
                        // matching entry.
                        object res = cImages.loadImage(strImagesPath.ToString() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104396) + ImgName);
                        System.Drawing.Image imgByte;

                        // With poi set, the image comes from memory. Otherwise it is read from
                        // BitmapPath, and the Bitmap constructor throws if that file is missing or
                        // is not a readable image.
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

                        // Preview entries get the same values in all four branches below, whatever
                        // isRecoveredPhotos or the load result is. A change to preview display
                        // must be made in each branch.
                        if (lst.IsPreview)
                        {
                            if (!cGlobal.isRecoveredPhotos)
                            {
                                if (res is string)
                                {
                                    // PhotoIDs are compared as strings, so every entry with the
                                    // same ID is updated, not only the one found by name.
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
                                        // The two replacements run in this order. If the text
                                        // inserted by the first one contains the search text of
                                        // the second, swapping them changes the resulting CDate.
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
                            // In the recovered-photos view, size texts come from the decoded pixel
                            // size. For a 640 x 480 image, Width is "640", Height is "480", and
                            // HeigntWidth is the width, a separator and the height. The cast needs
                            // Images_Data to be a BitmapSource and throws InvalidCastException
                            // otherwise.
                            if (res is string)
                            {
                                cGlobal.PRImageFullyList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                {
                                    s.ImageData = imgByte;
                                    s.Images = Images_Data;

                                    s.HeigntWidth = ((BitmapSource)Images_Data).PixelWidth + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(21964) + ((BitmapSource)Images_Data).PixelHeight;
                                    s.Height = ((BitmapSource)Images_Data).PixelHeight.ToString();
                                    s.Width = ((BitmapSource)Images_Data).PixelWidth.ToString();

                                    s.IsSucess = cGlobal.isRecoveredPhotos;
                                    // Empty status texts mean no processing or recoverability
                                    // message is shown for recovered photos.
                                    s.IsProcessing = "";
                                    s.IsRecoveryPossible = "";
                                    s.IsNoPreviewAvailable = "";
                                    s.IsProcessPart = true;
                                    // IsSucess ends up true here whatever isRecoveredPhotos held
                                    // on the line before.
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
                            // A non-preview entry that has poi data outside the recovered view is
                            // marked not successful, with a fixed size text and the localized
                            // status texts.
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
                            // This is the last case: no poi and a non-string load result. The
                            // bitmap is read from disk again, and the load result is cast to
                            // BitmapImage, which throws if loadImage returned another image type.
                            bmap = new Bitmap(lt.BitmapPath);

                            // The lock only excludes other code that locks this same list object.
                            // It does not stop other writers that do not lock.
                            lock (cGlobal.PRImageFullyList)
                            {
                                // First pass, matched by the modified file name.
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

                                // Second pass, matched by the raw file name from BitmapPath, so
                                // entries stored under either form of the name get the same
                                // values. When both names are equal, the same entries are simply
                                // written twice.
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

                // Rebinding after the updates makes the list show the new field values. It is
                // skipped when the list had no items.
                lstInfo.ItemsSource = null;
                this.lstInfo.ItemsSource = cInformation.getInformationItemList(Catalog.lastSelectedCatalogItem);
                lstInfo.UpdateLayout();
            }
        }

        /// <summary>
        /// Updates the selected-count text. The recover-image view shows
        /// cGlobal.TotalNoofRecoverImage; otherwise it shows the number of entries whose IsChecked
        /// is true. Dispatcher.Invoke runs this on the UI thread and blocks a calling background
        /// thread until it finishes.
        /// </summary>
        private void RefreshList()
        {
            int TotalCount = 0;

            Dispatcher.Invoke(new Action(() =>
            {
                // The count is taken inside the dispatched action so it reads the list on the same
                // thread that updates the text.
                TotalCount = cGlobal.PRImageFullyList.Where(w => w.IsChecked == true).ToList().Count();

                if (cGlobal.isRecoverImageView)
                { MainWindow.appMainWnd.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                else
                {
                    MainWindow.appMainWnd.tbTotalSelectedImage.Text = TotalCount.ToString();
                }
            }));
        }

        /// <summary>
        /// Keeps the selected item scrolled into view and refreshes the selected-count text.
        /// OriginalSource is expected to be a ListView. If the event comes from another element, lv
        /// is null and the next lines throw.
        /// </summary>
        private void lstInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                ListBox data = sender as ListBox;
                data.ScrollIntoView(data.SelectedItem);
                ListView lv = e.OriginalSource as ListView;
                // ContainerFromItem returns null when the current item has no generated container,
                // for example when it is scrolled out of a virtualized panel.
                ListBoxItem lvItem = (ListBoxItem)lv.ItemContainerGenerator.ContainerFromItem(lv.Items.CurrentItem);
                object item = lv.SelectedItem;
                object item2 = ((ListView)e.OriginalSource).SelectedItem;

                // SelectedItem is null when the selection is cleared. The counter is then left
                // unchanged.
                if (item2 != null)
                {
                    string datsrc = lv.SelectedItem.ToString();
                    object org = ((ListView)e.OriginalSource).DataContext;
                    object nam = lv.SelectedItem;
                    CheckBox cb = (CheckBox)lv.FindName(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104438));
                    // The selected item must be a PhotoRecoveryImageList, or this cast throws.
                    PhotoRecoveryImageList pir = (PhotoRecoveryImageList)item2;

                    if (cGlobal.isRecoverImageView)
                    { tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                    else
                    {
                        // Outside the recover-image view, the count comes from TotalImageCount
                        // rather than from the IsChecked count used in RefreshList.
                        tbTotalSelectedImage.Text = TotalImageCount().ToString();
                    }
                }
            }));
        }

        /// <summary>
        /// The body is the same as lstInfo_SelectionChanged, so a change to one should be made to
        /// both to keep the counter consistent.
        /// </summary>
        private void lstInfo_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                ListBox data = sender as ListBox;
                data.ScrollIntoView(data.SelectedItem);
                ListView lv = e.OriginalSource as ListView;
                // As above, this is null when no container exists for the current item.
                ListBoxItem lvItem = (ListBoxItem)lv.ItemContainerGenerator.ContainerFromItem(lv.Items.CurrentItem);
                object item = lv.SelectedItem;
                object item2 = ((ListView)e.OriginalSource).SelectedItem;

                if (item2 != null)
                {
                    string datsrc = lv.SelectedItem.ToString();
                    object org = ((ListView)e.OriginalSource).DataContext;
                    object nam = lv.SelectedItem;
                    CheckBox cb = (CheckBox)lv.FindName(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104438));
                    // The selected item must be a PhotoRecoveryImageList, or this cast throws.
                    PhotoRecoveryImageList pir = (PhotoRecoveryImageList)item2;

                    if (cGlobal.isRecoverImageView)
                    { tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                    else
                    {
                        tbTotalSelectedImage.Text = TotalImageCount().ToString();
                    }
                }
            }));
        }
    }
}
