/*
 * Builds NMEA text for replays fed to the program as GPS input. Fix writes one position as a
 * $GPGGA and a $GPRMC sentence. Lost writes a pair with no fix (quality 0, status V). Track joins
 * Fix outputs along a straight line. Angle and Sentence do the formatting and framing for all of
 * them.
 */
using System;
using System.Text;
using Dbasic;

namespace APro.Tests
{
	// Writes NMEA replays: a fix is a $GPGGA and a $GPRMC sentence.
	public static class Nmea
	{
		public static string Fix(double lat, double lon, double knots, double course, string time = "105900", string date = "150209", string satellites = "08")
		{
			// Absolute values go through Angle, and the sign becomes the hemisphere letter, so
			// -3.7 is written as 00342.0000,W.
			string position = Angle(Math.Abs(lat), 2) + (lat < 0 ? ",S," : ",N,") + Angle(Math.Abs(lon), 3) + (lon < 0 ? ",W" : ",E");
			return Sentence("GPGGA," + time + ".00," + position + ",1," + satellites + ",0.9,650.0,M,51.0,M,,")
				+ Sentence("GPRMC," + time + ".00,A," + position + "," + knots.ToString("000.0", b4p.cul) + "," + course.ToString("000.0", b4p.cul) + "," + date + ",,");
		}

		public static string Lost(string time = "105900")
		{
			return Sentence("GPGGA," + time + ".00,,,,,0,00,,,M,,M,,") + Sentence("GPRMC," + time + ".00,V,,,,,,,150209,,");
		}

		// count fixes from (lat, lon) along course (0 north, 90 east), one every `seconds` at `knots`.
		public static string Track(double lat, double lon, double knots, double course, int count, int seconds = 1)
		{
			StringBuilder track = new StringBuilder();
			// Metres per step: 48.6 knots * 1852 / 3600 is about 25 m/s, so with seconds = 2 each
			// step is about 50 m.
			double metres = knots * 1852 / 3600 * seconds, rad = course * Math.PI / 180;
			for (int i = 0; i < count; i++)
			{
				// Offsets grow from the start point, and the first fix (i = 0) lies exactly on it.
				double north = metres * i * Math.Cos(rad), east = metres * i * Math.Sin(rad);
				// Clock time starts at 10:00:00 and advances by seconds per fix.
				int t = 10 * 3600 + i * seconds;
				// Metres become degrees at 111320 m per degree of latitude, with longitude shrunk
				// by cos(latitude).
				track.Append(Fix(lat + north / 111320, lon + east / (111320 * Math.Cos(lat * Math.PI / 180)), knots, course,
					(t / 3600).ToString("00") + (t / 60 % 60).ToString("00") + (t % 60).ToString("00")));
			}
			return track.ToString();
		}

		private static string Angle(double degrees, int width)
		{
			double whole = Math.Floor(degrees);
			// Gives degrees then decimal minutes, so 40.4 at width 2 becomes 4024.0000.
			return whole.ToString(new string('0', width), b4p.cul) + ((degrees - whole) * 60).ToString("00.0000", b4p.cul);
		}

		private static string Sentence(string body)
		{
			// The checksum is the XOR of every body character, so the $ and the * are not
			// included.
			int sum = 0;
			foreach (char c in body)
				sum ^= c;
			return "$" + body + "*" + sum.ToString("X2") + "\r\n";
		}
	}
}
