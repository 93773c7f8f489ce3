using System.Windows;
using System.Windows.Controls;
namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// This form is use for a splash screen
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SplashScreen()
        {
            // Builds the empty grid declared in the XAML; the window has no other logic.
            InitializeComponent();
        }
    }
}
