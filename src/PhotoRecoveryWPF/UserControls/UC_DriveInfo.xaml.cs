using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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
            // rdbSelect lies over the whole tile and, being a button, marks the left button's press
            // and release handled: they are handed on, so the handlers UC_Drive attaches to the
            // tile pick this drive or partition.
            rdbSelect.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(HandOnMouseButton), true);
            rdbSelect.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(HandOnMouseButton), true);
        }

        private static void HandOnMouseButton(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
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
