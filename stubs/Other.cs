// Replacement for the Basic4ppc runtime's helpers in namespace Dbasic (Other, DDouble, IStream,
// CCompareNumbers), which the device's Basic4ppc compiler links in and which are not available here.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using Dbasic.EnhancedControls;

namespace Dbasic
{
	public class Other
	{
		private readonly b4p b;

		public Other(b4p b) { this.b = b; }

		// A count past the end of the string is cut.
		public string SubString(string s, int start, int count)
		{
			return start >= s.Length ? "" : s.Substring(start, Math.Min(count, s.Length - start));
		}

		public string IsNumber(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Float, b4p.cul, out d) ? "true" : "false";
		}

		// A file path (as the program writes it) or a Bitmap.
		public Bitmap GetBitmapFromString(object image)
		{
			return image as Bitmap ?? new Bitmap(LocalPath((string)image));
		}

		// An image embedded in the program as "b4p.<file>".
		public Bitmap GetBitmapFromResource(string name)
		{
			return new Bitmap(typeof(Other).Assembly.GetManifestResourceStream(name));
		}

		// The names of the module's controls.
		public string[] GetControls(string module, string type)
		{
			string prefix = "__" + module + "_";
			ArrayList names = new ArrayList();
			foreach (string key in b.htControls.Keys)
				if (key.StartsWith(prefix))
					names.Add(key.Substring(prefix.Length));
			return (string[])names.ToArray(typeof(string));
		}

		public string ControlType(string module, string name)
		{
			object control = b.htControls[("__" + module + "_" + name).ToLower(b4p.cul)];
			return control is CEnhancedCombo ? "ComboBox" : control.GetType().Name.Replace("CEnhanced", "");
		}

		// This machine plays no sound: it says which file it would play.
		public void Sound(string file)
		{
			Console.WriteLine("Sound: " + LocalPath(file));
		}

		public long DateTimeParse(string text, string format)
		{
			return DateTime.ParseExact(text, format, b4p.cul).Ticks;
		}

		public static string FixRuntimeControlName(string name, string module)
		{
			return ("_" + module + "_" + name).ToLower(b4p.cul);
		}

		// The program builds Windows paths from b4pdir, which is "file:/dir" under Mono.
		internal static string LocalPath(string path)
		{
			path = path.Replace('\\', '/');
			int file = path.LastIndexOf("file:", StringComparison.Ordinal);
			return file < 0 ? path : path.Substring(file + 5);
		}
	}

	// The compiler's form of Basic's power operator: x * new DDouble(n) is x ^ n.
	public struct DDouble
	{
		private readonly double power;
		public DDouble(double power) { this.power = power; }
		public static double operator *(double x, DDouble p) { return Math.Pow(x, p.power); }
	}

	public interface IStream
	{
		void Close();
	}

	// The runtime's number comparer; the program only declares a field of this type.
	public class CCompareNumbers
	{
	}
}
