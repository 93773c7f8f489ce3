/*
 * A user control whose constructor only loads the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_PleaseWait.xaml
    /// </summary>
    public partial class UC_PleaseWait : UserControl
    {
        public UC_PleaseWait()
        {
            // Builds the control's visual elements from the XAML markup.
            InitializeComponent();
        }
    }
}
