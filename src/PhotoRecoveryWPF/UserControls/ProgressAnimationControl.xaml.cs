/*
 * Shows a progress indicator and plays a storyboard while it is visible. The constructor looks up
 * the "AnimationStoryboard" resource once, StartAnimation makes the control visible and begins the
 * storyboard, and StopAnimation collapses the control and stops it. Exceptions in any of the three
 * are written to the log file instead of being thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace PhotoRecoveryWPF.UserControls
{
    public partial class ProgressAnimationControl : UserControl
    {
        Storyboard progressAnimation;

        #region Constructor
        public ProgressAnimationControl()
        {
            try
            {
                InitializeComponent();
                // FindResource throws when the key is missing, so this field then stays null; both
                // methods skip the storyboard in that case but still change Visibility.
                progressAnimation = (Storyboard)this.FindResource("AnimationStoryboard");
            }
            catch (Exception ex_Generic)
            {
                cUtils.WriteToFile("Exception from ProgressAnimatioControl constructor " + ex_Generic.Message);
            }
        }
        #endregion

        #region Methods
        public void StartAnimation()
        {
            try
            {
                this.Visibility = System.Windows.Visibility.Visible;
                if (progressAnimation != null)
                    progressAnimation.Begin();
            }
            catch (Exception ex_Generic)
            {
                cUtils.WriteToFile("Exception StartAnimation() " + ex_Generic.Message);
            }
        }
        public void StopAnimation()
        {
            try
            {
                this.Visibility = System.Windows.Visibility.Collapsed;
                if (progressAnimation != null)
                    progressAnimation.Stop();
            }
            catch (Exception ex_Generic)
            {
                cUtils.WriteToFile("Exception StopAnimation() " + ex_Generic.Message);
            }
        }
        #endregion
    }
}
