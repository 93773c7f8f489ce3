using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.Forms
{
	public class PhotoView : Window, IDisposable, IComponentConnector, IStyleConnector
	{
		private bool bln_Rotate;

		private long _PhotoID;

		private ImageSource _SelectedPhoto;
		private ImageSource _SelectedPhoto1;

		private System.Drawing.Image _OriginalPhoto;

		private int RotationCount;

		internal TextBlock tbCaption;

		internal Grid PhotoViewerLayout;

		internal Border bdrmain;

		internal System.Windows.Controls.Image ViewedPhoto;

		internal Border PhotoView_button;

		internal Button View_Rotate;

		internal System.Windows.Controls.Image imgrotate;

		internal Button View_Black_White;

		internal System.Windows.Controls.Image imgBlackWhite;

		internal Button View_orgnl;

		internal System.Windows.Controls.Image imgOriginal;

		internal Button btnRecover;

		private bool _contentLoaded;

		public long PhotoID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _PhotoID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_PhotoID = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PhotoView()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49336) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ImgVideoFrame_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				if (e == null)
				{
					return;
				}
				System.Windows.Input.MouseButton changedButton = e.ChangedButton;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49386) + ex.Message);
			}
		}

		public ImageSource SelectedPhoto
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _SelectedPhoto;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_SelectedPhoto = value;
			}
		}

		public ImageSource SelectedPhoto1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _SelectedPhoto1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_SelectedPhoto1 = value;
			}
		}

		public System.Drawing.Image OriginalPhoto
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _OriginalPhoto;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_OriginalPhoto = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tip_Opened(object sender, RoutedEventArgs e)
		{
			System.Windows.Controls.ToolTip toolTip = (System.Windows.Controls.ToolTip)sender;
			System.Windows.Point point = toolTip.PlacementTarget.TranslatePoint(new System.Windows.Point(18.0, 0.0), toolTip);
			if (point.Y > 0.0)
			{
				toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
			}
			toolTip.Tag = new System.Windows.Thickness(point.X, -1.5, 0.0, -1.5);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PhotoView_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				bln_Rotate = false;
				btnRecover.Content = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
				if (cGlobal.cRegDetails.IsRegistered)
				{
					_ = cGlobal.cRegDetails.IsExpired;
				}
				PhotoView_button.Visibility = System.Windows.Visibility.Visible;
				string fileName = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName;
				string str = cFileHelper.GetFormattedSize(Convert.ToInt64(MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileSize));
				tbCaption.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49450) + fileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49474) + str + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(606);
				View_Rotate.ToolTip = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49484));
				View_Black_White.ToolTip = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49528));
				View_orgnl.ToolTip = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49582));
				btnRecover.Content = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
				OriginalPhoto = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).ImageData;
				SelectedPhoto = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).Images;
				SelectedPhoto1 = SelectedPhoto;
				ViewedPhoto.Source = SelectedPhoto;
				ViewedPhoto.MaxWidth = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).Win_Width;
				ViewedPhoto.MaxHeight = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).Win_Height;
				bdrmain.Width = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).Win_Width;
				bdrmain.Height = MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).Win_Height;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49624) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void View_Rotate_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				try
				{
					bln_Rotate = true;
					if (RotationCount > 360)
					{
						RotationCount = 0;
					}
					BitmapSource bitmapSource = (BitmapSource)SelectedPhoto;
					if (bitmapSource != null)
					{
						System.Windows.Media.Imaging.CachedBitmap source = new System.Windows.Media.Imaging.CachedBitmap(bitmapSource, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
						SelectedPhoto = BitmapFrame.Create(new TransformedBitmap(source, new RotateTransform(90.0)));
						ViewedPhoto.Source = SelectedPhoto;
						source = null;
					}
					MainWindow.CleanMemory();
				}
				catch (Exception)
				{
					bln_Rotate = false;
					View_orgnl_Click(null, null);
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49680) + ex.Message);
			}
		}

		private void Crop(object sender, RoutedEventArgs e)
		{
			try
			{
				BitmapSource obj = (BitmapSource)SelectedPhoto;
				if (obj != null)
				{
					int num = obj.PixelWidth / 2;
					int num2 = obj.PixelHeight / 2;
					if (num2 >= 1 && num >= 1)
					{
						SelectedPhoto = BitmapFrame.Create(new CroppedBitmap(obj, new System.Windows.Int32Rect(num - num / 2, num2 - num2 / 2, num, num2)));
						ViewedPhoto.Source = SelectedPhoto;
					}
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49724) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void View_Black_White_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				bln_Rotate = true;
				base.Dispatcher.Invoke(new Action(ConvertToBlackWhite), DispatcherPriority.Background);
			}
			catch (Exception ex)
			{
				bln_Rotate = false;
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49764) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ClosePhotoView(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49822) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ImgClose_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49904) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void View_orgnl_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				bln_Rotate = false;
				SelectedPhoto = SelectedPhoto1;
				ViewedPhoto.Source = SelectedPhoto1;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49982) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SavePhotoAs(string savephotolocation)
		{
			try
			{
				BitmapSource value = (BitmapSource)ViewedPhoto.Source;
				using (FileStream outputStream = new FileStream(savephotolocation, FileMode.Create))
				{
					PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
					pngBitmapEncoder.Frames.Add(BitmapFrame.Create(value));
					pngBitmapEncoder.Save(outputStream);
				}
				WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
			}
			catch (Exception ex)
			{
				WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50128) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Recover_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					if (cGlobal.cRegDetails.IsExpired)
					{
						Hide();
						MainWindow.MainWindowReference.PurchaseNowPopup_Nag();
						return;
					}
					string initialDirectory = cGlobal.getSaveLocationFile() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710);
					if (MainWindow.MainWindowReference.FolderDialogBox(ref initialDirectory) == System.Windows.Forms.DialogResult.OK)
					{
						System.Windows.MessageBoxResult messageBoxResult = MainWindow.MainWindowReference.SamePathShowConfirmationMessageBox(initialDirectory);
						if (messageBoxResult == System.Windows.MessageBoxResult.Yes)
						{
							if (cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(initialDirectory)))
							{
								try
								{
									if (cFileHelper.WriteFileBytes(initialDirectory + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName, MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).imageBytes))
									{
										WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
									}
									else
									{
										WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
									}
								}
								catch (Exception)
								{
									WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
								}
							}
							else
							{
								WpfMessageBox.Show(this, cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(26440)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
							}
						}
						else if (messageBoxResult != System.Windows.MessageBoxResult.No)
						{
							if (cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(initialDirectory)))
							{
								try
								{
									if (cFileHelper.WriteFileBytes(initialDirectory + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName, MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).imageBytes))
									{
										WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
									}
									else
									{
										WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
									}
								}
								catch (Exception)
								{
									WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122) + MainViewModel.products.SingleOrDefault((PhotoRecoveryImageList P) => P.PhotoID == _PhotoID).FileName + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
								}
							}
							else
							{
								WpfMessageBox.Show(this, cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(26440)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
							}
						}
					}
				}
				else
				{
					Hide();
					MainWindow.MainWindowReference.PurchaseNowPopup_Nag();
				}
				Close();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(49982) + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Dispose(bool disposing)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!_contentLoaded)
			{
				_contentLoaded = true;
				Uri resourceLocator = new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50210), UriKind.Relative);
				System.Windows.Application.LoadComponent(this, resourceLocator);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				((PhotoView)target).Loaded += PhotoView_Loaded;
				((PhotoView)target).MouseDown += ImgVideoFrame_MouseDown;
				break;
			case 3:
				tbCaption = (TextBlock)target;
				break;
			case 4:
				((System.Windows.Controls.Image)target).MouseLeftButtonDown += ClosePhotoView;
				((System.Windows.Controls.Image)target).MouseLeftButtonUp += ImgClose_MouseDown;
				break;
			case 5:
				PhotoViewerLayout = (Grid)target;
				break;
			case 6:
				bdrmain = (Border)target;
				break;
			case 7:
				ViewedPhoto = (System.Windows.Controls.Image)target;
				break;
			case 8:
				PhotoView_button = (Border)target;
				break;
			case 9:
				View_Rotate = (Button)target;
				View_Rotate.Click += View_Rotate_Click;
				break;
			case 10:
				imgrotate = (System.Windows.Controls.Image)target;
				break;
			case 11:
				View_Black_White = (Button)target;
				View_Black_White.Click += View_Black_White_Click;
				break;
			case 12:
				imgBlackWhite = (System.Windows.Controls.Image)target;
				break;
			case 13:
				View_orgnl = (Button)target;
				View_orgnl.Click += View_orgnl_Click;
				break;
			case 14:
				imgOriginal = (System.Windows.Controls.Image)target;
				break;
			case 15:
				btnRecover = (Button)target;
				btnRecover.Click += Recover_Click;
				break;
			case 16:
				((Button)target).Click += Crop;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 2)
			{
				EventSetter eventSetter = new EventSetter();
				eventSetter.Event = System.Windows.Controls.ToolTip.OpenedEvent;
				eventSetter.Handler = new RoutedEventHandler(tip_Opened);
				((System.Windows.Style)target).Setters.Add(eventSetter);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ConvertToBlackWhite()
		{
			BitmapSource bitmapSource = (BitmapSource)SelectedPhoto;
			if (bitmapSource != null)
			{
				SelectedPhoto = BitmapFrame.Create(new FormatConvertedBitmap(bitmapSource, System.Windows.Media.PixelFormats.Gray8, BitmapPalettes.Gray256, 1.0));
				ViewedPhoto.Source = SelectedPhoto;
			}
			bitmapSource = null;
		}
	}
}
