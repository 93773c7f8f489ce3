/*
 * Builds a table of 21 strings, each produced by passing a numeric argument to
 * StringProtection.StringDecoder.Decode. The table is filled once, when the class is first used,
 * and is read through public static fields.
 */
namespace ProtectedText
{
	internal class StringTable
	{
		public static string Text01;

		public static string Text02;

		public static string Text03;

		public static string Text04;

		public static string Text05;

		public static string Text06;

		public static string Text07;

		public static string Text08;

		public static string Text09;

		public static string Text10;

		public static string Text11;

		public static string Text12;

		public static string Text13;

		public static string Text14;

		public static string Text15;

		public static string Text16;

		public static string Text17;

		public static string Text18;

		public static string Text19;

		public static string Text20;

		public static string Text21;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public StringTable()
		{
			RuntimeSupport.Initializer.Initialize();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static StringTable()
		{
			RuntimeSupport.Initializer.Initialize();
			StringTable.Text01 = StringProtection.StringDecoder.Decode(55354);
			StringTable.Text02 = StringProtection.StringDecoder.Decode(55508);
			StringTable.Text03 = StringProtection.StringDecoder.Decode(55592);
			StringTable.Text04 = StringProtection.StringDecoder.Decode(55688);
			// Text02, Text05, Text08 and Text09 are all filled from the same argument, 55508, so
			// changing one of those calls does not change the other three.
			StringTable.Text05 = StringProtection.StringDecoder.Decode(55508);
			StringTable.Text06 = StringProtection.StringDecoder.Decode(55740);
			StringTable.Text07 = StringProtection.StringDecoder.Decode(55846);
			StringTable.Text08 = StringProtection.StringDecoder.Decode(55508);
			StringTable.Text09 = StringProtection.StringDecoder.Decode(55508);
			StringTable.Text10 = StringProtection.StringDecoder.Decode(55924);
			StringTable.Text11 = StringProtection.StringDecoder.Decode(55982);
			StringTable.Text12 = StringProtection.StringDecoder.Decode(56076);
			StringTable.Text13 = StringProtection.StringDecoder.Decode(56150);
			StringTable.Text14 = StringProtection.StringDecoder.Decode(56280);
			StringTable.Text15 = StringProtection.StringDecoder.Decode(56396);
			StringTable.Text16 = StringProtection.StringDecoder.Decode(56476);
			StringTable.Text17 = StringProtection.StringDecoder.Decode(56590);
			StringTable.Text18 = StringProtection.StringDecoder.Decode(56672);
			StringTable.Text19 = StringProtection.StringDecoder.Decode(56784);
			StringTable.Text20 = StringProtection.StringDecoder.Decode(56884);
			StringTable.Text21 = StringProtection.StringDecoder.Decode(57002);
		}
	}
}
