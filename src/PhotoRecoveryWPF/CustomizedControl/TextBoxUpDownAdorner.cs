/*
 * Draws a marker geometry above and below the selected text of a focused TextBox.
 * OnAdornedTextBoxRender reads the selection, stores the marker positions and a selection flag in
 * fields, then calls InvalidateVisual so that OnRender draws from those fields. Subscribers to the
 * Click event are kept in a single delegate field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PhotoRecoveryWPF.CustomizedControl
{
	/// <summary>
	/// Adorner for a TextBox that draws a marker above and below
	/// the currently selected text.
	/// </summary>
	public class TextBoxUpDownAdorner : Adorner
	{
		private StreamGeometry _streamGeometryClockwiseArrow;

		/// <summary>
		/// Set by OnAdornedTextBoxRender and read by OnRender; while false, nothing is drawn.
		/// </summary>
		private bool _isARegionSelected;

		private double _xCenter;

		private double _yMax;

		private double _yMin;

		public Pen Outline;

		public Brush Fill;

		private Action<System.Windows.Controls.TextBox,int> _clickAction;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBoxUpDownAdorner(System.Windows.Controls.TextBox adornedBox)
			: base(adornedBox)
		{
			_streamGeometryClockwiseArrow = new StreamGeometry();
			// White with alpha 64 of 255, so about a quarter opaque, and 5 units wide.
			Outline = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromArgb(64, byte.MaxValue, byte.MaxValue, byte.MaxValue)), 5.0);
			Fill = System.Windows.Media.Brushes.Black;
			_streamGeometryClockwiseArrow = new StreamGeometry();
			_streamGeometryClockwiseArrow.FillRule = FillRule.Nonzero;
			using (StreamGeometryContext streamGeometryContext = _streamGeometryClockwiseArrow.Open())
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAdornedTextBoxRender(object sender, RoutedEventArgs e)
		{
			System.Windows.Controls.TextBox textBox = base.AdornedElement as System.Windows.Controls.TextBox;
			if (textBox.IsFocused)
			{
				int selectionStart = textBox.SelectionStart;
				int selectionLength = textBox.SelectionLength;
				// Stores and tests the flag in one step; with an empty selection the old
				// coordinates stay but are not drawn.
				if (this._isARegionSelected = (selectionLength > 0))
				{
					System.Windows.Rect rectFromCharacterIndex = textBox.GetRectFromCharacterIndex(selectionStart);
					System.Windows.Rect rectFromCharacterIndex2 = textBox.GetRectFromCharacterIndex(selectionStart + selectionLength);
					// Both vertical bounds come from the start character only, with a 2-unit gap,
					// so Top 4 and Bottom 20 give 2 and 22.
					this._yMin = rectFromCharacterIndex.Top - 2.0;
					this._yMax = rectFromCharacterIndex.Bottom + 2.0;
					// Midpoint of the start and end left edges, so 10 and 50 give 30.
					this._xCenter = (rectFromCharacterIndex.Left + rectFromCharacterIndex2.Left) / 2.0;
				}
			}
			else
			{
				this._isARegionSelected = false;
			}
			base.InvalidateVisual();
		}

		public event Action<System.Windows.Controls.TextBox,int> Click
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				Action<System.Windows.Controls.TextBox,int> action = this._clickAction;
				Action<System.Windows.Controls.TextBox,int> action2;
				do
				{
					action2 = action;
					Action<System.Windows.Controls.TextBox,int> value2 = (Action<System.Windows.Controls.TextBox,int>)Delegate.Combine(action2, value);
					// The combined delegate is stored only if the field still holds the value
					// read; otherwise the loop retries with the newer value, so concurrent
					// subscribers are not lost.
					action = Interlocked.CompareExchange(ref this._clickAction, value2, action2);
				}
				while ((object)action != action2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				Action<System.Windows.Controls.TextBox,int> action = this._clickAction;
				Action<System.Windows.Controls.TextBox,int> action2;
				do
				{
					action2 = action;
					// Same retry loop as add, using Delegate.Remove.
					Action<System.Windows.Controls.TextBox,int> value2 = (Action<System.Windows.Controls.TextBox,int>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._clickAction, value2, action2);
				}
				while ((object)action != action2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRender(DrawingContext drawingContext)
		{
			if (this._isARegionSelected)
			{
				// The scale is pushed after the translation, so it flips the marker vertically
				// about the point above the selection; each push needs its own Pop.
				drawingContext.PushTransform(new TranslateTransform(this._xCenter, this._yMin));
				drawingContext.PushTransform(new ScaleTransform(1.0, -1.0));
				drawingContext.DrawGeometry(this.Fill, this.Outline, this._streamGeometryClockwiseArrow);
				drawingContext.Pop();
				drawingContext.Pop();
				// Only translated, so the lower marker is drawn unflipped, mirroring the upper
				// one.
				drawingContext.PushTransform(new TranslateTransform(this._xCenter, this._yMax));
				drawingContext.DrawGeometry(this.Fill, this.Outline, this._streamGeometryClockwiseArrow);
				drawingContext.Pop();
			}
		}
	}
}
