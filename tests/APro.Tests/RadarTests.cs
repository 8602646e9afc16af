using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

namespace APro.Tests
{
	public class RadarTests
	{
		private static readonly int Red = Color.FromArgb(255, 0, 0).ToArgb();

		// At 90 km/h, a fix every 2 s (50 m), east along 40.4 N from `metres` before the longitude `lon`.
		private static string East(double metres, double lon, int fixes)
		{
			// 48.6 knots is 90 km/h. Fix i lies 50·i m on, so the point at lon is reached at i =
			// 20, and 30 fixes end 450 m past it.
			return Nmea.Track(40.4, lon - metres / (111320 * Math.Cos(40.4 * Math.PI / 180)), 48.6, 90, fixes, 2);
		}

		private static List<string> Ids(AppRun run)
		{
			// IDs in the order of the table's default view, the order the list shows.
			CEnhancedTable temp = run.Control<CEnhancedTable>("temp");
			List<string> ids = new List<string>();
			for (int i = 0; i < temp.dataTable.DefaultView.Count; i++)
				ids.Add((string)temp.GetCell("ID", i, true));
			return ids;
		}

		// A radar written as the program writes its map: VEL and RUMBO through __main_encryptit.
		private static void AddRadar(AppRun run, int id, double lat, double lon, string vel, string rumbo, int type, int distance = 0)
		{
			// VEL and RUMBO go through the program's own sub so that they read back as the map's
			// do. Latitude and longitude are written as text with four decimals.
			b4p.del1 encrypt = (b4p.del1)run.App.htSubs["__main_encryptit"];
			AppRun.Sql("SystemLite.tsi", string.Format(b4p.cul, "INSERT INTO RADARES VALUES ({0}, '{1:0.0000}', '{2:0.0000}', '{3}', '{4}', {5}, 'N', {6})",
				id, lat, lon, encrypt(vel), encrypt(rumbo), type, distance));
		}

		// Serial GPS (timer2_tick1) and built-in GPS (timer2_tick2): the radars ahead are listed by
		// distance and the nearest, within 450 m and facing this way, is warned of.
		[Theory]
		[InlineData(AppRun.SerialGps)]
		[InlineData(null)]
		public void RadarAheadIsWarned(string port)
		{
			AppRun.Run(East(1000, -3.685, 30), run =>
			{
				Assert.True(run.Until(() => run.Control<Control>("panelalarmaaviso").Visible));
				Assert.Equal(new[] { "1", "2" }, Ids(run).GetRange(0, 2));
				Assert.Equal("80", run.Text("imglimitegps"));
				Assert.Equal("C17", run.Text("lblavisocrta"));
				Assert.NotNull(run.Control<CEnhancedImage>("imgalarmagps").MyBitmap);
				Assert.Contains("Sound: " + AppRun.Dir + "/1.wav", run.Output.ToString());
				Assert.False(run.Control<Control>("panel1").Visible);
			}, port);
		}

		// Timer3 shows the metres left; over the radar's limit they turn red with a looping sound; once the
		// distance grows the alarm clears and the radar leaves the list.
		[Fact]
		public void AlarmFollowsTheRadarUntilItIsPassed()
		{
			AppRun.Run(East(1000, -3.685, 30), run =>
			{
				Control panel = run.Control<Control>("panelalarmaaviso"), distance = run.Control<Control>("lbldistancia");
				// 90 km/h is under the limiter's 120 plus 10%, so the red speed comes from the
				// radar's limit of 80.
				Assert.True(run.Until(() => panel.Visible && distance.ForeColor.ToArgb() == Red));
				Assert.InRange(double.Parse(distance.Text, b4p.cul), 30, 450);
				Assert.Equal(Red, run.Control<Control>("vel").ForeColor.ToArgb());
				Assert.True(run.Until(() => run.Output.ToString().Contains("FMOD loop: " + AppRun.Dir + "/fintramo.mp3")));
				Assert.True(run.Until(() => !panel.Visible));
				Assert.DoesNotContain("1", Ids(run));
				// Once the radar is passed, the stop of the looping sound is the last output.
				Assert.EndsWith("FMOD stop", run.Output.ToString().Trim());
				Assert.True(run.Control<Control>("panel1").Visible);
			});
		}

