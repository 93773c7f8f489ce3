using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Markup;

namespace PhotoRecoveryWPF.CustomizedControl
{
	/// <summary>
	/// Inverts booleans
	/// </summary>
	public class BoolInverter : MarkupExtension, IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Returns itself so the converter can be used inline in XAML without a resource.
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Throws if value is null or not a bool.
			return !(bool)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(bool)value;
		}
	}

	/// <summary>
	/// Compares the bound value to the converter parameter
	/// </summary>
	public class ExpanderToBooleanConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Value comparison on objects: true when value and parameter are equal in content
			// or the same instance.
			return Equals(value, parameter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Checking a panel yields its parameter; unchecking yields null, which clears the
			// bound value.
			if (System.Convert.ToBoolean(value))
			{
				return parameter;
			}
			return null;
		}
	}
}
