// Stand-ins for the handheld's devices and host, which a desktop does not have:
// - the GPS receiver, as an external GPS on a serial port (Serial.Serial) and as the built-in GPS driver
//   (GPS.GPSDriver): both replay the NMEA file that the environment variable APRO_NMEA names, one fix
//   (the sentences up to and including the next $GPRMC) per read;
// - the FMOD sound library: it says which file it would play;
// - the device's hardware (back light), soft keyboard (InputPanel) and tray icon: they do nothing visible.
using System;
using System.IO;
using Dbasic;

namespace Serial
{
	internal class NmeaReplay
	{
		private readonly string text;
		private int position;

		public NmeaReplay() { text = File.ReadAllText(Environment.GetEnvironmentVariable("APRO_NMEA")); }

		public int Waiting { get { return text.Length - position; } }

		public string NextFix()
		{
			int rmc = text.IndexOf("$GPRMC", position, StringComparison.Ordinal);
			int end = rmc < 0 ? -1 : text.IndexOf('\n', rmc);
			end = end < 0 ? text.Length : end + 1;
			string fix = text.Substring(position, end - position);
			position = end;
			return fix.EndsWith("\n") ? fix : fix + "\n";
		}
	}

	public class Serial
	{
		private NmeaReplay replay;
		public int CommPort, BitRate, DataBits;
		public float StopBits;
		public string Parity;

		public Serial(int port, int bitRate, string parity, int dataBits, float stopBits)
		{
			CommPort = port;
			BitRate = bitRate;
			Parity = parity;
			DataBits = dataBits;
			StopBits = stopBits;
		}

		public bool PortOpen { get { return replay != null; } set { replay = value ? new NmeaReplay() : null; } }
		public int InBufferCount { get { return replay == null ? 0 : replay.Waiting; } }
		public string InputString() { return replay.NextFix(); }
	}
}

namespace GPS
{
	public class GPSDriver
	{
		private Serial.NmeaReplay replay;
		private readonly DecodeGPS.GPS nmea = new DecodeGPS.GPS();
		public readonly double InvalidData = double.NaN;
		public double Latitude = double.NaN, Longitude = double.NaN, Heading = double.NaN, Speed = double.NaN, Time = double.NaN;
		public int SatelliteUsedCount;

		public bool Opened { get { return replay != null; } }

		public void Open()
		{
			try { replay = new Serial.NmeaReplay(); }
			catch (Exception) { replay = null; }
		}

		public void Close() { replay = null; }

		public void GetDeviceData() { }   // the receiver's own description: a replay has none

		// Reads the next fix: speed in knots, heading in degrees, time in ticks.
		public bool GetGpsData(int timeout)
		{
			if (replay == null || replay.Waiting == 0)
				return false;
			nmea.GPSStream(replay.NextFix());
			bool fix = nmea.Status == "A";
			SatelliteUsedCount = nmea.NumberOfSatellites == "" ? 0 : int.Parse(nmea.NumberOfSatellites, b4p.cul);
			Latitude = fix ? nmea.DecimalLatitude : InvalidData;
			Longitude = fix ? nmea.DecimalLongitude : InvalidData;
			Heading = fix && nmea.CourseOverGround != "" ? double.Parse(nmea.CourseOverGround, b4p.cul) : InvalidData;
			Speed = fix && nmea.SpeedOverGround != "" ? double.Parse(nmea.SpeedOverGround, b4p.cul) : InvalidData;
			Time = nmea.UTCDate == "" ? InvalidData
				: DateTime.ParseExact(nmea.UTCDate + nmea.UTCTime.Substring(0, 6), "ddMMyyHHmmss", b4p.cul).Ticks;
			return true;
		}
	}
}

namespace FMOD
{
	public class FMOD
	{
		public void Play(string file)
		{
			if (file != "")
				Console.WriteLine("FMOD play: " + Other.LocalPath(file));
		}

		public void PlayLoop(string file) { Console.WriteLine("FMOD loop: " + Other.LocalPath(file)); }
		public void Stop1() { Console.WriteLine("FMOD stop"); }
	}
}

namespace System
{
	public class Hardware
	{
		public void BackLightOn() { }
		public void KeepAlive() { }
	}
}

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}

namespace NotifyIconNS
{
	public class NotifyIcon
	{
		public bool Version6andAbove;
		public void Add() { }
	}
}
