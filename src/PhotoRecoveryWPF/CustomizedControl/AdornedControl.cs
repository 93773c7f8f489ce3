using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PhotoRecoveryWPF.CustomizedControl
{
    /// <summary>
    /// Content control that lays its adorner (TextBoxUpDownAdorner, over text-box content) on the
    /// adorner layer while IsAdornerVisible is true, and takes it off again when it turns false.
    /// </summary>
    public class AdornedControl : ContentControl
    {
        public static readonly DependencyProperty IsAdornerVisibleProperty = DependencyProperty.Register("IsAdornerVisible", typeof(bool), typeof(AdornedControl), new FrameworkPropertyMetadata(false, IsAdornerVisible_PropertyChanged));

        private Adorner adorner;

        public bool IsAdornerVisible
        {
            get { return (bool)GetValue(IsAdornerVisibleProperty); }
            set { SetValue(IsAdornerVisibleProperty, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void IsAdornerVisible_PropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AdornedControl c = (AdornedControl)o;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(c);
            if (layer == null)
                return;
            if (c.adorner != null)
            {
                layer.Remove(c.adorner);
                c.adorner = null;
            }
            if ((bool)e.NewValue && c.Content is TextBox box)
            {
                c.adorner = new TextBoxUpDownAdorner(box);
                layer.Add(c.adorner);
            }
        }
    }
}
