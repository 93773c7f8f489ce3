/*
 * Shows a spinner with a message. When the canvas loads, nine ellipses (C0 to C8) are placed on a
 * circle, and while the control is visible a dispatcher timer turns SpinnerRotate one step every
 * 75 ms. Becoming visible starts the timer, and becoming hidden or unloading stops it. The message
 * and tooltip both come from resource string "1001". Constructor errors are logged rather than
 * thrown.
 */
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.Windows.Threading;


namespace PhotoRecoveryWPF.UserControls
{
	public partial class LoadingWait : UserControl, IComponentConnector
	{
		private readonly DispatcherTimer animationTimer;

		public cLogger oLogger;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoadingWait()
		{
			oLogger = new cLogger();
			try
			{
				InitializeComponent();
				// ContextIdle is a low dispatcher priority, so ticks wait until layout and input
				// work has run.
				animationTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, base.Dispatcher);
				animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
				tbMessage.Text = cResourceManager.LoadString("1001");
				((FrameworkElement)LayoutRoot).ToolTip = cResourceManager.LoadString("1001");
			}
			catch (Exception ex)
			{
				oLogger.WriteLog("LoadingWait constructor", ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Start()
		{
			animationTimer.Tick += new EventHandler(AnimationTimer_Tick);
			animationTimer.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Stop()
		{
			animationTimer.Stop();
			animationTimer.Tick -= new EventHandler(AnimationTimer_Tick);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AnimationTimer_Tick(object sender, EventArgs e)
		{
			// Each tick adds 36 degrees, so one turn takes ten ticks (750 ms). The modulo wraps
			// 324 + 36 back to 0.
			SpinnerRotate.Angle = (SpinnerRotate.Angle + 36d) % 360d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Canvas_Loaded(object sender, RoutedEventArgs e)
		{
			// A step of π/5 puts the ellipses 36 degrees apart, and the π offset starts C0 at the
			// top. For example, sin(π) = 0 and cos(π) = -1 give Left 50, Top 0. The nine ellipses
			// cover 0 to 288 degrees, which leaves one slot empty.
			PositionEllipse(C0, (double)Math.PI, 0.0, Math.PI / 5.0);
			PositionEllipse(C1, (double)Math.PI, 1.0, Math.PI / 5.0);
			PositionEllipse(C2, (double)Math.PI, 2.0, Math.PI / 5.0);
			PositionEllipse(C3, (double)Math.PI, 3.0, Math.PI / 5.0);
			PositionEllipse(C4, (double)Math.PI, 4.0, Math.PI / 5.0);
			PositionEllipse(C5, (double)Math.PI, 5.0, Math.PI / 5.0);
			PositionEllipse(C6, (double)Math.PI, 6.0, Math.PI / 5.0);
			PositionEllipse(C7, (double)Math.PI, 7.0, Math.PI / 5.0);
			PositionEllipse(C8, (double)Math.PI, 8.0, Math.PI / 5.0);
		}

		/// <summary>
		/// Sets Canvas.Left and Canvas.Top on a circle of radius 50 around (50, 50).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PositionEllipse(Ellipse ellipse, double offset, double position, double step)
		{
			((DependencyObject)ellipse).SetValue(Canvas.LeftProperty, 50d + Math.Sin(offset + position * step) * 50d);
			((DependencyObject)ellipse).SetValue(Canvas.TopProperty, 50d + Math.Cos(offset + position * step) * 50d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Canvas_Unloaded(object sender, RoutedEventArgs e)
		{
			Stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadingWait_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				Start();
			}
			else
			{
				Stop();
			}
		}
	}
}
