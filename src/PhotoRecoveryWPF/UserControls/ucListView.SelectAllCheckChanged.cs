/*
 * Selects or clears every recovered image in the shared cGlobal.PRImageList when the select-all
 * checkbox is checked, then refreshes the selected-count text and the registration footer
 * ucFooterreg to match. The list and the counters TotalNoofRecoverImage, TotalShowItemCount,
 * TotalopenfolderCount and trialCountLimit are static state on cGlobal, so the result depends on
 * what other code has set there before the call. Control first clears or sets item flags, then
 * picks one of three footer branches: updateMessage or UpdateButtonMessage handles the simpler
 * ones, and the last also rebuilds footer text inline. Each UI write goes through
 * MainWindow.UiInvoke.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.CustomizedControl;
using System.Windows.Controls.Primitives;
using lang = PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for ucListView.xaml
    /// </summary>
    public partial class ucListView : UserControl
    {
        /// <summary>
        /// A second check while everything is already selected acts as a clear. For example, with
        /// 10 items all checked, the first block leaves 0 checked before the selection step runs.
        /// </summary>
        private void chkSelectAll_CheckChanged()
        {
            // IsChecked is a nullable bool, so only true passes; an unchecked or indeterminate
            // checkbox makes the whole method do nothing.
            if (chkSelectAll.IsChecked == true)
            {
                // Counting through the filter rather than a stored counter keeps the test right
                // after single items are toggled elsewhere. Example: 7 of 10 checked gives "7",
                // which fails the full-selection test below.
                var TotalCount = Convert.ToString(cGlobal.PRImageList.Where(x => x.IsChecked == true).ToList().Count());
                if (Convert.ToInt32(TotalCount) == cGlobal.PRImageList.Count)
                {
                    // ToList is needed because ForEach is a List<T> method; setting IsChecked
                    // changes only the elements, not the collection being enumerated.
                    cGlobal.PRImageList.ToList().ForEach(c =>
                    {
                        c.IsChecked = false;
                    });
                    // After the clear, with IsChecked holding what was just set, this recount
                    // gives "0".
                    TotalCount = Convert.ToString(cGlobal.PRImageList.Where(x => x.IsChecked == true).ToList().Count());
                }
                else
                {
                    // With at least one unselected item, the footer message is refreshed and the
                    // items are selected below.
                    TotalCount = Convert.ToString(cGlobal.PRImageList.Where(x => x.IsChecked == false).ToList().Count());
                    updateMessage();
                }

                // Under trialCountLimit, items are selected through Select(true) instead of by
                // setting flags here. In both branches the displayed count comes from
                // TotalNoofRecoverImage, not from a recount of checked items.
                if (cGlobal.trialCountLimit)
                {
                    MainWindow.UiInvoke(() =>
                    {
                        this.Select(true);
                        tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                    });
                }
                else
                {
                    MainWindow.UiInvoke(() =>
                    {
                        // The condition does not depend on c, so the loop checks either every item
                        // or none: with 10 items and TotalNoofRecoverImage 10 all become checked,
                        // with TotalNoofRecoverImage 8 none change.
                        foreach (PhotoRecoveryImageList c in cGlobal.PRImageList)
                        {
                            if (cGlobal.TotalNoofRecoverImage == cGlobal.PRImageList.Count)
                                c.IsChecked = true;
                        }
                        tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                    });
                }

                // At most one branch runs, tested in order. Example: Count 10,
                // TotalNoofRecoverImage 10, TotalShowItemCount 20 takes the second; Count 25 with
                // the same counters takes the third; Count 15 matches none and leaves the footer
                // untouched.
                if (cGlobal.PRImageList.Count == cGlobal.TotalNoofRecoverImage && cGlobal.PRImageList.Count == cGlobal.TotalShowItemCount)
                {
                    TotalCount = Convert.ToString(cGlobal.PRImageList.Where(x => x.IsChecked == true).ToList().Count());
                    updateMessage();
                }
                else if (cGlobal.PRImageList.Count == cGlobal.TotalNoofRecoverImage)
                {
                    TotalCount = Convert.ToString(cGlobal.PRImageList.Where(x => x.IsChecked == true).ToList().Count());
                    updateMessage();
                }
                else if (cGlobal.PRImageList.Count >= cGlobal.TotalShowItemCount)
                {
                    // Reached when the recoverable count differs from the list size but the list
                    // holds at least TotalShowItemCount items; here the footer is also rebuilt
                    // inline after UpdateButtonMessage.
                    UpdateButtonMessage();
                    // Each return inside this lambda leaves only the delegate passed to UiInvoke,
                    // not chkSelectAll_CheckChanged; nothing follows in the method, so the effect
                    // is the same.
                    MainWindow.UiInvoke(() =>
                    {
                        ucFooterreg.gdUnselectedCase.Visibility = Visibility.Collapsed;
                        ucFooterreg.gdSelectedCase.Visibility = Visibility.Visible;
                        ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Visible;
                        ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Collapsed;
                        // The undo text fills the localized format string's placeholder with
                        // TotalNoofRecoverImage.
                        ucFooterreg.TextUndoPhotos1.Text = String.Format(lang.cResourceManager.LoadString("UndoSelectionTill10"), cGlobal.TotalNoofRecoverImage);
                        ucFooterreg.TextUndoPhotos1.Cursor = Cursors.Hand;
                        ucFooterreg.TextUndoPhotos1.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff008fdf");
                        ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
                        ucFooterreg.TextUndoPhotos1.Cursor = Cursors.Hand;
                        ucFooterreg.TextUndoPhotos1.FontSize = 14;
                        ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                        // TotalopenfolderCount picks between a message that also reports
                        // TotalOpenPages and one without it; trialCountLimit then decides which
                        // footer text block carries that message.
                        if (cGlobal.TotalopenfolderCount > 0)
                        {
                            if (!cGlobal.trialCountLimit)
                            {
                                // Clearing Inlines first stops repeated calls from appending the
                                // three runs after earlier ones. Each run ends in " \n", so each
                                // sits on its own line.
                                ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                                ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("Youhaveselectedonly10pics")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString()) + " \n" + lang.cResourceManager.LoadString("Toselectmorephotos") + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff6c6c6c") });
                                ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(String.Format((lang.cResourceManager.LoadString("Toselectmorephotos2")).ToString(), "" + cGlobal.TotalOpenPages)) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                                ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                                // Removing before adding keeps one
                                // OnMouseLeftButtonDown_ClearEvents subscription: -= removes a
                                // delegate with the same target and method and does nothing when
                                // none is attached.
                                ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                                ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                                return;
                            }
                            else
                            {
                                // In trial mode the message moves from TextUndoPhotos1 to
                                // TextUndoPhotos2, replacing the undo link set above with a
                                // three-line notice that embeds TotalNoofRecoverImage.
                                ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Collapsed;
                                ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Visible;
                                ucFooterreg.TextUndoPhotos2.Inlines.Clear();
                                ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("Youhaveselectedonly10pics")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff008fdf") });
                                ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(String.Format(lang.cResourceManager.LoadString("withPRTryVersion"), cGlobal.TotalNoofRecoverImage)) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff6c6c6c") });
                                ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("SelectLowQualityPhotos")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff008fdf") });
                                ucFooterreg.TextUndoPhotos2.Cursor = Cursors.Arrow;
                                ucFooterreg.TextUndoPhotos2.TextDecorations = null;
                                ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                                // TextRecoverPhotos1 becomes an underlined, hand-cursor link whose
                                // click runs OnMouseLeftButtonDown_ClearSelection, attached with
                                // the same remove-then-add guard as above.
                                ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("FromtheLeft")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff008fdf") });
                                ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Hand;
                                ucFooterreg.TextRecoverPhotos1.TextDecorations = TextDecorations.Underline;
                                ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearSelection);
                                ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearSelection);
                                return;
                            }
                        }
                        else
                        {
                            // With no open folders and trialCountLimit set, nothing beyond the
                            // common undo setup is changed.
                            if (!cGlobal.trialCountLimit)
                            {
                                // For registered users both recover buttons switch their caption
                                // to the RecoverSelected string.
                                if (cGlobal.cRegDetails.IsRegistered)
                                {
                                    btnRecoverallReg.Content = lang.cResourceManager.LoadString("RecoverSelected");
                                    ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString("RecoverSelected");
                                }
                                // This branch counts MainViewModel.products instead of PRImageList
                                // and uses Toselectmorephotos2 without filling in a page count.
                                if (cGlobal.PRImageList.Count < cGlobal.TotalShowItemCount)
                                {
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("Youhaveselectedonly10pics")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(PhotoRecovery.DataClasses.MainViewModel.products.Count().ToString()) + " \n" + lang.cResourceManager.LoadString("Toselectmorephotos") + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff6c6c6c") });
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(((lang.cResourceManager.LoadString("Toselectmorephotos2")).ToString())) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                    ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                                    ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                                    ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                                    ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                                    if (cGlobal.cRegDetails.IsRegistered)
                                    {
                                        btnRecoverallReg.Content = lang.cResourceManager.LoadString("RecoverSelected");
                                        ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString("RecoverSelected");
                                    }
                                }
                                else
                                {
                                    // Same three-line message as the open-folder case, with the
                                    // PRImageList count and TotalOpenPages, but the cursor,
                                    // decoration and click handler of TextRecoverPhotos1 are left
                                    // as they were.
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("Youhaveselectedonly10pics")) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString()) + " \n" + lang.cResourceManager.LoadString("Toselectmorephotos") + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ff6c6c6c") });
                                    ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(String.Format((lang.cResourceManager.LoadString("Toselectmorephotos2")).ToString(), "" + cGlobal.TotalOpenPages)) + " \n") { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffbababa") });
                                }
                                return;
                            }
                        }
                    });
                }
            }
        }
    }
}
