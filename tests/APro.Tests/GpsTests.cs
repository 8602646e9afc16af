using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic;
using Xunit;

namespace APro.Tests
{
	public class GpsTests
	{
		/// <summary>
		/// Two fixes a second apart, the second on the hour, so the hourly chime is asked for. 54
		/// knots is 100.008 km/h, shown as 100.
		/// </summary>
		private static readonly string Madrid = Nmea.Fix(40.41678, -3.70379, 54, 90, "105959") + Nmea.Fix(40.41678, -3.70379, 54, 90, "110000");

		/// <summary>
		/// True when the pixel at (x, y) of the drawn main form is pure red.
		/// </summary>
		private static bool RedAt(AppRun run, int x, int y)
		{
			Form main = run.App.mainForm;
			using (Bitmap screen = new Bitmap(main.Width, main.Height))
			{
				main.DrawToBitmap(screen, new Rectangle(0, 0, main.Width, main.Height));
				// Colours are compared by ToArgb, since Color equality also compares how the
				// colour was made, not only its value.
				return screen.GetPixel(x, y).ToArgb() == Color.FromArgb(255, 0, 0).ToArgb();
			}
		}

		// An external GPS on a serial port (through the NMEA decoder) and the built-in GPS driver (port 0):
		// timer1 shows the fix, the time in the time zone, asks for the hourly chime and turns the compass.
		[Theory]
		[InlineData(AppRun.SerialGps, "true", " Sat. :08", "12:00:00")]
		[InlineData(null, "false", " Sat. :8", "12:00")]
		public void GpsFixIsShown(string port, string external, string satellites, string time)
		{
			AppRun.Run(Madrid, run =>
			{
				Assert.Equal(external, run.Var("gpsexterno"));
				Assert.True(run.Until(() => run.Text("hora") == time));
				Assert.Equal(satellites, run.Text("label1"));
				Assert.Equal("40.41678 -3.70379 E90 100 15/02/09", run.Text("lat") + " " + run.Text("lon") + " " + run.Text("rumbo") + " " + run.Text("vel") + " " + run.Text("fecha"));
				Assert.Contains("Sound: " + AppRun.Dir + "/hora.wav", run.Output.ToString());
				// (360, 60) is where the needle points at the start; once it turns east it leaves
				// that pixel.
				Assert.True(RedAt(run, 400, 100));   // the compass needle turned east
				Assert.False(RedAt(run, 360, 60));
			}, port);
		}

		// A serial fix with a course and an empty speed shows speed 0 and the date, without the lost-GPS sound.
		[Fact]
		public void FixWithACourseAndNoSpeedShowsSpeedZero()
		{
			// Emptying ",054.0," touches only the RMC speed field; the GGA sentence holds no such
			// text.
			AppRun.Run(Nmea.Fix(40.4, -3.7, 54, 90).Replace(",054.0,", ",,"), run =>
			{
				Assert.True(run.Until(() => run.Text("fecha") == "15/02/09"));
				Assert.Equal("E90 0", run.Text("rumbo") + " " + run.Text("vel"));
				Assert.DoesNotContain("sinGPS.wav", run.Output.ToString());
			}, AppRun.SerialGps);
		}

