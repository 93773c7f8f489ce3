/*
 * The check-for-update view. The constructor builds it from its XAML, and the Loaded handler takes
 * no action.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace PhotoRecoveryWPF.UserControls
{
	public partial class UC_CheckForUpdate : UserControl, IComponentConnector
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UC_CheckForUpdate()
		{
			InitializeComponent();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UC_CheckForUpdate_Loaded(object sender, RoutedEventArgs e)
	    {
	    }
	}
}