		// Tapping the alarm image (the run-time event app_start adds) mutes the radar and clears the alarm.
		[Fact]
		public void TappingTheAlarmMutesTheRadar()
		{
			// 24 fixes cover 1150 m, so the radar is passed at the twentieth fix.
			AppRun.Run(East(1000, -3.685, 24), run =>
			{
				Control panel = run.Control<Control>("panelalarmaaviso");
				Assert.True(run.Until(() => panel.Visible));
				AppRun.Click(run.Control<CEnhancedImage>("imgalarmagps"));
				Assert.False(panel.Visible);
				Assert.Equal("S", run.Control<CEnhancedTable>("temp").GetCell("Mute", 0, true));
				// False means the panel stayed hidden for 3 seconds while the vehicle went past
				// the muted radar.
				Assert.False(run.Until(() => panel.Visible, 3000));
			});
		}

		// Passing a section's start (type 3) opens the average-speed screen; over the limit it turns red
		// with the looping sound; a tap closes it.
		[Fact]
		public void SectionStartOpensTheAverageSpeedScreen()
		{
			AppRun.Run(East(1000, -3.655, 30), run =>
			{
				Form section = run.Control<Form>("ftccgps");
				Assert.True(run.Until(() => section.Visible));
				Assert.Equal("80", run.Text("imgbtntccgpsvmedia"));
				Control average = run.Control<Control>("lbltccgpsvmedia");
				// An average of 90 over the section's limit of 80 turns it red.
				Assert.True(run.Until(() => average.Text == "90" && average.ForeColor.ToArgb() == Red));
				Assert.Equal("90", run.Text("lbltccgpsvelactual"));
				Assert.Contains("FMOD loop: " + AppRun.Dir + "/fintramo.mp3", run.Output.ToString());
				AppRun.Click(run.Control<Control>("imgbtntccgpsvmedia"));
				Assert.False(section.Visible);
				// Closing the screen also stops timer5.
				Assert.False(run.Control<Timer>("timer5").Enabled);
			});
		}

		// The section's end (type 4) closes the average-speed screen.
		[Fact]
		public void SectionEndClosesTheAverageSpeedScreen()
		{
			// 50 fixes cover 2450 m, enough to reach the section's end.
			AppRun.Run(East(1000, -3.655, 50), run =>
			{
				Form section = run.Control<Form>("ftccgps");
				Assert.True(run.Until(() => section.Visible));
				Assert.True(run.Until(() => !section.Visible));
				Assert.Equal("false", run.Var("acttramo"));
				Assert.Empty(Ids(run));
			});
		}

