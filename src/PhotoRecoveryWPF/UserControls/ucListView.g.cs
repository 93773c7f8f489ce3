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
        
        
        #line 123 "..\..\..\UserControls\ucListView.xaml"
        internal AdornedControl.AdornedControl lblLoadingAdorner;
        
        #line default
        #line hidden
        
        
        #line 130 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Grid gdListView;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Media.ImageBrush headerImageBrush;
        
        #line default
        #line hidden
        
        
        #line 148 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.StackPanel listHeaderReg;
        
        #line default
        #line hidden
        
        
        #line 171 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Documents.Run tbTotalCountReg;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Documents.Run txtPhotoRecoverReg;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Grid tbRegisterVersion;
        
        #line default
        #line hidden
        
        
        #line 198 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock selectChkBox;
        
        #line default
        #line hidden
        
        
        #line 208 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.DockPanel DPchkAll;
        
        #line default
        #line hidden
        
        
        #line 209 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.CheckBox chkSelectAll;
        
        #line default
        #line hidden
        
        
        #line 212 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.CheckBox chkSelectAll1;
        
        #line default
        #line hidden
        
        
        #line 218 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image imgLoadingCheckbox;
        
        #line default
        #line hidden
        
        
        #line 232 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbRegline;
        
        #line default
        #line hidden
        
        
        #line 241 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbSelectedImage;
        
        #line default
        #line hidden
        
        
        #line 244 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbTotalSelectedImage;
        
        #line default
        #line hidden
        
        
        #line 250 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbUnregisterVersion;
        
        #line default
        #line hidden
        
        
        #line 258 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Documents.Run txtRecoverCouny;
        
        #line default
        #line hidden
        
        
        #line 268 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Documents.Run lblPhoto;
        
        #line default
        #line hidden
        
        
        #line 276 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Documents.Run txtrecoversucess;
        
        #line default
        #line hidden
        
        
        #line 286 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Border bSearchFilterReg1;
        
        #line default
        #line hidden
        
        
        #line 293 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Border bSearchFilterReg;
        
        #line default
        #line hidden
        
        
        #line 297 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnUnregisterSearchReg;
        
        #line default
        #line hidden
        
        
        #line 303 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Border bSearchIconReg;
        
        #line default
        #line hidden
        
        
        #line 307 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image imgSearchReg;
        
        #line default
        #line hidden
        
        
        #line 318 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Border blstViewReg;
        
        #line default
        #line hidden
        
        
        #line 328 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.StackPanel spPaging;
        
        #line default
        #line hidden
        
        
        #line 334 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbstart;
        
        #line default
        #line hidden
        
        
        #line 341 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnPrevious;
        
        #line default
        #line hidden
        
        
        #line 350 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image ImgHomeIcon;
        
        #line default
        #line hidden
        
        
        #line 354 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnNext;
        
        #line default
        #line hidden
        
        
        #line 380 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image ImgHomeIcon1;
        
        #line default
        #line hidden
        
        
        #line 393 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock txtViewReg;
        
        #line default
        #line hidden
        
        
        #line 398 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnView1Reg;
        
        #line default
        #line hidden
        
        
        #line 401 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image imgTitleReg;
        
        #line default
        #line hidden
        
        
        #line 409 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnView2Reg;
        
        #line default
        #line hidden
        
        
        #line 411 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Image imgTitle1Reg;
        
        #line default
        #line hidden
        
        
        #line 417 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Button btnRecoverallReg;
        
        #line default
        #line hidden
        
        
        #line 436 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBox tbNumItems;
        
        #line default
        #line hidden
        
        
        #line 471 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBox tbFetchDelay;
        
        #line default
        #line hidden
        
        
        #line 485 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.RadioButton rbNormal;
        
        #line default
        #line hidden
        
        
        #line 498 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.RadioButton rbVirtualizing;
        
        #line default
        #line hidden
        
        
        #line 512 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.RadioButton rbAsync;
        
        #line default
        #line hidden
        
        
        #line 538 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBox tbPageSize;
        
        #line default
        #line hidden
        
        
        #line 559 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBox tbPageTimeout;
        
        #line default
        #line hidden
        
        
        #line 568 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.DockPanel dpList1;
        
        #line default
        #line hidden
        
        
        #line 572 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.ListView listBox1;
        
        #line default
        #line hidden
        
        
        #line 812 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.DockPanel dpList2;
        
        #line default
        #line hidden
        
        
        #line 818 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.ListView listBox2;
        
        #line default
        #line hidden
        
        
        #line 1036 "..\..\..\UserControls\ucListView.xaml"
        internal UC_FooterReg ucFooterreg;
        
        #line default
        #line hidden
        
        
        #line 1045 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.Grid animationGrid;
        
        #line default
        #line hidden
        
        
        #line 1046 "..\..\..\UserControls\ucListView.xaml"
        internal UCLoading downloadAnimation;
        
        #line default
        #line hidden
        
        
        #line 1049 "..\..\..\UserControls\ucListView.xaml"
        internal System.Windows.Controls.TextBlock tbTotalCount1;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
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
                // chkSelectAll1_Checked ticks chkSelectAll; unticked here too, its next tick selects again.
                chkSelectAll.IsChecked = false;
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
            if (!cGlobal.IsProcessRunning && e.ChangedButton != MouseButton.Left) {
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
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PhotosRecovery;component/usercontrols/uclistview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\UserControls\ucListView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            
            #line 99 "..\..\..\UserControls\ucListView.xaml"
            ((ucListView)(target)).Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
            
            #line default
            #line hidden
            return;
            case 2:
            this.lblLoadingAdorner = ((AdornedControl.AdornedControl)(target));
            return;
            case 3:
            this.gdListView = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.headerImageBrush = ((System.Windows.Media.ImageBrush)(target));
            return;
            case 5:
            this.listHeaderReg = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.tbTotalCountReg = ((System.Windows.Documents.Run)(target));
            return;
            case 7:
            this.txtPhotoRecoverReg = ((System.Windows.Documents.Run)(target));
            return;
            case 8:
            this.tbRegisterVersion = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.selectChkBox = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.DPchkAll = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 11:
            this.chkSelectAll = ((System.Windows.Controls.CheckBox)(target));
            
            #line 209 "..\..\..\UserControls\ucListView.xaml"
            this.chkSelectAll.Checked += new System.Windows.RoutedEventHandler(this.chkSelectAll_Checked);
            
            #line default
            #line hidden
            
            #line 210 "..\..\..\UserControls\ucListView.xaml"
            this.chkSelectAll.Unchecked += new System.Windows.RoutedEventHandler(this.Image_Unchecked);
            
            #line default
            #line hidden
            return;
            case 12:
            this.chkSelectAll1 = ((System.Windows.Controls.CheckBox)(target));
            
            #line 213 "..\..\..\UserControls\ucListView.xaml"
            this.chkSelectAll1.Checked += new System.Windows.RoutedEventHandler(this.chkSelectAll1_Checked);
            
            #line default
            #line hidden
            
            #line 214 "..\..\..\UserControls\ucListView.xaml"
            this.chkSelectAll1.Unchecked += new System.Windows.RoutedEventHandler(this.chkSelectAll1_Unchecked);
            
            #line default
            #line hidden
            return;
            case 13:
            this.imgLoadingCheckbox = ((System.Windows.Controls.Image)(target));
            return;
            case 14:
            this.tbRegline = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.tbSelectedImage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.tbTotalSelectedImage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.tbUnregisterVersion = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.txtRecoverCouny = ((System.Windows.Documents.Run)(target));
            return;
            case 19:
            this.lblPhoto = ((System.Windows.Documents.Run)(target));
            return;
            case 20:
            this.txtrecoversucess = ((System.Windows.Documents.Run)(target));
            return;
            case 21:
            this.bSearchFilterReg1 = ((System.Windows.Controls.Border)(target));
            return;
            case 22:
            
            #line 291 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.btnUnregisterSearch_Click);
            
            #line default
            #line hidden
            return;
            case 23:
            this.bSearchFilterReg = ((System.Windows.Controls.Border)(target));
            return;
            case 24:
            this.btnUnregisterSearchReg = ((System.Windows.Controls.Button)(target));
            
            #line 297 "..\..\..\UserControls\ucListView.xaml"
            this.btnUnregisterSearchReg.Click += new System.Windows.RoutedEventHandler(this.btnUnregisterSearch_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            this.bSearchIconReg = ((System.Windows.Controls.Border)(target));
            
            #line 301 "..\..\..\UserControls\ucListView.xaml"
            this.bSearchIconReg.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.bSearchIconReg_MouseLeftButtonDown);
            
            #line default
            #line hidden
            return;
            case 26:
            this.imgSearchReg = ((System.Windows.Controls.Image)(target));
            return;
            case 27:
            this.blstViewReg = ((System.Windows.Controls.Border)(target));
            return;
            case 28:
            this.spPaging = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 29:
            this.tbstart = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 30:
            this.btnPrevious = ((System.Windows.Controls.Button)(target));
            return;
            case 31:
            this.ImgHomeIcon = ((System.Windows.Controls.Image)(target));
            return;
            case 32:
            this.btnNext = ((System.Windows.Controls.Button)(target));
            
            #line 366 "..\..\..\UserControls\ucListView.xaml"
            this.btnNext.Click += new System.Windows.RoutedEventHandler(this.btnNext_Click);
            
            #line default
            #line hidden
            return;
            case 33:
            this.ImgHomeIcon1 = ((System.Windows.Controls.Image)(target));
            return;
            case 34:
            this.txtViewReg = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 35:
            this.btnView1Reg = ((System.Windows.Controls.Button)(target));
            
            #line 398 "..\..\..\UserControls\ucListView.xaml"
            this.btnView1Reg.Click += new System.Windows.RoutedEventHandler(this.btnViewSwitch_Click1);
            
            #line default
            #line hidden
            return;
            case 36:
            this.imgTitleReg = ((System.Windows.Controls.Image)(target));
            return;
            case 37:
            this.btnView2Reg = ((System.Windows.Controls.Button)(target));
            
            #line 410 "..\..\..\UserControls\ucListView.xaml"
            this.btnView2Reg.Click += new System.Windows.RoutedEventHandler(this.btnViewSwitch_Click);
            
            #line default
            #line hidden
            return;
            case 38:
            this.imgTitle1Reg = ((System.Windows.Controls.Image)(target));
            return;
            case 39:
            this.btnRecoverallReg = ((System.Windows.Controls.Button)(target));
            return;
            case 40:
            this.tbNumItems = ((System.Windows.Controls.TextBox)(target));
            return;
            case 41:
            this.tbFetchDelay = ((System.Windows.Controls.TextBox)(target));
            return;
            case 42:
            this.rbNormal = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 43:
            this.rbVirtualizing = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 44:
            this.rbAsync = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 45:
            this.tbPageSize = ((System.Windows.Controls.TextBox)(target));
            return;
            case 46:
            this.tbPageTimeout = ((System.Windows.Controls.TextBox)(target));
            return;
            case 47:
            this.dpList1 = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 48:
            this.listBox1 = ((System.Windows.Controls.ListView)(target));
            
            #line 578 "..\..\..\UserControls\ucListView.xaml"
            this.listBox1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.listBox1_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 55:
            this.dpList2 = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 56:
            this.listBox2 = ((System.Windows.Controls.ListView)(target));
            
            #line 824 "..\..\..\UserControls\ucListView.xaml"
            this.listBox2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.listBox2_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 62:
            this.ucFooterreg = ((UC_FooterReg)(target));
            return;
            case 63:
            this.animationGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 64:
            this.downloadAnimation = ((UCLoading)(target));
            return;
            case 65:
            this.tbTotalCount1 = ((System.Windows.Controls.TextBlock)(target));
            return;
            default:
            this._contentLoaded = true;
            break;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 49:
            
            #line 583 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Grid)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_MouseDown);
            
            #line default
            #line hidden
            break;
            case 50:
            
            #line 597 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ListImage_MouseLeftButtonUp);
            
            #line default
            #line hidden
            
            #line 597 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.ListImage_MouseDown);
            
            #line default
            #line hidden
            break;
            case 51:
            
            #line 611 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.RecoverLink_MouseLeftButtonDown);
            
            #line default
            #line hidden
            
            #line 611 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.RecoverLink_Click);
            
            #line default
            #line hidden
            break;
            case 52:
            
            #line 612 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.RecoverLink2_MouseLeftButtonDown);
            
            #line default
            #line hidden
            break;
            case 53:
            
            #line 612 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(this.RecoverLink_RequestNavigate);
            
            #line default
            #line hidden
            
            #line 612 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.RecoverLink_Click);
            
            #line default
            #line hidden
            break;
            case 54:
            
            #line 613 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(this.RecoverLink2_RequestNavigate);
            
            #line default
            #line hidden
            
            #line 613 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.RecoverLink_Click);
            
            #line default
            #line hidden
            break;
            case 57:
            
            #line 836 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Grid)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.GridItem_MouseDown);
            
            #line default
            #line hidden
            break;
            case 58:
            
            #line 850 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.GridImage_MouseLeftButtonUp);
            
            #line default
            #line hidden
            
            #line 850 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.GridImage_MouseDown);
            
            #line default
            #line hidden
            break;
            case 59:
            
            #line 860 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.GridCheckImage_MouseDown);
            
            #line default
            #line hidden
            break;
            case 60:
            
            #line 874 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.PurchaseLink_Click);
            
            #line default
            #line hidden
            break;
            case 61:
            
            #line 875 "..\..\..\UserControls\ucListView.xaml"
            ((System.Windows.Controls.Image)(target)).Loaded += new System.Windows.RoutedEventHandler(this.ThumbnailImage_Loaded);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}

#pragma warning restore 1591