		// Over VEL plus PORCENTAJE the speed turns red and bold and the limit sign shows; under, it clears.
		[Theory]
		[InlineData(null)]
		[InlineData(AppRun.SerialGps)]
		public void SpeedLimiterWarnsAndClears(string port)
		{
			// Six fixes at 111 km/h, then six at 100. 111 / 1.852 is written as 059.9 knots, 110.9
			// km/h, shown as 111, over the limit of 110.
			string track = "";
			for (int i = 0; i < 6; i++)
				track += Nmea.Fix(40.4, -3.7, 111 / 1.852, 90);
			for (int i = 0; i < 6; i++)
				track += Nmea.Fix(40.4, -3.7, 100 / 1.852, 90);
			// With port null the setup is only the LIMITADOR update, since concatenating null adds
			// nothing.
			AppRun.Run(track, run =>
			{
				Control vel = run.Control<Control>("vel"), sign = run.Control<Control>("imgsignal");
				Assert.True(run.Until(() => sign.Visible));
				Assert.Equal("111", run.Text("vel"));
				Assert.Equal("100", sign.Text);
				Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), vel.ForeColor.ToArgb());
				Assert.True(vel.Font.Bold);
				Assert.Contains("/limite.wav", run.Output.ToString());
				Assert.True(run.Until(() => !sign.Visible));
				Assert.Equal("100", run.Text("vel"));
				Assert.Equal(Color.Black.ToArgb(), vel.ForeColor.ToArgb());
				Assert.False(vel.Font.Bold);
			}, "UPDATE LIMITADOR SET VEL=100, PORCENTAJE=10;" + port);
		}

		// At exactly VEL plus PORCENTAJE the limiter stays quiet.
		[Fact]
		public void SpeedLimiterIsQuietAtItsEdge()
		{
			// 110 / 1.852 is written as 059.4 knots, 110.009 km/h, shown as 110, which equals 100
			// plus 10%.
			AppRun.Run(Nmea.Fix(40.4, -3.7, 110 / 1.852, 90) + Nmea.Fix(40.4, -3.7, 110 / 1.852, 90, "105901"), run =>
			{
				Assert.True(run.Until(() => run.Text("fecha") == "15/02/09"));
				// The fix is already shown; the wait gives the limiter time to act before checking
				// that it stayed quiet.
				run.Wait(300);
				Assert.Equal("110", run.Text("vel"));
				Assert.False(run.Control<Control>("imgsignal").Visible);
				Assert.DoesNotContain("limite.wav", run.Output.ToString());
			}, "UPDATE LIMITADOR SET VEL=100, PORCENTAJE=10");
		}

		[Theory]
		[InlineData("1", "Km/h", "100")]
		[InlineData("2", "Millas", "62")]
		[InlineData("3", "Mn", "54")]
		public void SpeedIsShownInTheUnitOfTheGpsTable(string unit, string label, string speed)
		{
			// The text follows AppRun.SerialGps, so it sets one more column of the same GPS
			// update. 54 knots is 100 km/h, 62 miles an hour and 54 knots.
			AppRun.Run(Nmea.Fix(40.4, -3.7, 54, 90), run =>
			{
				Assert.Equal(label, run.Text("lbltipovel"));
				Assert.True(run.Until(() => run.Text("vel") == speed));
			}, AppRun.SerialGps + ", TIPO_VEL=" + unit);
		}

		// The time zone is added to the UTC hour; past 24 it wraps, and 24 is shown as 00; below 0 it wraps back.
		[Theory]
		[InlineData("1", "220000", "23:00:00")]
		[InlineData("1", "230000", "00:00:00")]
		[InlineData("2", "233000", "1:30:00")]
		[InlineData("-5", "020000", "21:00:00")]
		[InlineData("-5", "020000", "21:00", "UPDATE GPS SET PUERTO=0")]
		public void TimeZoneWrapsPastMidnight(string zone, string utc, string shown, string port = AppRun.SerialGps)
		{
			// 23:30 plus 2 is 25:30, shown as 1:30 with no leading zero; 02 minus 5 is -3, shown
			// as 21. The built-in driver shows no seconds.
			AppRun.Run(Nmea.Fix(40.4, -3.7, 54, 90, utc), run =>
			{
				Assert.True(run.Until(() => run.Text("hora") == shown));
			}, port + ", HUSO=" + zone);
		}

		// The sunset, as a Julian date, at Greenwich: 20:21 UTC at midsummer, 15:53 UTC at midwinter (within 3 minutes).
		[Fact]
		public void SunsetFollowsTheDate()
		{
			AppRun.Run(Nmea.Fix(51.4769, 0, 0, 0), run =>
			{
				// htSubs holds the program's subs by name; del3 takes three string arguments.
				b4p.del3 sunset = (b4p.del3)run.App.htSubs["__funciones_sunset"];
				// JD 2455004.0 is noon UTC on 21 June 2009; 0.348 of a day later is 8.35 h on,
				// 20:21. The tolerance of 0.002 day is 2.9 minutes.
				Assert.Equal(2455004.348, double.Parse(sunset("21/06/2009", "51.4769", "0"), b4p.cul), 0.002);
				Assert.Equal(2455187.162, double.Parse(sunset("21/12/2009", "51.4769", "0"), b4p.cul), 0.002);
			});
		}

		// Three reads without a fix: the satellites go to 00 and the speed to ---, in both GPS modes.
		[Theory]
		[InlineData(null)]
		[InlineData(AppRun.SerialGps)]
		public void LostFixIsShown(string port)
		{
			AppRun.Run(Nmea.Fix(40.4, -3.7, 54, 90) + Nmea.Lost() + Nmea.Lost() + Nmea.Lost(), run =>
			{
				Assert.True(run.Until(() => run.Text("vel") == "---"));
				Assert.Equal(" Sat. :00", run.Text("label1"));
			}, port);
		}

		// A serial GPS with nothing to read five times running: "Sin conexión!" and the question; Yes reconnects.
		[Fact]
		public void SilentSerialGpsAsksToReconnect()
		{
			AppRun.Run(Nmea.Fix(40.4, -3.7, 54, 90), run =>
			{
				// Until Answer is set, the question is answered Yes, which reconnects: the second
				// conGPS.wav, and the fix shows again.
				Assert.True(run.Until(() => run.Messages.Count == 1));
				Assert.Equal("GPS se desconectó.\r\n¿Desea reconectar?", run.Messages[0]);
				// The count of conGPS.wav is the number of split parts minus one.
				Assert.Equal(2, run.Output.ToString().Split(new[] { "conGPS.wav" }, StringSplitOptions.None).Length - 1);
				Assert.True(run.Until(() => run.Text("label1") == " Sat. :08"));
				// From here the next silence is answered No, giving the second message and leaving
				// timer1 stopped.
				run.Answer = DialogResult.No;
				Assert.True(run.Until(() => run.Messages.Count == 2));
				Assert.Equal("Sin conexión!", run.Text("label1"));
				Assert.False(run.Control<Timer>("timer1").Enabled);
			}, AppRun.SerialGps);
		}

		/// <summary>
		/// Cardinal sectors are 30 degrees wide and diagonal ones 60. Each edge is checked from
		/// both sides: 15 is N and 15.5 NE, 344.9 NO and 345 N.
		/// </summary>
		[Fact]
		public void HeadingNamesItsSector()
		{
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				b4p.del1 dirrumbo = (b4p.del1)run.App.htSubs["__main_dirrumbo"];
				string[] sectors = { "0 N", "15 N", "15.5 NE", "75 NE", "76 E", "105 E", "106 SE", "165 SE", "166 S", "195 S",
					"196 SO", "255 SO", "256 O", "285 O", "286 NO", "344.9 NO", "345 N", "359 N" };
				foreach (string sector in sectors)
					Assert.Equal(sector.Split(' ')[1] + " at " + sector.Split(' ')[0], dirrumbo(sector.Split(' ')[0]) + " at " + sector.Split(' ')[0]);
			});
		}
	}
}
