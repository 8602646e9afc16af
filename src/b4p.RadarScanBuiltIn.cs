/*
 * Runs on each tick of __main_timer2 while the GPS has a fix and a speed of at least 3. On every
 * sixth such tick it queries the RADARES table for points of enabled types inside a box laid out
 * along the heading, and adds unseen points within distance 10 to __main_temp. On every such tick
 * it then recomputes each row's distance, drops rows being moved away from, and checks the rest
 * against a speed-scaled alarm distance and the heading, stopping at the first alarm. Errors are
 * handled by saving the locals to localVars and re-entering the method, which restores them and
 * restarts the timer.
 */
using B4PSQL;
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;

namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Returns an empty string on every path; its effect comes only through the fields it
		/// changes.
		/// </summary>
		private string __main_timer2_tick2()
		{
			string @functionReturnValue = "";

			// Every working value is kept as a culture-formatted string so the catch block can
			// save them all into localVars and the re-entry can restore them.
			string pointImage = "";
			string disValue2 = "";
			string dist = "";
			string latTo = "";
			string alarmDistance = "";
			string lonFrom = "";
			string speedFactor = "";
			string lon = "";
			string enabledFlag = "";
			string latFrom = "";
			string newDist = "";
			string heading = "";
			string found = "";
			string index = "";
			string disValue = "";
			string lonTo = "";
			string lat = "";
			string oldDist = "";
			// Set to 1 before any work is done; the catch block re-enters only when it is above
			// zero, so an earlier exception goes to ShowError instead.
			int errorStep = 0;
			try {
				// The indices here must mirror the array built in the catch block, e.g. pointImage
				// is element 0 and oldDist element 17.
				if (err__main_timer2_tick2 > 0) {
					oldDist = localVars[17];
					lat = localVars[16];
					lonTo = localVars[15];
					disValue = localVars[14];
					index = localVars[13];
					found = localVars[12];
					heading = localVars[11];
					newDist = localVars[10];
					latFrom = localVars[9];
					enabledFlag = localVars[8];
					lon = localVars[7];
					speedFactor = localVars[6];
					lonFrom = localVars[5];
					alarmDistance = localVars[4];
					latTo = localVars[3];
					dist = localVars[2];
					disValue2 = localVars[1];
					pointImage = localVars[0];
					// errorStep is only ever set to 1, so a re-entry always lands here: the flag
					// is cleared, the timer restarts and the tick ends without redoing the work.
					if (err__main_timer2_tick2 == 1) {
						err__main_timer2_tick2 = 0;
						__main_timer2.Enabled = true;
						return "";
					}
				}
				errorStep = 1;
				// Lets pending window messages run before the GPS values are read.
				System.Windows.Forms.Application.DoEvents();
				// An invalid speed or position, a speed of exactly "0" or a speed under 3 ends the
				// tick early; the timer has not been disabled yet, so it keeps ticking.
				if (__main_gpsdrv.Speed.ToString(cul) == __main_gpsdrv.InvalidData.ToString(cul)
					|| __main_gpsdrv.Speed.ToString(cul) == "0"
					|| __main_gpsdrv.Latitude.ToString(cul) == __main_gpsdrv.InvalidData.ToString(cul)
					|| __main_gpsdrv.Longitude.ToString(cul) == __main_gpsdrv.InvalidData.ToString(cul)
					|| __main_gpsdrv.Speed < 3d)
				{
					return "";
				}
				if (!__main_gpsdrv.Opened) {
					return "";
				}
				lat = __main_gpsdrv.Latitude.ToString(cul);
				lon = __main_gpsdrv.Longitude.ToString(cul);
				heading = __main_gpsdrv.Heading.ToString(cul);
				// Stopped while the tick works; it is switched back on at the end only when no
				// alarm was raised.
				__main_timer2.Enabled = false;
				// The database is queried only when the counter reads "5"; otherwise it goes up by
				// one, so with the reset to "0" after a query the search runs on every sixth
				// qualifying tick.
				if (LCompareEqual(var__main_contadortick2, "5"))
				{
					// Latitude moves by the setting times 1e-05 and longitude by the setting times
					// 4000/3300 times 1e-05, e.g. var__main_ancho_escaneo of 1000 gives ±0.01212
					// in longitude and var__main_largo_escaneo of 1000 gives 0.01 in latitude.
					double headingValue = ParseOrZero(heading);
					// Heading 0–45 or above 315: the box runs forward in latitude by
					// var__main_largo_escaneo and spreads in longitude by var__main_ancho_escaneo.
					// A heading below 0 or above 360 matches no branch, so the empty bounds parse
					// as 0.
					if (headingValue >= 0d && headingValue <= 45d || headingValue > 315d && headingValue <= 360d)
					{
						lonFrom = (ParseOrZero(lon) - 4000d * ParseOrZero(var__main_ancho_escaneo) / 3300d * 1e-05).ToString(cul);
						lonTo = (ParseOrZero(lon) + 4000d * ParseOrZero(var__main_ancho_escaneo) / 3300d * 1e-05).ToString(cul);
						latFrom = lat;
						latTo = (ParseOrZero(lat) + 3000d * ParseOrZero(var__main_largo_escaneo) / 3000d * 1e-05).ToString(cul);
					}
					else if (headingValue > 45d && headingValue <= 135d)
					{
						// Above 45 up to 135: the box extends toward higher longitude and spreads
						// in latitude.
						lonFrom = lon;
						lonTo = (ParseOrZero(lon) + 4000d * ParseOrZero(var__main_largo_escaneo) / 3300d * 1e-05).ToString(cul);
						latFrom = (ParseOrZero(lat) - 3000d * ParseOrZero(var__main_ancho_escaneo) / 3000d * 1e-05).ToString(cul);
						latTo = (ParseOrZero(lat) + 3000d * ParseOrZero(var__main_ancho_escaneo) / 3000d * 1e-05).ToString(cul);
					}
					else if (headingValue > 135d && headingValue <= 225d)
					{
						// Above 135 up to 225: as the first case, but latitude goes down.
						lonFrom = (ParseOrZero(lon) - 4000d * ParseOrZero(var__main_ancho_escaneo) / 3300d * 1e-05).ToString(cul);
						lonTo = (ParseOrZero(lon) + 4000d * ParseOrZero(var__main_ancho_escaneo) / 3300d * 1e-05).ToString(cul);
						latFrom = lat;
						latTo = (ParseOrZero(lat) - 3000d * ParseOrZero(var__main_largo_escaneo) / 3000d * 1e-05).ToString(cul);
					}
					else if (headingValue > 225d && headingValue <= 315d)
					{
						// Above 225 up to 315: the box extends toward lower longitude.
						lonFrom = lon;
						lonTo = (ParseOrZero(lon) - 4000d * ParseOrZero(var__main_largo_escaneo) / 3300d * 1e-05).ToString(cul);
						latFrom = (ParseOrZero(lat) - 3000d * ParseOrZero(var__main_ancho_escaneo) / 3000d * 1e-05).ToString(cul);
						latTo = (ParseOrZero(lat) + 3000d * ParseOrZero(var__main_ancho_escaneo) / 3000d * 1e-05).ToString(cul);
					}
					// The command is rebuilt for each query and re-registered under the same key
					// in htControls, replacing the previous object; it is added to
					// CEnhancedObject.htShemotAzamim with its name if absent.
					htControls.Remove("__main_qrysystem");
					__main_qrysystem = new B4PSQL.Command("", __main_dbsystem.Value);
					htControls.Add("__main_qrysystem", __main_qrysystem);
					if (!CEnhancedObject.htShemotAzamim.Contains(__main_qrysystem))
						CEnhancedObject.htShemotAzamim.Add(__main_qrysystem, "__main_qrysystem");
					// Math.Min and Math.Max are used because the south- and west-facing boxes give
					// a To value smaller than From.
					__main_qrysystem.CommandText = "SELECT ID, LATITUD, LONGITUD, VEL, RUMBO, 'C17' as CARRETERA, '0' as KM, TIPO, ESPECIAL, DISTANCIA FROM RADARES WHERE (LATITUD BETWEEN " + Math.Min(ParseOrZero(latFrom), ParseOrZero(latTo)).ToString(cul) + " AND " + Math.Max(ParseOrZero(latFrom), ParseOrZero(latTo)).ToString(cul) + ")";
					if (ParseOrZero(lonFrom) < 0d && ParseOrZero(lonTo) < 0d)
					{
						__main_qrysystem.CommandText = __main_qrysystem.CommandText + "AND (LONGITUD BETWEEN " + Math.Max(ParseOrZero(lonFrom), ParseOrZero(lonTo)).ToString(cul) + " AND " + Math.Min(ParseOrZero(lonFrom), ParseOrZero(lonTo)).ToString(cul) + ")";
					}
					else
					{
						// LONGITUD is cast to REAL here so the range test compares numbers.
						__main_qrysystem.CommandText = __main_qrysystem.CommandText + "AND (CAST(LONGITUD AS REAL) BETWEEN " + Math.Min(ParseOrZero(lonFrom), ParseOrZero(lonTo)).ToString(cul) + " AND " + Math.Max(ParseOrZero(lonFrom), ParseOrZero(lonTo)).ToString(cul) + ")";
					}
					__main_qrysystem.CommandText = __main_qrysystem.CommandText + "AND TIPO IN(";
					// Each of the 15 rows of var__main_puntop gives an enabled flag in column 0;
					// row n becomes type n+1, e.g. rows 0 and 3 enabled give IN('1', '4'). The
					// first item is known by the text still ending in "IN(", so it gets no comma.
					for (int type = 0; type <= 14; type++)
					{
						index = type.ToString(cul);
						enabledFlag = ((string[,])var__main_puntop)[type, 0];
						if (LCompareEqual(enabledFlag == null ? "" : enabledFlag, "1"))
						{
							if (__main_qrysystem.CommandText.EndsWith("IN("))
							{
								__main_qrysystem.CommandText = __main_qrysystem.CommandText + "'" + (type + 1).ToString(cul) + "'";
							}
							else
							{
								__main_qrysystem.CommandText = __main_qrysystem.CommandText + ", '" + (type + 1).ToString(cul) + "'";
							}
						}
					}
					__main_qrysystem.CommandText = __main_qrysystem.CommandText + ")";
					htControls.Remove("__main_dssystem");
					__main_dssystem = new B4PSQL.DataReader();
					htControls.Add("__main_dssystem", __main_dssystem);
					if (!CEnhancedObject.htShemotAzamim.Contains(__main_dssystem))
						CEnhancedObject.htShemotAzamim.Add(__main_dssystem, "__main_dssystem");
					__main_dssystem.Value = __main_qrysystem.ExecuteReader();
					// __main_temp stays disabled while rows are added and is re-enabled only at
					// the end of a tick that raises no alarm.
					__main_temp.Enabled = false;
					if (!__main_dssystem.IsDBNull(0))
					{
						while (__main_dssystem.ReadNextRow())
						{
							// A point whose ID already has a row is skipped; the check is a linear
							// scan of the view against column 0 of the result.
							found = "false";
							int lastRow = __main_temp.dataTable.DefaultView.Count - 1;
							for (int row = 0; row <= lastRow; row++)
							{
								index = row.ToString(cul);
								if ((string)__main_temp.GetCell("ID", row, true) == __main_dssystem.GetValue(0))
								{
									found = "true";
									break;
								}
							}
							if (LCompareEqual(found, "false"))
							{
								// New points are kept only when __main_calcular_distancia gives 10
								// or less; this value is later multiplied by 1000 for the alarm
								// check.
								dist = __main_calcular_distancia(lat, lon, __main_dssystem.GetValue(1), __main_dssystem.GetValue(2));
								if (ParseOrZero(dist) <= 10d)
								{
									disValue = ((string[])var__main_dis)[1];
									// The image comes from column 2 of the var__main_puntop row
									// for the point's TIPO, e.g. TIPO "4" reads row 3; a
									// non-numeric TIPO throws into the catch block.
									pointImage = ((string[,])var__main_puntop)[(int)(double.Parse(__main_dssystem.GetValue(7), cul) - 1d), 2];
									// Columns 3 and 4 of the result pass through __main_decryptit,
									// the computed distance is stored, and "0" and "N" are fixed
									// starting values.
									__main_temp.AddRow(new object[] {
										__main_dssystem.GetValue(0),
										__main_dssystem.GetValue(1),
										__main_dssystem.GetValue(2),
										__main_decryptit(__main_dssystem.GetValue(3)),
										__main_decryptit(__main_dssystem.GetValue(4)),
										__main_dssystem.GetValue(5),
										__main_dssystem.GetValue(6),
										__main_dssystem.GetValue(7),
										dist,
										"0",
										__main_dssystem.GetValue(8),
										__main_dssystem.GetValue(9),
										Math.Floor(ParseOrZero(disValue)).ToString(cul),
										"N",
										pointImage == null ? "" : pointImage });
								}
							}
						}
					}
					// Reset so five more qualifying ticks pass before the next query.
					__main_dssystem.Close();
					var__main_contadortick2 = "0";
				}
				else
				{
					var__main_contadortick2 = (ParseOrZero(var__main_contadortick2) + 1d).ToString(cul);
				}

				// A row whose stored Dst is smaller than the new distance is being moved away from
				// and gets X = "1"; otherwise Dst and DR are updated. Equal distances count as
				// approaching.
				int lastDistanceRow = __main_temp.dataTable.DefaultView.Count - 1;
				for (int row = 0; row <= lastDistanceRow; row++)
				{
					index = row.ToString(cul);
					oldDist = (string)__main_temp.GetCell("Dst", row, true);
					newDist = __main_calcular_distancia(lat, lon, (string)__main_temp.GetCell("Lat", row, true), (string)__main_temp.GetCell("Lon", row, true));
					if (ParseOrZero(oldDist) < ParseOrZero(newDist))
					{
						__main_temp.SetCell("X", row, "1");
					}
					else
					{
						__main_temp.SetCell("Dst", row, newDist);
						// DR takes the floor of var__main_dis[1] as it stands after the distance
						// call.
						disValue2 = ((string[])var__main_dis)[1];
						__main_temp.SetCell("DR", row, Math.Floor(ParseOrZero(disValue2)).ToString(cul));
					}
				}

				// lat is reused as a loop flag. Each pass deletes the first row marked X and
				// restarts, because Delete plus AcceptChanges removes the row and shifts the view
				// indices; the loop ends after a pass that finds no mark.
				lat = "0";
				while (LCompareEqual(lat, "0"))
				{
					lat = "1";
					int lastRow = __main_temp.dataTable.DefaultView.Count - 1;
					for (int row = 0; row <= lastRow; row++)
					{
						index = row.ToString(cul);
						if ((string)__main_temp.GetCell("X", row, true) == "1")
						{
							__main_temp.dataTable.DefaultView[row].Delete();
							__main_temp.dataTable.AcceptChanges();
							lat = "0";
							break;
						}
					}
				}

				// Records whether an alarm was raised, which decides below whether the timer
				// restarts.
				found = "false";
				// speedFactor divides each alarm distance: 3 at low speed, 2 at middle speed, 1 at
				// high speed, at 0 or below, or when var__main_autospeed is "N". Thresholds are
				// 50/80 for "Km/h", 31/50 for "Millas" and 27/43 otherwise; non-numeric
				// __main_vel.Text throws into the catch block.
				if (LCompareEqual(var__main_autospeed, "N"))
				{
					speedFactor = "1";
				}
				else if (__main_lbltipovel.Text == "Km/h")
				{
					if (double.Parse(__main_vel.Text, cul) > 0d && double.Parse(__main_vel.Text, cul) <= 50d)
					{
						speedFactor = "3";
					}
					else if (double.Parse(__main_vel.Text, cul) > 50d && double.Parse(__main_vel.Text, cul) <= 80d)
					{
						speedFactor = "2";
					}
					else
					{
						speedFactor = "1";
					}
				}
				else if (__main_lbltipovel.Text == "Millas")
				{
					if (double.Parse(__main_vel.Text, cul) > 0d && double.Parse(__main_vel.Text, cul) <= 31d)
					{
						speedFactor = "3";
					}
					else if (double.Parse(__main_vel.Text, cul) > 31d && double.Parse(__main_vel.Text, cul) <= 50d)
					{
						speedFactor = "2";
					}
					else
					{
						speedFactor = "1";
					}
				}
				else if (double.Parse(__main_vel.Text, cul) > 0d && double.Parse(__main_vel.Text, cul) <= 27d)
				{
					speedFactor = "3";
				}
				else if (double.Parse(__main_vel.Text, cul) > 27d && double.Parse(__main_vel.Text, cul) <= 43d)
				{
					speedFactor = "2";
				}
				else
				{
					speedFactor = "1";
				}

				// A row alarms when Dst times 1000 is above 30 and at most its type's alarm
				// distance from column 1 of var__main_puntop divided by speedFactor, and Mute is
				// "N". E.g. 600 with speedFactor 3 alarms from 200 down to just over 30.
				int lastAlarmRow = __main_temp.dataTable.DefaultView.Count - 1;
				for (int row = 0; row <= lastAlarmRow; row++)
				{
					index = row.ToString(cul);
					double meters = (double)__main_temp.GetCell("Dst", row, false) * 1000d;
					alarmDistance = ((string[,])var__main_puntop)[(int)((double)__main_temp.GetCell("Tipo", row, false) - 1d), 1];
					if (meters <= ParseOrZero(alarmDistance) / ParseOrZero(speedFactor)
						&& meters > 30d
						&& (string)__main_temp.GetCell("Mute", row, true) == "N")
					{
						// Rbo "360" alarms whatever the heading and ends the scan.
						if ((string)__main_temp.GetCell("Rbo", row, true) == "360")
						{
							__main_activar_alarma_gps((string)__main_temp.GetCell("Lat", row, true), (string)__main_temp.GetCell("Lon", row, true), index);
							found = "true";
							break;
						}
						// Otherwise the heading must lie within var__main_filtro1_escaneo degrees
						// of Rbo, wrapping at 360: heading 350 with filter 20 matches Rbo of 330
						// and up or 10 and below; heading 10 with filter 20 matches 30 and below
						// or 350 and up.
						double filter = ParseOrZero(var__main_filtro1_escaneo);
						double direction = __main_gpsdrv.Heading;
						double bearing = (double)__main_temp.GetCell("Rbo", row, false);
						bool matched;
						if ((string)__main_temp.GetCell("ESP", row, true) == "N")
						{
							if (direction + filter < 360d && direction - filter > 0d)
							{
								matched = direction + filter >= bearing && direction - filter <= bearing;
							}
							else if (direction + filter > 360d && direction - filter < 360d)
							{
								matched = bearing <= 360d && direction - filter <= bearing || bearing >= 0d && direction + filter - 360d >= bearing;
							}
							else
							{
								matched = direction - filter < 0d && direction + filter > 0d && (bearing >= 0d && direction + filter >= bearing || 360d + direction - filter <= bearing);
							}
							// A match with ESP "N" also needs __main_doble_rumbo to return "true";
							// the scan then stops without calling __main_activar_alarma_gps here,
							// otherwise it moves to the next row.
							if (matched && __main_doble_rumbo(index) == "true")
							{
								found = "true";
								break;
							}
						}
						else
						{
							// Rows whose ESP is not "N" widen the window by
							// var__main_filtro2_escaneo too and raise the alarm directly on a
							// match.
							double filter2 = ParseOrZero(var__main_filtro2_escaneo);
							if (direction + filter + filter2 < 360d && direction - filter - filter2 > 0d)
							{
								matched = direction + filter + filter2 >= bearing && direction - filter - filter2 <= bearing;
							}
							else if (direction + filter + filter2 > 360d && direction - filter - filter2 < 360d)
							{
								matched = bearing <= 360d && direction - filter - filter2 <= bearing || bearing >= 0d && direction + filter + filter2 - 360d >= bearing;
							}
							else if (direction - filter - filter2 < 0d && direction + filter + filter2 > 0d)
							{
								matched = bearing >= 0d && direction + filter + filter2 >= bearing || 360d + direction - filter - filter2 <= bearing;
							}
							else
							{
								matched = false;
							}
							if (matched)
							{
								__main_activar_alarma_gps((string)__main_temp.GetCell("Lat", row, true), (string)__main_temp.GetCell("Lon", row, true), index);
								found = "true";
								break;
							}
						}
					}
				}

				// Only a tick with no alarm refreshes the table and restarts both __main_temp and
				// the timer; after an alarm both stay disabled as far as this method goes.
				if (LCompareEqual(found, "false"))
				{
					__main_temp.Refresh();
					__main_temp.Enabled = true;
					__main_timer2.Enabled = true;
				}
				@functionReturnValue = "";
			}
			catch (Exception ex)
			{
				// The reader is closed first so a failed tick does not leave it open.
				if (__main_dssystem != null && __main_dssystem.Value != null) __main_dssystem.Close();
				// Saves the locals in the order the re-entry restores them, then calls the method
				// again to run that restore path.
				if (errorStep > 0)
				{
					lastError = ex;
					err__main_timer2_tick2 = errorStep;
					localVars = new string[] { pointImage, disValue2, dist, latTo, alarmDistance, lonFrom, speedFactor, lon, enabledFlag, latFrom, newDist, heading, found, index, disValue, lonTo, lat, oldDist };
					@functionReturnValue = __main_timer2_tick2();
				}
				else
				{
					ShowError(ex, "__main_timer2_tick2");
					@functionReturnValue = "";
				}
			}
			return @functionReturnValue;
		}

		private double ParseOrZero(string value)
		{
			// Null or empty text reads as 0, so unset values give 0; other text is parsed with cul
			// and throws if not numeric.
			return string.IsNullOrEmpty(value) ? 0d : double.Parse(value, cul);
		}
	}
}
