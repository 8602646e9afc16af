using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dbasic;
using Microsoft.Data.Sqlite;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace APro.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// 54 / 1.852 is written as 029.2 knots, 54.08 km/h east. 100 fixes a second apart keep
		/// fixes coming through each test.
		/// </summary>
		private static readonly string Driving = Nmea.Track(40.4, -3.7, 54 / 1.852, 90, 100);
		private static readonly string Chosen = Path.Combine(Path.GetTempPath(), "aviso.wav");   // a full path, as the file dialog gives

		private static void Focus(Control control, bool got)
		{
			// The protected handlers are called by reflection to raise GotFocus and LostFocus
			// without a window holding the focus.
			typeof(Control).GetMethod(got ? "OnGotFocus" : "OnLostFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { System.EventArgs.Empty });
		}

		// Config > GPS loads the GPS row; Guardar writes it, sets the port (serial) or reopens the
		// driver (built-in), clears the position and reconnects.
		[Theory]
		[InlineData(null)]
		[InlineData(AppRun.SerialGps)]
		public void GpsSettingsLoadSaveAndReconnect(string port)
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnugps"));
				Assert.True(run.Control<Form>("fgps").Visible);
				// The GPS screen stops timer1 while it is open.
				Assert.False(run.Control<Timer>("timer1").Enabled);
				// Port 0 is the built-in driver; the serial setup gives port 3.
				Assert.Equal(port == null ? "0" : "3", run.Text("txtpuerto"));
				Assert.Equal("4800 N 8 1", run.Text("txtbaudios") + " " + run.Text("txtparidad") + " " + run.Text("txtbits") + " " + run.Text("txtstopbits"));
				Assert.Equal("30 15 3000 3000", run.Control<NumericUpDown>("numgpsangulolow").Value + " " + run.Control<NumericUpDown>("numgpsangulohigh").Value
					+ " " + run.Control<NumericUpDown>("numgpslargo").Value + " " + run.Control<NumericUpDown>("numgpsancho").Value);
				CheckBox speedDistance = run.Control<CheckBox>("chkboxgpsconfig");
				Assert.False(speedDistance.Checked);

				// The built-in driver keeps port 0; the serial GPS moves to port 5.
				run.Control<Control>("txtpuerto").Text = port == null ? "0" : "5";
				run.Control<Control>("txtbaudios").Text = "9600";
				run.Control<NumericUpDown>("numgpslargo").Value = 2000;
				AppRun.Click(speedDistance);
				AppRun.Click(run.Control<Control>("imggpsconfig"));

				Assert.False(run.Control<Form>("fgps").Visible);
				// Clicking the unchecked box stores AUTOSPEED as S.
				Assert.Equal((port == null ? "0" : "5") + " 9600 2000 S", AppRun.Query("configLite.tsi", "SELECT PUERTO || ' ' || BAUDIOS || ' ' || LARGO_ESCANEO || ' ' || AUTOSPEED FROM GPS"));
				Assert.Equal("2000", run.Var("largo_escaneo"));
				// Saving clears the position, so the heading stays empty until the next fix shows
				// E90.
				Assert.Equal("", run.Text("rumbo"));
				if (port == null)
					Assert.Equal("Puerto GPS abierto.", run.Text("label1"));
				else
				{
					Serial.Serial serial = (Serial.Serial)run.App.htControls["__main_serial1"];
					Assert.Equal("5 9600", serial.CommPort + " " + serial.BitRate);
					Assert.Equal("Puerto serie abierto.", run.Text("label1"));
				}
				Assert.True(run.Control<Timer>("timer2").Enabled);
				Assert.True(run.Until(() => run.Text("rumbo") == "E90"));
				Assert.Empty(run.Messages);
			}, port);
		}

		// A save that fails (a baud rate that is no number, or an update that the database refuses) shows the
		// error and writes nothing; a corrected save then writes.
		[Theory]
		[InlineData("rapido", null)]
		[InlineData("1200", "CREATE TRIGGER refuse BEFORE UPDATE ON GPS WHEN NEW.BAUDIOS = 1200 BEGIN SELECT RAISE(ABORT, 'database is locked'); END")]
		public void GpsSettingsThatFailToSaveShowTheErrorAndWriteNothingThenACorrectedSaveWrites(string baudRate, string config)
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnugps"));
				// "rapido" is not a number; 1200 is one, but the trigger refuses that update.
				run.Control<Control>("txtbaudios").Text = baudRate;
				AppRun.Click(run.Control<Control>("imggpsconfig"));
				Assert.Contains(run.Messages, m => m.StartsWith("An error occurred on sub __main_fgps_close."));
				// BAUDIOS keeps the 4800 it was loaded with.
				Assert.Equal("4800", AppRun.Query("configLite.tsi", "SELECT BAUDIOS FROM GPS"));
				AppRun.Click(run.Control<MenuItem>("mnugps"));
				run.Control<Control>("txtbaudios").Text = "9600";
				AppRun.Click(run.Control<Control>("imggpsconfig"));
				// Single: the corrected save adds no message to the one left by the failed save.
				Assert.Single(run.Messages);
				Assert.Equal("9600", AppRun.Query("configLite.tsi", "SELECT BAUDIOS FROM GPS"));
			}, config);
		}

		// A GPS row that the form cannot show (a length over its maximum) shows the error and closes its reader.
		[Fact]
		public void GpsSettingsThatTheFormCannotShowCloseTheReader()
		{
			// 20000 is over the maximum of numgpslargo, and NumericUpDown throws when Value is set
			// outside its range.
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnugps"));
				Assert.Contains(run.Messages, m => m.StartsWith("An error occurred on sub __main_fgps_show."));
				// The reader is closed even though the load stopped partway.
				Assert.True(run.ReaderIsClosed("dsconfig"));
			}, "UPDATE GPS SET LARGO_ESCANEO=20000");
		}

		// Opciones > Limitador Velocidad loads LIMITADOR, the quick buttons pick their limit, Guardar writes
		// it and the limiter uses it at once, with a sound file chosen by its full path.
		[Fact]
		public void LimiterSettingsLoadPickAndSave()
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnulimitador"));
				Assert.True(run.Control<Form>("flimitador").Visible);
				ComboBox limit = run.Control<ComboBox>("numlimitadorvel"), percentage = run.Control<ComboBox>("comboconfiglimitadorporcentaje");
				Assert.Equal("120 10% \\limite.wav", limit.Text + " " + percentage.Text + " " + run.Text("txtficheroavisolimitador"));
				// 50 is clicked last, so it is the limit saved below.
				foreach (string quick in new[] { "30", "40", "70", "80", "90", "50" })
				{
					AppRun.Click(run.Control<Control>("imglimvel" + quick));
					Assert.Equal(quick, limit.Text);
				}
				// Index 1 is the 5 that the query reads back as PORCENTAJE.
				percentage.SelectedIndex = 1;
				File.WriteAllText(Chosen, "");
				run.Control<Control>("txtficheroavisolimitador").Text = Chosen;
				AppRun.Click(run.Control<Control>("imgbuttonlimitador"));
				Assert.False(run.Control<Form>("flimitador").Visible);
				Assert.Equal("50 5 " + Chosen, AppRun.Query("configLite.tsi", "SELECT VEL || ' ' || PORCENTAJE || ' ' || SOUND_FILE FROM LIMITADOR"));
				Assert.True(run.Until(() => run.Control<Control>("imgsignal").Visible));   // 54 km/h is over 50 + 5%
				Assert.Equal("50", run.Text("imgsignal"));
				Assert.Contains("Sound: " + Chosen, run.Output.ToString());
			});
		}

		// The limiter screen tries its sound (timer10 ends it), shows the soft keyboard while its file box has the
		// focus, and opens the file dialog from the folder button; cancelled, the file stays. A chosen file plays from its path.
		[Fact]
		public void LimiterScreenTriesTheSoundAndShowsTheKeyboard()
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnulimitador"));
				AppRun.Click(run.Control<Control>("imglimitadorvel"));
				// The tried sound sets estoysonando to "true" until timer10 ends it.
				Assert.Contains("FMOD play: " + AppRun.Dir + "/limite.wav", run.Output.ToString());
				Assert.Equal("true", run.Var("estoysonando"));
				Assert.True(run.Until(() => run.Var("estoysonando") == "false"));

				InputPanel keyboard = (InputPanel)typeof(b4p).GetField("inputPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run.App);
				Control file = run.Control<Control>("txtficheroavisolimitador");
				// The soft keyboard is enabled only while the file box has the focus.
				Focus(file, true);
				Assert.True(keyboard.Enabled);
				Focus(file, false);
				Assert.False(keyboard.Enabled);

				AppRun.Click(run.Control<Control>("imgbtnabrirfichero"));
				// The file dialog shows as the message "Open"; it is cancelled, so the file box
				// keeps \limite.wav.
				Assert.Equal(new[] { "Open" }, run.Messages);
				Assert.Equal("\\limite.wav", file.Text);

				File.WriteAllText(Chosen, "");
				file.Text = Chosen;
				// The earlier try must end before the next one starts.
				Assert.True(run.Until(() => run.Var("estoysonando") == "false"));
				// The new file replaces the player, so the registry count stays the same.
				int registered = run.App.CEnhancedObject.htShemotAzamim.Count;
				AppRun.Click(run.Control<Control>("imglimitadorvel"));
				Assert.Equal(registered, run.App.CEnhancedObject.htShemotAzamim.Count);   // the player it replaced left the registry
				Assert.Contains("FMOD play: " + Chosen, run.Output.ToString());
			});
		}

		// The licence screen, and the map-update screen with its Volver button.
		[Fact]
		public void LicenceAndMapUpdateScreensOpenAndClose()
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnulicencia"));
				Form licence = run.Control<Form>("flicencia");
				Assert.True(licence.Visible);
				Assert.Equal("APro Lite para Windows Mobile es de libre uso.", run.Text("label9"));
				licence.Close();
				Assert.False(licence.Visible);

				AppRun.Click(run.Control<MenuItem>("mnuactualizarftp"));
				Form update = run.Control<Form>("fftpdowload");
				Assert.True(update.Visible);
				Assert.Equal("La actualización no es gratuita.", run.Text("lblftp1"));
				AppRun.Click(run.Control<Control>("imgbtnftpdownload"));
				Assert.False(update.Visible);
				// Volver closes the screen without ending the program.
				Assert.False(run.App.quitFlag);
			});
		}

		// Acerca shows the map version of SystemLite.tsi.
		[Fact]
		public void AboutShowsTheMapVersion()
		{
			AppRun.Run(Driving, run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnuinfo"));
				Assert.Equal(new[] { "Avisador GPS de radares\r\nAPro Lite para WM\r\nVer. Mapa: 2009.02" }, run.Messages);
			});
		}

		// Salir closes both databases and ends the program.
		[Fact]
		public void ExitClosesTheDatabasesAndEndsTheProgram()
		{
			AppRun.Run(Driving, run =>
			{
				// The program's connections are B4PSQL wrappers; Value gives the SqliteConnection
				// beneath.
				SqliteConnection config = (SqliteConnection)((B4PSQL.Connection)run.App.htControls["__main_dbconfig"]).Value;
				SqliteConnection system = (SqliteConnection)((B4PSQL.Connection)run.App.htControls["__main_dbsystem"]).Value;
				Form main = run.App.mainForm;
				// "mnu" is the Salir menu.
				AppRun.Click(run.Control<MenuItem>("mnu"));
				Assert.Equal(System.Data.ConnectionState.Closed, config.State);
				Assert.Equal(System.Data.ConnectionState.Closed, system.State);
				Assert.True(run.App.quitFlag);
				Assert.False(main.Visible);
			});
		}
	}
}
