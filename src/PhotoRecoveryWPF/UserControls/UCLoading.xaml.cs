/*
 * Sets up the loading view. The constructor sets the module name first, builds the markup, fills
 * three text blocks with localized strings and sets the footer panel's top margin to one unit. A
 * failure at any step is written to the log through cUtils.WriteToFile and does not escape, so a
 * bad string or control leaves the view partly filled.
 */
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.CompilerServices;

namespace PhotoRecoveryWPF.UserControls
{
	public partial class UCLoading : UserControl
	{
		private string moduleName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UCLoading()
		{
			moduleName = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42406);
			try
			{
				InitializeComponent();
				// Must follow InitializeComponent, because the text blocks it fills are created by
				// the markup.
				LoadStringsFromIni();
				((FrameworkElement)ucFooterreg.pnlFootrRecovrPhoto).Margin = new Thickness(0.0, 1.0, 0.0, 0.0);
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42428), this, ex.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadStringsFromIni()
		{
			try
			{
				tbRecoveringPhotosinProgress.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34534));
				tbScan.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42482));
				tbLoading.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42516));
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42590) + moduleName + ex.Message);
			}
		}
	}
}