		// A tunnel section (type 13, left out of Lite's enabled types, enabled here) shows its minimum
		// time, counts down with timer4, sounds at 30 and closes on a tap.
		[Fact]
		public void TunnelSectionCountsDownItsMinimumTime()
		{
			AppRun.Run(East(1500, -3.69, 40), run =>
			{
				// Row t - 1 of var__main_puntop holds control type t, and "1" in column 0 enables
				// it, so row 12 is type 13. The field is not public, so it is reached by
				// reflection.
				string[,] types = (string[,])typeof(b4p).GetField("var__main_puntop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run.App);
				types[12, 0] = "1";
				// 500 m plus 10% is 550 m; at 60 km/h, 16.67 m/s, that takes 33 s.
				AddRadar(run, 13, 40.4, -3.69, "60", "90", 13, 500);
				Form tunnel = run.Control<Form>("ftcsingps");
				Control time = run.Control<Control>("lbltcsgpshoraentrada");
				Assert.True(run.Until(() => tunnel.Visible));
				Assert.Equal("33", time.Text);   // (500 m + 10%) at 60 km/h
				// timer1 stays stopped while the countdown runs and starts again when the screen
				// closes.
				Assert.False(run.Control<Timer>("timer1").Enabled);
				Assert.True(run.Until(() => time.Text == "30"));
				Assert.Contains("FMOD loop: " + AppRun.Dir + "/fintramo.mp3", run.Output.ToString());
				AppRun.Click(run.Control<Control>("imgbtntcsgpssignal"));
				Assert.False(tunnel.Visible);
				Assert.False(run.Control<Timer>("timer4").Enabled);
				Assert.True(run.Control<Timer>("timer1").Enabled);
			});
		}

		// Distance (km) and bearing from the first point to the second, through __main_calcular_distancia.
		[Theory]
		[InlineData(40.4168, -3.7038, 41.3874, 2.1686, 504.76, 75.75)]   // Madrid to Barcelona
		[InlineData(40.4168, -3.7038, 38.7223, -9.1393, 502.11, 249.73)]   // Madrid to Lisbon
		[InlineData(40.4, -3.7, 40.5, -3.7, 11.112, 360)]
		[InlineData(40.5, -3.7, 40.4, -3.7, 11.112, 180)]
		public void DistanceAndBearingBetweenPoints(double lat1, double lon1, double lat2, double lon2, double km, double bearing)
		{
			AppRun.Run(Nmea.Fix(40.4, -3.7, 0, 0), run =>
			{
				// The sub is private, so it is called by reflection. It returns the kilometres as
				// text and leaves the bearing in var__main_dis[1].
				MethodInfo distance = typeof(b4p).GetMethod("__main_calcular_distancia", BindingFlags.NonPublic | BindingFlags.Instance);
				string result = (string)distance.Invoke(run.App, new object[] { lat1.ToString(b4p.cul), lon1.ToString(b4p.cul), lat2.ToString(b4p.cul), lon2.ToString(b4p.cul) });
				string[] dis = (string[])typeof(b4p).GetField("var__main_dis", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run.App);
				// Kilometres are compared to one decimal and the bearing to whole degrees. 0.1
				// degree of latitude is 6 nautical miles, 11.112 km; due north gives 360, not 0.
				Assert.Equal(km, double.Parse(result, b4p.cul), 1);
				Assert.Equal(bearing, double.Parse(dis[1], b4p.cul), 0);
			});
		}

		// The heading window: a radar ahead is warned of when it faces the way the vehicle goes (its heading window
		// wraps at 360) or when its RUMBO is 360 (any heading); not when it faces the other way. Near the meridian,
		// the scan's window holds both signs of longitude.
		[Theory]
		[InlineData(355, "5", true)]
		[InlineData(5, "355", true)]
		[InlineData(5, "355", true, AppRun.SerialGps)]
		[InlineData(270, "360", true)]
		[InlineData(90, "270", false)]
		[InlineData(90, "90", true, null, -0.015)]
		[InlineData(90, "90", true, AppRun.SerialGps, -0.015)]
		public void HeadingWindowChoosesTheRadarsWarned(double course, string rumbo, bool warned, string port = null, double lon = -4)
		{
			// The radar is put 1000 m ahead along the course. From -0.015 going east, 1000 m at 41
			// N is about 0.0119 degrees, so the radar lies near -0.003 and the track ends east of
			// 0.
			double rad = course * Math.PI / 180, lat = 41;
			AppRun.Run(Nmea.Track(lat, lon, 48.6, course, 30, 2), run =>
			{
				AddRadar(run, 20, lat + 1000 * Math.Cos(rad) / 111320, lon + 1000 * Math.Sin(rad) / (111320 * Math.Cos(lat * Math.PI / 180)), "100", rumbo, 1);
				// The radar is listed first, so an alarm that never comes is due to the heading
				// window and not the scan.
				Assert.True(run.Until(() => Ids(run).Contains("20")));
				// Until returns whether the panel showed within 4 seconds.
				Assert.Equal(warned, run.Until(() => run.Control<Control>("panelalarmaaviso").Visible, 4000));
			}, port);
		}

		// A radar of the map with no limit cannot be listed: the scan stops on it and closes its reader, in both scans.
		[Theory]
		[InlineData(AppRun.SerialGps)]
		[InlineData(null)]
		public void RadarThatCannotBeListedClosesTheReader(string port)
		{
			AppRun.Run(East(1000, -3.685, 30), run =>
			{
				// An empty VEL cannot be read as a number, so the scan fails on this radar with a
				// FormatException.
				AddRadar(run, 22, 40.4, -3.686, "", "360", 1);
				Assert.True(run.Until(() => run.App.lastError is FormatException));
				Assert.True(run.ReaderIsClosed("dssystem"));
			}, port);
		}

		// A radar left behind leaves the list; a radar of a disabled control type is never listed.
		[Fact]
		public void RadarsBehindOrOfDisabledTypesAreDropped()
		{
			// The 12 east fixes end 950 m before -3.685 with radar 1 listed. The next fixes jump
			// to -3.7 and head west, about 51 m a fix, which leaves radar 1 behind.
			string track = East(1500, -3.685, 12);
			for (int i = 0; i < 8; i++)
				track += Nmea.Fix(40.4, -3.7 - i * 0.0006, 48.6, 270, "1001" + (10 + i));
			AppRun.Run(track, run =>
			{
				// Type 2 is not among the enabled types 1, 3, 4 and 15, so radar 21 is never
				// listed.
				AddRadar(run, 21, 40.4, -3.68, "100", "360", 2);
				Assert.True(run.Until(() => Ids(run).Contains("1")));
				Assert.DoesNotContain("21", Ids(run));
				Assert.True(run.Until(() => Ids(run).Count == 0));
			});
		}
	}
}
