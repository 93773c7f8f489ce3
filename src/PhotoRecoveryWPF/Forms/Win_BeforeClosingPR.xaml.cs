using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace PhotoRecoveryWPF.Forms;

public class Win_BeforeClosingPR : Window, IDisposable, IComponentConnector
{
	public MessageBoxResult oDialogResult;

	internal TextBlock tbBeforeClosingCaption;

	internal TextBlock lblPurchaseRestore;

	internal Hyperlink lblPurchaselink;

	internal TextBlock tbPhotosFound;

	internal TextBlock tbSize;

	internal TextBlock tbtotalPhotos;

	internal TextBlock tbtotalSize;

	internal TextBlock UpgradeNowtoRecover;

	internal TextBlock tbFeatures1;

	internal TextBlock tbFeatures2;

	internal TextBlock tbFeatures3;

	internal TextBlock tbFeatures4;

	internal Button btnUpgradeNow;

	internal TextBlock NoQuestionText;

	internal TextBlock tbFullRefund;

	private bool _contentLoaded;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Win_BeforeClosingPR()
	{
        oDialogResult = MessageBoxResult.No;
        InitializeComponent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Win_BeforeClosingPR_Loaded(object sender, RoutedEventArgs e)
	{
		try
		{
			LoadTexts();
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(string.Format(LookupTable.GetString(50606), this, ex.Message));
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Win_BeforeClosingPR_MouseDown(object sender, MouseButtonEventArgs e)
	{
		try
		{
			if (e != null)
			{
				MouseButton changedButton = e.ChangedButton;
			}
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(string.Format(LookupTable.GetString(25588), this, ex.Message));
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadTexts()
	{
		try
		{
			tbBeforeClosingCaption.Text = cResourceManager.LoadString(LookupTable.GetString(50668));
			tbFeatures1.Text = cResourceManager.LoadString(LookupTable.GetString(44832));
			tbFeatures2.Text = cResourceManager.LoadString(LookupTable.GetString(44540));
			tbFeatures3.Text = cResourceManager.LoadString(LookupTable.GetString(44678));
			tbFeatures4.Text = cResourceManager.LoadString(LookupTable.GetString(44982));
			tbPhotosFound.Text = cResourceManager.LoadString(LookupTable.GetString(50722));
			tbSize.Text = cResourceManager.LoadString(LookupTable.GetString(50778));
			UpgradeNowtoRecover.Text = cResourceManager.LoadString(LookupTable.GetString(50806));
			lblPurchaseRestore.Text = cResourceManager.LoadString(LookupTable.GetString(50850));
			btnUpgradeNow.Content = cResourceManager.LoadString(LookupTable.GetString(50884));
			NoQuestionText.Text = cResourceManager.LoadString(LookupTable.GetString(50924));
			tbFullRefund.Text = cResourceManager.LoadString(LookupTable.GetString(50994));
			Run run;
			if (cGlobal.cRegDetails.IsExpired)
			{
				btnUpgradeNow.Content = cResourceManager.LoadString(LookupTable.GetString(25954));
				run = new Run(cResourceManager.LoadString(LookupTable.GetString(25954)));
			}
			else
			{
				btnUpgradeNow.Content = cResourceManager.LoadString(LookupTable.GetString(50884));
				run = new Run(cResourceManager.LoadString(LookupTable.GetString(26044)));
			}
			Hyperlink hyperlink = new(run);
			hyperlink.Click -= PurchaseLink_Click;
			hyperlink.Click += PurchaseLink_Click;
			lblPurchaseRestore.Inlines.Add(LookupTable.GetString(4104));
			lblPurchaseRestore.Inlines.Add(hyperlink);
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(string.Format(LookupTable.GetString(15752), this, ex.Message));
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PurchaseLink_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			if (cGlobal.cRegDetails.IsExpired)
			{
				MainWindow.MainWindowReference.FireBuyNowOrRenewLink(LookupTable.GetString(51052), null);
			}
			else
			{
				MainWindow.MainWindowReference.FireBuyNowOrRenewLink(LookupTable.GetString(51130), null);
			}
			oDialogResult = MessageBoxResult.Yes;
			Close();
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(LookupTable.GetString(51214) + ex.Message);
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CloseImage_MouseButton(object sender, MouseButtonEventArgs e)
	{
		try
		{
			Close();
			oDialogResult = MessageBoxResult.No;
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(string.Format(LookupTable.GetString(51262), this, ex.Message));
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnUpgradeNow_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			if (cGlobal.cRegDetails.IsExpired)
			{
				MainWindow.MainWindowReference.FireBuyNowOrRenewLink(LookupTable.GetString(51052), null);
			}
			else
			{
				MainWindow.MainWindowReference.FireBuyNowOrRenewLink(LookupTable.GetString(51348), null);
			}
			oDialogResult = MessageBoxResult.Yes;
			Close();
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(LookupTable.GetString(36408) + ex.Message);
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InfoImage_MouseDown(object sender, MouseButtonEventArgs e)
	{
		try
		{
			Process.Start(new ProcessStartInfo(cAppLinks.strLinkProductPage) { UseShellExecute = true });
		}
		catch (Exception ex)
		{
			cUtils.WriteToFile(LookupTable.GetString(51430) + ex.Message);
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Dispose(bool disposing)
	{
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
	{
		Dispose(disposing: true);
        GC.SuppressFinalize(this);
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new(LookupTable.GetString(51510), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			((Win_BeforeClosingPR)target).Loaded += Win_BeforeClosingPR_Loaded;
			((Win_BeforeClosingPR)target).MouseDown += Win_BeforeClosingPR_MouseDown;
			break;
		case 2:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseButton;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseButton;
			break;
		case 3:
			tbBeforeClosingCaption = (TextBlock)target;
			break;
		case 4:
			lblPurchaseRestore = (TextBlock)target;
			break;
		case 5:
			lblPurchaselink = (Hyperlink)target;
			break;
		case 6:
			tbPhotosFound = (TextBlock)target;
			break;
		case 7:
			tbSize = (TextBlock)target;
			break;
		case 8:
			tbtotalPhotos = (TextBlock)target;
			break;
		case 9:
			tbtotalSize = (TextBlock)target;
			break;
		case 10:
			UpgradeNowtoRecover = (TextBlock)target;
			break;
		case 11:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseButton;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseButton;
			break;
		case 12:
			tbFeatures1 = (TextBlock)target;
			break;
		case 13:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseButton;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseButton;
			break;
		case 14:
			tbFeatures2 = (TextBlock)target;
			break;
		case 15:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseButton;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseButton;
			break;
		case 16:
			tbFeatures3 = (TextBlock)target;
			break;
		case 17:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseButton;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseButton;
			break;
		case 18:
			tbFeatures4 = (TextBlock)target;
			break;
		case 19:
			btnUpgradeNow = (Button)target;
			btnUpgradeNow.Click += btnUpgradeNow_Click;
			break;
		case 20:
			((Image)target).MouseDown += InfoImage_MouseDown;
			break;
		case 21:
			NoQuestionText = (TextBlock)target;
			break;
		case 22:
			tbFullRefund = (TextBlock)target;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
