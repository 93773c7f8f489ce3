using System.Windows;
using System.Windows.Controls;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_DriveInfo.xaml
    /// </summary>
    public partial class UC_DriveInfo : UserControl
    {
        public UC_DriveInfo()
        {
            InitializeComponent();
        }

        private string _volumeLabel;
        /// <summary>
        /// Plain field-backed property with no change notification; setting it does not update
        /// tbDriveName, and bindings to it will not refresh.
        /// </summary>
        public string VolumeLabel
        {
            get { return _volumeLabel; }
            set { _volumeLabel = value; }
        }
    }
}
