using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace APro.Tests
{
	public class StartTests
	{
		// The start reads the shipped settings, connects the built-in GPS (port 0) and shows the main
		// screen, scaled to the 480x640 screen, with its menus and the compass needle.
		[Fact]
		public void StartShowsTheMainScreenFromTheShippedSettings()
		{
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				CEnhancedForm main = run.App.mainForm;
				Assert.Equal("APro Lite", main.Text);
				Assert.True(main.Visible);
				Assert.Equal(new[] { "Opciones", "Config", "Salir" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal("Km/h", run.Text("lbltipovel"));
				Assert.Equal("false", run.Var("gpsexterno"));
				// Width factor 2 for the 480x640 screen: designed sizes are doubled, so the 210 of
				// label1 becomes 420.
				Assert.Equal("2", run.Var("gblfactorancho"));
				string[,] types = (string[,])typeof(Dbasic.b4p).GetField("var__main_puntop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(run.App);
				// Rows are types 1 to 15, and "1" in column 0 enables a type; the shipped settings
				// enable 1, 3, 4 and 15.
				Assert.Equal(new[] { 1, 3, 4, 15 }, Enumerable.Range(1, 15).Where(t => types[t - 1, 0] == "1"));
				Assert.Equal("120", run.Var("limitador_vel"));
				Assert.Equal(210 * 2, run.Control<Control>("label1").Width);
				// The built-in driver shows the count unpadded, "8", where the serial GPS shows
				// "08".
				Assert.True(run.Until(() => run.Text("label1") == " Sat. :8"));
				using (Bitmap screen = new Bitmap(main.Width, main.Height))
				{
					main.DrawToBitmap(screen, new Rectangle(0, 0, main.Width, main.Height));
					// With course 0 the needle points north, through (360, 60).
					Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), screen.GetPixel(360, 60).ToArgb());
				}
				Assert.Empty(run.Messages);
			});
		}

		// A sixteenth control type overflows the table of types: the start shows the error and closes the reader.
		[Fact]
		public void ControlTypesBeyondTheTableCloseTheReader()
		{
			// The table has 15 rows, so type 16 has none.
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				Assert.Contains(run.Messages, m => m.StartsWith("An error occurred on sub __main_inicializar_infopuntos."));
				Assert.True(run.ReaderIsClosed("dsconfig"));
			}, "INSERT INTO TIPO_CONTROL VALUES (16)");
		}
	}
}
