/*
 * Tests, driven by NMEA replays, the user data the program keeps. Memorizar writes the current
 * fix's position, heading and time to DATOS_USUARIO in configLite.tsi, and a refused insert does
 * not stop the next one. The Alarmas antena screen lists, clears and closes AvisosRD.txt. Each
 * test first waits with run.Until for the replayed fix to show, then acts.
 */
using System.IO;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace APro.Tests
{
	public class UserDataTests
	{
		// Tapping Memorizar stores the position, heading and time of the fix in DATOS_USUARIO.
		[Fact]
		public void MemorizeStoresThePosition()
		{
			AppRun.Run(Nmea.Fix(40.41678, -3.70379, 54, 90), run =>
			{
				// Waiting for E90 makes sure the tap stores the replayed fix.
				Assert.True(run.Until(() => run.Text("rumbo") == "E90"));
				AppRun.Click(run.Control<Control>("btnmemorizar"));
				Assert.Equal("40.41678 -3.70379 90", AppRun.Query("configLite.tsi", "SELECT LATITUD || ' ' || LONGITUD || ' ' || RUMBO FROM DATOS_USUARIO"));
				// FECHA is only checked for being non-empty, so the test holds whatever time is
				// stored.
				Assert.NotEqual("", AppRun.Query("configLite.tsi", "SELECT FECHA FROM DATOS_USUARIO"));
				Assert.Contains("FMOD play: " + AppRun.Dir + "/guardar.wav", run.Output.ToString());
			});
		}

		// A position that the database refuses is not stored, and the next one is.
		[Fact]
		public void MemorizeAfterARefusedPositionStoresTheNext()
		{
			// Two fixes one second apart, heading 90 and then 180. The trigger given as the last
			// argument aborts only the insert whose RUMBO is '90'.
			AppRun.Run(Nmea.Fix(40.41678, -3.70379, 54, 90) + Nmea.Fix(40.41678, -3.70379, 54, 180, "105901"), run =>
			{
				Assert.True(run.Until(() => run.Text("rumbo") == "E90"));
				AppRun.Click(run.Control<Control>("btnmemorizar"));
				// No row left means the aborted insert stored nothing.
				Assert.Equal("0", AppRun.Query("configLite.tsi", "SELECT COUNT(*) FROM DATOS_USUARIO"));
				Assert.True(run.Until(() => run.Text("rumbo") == "S180"));
				AppRun.Click(run.Control<Control>("btnmemorizar"));
				// A single row with RUMBO 180 shows the second tap was stored after the refusal.
				Assert.Equal("180", AppRun.Query("configLite.tsi", "SELECT RUMBO FROM DATOS_USUARIO"));
			}, "CREATE TRIGGER refuse BEFORE INSERT ON DATOS_USUARIO WHEN NEW.RUMBO = '90' BEGIN SELECT RAISE(ABORT, 'database is locked'); END");
		}

		// Opciones > Alarmas antena lists AvisosRD.txt; Limpiar empties the table and the file; Cerrar closes.
		[Fact]
		public void AntennaAlarmsAreListedClearedAndClosed()
		{
			string file = Path.Combine(AppRun.Dir, "AvisosRD.txt");
			// A header line and two rows separated by semicolons, whose Com. values tell the
			// sorted order apart.
			File.WriteAllText(file, "Lat.;Lon.;Rbo;Fecha;Com.\n40.41;-3.70;90;2009-02-15 11:00;A6\n40.42;-3.68;270;2009-02-14 09:30;M30\n");
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnuveralarmas"));
				Form alarms = (Form)run.App.htControls["__veralarmas_fveralarmas"];
				CEnhancedTable table = (CEnhancedTable)run.App.htControls["__veralarmas_veralarmastable"];
				Assert.True(alarms.Visible);
				Assert.Equal(2, table.dataTable.DefaultView.Count);
				Assert.Equal("M30", table.GetCell("Com.", 0, true));   // by date
				AppRun.Click(run.App.htControls["__veralarmas_veralarmasbtnlimpiar"]);
				// The confirmation question is recorded in Messages, and the clearing still goes
				// ahead.
				Assert.Equal("¿Está Vd. Seguro?", run.Messages[0]);
				Assert.Equal(0, table.dataTable.Rows.Count);
				Assert.Equal("", File.ReadAllText(file));
				AppRun.Click(run.App.htControls["__veralarmas_veralarmasbtncerrar"]);
				Assert.False(alarms.Visible);
			});
			File.Delete(file);
		}

		[Fact]
		public void MissingAntennaAlarmsFileIsSaid()
		{
			// Deleting first makes the file absent whatever an earlier test left.
			File.Delete(Path.Combine(AppRun.Dir, "AvisosRD.txt"));
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				AppRun.Click(run.Control<MenuItem>("mnuveralarmas"));
				// Opening the alarms with no file shows only this message.
				Assert.Equal(new[] { "No se han podido cargar los datos.\r\nEl fichero AvisosRD.txt esta vacio o no existe." }, run.Messages);
			});
		}
	}
}
