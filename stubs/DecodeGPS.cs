// Replacement for the Basic4ppc DecodeGPS library, which is not available here: an NMEA 0183 decoder
// of the $GPRMC and $GPGGA sentences that the program reads.
using System;
using Dbasic;

namespace DecodeGPS
{
	public class GPS
	{
		public string GPSBuffer = "";   // text received and not yet decoded (an incomplete sentence)
		public string Status = "", NumberOfSatellites = "", CourseOverGround = "", SpeedOverGround = "", Altitude = "", UTCDate = "", UTCTime = "";
		public double DecimalLatitude, DecimalLongitude;

		public void GPSStream(string text)
		{
			GPSBuffer += text;
			int end;
			while ((end = GPSBuffer.IndexOf('\n')) >= 0)
			{
				Decode(GPSBuffer.Substring(0, end).Trim());
				GPSBuffer = GPSBuffer.Substring(end + 1);
			}
		}

		private void Decode(string sentence)
		{
			int star = sentence.IndexOf('*');
			string[] f = (star < 0 ? sentence : sentence.Substring(0, star)).Split(',');
			if (f[0] == "$GPRMC" && f.Length > 9)
			{
				// time, status, latitude, N/S, longitude, E/W, speed (knots), course, date
				UTCTime = f[1];
				Status = f[2];
				DecimalLatitude = Degrees(f[3], f[4]);
				DecimalLongitude = Degrees(f[5], f[6]);
				SpeedOverGround = f[7];
				CourseOverGround = f[8];
				UTCDate = f[9];
			}
			else if (f[0] == "$GPGGA" && f.Length > 9)
			{
				// time, latitude, N/S, longitude, E/W, quality, satellites, dilution, altitude
				UTCTime = f[1];
				DecimalLatitude = Degrees(f[2], f[3]);
				DecimalLongitude = Degrees(f[4], f[5]);
				NumberOfSatellites = f[7];
				Altitude = f[9];
			}
		}

		// ddmm.mmmm and a hemisphere to signed decimal degrees.
		private static double Degrees(string value, string hemisphere)
		{
			if (value == "")
				return 0;
			double v = double.Parse(value, b4p.cul);
			double degrees = Math.Floor(v / 100);
			degrees += (v - degrees * 100) / 60;
			return hemisphere == "S" || hemisphere == "W" ? -degrees : degrees;
		}
	}
}
