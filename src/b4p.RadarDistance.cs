/*
 * Runs the main form's GPS proximity checks against rows of the __main_temp table.
 * __main_timer3_tick measures the distance from the current fix to the stored target coordinates
 * and shows it. It also flags speeding and plays or stops sounds through a recreated __main_fmod1.
 * Once the distance starts growing, it deletes the current row and, depending on the row's Tipo,
 * opens another form or clears the alarm. __main_doble_rumbo raises the alarm for a row when two
 * headings stored in it lie within 15 degrees of each other, and __main_ftcsingps_close changes
 * which timers run.
 */
namespace Dbasic
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Dbasic.EnhancedControls;
	
	public partial class b4p
	{
		/// <summary>
		/// Stops timer4 and restarts timers 1 and 2. Any exception is reported through ShowError,
		/// and the result is an empty string either way.
		/// </summary>
		private string __main_ftcsingps_close()
		{
			try
			{
				__main_timer4.Enabled = false;
				__main_timer1.Enabled = true;
				__main_timer2.Enabled = true;
				return "";
			}
			catch (Exception ex)
			{
				ShowError(ex, "__main_ftcsingps_close");
				return "";
			}
		}
		
		/// <summary>
		/// Returns "true" and raises the GPS alarm when the Rbo and floored DR headings of row
		/// var__main_i are at most 15 degrees apart around the circle. It returns "false" otherwise
		/// and "" after an error. An empty index means row 0; other indexes are parsed as double
		/// and truncated to int.
		/// </summary>
		private string __main_doble_rumbo(string var__main_i)
		{
			string _exit__main_doble_rumbo = "";
			string var___main_difRmb = "";
			string var___main_difRmb1 = "";
			string var___main_difRmb2 = "";
			string var___main_r1 = "";
			string var___main_r2 = "";
			string var___main_rresul = "";
			try
			{
				// Both headings come from the same row, and DR is floored before the comparison,
				// so 12.9 counts as 12.
				var___main_r2 = (string) (__main_temp.GetCell("Rbo", (int) (var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), true));
				var___main_r1 = Math.Floor((double) (__main_temp.GetCell("DR", (int) (var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), false))).ToString(cul);
				var___main_difRmb = "15";
				var___main_rresul = Math.Min((var___main_r2 == "" ? 0 : double.Parse(var___main_r2, cul)), (var___main_r1 == "" ? 0 : double.Parse(var___main_r1, cul))).ToString(cul);
				var___main_difRmb1 = Math.Max((var___main_r2 == "" ? 0 : double.Parse(var___main_r2, cul)), (var___main_r1 == "" ? 0 : double.Parse(var___main_r1, cul))).ToString(cul);
				// Angular gap on a 0-360 circle: a gap under 180 is used directly, otherwise it
				// wraps. Example: 355 and 5 give min 5 and max 355; 5+180 is not above 355, so the
				// difference is 360-350 = 10, inside the limit.
				if ((var___main_rresul == "" ? 0 : double.Parse(var___main_rresul, cul)) + 180 > (var___main_difRmb1 == "" ? 0 : double.Parse(var___main_difRmb1, cul)))
				{
					var___main_difRmb2 = ((var___main_difRmb1 == "" ? 0 : double.Parse(var___main_difRmb1, cul)) - (var___main_rresul == "" ? 0 : double.Parse(var___main_rresul, cul))).ToString(cul);
				}
				else if ((var___main_rresul == "" ? 0 : double.Parse(var___main_rresul, cul)) + 180 <= (var___main_difRmb1 == "" ? 0 : double.Parse(var___main_difRmb1, cul)))
				{
					var___main_difRmb2 = (360 - ((var___main_difRmb1 == "" ? 0 : double.Parse(var___main_difRmb1, cul)) - (var___main_rresul == "" ? 0 : double.Parse(var___main_rresul, cul)))).ToString(cul);
				}
				// The limit is inclusive, so a difference of exactly 15 degrees still triggers the
				// alarm.
				if ((var___main_difRmb2 == "" ? 0 : double.Parse(var___main_difRmb2, cul)) <= (var___main_difRmb == "" ? 0 : double.Parse(var___main_difRmb, cul)))
				{
					__main_activar_alarma_gps((string) (__main_temp.GetCell("Lat", (int) (var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), true)), (string) (__main_temp.GetCell("Lon", (int) (var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), true)), var__main_i);
					_exit__main_doble_rumbo = "true";
				}
				else
				{
					_exit__main_doble_rumbo = "false";
				}
			}
			catch (Exception ex)
			{
				ShowError(ex, "__main_doble_rumbo");
				_exit__main_doble_rumbo = "";
			}
			return _exit__main_doble_rumbo;
		}
		
		/// <summary>
		/// Runs once per tick. If an exception is thrown after DoEvents, err__main_timer3_tick and
		/// localVars carry the state into a recursive call. That call restores the saved locals,
		/// clears the flag and returns "" without calling ShowError.
		/// </summary>
		private string __main_timer3_tick()
		{
			string _exit__main_timer3_tick = "";
			string distanceFormat = "";
			string previousDistance = "";
			int __localState = 0;
			try
			{
				// This is the re-entry path from the catch block; a flag value of 1 means the
				// failure came after DoEvents, so the tick is abandoned.
				if (err__main_timer3_tick > 0)
				{
					distanceFormat = localVars[1];
					previousDistance = localVars[0];
					if (err__main_timer3_tick == 1)
					{
						err__main_timer3_tick = 0;
						_exit__main_timer3_tick = "";
						return _exit__main_timer3_tick;
					}
				}
				Application.DoEvents();
				__localState = 1;
				// The old label text is kept so the end of the tick can tell whether the distance
				// has grown.
				previousDistance = __main_lbldistancia.Text;
				// The fix comes from the external receiver when var__main_gpsexterno is "true",
				// otherwise from the built-in driver. The target is always
				// var__main_templat1/templon1.
				if (LCompareEqual(var__main_gpsexterno, "true"))
				{
					__main_lbldistancia.Text = __main_calcular_distancia(__main_gps1.DecimalLatitude.ToString(cul), __main_gps1.DecimalLongitude.ToString(cul), var__main_templat1, var__main_templon1);
				}
				else
				{
					__main_lbldistancia.Text = __main_calcular_distancia(__main_gpsdrv.Latitude.ToString(cul), __main_gpsdrv.Longitude.ToString(cul), var__main_templat1, var__main_templon1);
				}
				// The format is always "f0", whose first letter is not 'd', so the value is
				// multiplied by 1000 and rounded to a whole number: 0.1374 becomes "137".
				distanceFormat = ("F0").ToLower(cul);
				if (distanceFormat[0] != 'd')
				{
					__main_lbldistancia.Text = (double.Parse(__main_lbldistancia.Text, cul) * 1000).ToString(distanceFormat, cul);
				}
				else
				{
					__main_lbldistancia.Text = ((int) (double.Parse(__main_lbldistancia.Text, cul) * 1000)).ToString(distanceFormat, cul);
				}
				// The speed check runs only when a limit is shown. Both texts must parse as
				// numbers, or the tick ends through the catch block.
				if (__main_imglimitegps.Text != "")
				{
					if ((double.Parse((__main_vel.Text), cul)) > (double.Parse(__main_imglimitegps.Text, cul)))
					{
						__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main", "Vel"), true, false, false, false);
						__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main", "LblDistancia"), true, false, false, false);
						// -65536 is opaque red (0xFFFF0000); -16777216 further down is opaque
						// black.
						__main_vel.ForeColor = Color.FromArgb(-65536);
						__main_lbldistancia.ForeColor = Color.FromArgb(-65536);
						// The sounding flag keeps the loop from being restarted on every tick.
						// Only rows whose Nivel is 3, 4 or 1 get the looping sound.
						if (LCompareEqual(var__main_estoysonando, "false"))
						{
							if (((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "3") || ((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "4") || ((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "1"))
							{
								// The old entry is removed before the new FMOD object is added,
								// because Hashtable.Add throws on a duplicate key.
								htControls.Remove("__main_fmod1");
								__main_fmod1 = new FMOD.FMOD();
								htControls.Add("__main_fmod1", __main_fmod1);
								if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
									CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
								var__main_estoysonando = "true";
								__main_fmod1.PlayLoop(b4pdir + @"\fintramo.mp3");
							}
						}
					}
					else
					{
						__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main", "Vel"), false, false, false, false);
						__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main", "LblDistancia"), false, false, false, false);
						__main_vel.ForeColor = Color.FromArgb(-16777216);
						__main_lbldistancia.ForeColor = Color.FromArgb(-16777216);
						if (LCompareEqual(var__main_estoysonando, "true"))
						{
							if (((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "3") || ((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "4") || ((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "1"))
							{
								var__main_estoysonando = "false";
								htControls.Remove("__main_fmod1");
								__main_fmod1 = new FMOD.FMOD();
								htControls.Add("__main_fmod1", __main_fmod1);
								if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
									CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
								__main_fmod1.Play("");
								__main_fmod1.Stop1();
							}
						}
					}
				}
				// For a Nivel 4 row, plays 100.wav once while the distance is within 130 to 150
				// inclusive. var__main_sueno100 latches the play and is cleared as soon as the
				// distance leaves that window. So 140 then 138 plays once, and 160 followed by 145
				// plays again.
				if ((double.Parse(__main_lbldistancia.Text, cul) >= 130) && (double.Parse(__main_lbldistancia.Text, cul) <= 150) && ((string) __main_temp.GetCell("Nivel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "4"))
				{
					if (LCompareEqual(var__main_sueno100, "false"))
					{
						var__main_sueno100 = "true";
						var__main_estoysonando = "true";
						htControls.Remove("__main_fmod1");
						__main_fmod1 = new FMOD.FMOD();
						htControls.Add("__main_fmod1", __main_fmod1);
						if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
							CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
						__main_fmod1.Play(b4pdir + @"\100.wav");
						__main_timer10.Enabled = true;
					}
				}
				else
				{
					var__main_sueno100 = "false";
				}
				// A distance larger than on the previous tick means the current row has been
				// passed. An empty previous text counts as 0, so any positive distance qualifies.
				if ((previousDistance == "" ? 0 : double.Parse(previousDistance, cul)) < (double.Parse(__main_lbldistancia.Text, cul)))
				{
					// Each branch reads the cells it needs before deleting the row. After Delete
					// and AcceptChanges, the same index points at a different row or none.
					if ((string) __main_temp.GetCell("Tipo", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "13")
					{
						__main_desactivar_alarma_gps();
						__main_imgbtntcsgpssignal.Text = (string) __main_temp.GetCell("Vel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true);
						__main_lbltcsingpsdistancia.Text = (string) __main_temp.GetCell("Dst1", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true);
						// The Count check avoids indexing an empty view. AcceptChanges then
						// removes the deleted row from the table for good.
						if (__main_temp.dataTable.DefaultView.Count > 0)
						{
							__main_temp.dataTable.DefaultView[(int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul))].Delete();
							__main_temp.dataTable.AcceptChanges();
						}
						__main_ftcsingps.show();
					}
					else if ((string) __main_temp.GetCell("Tipo", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "3")
					{
						__main_desactivar_alarma_gps();
						__main_imgbtntccgpsvmedia.Text = (string) __main_temp.GetCell("Vel", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true);
						// var__main_acttramo records that the ftccgps form is open, so a later
						// Tipo 4 row can close it.
						var__main_acttramo = "true";
						if (__main_temp.dataTable.DefaultView.Count > 0)
						{
							__main_temp.dataTable.DefaultView[(int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul))].Delete();
							__main_temp.dataTable.AcceptChanges();
						}
						__main_ftccgps.show();
					}
					else if ((string) __main_temp.GetCell("Tipo", (int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul)), true) == "4")
					{
						if (LCompareEqual(var__main_acttramo, "true"))
						{
							__main_ftccgps.close();
							var__main_acttramo = "false";
						}
						if (__main_temp.dataTable.DefaultView.Count > 0)
						{
							__main_temp.dataTable.DefaultView[(int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul))].Delete();
							__main_temp.dataTable.AcceptChanges();
						}
						__main_desactivar_alarma_gps();
					}
					else
					{
						if (__main_temp.dataTable.DefaultView.Count > 0)
						{
							__main_temp.dataTable.DefaultView[(int) (var__main_tempi == "" ? 0 : double.Parse(var__main_tempi, cul))].Delete();
							__main_temp.dataTable.AcceptChanges();
						}
						// For any other Tipo, a running sound is stopped the same way as in the
						// speed branch before the alarm is cleared.
						if (LCompareEqual(var__main_estoysonando, "true"))
						{
							var__main_estoysonando = "false";
							htControls.Remove("__main_fmod1");
							__main_fmod1 = new FMOD.FMOD();
							htControls.Add("__main_fmod1", __main_fmod1);
							if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
								CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
							__main_fmod1.Play("");
							__main_fmod1.Stop1();
						}
						__main_desactivar_alarma_gps();
					}
				}
				_exit__main_timer3_tick = "";
			}
			catch (Exception __ex)
			{
				// __localState becomes 1 once DoEvents has returned. Failures from that point save
				// the locals and re-enter this method, while earlier failures go to ShowError.
				if (__localState > 0)
				{
					lastError = __ex;
					err__main_timer3_tick = __localState;
					localVars = new string[]{previousDistance, distanceFormat};
					_exit__main_timer3_tick = __main_timer3_tick();
					return _exit__main_timer3_tick;
				}
				ShowError(__ex, "__main_timer3_tick");
				_exit__main_timer3_tick = "";
			}
			return _exit__main_timer3_tick;
		}
	}
}
