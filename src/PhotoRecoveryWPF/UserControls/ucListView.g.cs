#pragma warning disable 1591

using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using PhotoRecovery.DataClasses;
using PhotoRecovery.Forms;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.UserControls {
    
    
    /// <summary>
    /// ucListView
    /// </summary>
    public partial class ucListView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        
        private void Image_Unchecked(object sender, RoutedEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(() => SelectAll(false, "user")));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - Image_Unchecked : " + ex.Message);
            }
        }
        
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            try {
                MainWindow.UiInvoke(new Action(ListViewCompositionTarget_Rendering));
                MainWindow.MainWindowReference.EnabledDisabledTab(true);
                if (chkSelectAll.IsChecked == true) {
                    chkSelectAll_Checked(null, null);
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - UserControl_Loaded : " + ex.Message);
            }
        }
        
        private void ItemCheckBox_Changed(object sender, RoutedEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(UpdateSelectedCountOnUi));
                }
                MainWindow.CleanMemory();
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - ItemCheckBox_Changed : " + ex.Message);
            }
        }
        
        public static Visual GetChildrenByType(Visual visualElement, Type typeElement, string nameElement) {
            Visual foundElement = null;
            try {
                if (visualElement == null) {
                    return null;
                }
                if (visualElement.GetType() == typeElement) {
                    FrameworkElement frameworkElement = visualElement as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == nameElement) {
                        return frameworkElement;
                    }
                }
                if (visualElement is FrameworkElement) {
                    (visualElement as FrameworkElement).ApplyTemplate();
                }
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visualElement); i++) {
                    foundElement = GetChildrenByType(VisualTreeHelper.GetChild(visualElement, i) as Visual, typeElement, nameElement);
                    if (foundElement != null) {
                        break;
                    }
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - GetChildrenByType : " + ex.Message);
            }
            return foundElement;
        }
        
        private void ShowPurchaseDialog() {
            try {
                frmPurchaseNow purchaseWindow = new frmPurchaseNow();
                if (cGlobal.cRegDetails.IsExpired) {
                    purchaseWindow.tbDeletedPhotos.Text = cResourceManager.LoadString("LicenseExpired");
                    purchaseWindow.hyperlinkText.Text = cResourceManager.LoadString("RenewLicense");
                } else {
                    purchaseWindow.tbDeletedPhotos.Text = MainViewModel.products.Count.ToString() + " " + cResourceManager.LoadString("PhotosFound");
                }
                purchaseWindow.tbtotalPhotos.Text = cGlobal.TotalNoofRecoverImage.ToString();
                purchaseWindow.tbtotalSize.Text = cProgramVariableMethods.StrFormatByteSize(cGlobal.TotalNoofRecoverSize);
                purchaseWindow.Owner = MainWindow.MainWindowReference;
                ((MainWindow)Application.Current.MainWindow).ApplyEffect((MainWindow)Application.Current.MainWindow);
                purchaseWindow.Activate();
                purchaseWindow.ShowDialog();
                ((MainWindow)Application.Current.MainWindow).ClearEffect((MainWindow)Application.Current.MainWindow);
                purchaseWindow.Close();
                purchaseWindow = null;
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - ShowPurchaseDialog : " + ex.Message);
            }
        }
        
        private void Item_Click(object sender, RoutedEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(new HyperlinkClosure { e = e, owner = this }.HandleHyperlinkClick));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - Item_Click : " + ex.Message);
            }
        }
        
        private void GridImage_MouseDown(object sender, MouseButtonEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(new ItemToggleClosure { sender = ItemsControl.ContainerFromElement(listBox2, (DependencyObject)sender), owner = this }.ToggleItemCheck));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - GridImage_MouseDown : " + ex.Message);
            }
        }
        
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        }
        
        private void listBox2_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        }
        
        private void chkSelectAll1_Unchecked(object sender, RoutedEventArgs e) {
            try {
                MainWindow.UiInvoke(new Action(() => SelectAll(false, "user")));
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - chkSelectAll1_Unchecked : " + ex.Message);
            }
        }
        
        public void EnableorDisableButton() {
            try {
                MainWindow.UiInvoke(new Action(EnableBtnRecoverAll));
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - EnableorDisableButton : " + ex.Message);
            }
        }
        
        private void RefreshSelectionCount() {
            try {
                MainWindow.UiInvoke(new Action(UpdateSelectedCountOnUi));
            } catch (Exception) {
            }
        }
        
        private void PurchaseLink_Click(object sender, RoutedEventArgs e) {
            try {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(cAppLinks.strLinkBuyNow) { UseShellExecute = true });
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - PurchaseLink_Click : " + ex.Message);
            }
        }
        
        private void GridImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
        }
        
        private void bSearchIconReg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                bSearchFilterReg.Visibility = Visibility.Visible;
                bSearchIconReg.Visibility = Visibility.Collapsed;
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - bSearchIconReg_MouseLeftButtonDown : " + ex.Message);
            }
        }
        
        private void btnUnregisterSearch_Click(object sender, RoutedEventArgs e) {
            try {
                bSearchFilterReg.Visibility = Visibility.Hidden;
                bSearchIconReg.Visibility = Visibility.Visible;
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - btnUnregisterSearch_Click : " + ex.Message);
            }
        }
        
        private void GridCheckImage_MouseDown(object sender, MouseButtonEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(new ItemSelectionClosure { sender = ItemsControl.ContainerFromElement(listBox2, (DependencyObject)sender), owner = this }.ToggleItemSelection));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - GridCheckImage_MouseDown : " + ex.Message);
            }
        }
        
        private void ThumbnailImage_Loaded(object sender, RoutedEventArgs e) {
            try {
                Thread loadThread = new Thread(new ThreadStart(LoadThumbnails));
                loadThread.Start();
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - ThumbnailImage_Loaded : " + ex.Message);
            }
        }
        
        private void GridItem_MouseDown(object sender, MouseButtonEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(null, null);
            }
        }
        
        private void ListImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(null, null);
            }
        }
        
        private void ListImage_MouseDown(object sender, MouseButtonEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(null, null);
            }
        }
        
        private void RecoverLink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(sender, e);
            }
            e.Handled = true;
        }
        
        private void RecoverLink2_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(sender, e);
            }
            e.Handled = true;
        }
        
        private void RecoverLink_Click(object sender, RoutedEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Item_Click(sender, e);
            }
        }
        
        private void RecoverLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Link_MouseLeftButtonDown(sender, e);
            }
        }
        
        private void RecoverLink2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (!cGlobal.IsProcessRunning) {
                Link_MouseLeftButtonDown(sender, e);
            }
        }
        
        private void Link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(new ItemClickClosure { e = e, owner = this }.HandleItemClick));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - Item_Click : " + ex.Message);
            }
        }
        
        private void ViewOptions_MouseDown(object sender, MouseButtonEventArgs e) {
            try {
                ContextMenu viewMenu = new ContextMenu();
                viewMenu.VerticalAlignment = VerticalAlignment.Bottom;
                viewMenu.HorizontalAlignment = HorizontalAlignment.Center;
                MenuItem listViewItem = new MenuItem();
                listViewItem.FontSize = 12d;
                listViewItem.Margin = new Thickness(3d);
                listViewItem.Header = cResourceManager.LoadString("ListViewMenu");
                viewMenu.Items.Add(listViewItem);
                listViewItem = null;
                MenuItem gridViewItem = new MenuItem();
                gridViewItem.FontSize = 12d;
                gridViewItem.Header = cResourceManager.LoadString("GridViewMenu");
                gridViewItem.Margin = new Thickness(3d);
                viewMenu.Items.Add(gridViewItem);
                gridViewItem = null;
                blstViewReg.ContextMenu = viewMenu;
                viewMenu.PlacementTarget = spPaging;
                viewMenu.Placement = PlacementMode.Bottom;
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - ViewOptions_MouseDown : " + ex.Message);
            }
        }
        
        private void ItemPanel_MouseDown(object sender, MouseButtonEventArgs e) {
            try {
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(new ItemDetailsClosure { e = e }.ShowItemDetails));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - ItemPanel_MouseDown : " + ex.Message);
            }
        }
        
        private void btnNext_Click(object sender, RoutedEventArgs e) {
            MainWindow.UiInvoke(new Action(ShowNextPage));
        }
        
    }
}

#pragma warning restore 1591
