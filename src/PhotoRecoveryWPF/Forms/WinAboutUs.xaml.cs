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
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace PhotoRecoveryWPF.Forms;

public class WinAboutUs : Window, IComponentConnector
{
	internal ImageBrush BackgroundBrush;

	internal TextBlock tbStatus;

	internal TextBlock tbRegisterNowEnjoy;

	internal TextBlock tbClickRecoverImages;

	internal TextBlock tbAutomaticScheduling;

	internal TextBlock tbSaveTimeAvoidFrustrations;

	internal Button btnUpgradeNow;

	internal TextBlock tbCurrentVersion;

	internal TextBlock tbSupportEmail;

	internal TextBlock tbCopyRight;

	internal TextBlock tbWarning;

	private bool _contentLoaded;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public WinAboutUs()
	{
        InitializeComponent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CloseImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		Close();
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CloseImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
	{
		Close();
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadTexts()
	{
		if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
		{
			tbStatus.Text = cResourceManager.LoadString(LookupTable.GetString(35514)) + LookupTable.GetString(50306) + cResourceManager.LoadString(LookupTable.GetString(35538));
		}
		else
		{
			tbStatus.Text = cResourceManager.LoadString(LookupTable.GetString(35514)) + LookupTable.GetString(50306) + cResourceManager.LoadString(LookupTable.GetString(35576));
		}
		tbRegisterNowEnjoy.Text = cResourceManager.LoadString(LookupTable.GetString(50316));
		tbClickRecoverImages.Text = cResourceManager.LoadString(LookupTable.GetString(44832));
		tbAutomaticScheduling.Text = cResourceManager.LoadString(LookupTable.GetString(50378));
		tbSaveTimeAvoidFrustrations.Text = cResourceManager.LoadString(LookupTable.GetString(44982));
		tbSupportEmail.Text = cResourceManager.LoadString(LookupTable.GetString(35678)) + LookupTable.GetString(50438) + cResourceManager.LoadString(LookupTable.GetString(35714));
		tbCurrentVersion.Text = cResourceManager.LoadString(LookupTable.GetString(35474)) + LookupTable.GetString(4104) + cGlobal.GetApplicationVersion();
		tbWarning.Text = cResourceManager.LoadString(LookupTable.GetString(35792)) + LookupTable.GetString(4104) + cResourceManager.LoadString(LookupTable.GetString(35818));
		tbCopyRight.Text = cResourceManager.LoadString(LookupTable.GetString(50446));
		btnUpgradeNow.Content = cResourceManager.LoadString(LookupTable.GetString(50476));
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WinAboutUs_Loaded(object sender, RoutedEventArgs e)
	{
		LoadTexts();
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnUpgradeNow_Click(object sender, RoutedEventArgs e)
	{
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new(LookupTable.GetString(50508), UriKind.Relative);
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
			((WinAboutUs)target).Loaded += WinAboutUs_Loaded;
			break;
		case 2:
			BackgroundBrush = (ImageBrush)target;
			break;
		case 3:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseLeftButtonDown;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseLeftButtonUp;
			break;
		case 4:
			tbStatus = (TextBlock)target;
			break;
		case 5:
			tbRegisterNowEnjoy = (TextBlock)target;
			break;
		case 6:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseLeftButtonDown;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseLeftButtonUp;
			break;
		case 7:
			tbClickRecoverImages = (TextBlock)target;
			break;
		case 8:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseLeftButtonDown;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseLeftButtonUp;
			break;
		case 9:
			tbAutomaticScheduling = (TextBlock)target;
			break;
		case 10:
			((Image)target).MouseLeftButtonDown += CloseImage_MouseLeftButtonDown;
			((Image)target).MouseLeftButtonUp += CloseImage_MouseLeftButtonUp;
			break;
		case 11:
			tbSaveTimeAvoidFrustrations = (TextBlock)target;
			break;
		case 12:
			btnUpgradeNow = (Button)target;
			btnUpgradeNow.Click += btnUpgradeNow_Click;
			break;
		case 13:
			tbCurrentVersion = (TextBlock)target;
			break;
		case 14:
			tbSupportEmail = (TextBlock)target;
			break;
		case 15:
			tbCopyRight = (TextBlock)target;
			break;
		case 16:
			tbWarning = (TextBlock)target;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
