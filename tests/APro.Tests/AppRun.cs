using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Microsoft.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace APro.Tests
{
	// Starts the program through its own constructor (initialize, _globals, app_start, Application.Run) on a
	// thread of its own, with the shipped databases and a GPS replay, and runs a test's body inside its message
	// loop. Dialogs are recorded and answered. The program's timers run Speed times faster.
	public class AppRun
	{
		/// <summary>
		/// Databases and the NMEA replay are written next to the program's assembly, since this
		/// directory is where the program is loaded from.
		/// </summary>
		public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(b4p).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// Timer intervals are divided by this once the program has started; with a factor of 5, a
		/// 1000 ms timer fires every 200 ms.
		/// </summary>
		public const int Speed = 5;
		public const string SerialGps = "UPDATE GPS SET PUERTO=3";   // config SQL: a serial GPS instead of the built-in one
		public b4p App;
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.Yes;
		public readonly StringWriter Output = new StringWriter();

		// track: NMEA sentences; config/system: SQL run on configLite.tsi/SystemLite.tsi before the start.
		public static void Run(string track, Action<AppRun> body, string config = null, string system = null)
		{
			// Overwriting with the shipped copies gives each run fresh databases, so SQL from one
			// test never carries into the next.
			foreach (string db in new[] { "configLite.tsi", "SystemLite.tsi" })
				File.Copy(Path.Combine(Dir, "shipped", db), Path.Combine(Dir, db), true);
			Sql("configLite.tsi", config);
			Sql("SystemLite.tsi", system);
			string replay = Path.Combine(Dir, "test.nmea");
			File.WriteAllText(replay, track);
			Environment.SetEnvironmentVariable("APRO_NMEA", replay);

			AppRun run = new AppRun();
			Exception failure = null;
			TextWriter console = Console.Out;
			// Console output is captured for the whole run and restored after the join, even when
			// the program does not end.
			Console.SetOut(run.Output);
			Thread ui = new Thread(() =>
			{
				System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 50 };
				watcher.Tick += (s, e) => run.AnswerMessageBoxes();
				watcher.Start();
				// The object is created without its constructor so that run.App is already set
				// while the constructor is still blocked in Application.Run.
				run.App = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
				EventHandler idle = null;
				// The handler removes itself, so the body runs only once, on the first idle after
				// the message loop starts.
				idle = (s, e) =>
				{
					Application.Idle -= idle;
					try
					{
						foreach (object control in run.App.htControls.Values)
							if (control is CEnhancedTimer timer)
								timer.Interval = Math.Max(1, timer.Interval / Speed);
						body(run);
					}
					catch (Exception ex) { failure = ex; }
					finally { if (!run.App.quitFlag) run.App.mainForm.Close(); }
				};
				Application.Idle += idle;
				typeof(b4p).GetConstructor(new[] { typeof(string[]) }).Invoke(run.App, new object[] { new string[0] });
				watcher.Dispose();
			});
			ui.Start();
			// The wait is 120000 ms, that is two minutes.
			bool ended = ui.Join(120000);
			Console.SetOut(console);
			if (failure != null)
				throw new Exception("test body failed", failure);
			if (!ended)
				throw new TimeoutException("the program did not end");
		}

		public static void Sql(string db, string sql)
		{
			if (sql == null)
				return;
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Dir, db) + ";Pooling=False"))
			{
				c.Open();
				using (SqliteCommand command = c.CreateCommand())
				{
					command.CommandText = sql;
					command.ExecuteNonQuery();
				}
			}
		}

		public static string Query(string db, string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Dir, db) + ";Pooling=False"))
			{
				c.Open();
				using (SqliteCommand command = c.CreateCommand())
				{
					command.CommandText = sql;
					// A query with no row or a NULL value gives "".
					return Convert.ToString(command.ExecuteScalar(), b4p.cul);
				}
			}
		}

		// Message boxes are answered Answer; other dialogs (the file dialog) are cancelled.
		private void AnswerMessageBoxes()
		{
			// Only one dialog is answered per tick, because setting DialogResult can close the
			// form and change OpenForms during this loop.
			foreach (Form f in Application.OpenForms)
				if (f.Modal && f.Visible && f.DialogResult == DialogResult.None)
				{
					// A form whose type has a private msgbox_text field is treated as a message
					// box.
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					Messages.Add(text == null ? f.Text : (string)text.GetValue(f));
					f.DialogResult = text == null ? DialogResult.Cancel : Answer;
					return;
				}
		}

		public T Control<T>(string name) { return (T)App.htControls["__main_" + name]; }
		public string Text(string name) { return ((Control)App.htControls["__main_" + name]).Text; }

		// Whether the program's data reader (dsconfig, dssystem) has closed its query.
		public bool ReaderIsClosed(string name) { return ((SqliteDataReader)Control<B4PSQL.DataReader>(name).Value).IsClosed; }

		public string Var(string name)
		{
			return (string)typeof(b4p).GetField("var__main_" + name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App);
		}

		// Lets the program run (its timers, its events) until the condition holds; false after the time out.
		public bool Until(Func<bool> condition, int milliseconds = 15000)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return true;
		}

		/// <summary>
		/// The condition never holds, so this always waits the full time.
		/// </summary>
		public void Wait(int milliseconds) { Until(() => false, milliseconds); }

		// A tap: the control's own Click.
		public static void Click(object control)
		{
			if (control is MenuItem menu)
				menu.PerformClick();
			else
				control.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}
	}
}
