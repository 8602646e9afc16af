/*
 * Event handlers and helper routines for the forms, each wrapped in a try/catch that reports
 * failures through ShowError and returns an empty string. Values travel as strings, and numbers
 * are formatted and parsed with cul, with "" read as 0. The distance routine hands coordinates to
 * __main_distance_course, reads its output from the shared field var__main_res and scales it by
 * var__main_tipo_vel. The sound handlers replace the __main_fmod1 player, re-register it in
 * htControls and CEnhancedObject.htShemotAzamim, and track playback with the text flag
 * var__main_estoysonando.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Sql;
using Microsoft.WindowsCE.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic {
	public partial class b4p {
		
		#region Functions 
		/// <summary>
		/// If the first Close throws, the second connection is not closed and the error is shown
		/// instead.
		/// </summary>
		private string __main_fpral_close () {
			try {
				__main_dbsystem.Close();
				__main_dbconfig.Close();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_fpral_close");
				return "";
			}
		}
		
		/// <summary>
		/// Returns the distance rounded to three decimals as text, or "" after a failure.
		/// </summary>
		private string __main_calcular_distancia (string var__main_lat1, string var__main_lon1, string var__main_lat2, string var__main_lon2) {		
			string var__main_la1="";		
			string var__main_millas="";		
			string var__main_km="";		
			string var__main_resultado="";		
			string var__main_nudos="";		
			string var__main_lo1="";
			int var__main_paso=0;
			try {
				// A positive flag means this is the retry made from the catch block, so the locals
				// are restored from localVars in the order they were saved there.
				if (err__main_calcular_distancia>0) {
					var__main_lo1=localVars[5];
					var__main_nudos=localVars[4];
					var__main_resultado=localVars[3];
					var__main_km=localVars[2];
					var__main_millas=localVars[1];
					var__main_la1=localVars[0];
					// With step 1 the flag is cleared, a message box is shown and "" is returned,
					// so the retry never recomputes and recursion stops after one level.
					if (err__main_calcular_distancia==1) {
						err__main_calcular_distancia=0;
						Convert.ToString((int)MessageBox.Show("Error al calcular los datos!","",MessageBoxButtons.OK,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1), cul);
						return "";
					}
				}
				// Once this is set, any later exception takes the save-and-retry path instead of
				// ShowError.
				var__main_paso=1;
				
				// The first point is passed on as given, while the second is parsed into
				// var__main_ll and reformatted with cul, so an empty latitude or longitude becomes
				// "0".
				var__main_la1 = var__main_lat1;
				var__main_lo1 = var__main_lon1;
				((double[])var__main_ll)[0] = (var__main_lat2=="" ? 0 : Convert.ToDouble(var__main_lat2, cul));
				((double[])var__main_ll)[1] = (var__main_lon2=="" ? 0 : Convert.ToDouble(var__main_lon2, cul));
				
				// __main_distance_course leaves its result in var__main_res, and only element 0 of
				// that array is used here.
				__main_distance_course(var__main_la1,var__main_lo1,((double[])var__main_ll)[0].ToString(cul),((double[])var__main_ll)[1].ToString(cul));
				var__main_dis = var__main_res;
				
				// Type "1" scales by 1.852, so 10 becomes "18.52". Type "2" scales by 1.151, so 10
				// becomes "11.51". Any other type keeps the value and only rounds it.
				if (LCompareEqual(var__main_tipo_vel, "1")) {
					var__main_km = ((string[])var__main_dis)[0];
					var__main_resultado = Math.Round((var__main_km==null ? 0 : Convert.ToDouble(var__main_km=="" ? "0" : var__main_km, cul)) * 1.852, 3).ToString(cul);
				} else if (LCompareEqual(var__main_tipo_vel, "2")) {
					var__main_millas = ((string[])var__main_dis)[0];
					var__main_resultado = Math.Round((var__main_millas==null ? 0 : Convert.ToDouble(var__main_millas=="" ? "0" : var__main_millas, cul)) * 1.151, 3).ToString(cul);
				} else {
					var__main_nudos = ((string[])var__main_dis)[0];
					var__main_resultado = Math.Round((var__main_nudos==null ? 0 : Convert.ToDouble(var__main_nudos=="" ? "0" : var__main_nudos, cul)), 3).ToString(cul);
				}
				return var__main_resultado;
			} catch (Exception ex) {
				// The locals are saved in the same order the re-entry block restores them, and the
				// call is repeated with the same arguments.
				if (var__main_paso>0) {
					lastError = ex;
					err__main_calcular_distancia = var__main_paso;
					localVars = new string[] { var__main_la1, var__main_millas, var__main_km, var__main_resultado, var__main_nudos, var__main_lo1 };
					return __main_calcular_distancia(var__main_lat1, var__main_lon1, var__main_lat2, var__main_lon2);
				}
				ShowError(ex,"__main_calcular_distancia");
				return "";
			}
		}
		
		private string __main_mnulicencia_click () {
			try {
				__main_flicencia.show();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_mnulicencia_click");
				return "";
			}
		}
		
		private string __main_mnuveralarmas_click () {
			try {
				__veralarmas_fveralarmas.show();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_mnuveralarmas_click");
				return "";
			}
		}
		
		/// <summary>
		/// Turns off the GPS alarm if it is active and resets the satellite and speed labels. If a
		/// sound is playing, the player is swapped for a fresh instance, which is given Play("")
		/// and Stop1.
		/// </summary>
		private string __main_sin_satelites () {
			try {
				if (LCompareEqual(var__main_actgps, "true")) {
					__main_desactivar_alarma_gps();
				};
				__main_label1.Text = " Sat. :00";
				if (LCompareEqual(var__main_estoysonando, "true")) {
					var__main_estoysonando = "false";
					htControls.Remove("__main_fmod1");
					__main_fmod1 = new FMOD.FMOD();
					htControls.Add("__main_fmod1",__main_fmod1);
					if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) {
						CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");
					}
					__main_fmod1.Play("");
					__main_fmod1.Stop1();
				};
				__main_vel.Text = "---";
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_sin_satelites");
				return "";
			}
		}
		
		private string __main_imgbtntcsgpssignal_click () {
			try {
				__main_ftcsingps.close();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_imgbtntcsgpssignal_click");
				return "";
			}
		}
		
		/// <summary>
		/// Has no body beyond returning "".
		/// </summary>
		private string __main_fftpdowload_show () {
			try {
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_fftpdowload_show");
				return "";
			}
		}
		
		private string __main_mnuactualizarftp_click () {
			try {
				__main_fftpdowload.show();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_mnuactualizarftp_click");
				return "";
			}
		}
		
		/// <summary>
		/// Scans backwards from the last character while it is a space, keeping the index of the
		/// last non-space character as text in n. For "ab  ", n ends at "1" and the substring of
		/// length 2 gives "ab". An all-space or empty string leaves n at "-1" and gives length 0.
		/// </summary>
		private string __funciones_rtrim (string var__funciones_str) {		
			string var__funciones_n="";		
			double var__funciones_i;		
			string functionReturnValue= "";
			try {
				
				var__funciones_n = var__funciones_str.Length.ToString(cul);
				do {
					var__funciones_i = (var__funciones_n=="" ? 0 : Convert.ToDouble(var__funciones_n, cul)) - 1;
					var__funciones_n = var__funciones_i.ToString(cul);
				} while (var__funciones_i >= 0 && Convert.ToString(var__funciones_str[(int)var__funciones_i]) == " ");
				
				functionReturnValue = Other.SubString(var__funciones_str, 0, (int)(((var__funciones_n=="" ? 0 : Convert.ToDouble(var__funciones_n, cul)) + 1)));
				return functionReturnValue;
			} catch (Exception ex) {
				ShowError(ex,"__funciones_rtrim");
				return "";
			}
		}
		
		private string __main_imgbtnabrirfichero_click () {		
			string var__main_r="";
			try {
				
				__main_opendialog1.Filter = "Fichero sonido|*.wav;*.mp3;";
				// The dialog result is cast to int, and 2 is DialogResult.Cancel, so only a
				// non-cancelled choice stores the file name.
				var__main_r = ((int)__main_opendialog1.ShowDialog()).ToString(cul);
				
				if (var__main_r != "2") {
					__main_txtficheroavisolimitador.Text = __main_opendialog1.FileName;
				}
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_imgbtnabrirfichero_click");
				return "";
			}
		}
		
		private string __veralarmas_fveralarmas_close () {
			try {
				// AcceptChanges after Clear leaves the alarm table with no rows and no pending
				// changes.
				__veralarmas_veralarmastable.dataTable.Clear();
				__veralarmas_veralarmastable.dataTable.AcceptChanges();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__veralarmas_fveralarmas_close");
				return "";
			}
		}
		
		private string __main_len (string var__main_str) {
			try {
				// A null string throws here and is reported, and "" is returned.
				return Convert.ToString(var__main_str.Length);
			} catch (Exception ex) {
				ShowError(ex,"__main_len");
				return "";
			}
		}
		
		private string __main_txtficheroavisolimitador_lostfocus () {
			try {
				
				// Hides the soft input panel when the sound-file box loses focus.
				inputPanel.Enabled = false;
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_txtficheroavisolimitador_lostfocus");
				return "";
			}
		}
		
		private string __main_encryptit (string var__main_a) {		
			string var__main_res="";		
			string var__main_salida="";		
			string var__main_cont="";		
			double var__main_i;		
			double var__main_j;		
			string functionReturnValue= "";
			try {
				
				// The string is turned into bytes and encrypted with a key computed as
				// var__main_ed × 3 + 15 and passed as text, so "2" gives the key "21".
				var__main_string = __main_bit.StringToBytes(var__main_a, 0, var__main_a.Length);
				
				var__main_secret = __main_crypto.Encrypt((((var__main_ed=="" ? 0 : Convert.ToDouble(var__main_ed, cul)) * 3) + 10 + 5).ToString(cul), ((byte[])var__main_string));
				
				var__main_cont = "0";
				
				var__main_i = ((Array)var__main_secret).GetLength(0) - 1;
				for (var__main_j = Convert.ToDouble(var__main_cont, cul); var__main_j <= var__main_i; var__main_j++) {
					var__main_cont = var__main_j.ToString(cul);
					
					// Each encrypted byte is written in hex and padded to two characters, for
					// example 5 becomes "05". The output is therefore always twice as long as the
					// encrypted byte array.
					var__main_res = __main_bit.DecToHex((int)(((byte[])var__main_secret)[(int)(var__main_cont=="" ? 0 : Convert.ToDouble(var__main_cont, cul))]));
					
					if (var__main_res.Length<2) {
						var__main_res = "0" + var__main_res;
					}
					
					var__main_salida += var__main_res;
				}
				
				functionReturnValue = var__main_salida;
				return functionReturnValue;
			} catch (Exception ex) {
				ShowError(ex,"__main_encryptit");
				return "";
			}
		}
		
		private string __main_imglimvel30_click () {
			try {
				// Picks the list entry at index 2 of __main_numlimitadorvel.
				__main_numlimitadorvel.SelectedIndex = 2;
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_imglimvel30_click");
				return "";
			}
		}
		
		private string __main_imglimitadorvel_click () {
			try {
				// The player is always replaced, and the old instance is removed from both
				// registries before the new one is added.
				htControls.Remove("__main_fmod1");
				CEnhancedObject.htShemotAzamim.Remove(__main_fmod1);
				__main_fmod1 = new FMOD.FMOD();
				htControls.Add("__main_fmod1",__main_fmod1);
				if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) {
					CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");
				}
				
				// Playback and timer10 start only when nothing is playing. The path is used as
				// typed if that file exists, otherwise it is prefixed with b4pdir.
				if (LCompareEqual(var__main_estoysonando, "false")) {
					var__main_estoysonando = "true";
					__main_timer10.Enabled = true;
					__main_fmod1.Play((System.IO.File.Exists(__main_txtficheroavisolimitador.Text) ? __main_txtficheroavisolimitador.Text : b4pdir + __main_txtficheroavisolimitador.Text));
				};
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__main_imglimitadorvel_click");
				return "";
			}
		}
		
		private string __funciones_left (string var__funciones_str, string var__funciones_n) {
			try {
				// n is parsed as a double and truncated to int, and "" means a count of 0.
				return Other.SubString(var__funciones_str, 0, (int)(((var__funciones_n=="" ? 0 : Convert.ToDouble(var__funciones_n, cul)))));
			} catch (Exception ex) {
				ShowError(ex,"__funciones_left");
				return "";
			}
		}
		
		private string __veralarmas_veralarmasbtncerrar_click () {
			try {
				// Closes the alarm list form.
				__veralarmas_fveralarmas.close();
				return "";
			} catch (Exception ex) {
				ShowError(ex,"__veralarmas_veralarmasbtncerrar_click");
				return "";
			}
		}
		#endregion
		
	}
	
}
