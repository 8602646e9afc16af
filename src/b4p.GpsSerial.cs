/*
 * Polls a GPS receiver on a timer and shows its fix on a form. The same class also holds a routine
 * that saves and applies the serial and scan settings and then reconnects, plus small string and
 * angle helpers. On each tick that finds buffered data, the text goes to the GPS object, and its
 * fields then drive the satellite count, position, heading, speed with an over-limit alert, local
 * date and time, and an hourly chime. Runs of ticks without a fix or without data are counted in
 * shared string fields; enough of them clear satellite state or close the port and offer to
 * reconnect. Numbers are kept as strings and parsed with the shared culture cul before each use.
 */
using System; using System.IO; using System.Collections; using System.Data; using System.Drawing; using System.Windows.Forms;
namespace Dbasic {
	public partial class b4p {
/// <summary>
/// If an exception is raised after errorStep becomes 1, the catch block saves the error and the
/// locals and calls this method again. That second pass takes the recovery branch: it replaces the
/// FMOD player, plays sinGPS.wav from b4pdir and returns without reading any data.
/// </summary>
string __main_timer1_tick1() {
string input,headingFormat,knotsFormat,mphFormat,kmhFormat;
input=headingFormat=knotsFormat=mphFormat=kmhFormat="";
// This stays 0 while the recovery branch runs, so an exception there goes to ShowError instead of
// recursing again.
int errorStep=0;
// Restores the locals in the order the catch block packs them into localVars: input, then the
// heading, knots, mph and km/h formats.
try{if (err__main_timer1_tick1>0) {kmhFormat=localVars[4];mphFormat=localVars[3];knotsFormat=localVars[2];
headingFormat=localVars[1];
input=localVars[0];
// The flag is cleared first so that the next tick runs normally.
if (err__main_timer1_tick1==1) {err__main_timer1_tick1=0;
htControls.Remove("__main_fmod1");
CEnhancedObject.htShemotAzamim.Remove(__main_fmod1);
__main_fmod1 = new FMOD.FMOD();
htControls.Add("__main_fmod1",__main_fmod1);
if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");
__main_fmod1.Play(b4pdir + "\\" + "sinGPS.wav");
__main_hardware.KeepAlive();
return "";}}
errorStep=1;
// Lets pending window messages run before the port is read.
Application.DoEvents();
// All buffered text is handed to __main_gps1, and every field read below is taken from that object
// after this call.
if (__main_serial1.InBufferCount > 0d) { input=__main_serial1.InputString();
__main_gps1.GPSStream(input);
// The panel stays hidden while actgps is "true" or a speed alert is active.
if(LCompareEqual(var__main_actgps, "true")||LCompareEqual(var__main_aviso_activo, "true")){__main_panel1.Visible=false;}
else{__main_panel1.Visible=true;};
// Status "A" counts as a valid fix. It resets the lost-fix counter, and the empty-read counter at
// the end of this branch.
if (__main_gps1.Status == "A") { var__main_actsat = "true";
var__main_heperdidoelsatelite = "0";
// A count above 16, or the text "00", is routed to __main_sin_satelites.
if (double.Parse(__main_gps1.NumberOfSatellites, cul) <= 16d && __main_gps1.NumberOfSatellites != "00") {__main_label1.Text=("" + " Sat. :" + "" + __main_gps1.NumberOfSatellites + "");}
else{__main_sin_satelites();}
// Coordinates are cut to the first 9 and 8 characters of their text, so "-3.703790123" becomes
// "-3.703790".
__main_lat.Text=(Other.SubString(__main_gps1.DecimalLatitude.ToString(cul),0,9));
__main_lon.Text=(Other.SubString(__main_gps1.DecimalLongitude.ToString(cul),0,8));
if (__main_gps1.CourseOverGround == "") {__main_rumbo.Text=("");}
else{headingFormat = "F0".ToLower(cul);
__main_rumbo.Text=(__main_dirrumbo(__main_gps1.CourseOverGround) + double.Parse(__main_gps1.CourseOverGround, cul).ToString(headingFormat, cul));
// The heading graphic turns only when the raw speed is above 3. An empty speed counts as 0.
if ((__main_gps1.SpeedOverGround == "" ? 0d : double.Parse(__main_gps1.SpeedOverGround, cul)) > 3d) { __main_rotate(__main_gps1.CourseOverGround);
}
;
}
;
// With no speed field the label shows 0 and the speed alert flag is cleared.
if (__main_gps1.SpeedOverGround == "") { __main_vel.Text=("0");
var__main_aviso_activo = "false";
}
else{if (LCompareEqual(var__main_tipo_vel, "1")) { kmhFormat = "F0".ToLower(cul);
__main_vel.Text=((double.Parse(__main_gps1.SpeedOverGround, cul) * 1.852d).ToString(kmhFormat, cul));
;
}
else{if (LCompareEqual(var__main_tipo_vel, "2")) { mphFormat = "F0".ToLower(cul);
__main_vel.Text=((double.Parse(__main_gps1.SpeedOverGround, cul) * 1.151d).ToString(mphFormat, cul));
;
}
else{if (LCompareEqual(var__main_tipo_vel, "3")) { knotsFormat = "F0".ToLower(cul);
__main_vel.Text=(double.Parse(__main_gps1.SpeedOverGround, cul).ToString(knotsFormat, cul));
;
};
};
};
// Runs only when a limit is set (not "0") and actgps is "false". The threshold is the limit plus
// that many percent of it, so a limit of 50 with 10 gives 55. The rounded label text is compared,
// so the limit is in the chosen unit. The alert fires only while aviso_activo is "false".
if (!(LCompareEqual(var__main_limitador_vel, "0"))&&LCompareEqual(var__main_actgps, "false")) { if (double.Parse(__main_vel.Text, cul) > (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) + (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) * (var__main_porcentaje_limitador == "" ? 0d : double.Parse(var__main_porcentaje_limitador, cul)) / 100d && LCompareEqual(var__main_aviso_activo, "false")) { var__main_aviso_activo = "true";
__main_panel1.Visible=false;
// Uses the configured sound path if that file exists, otherwise a path built from b4pdir. The
// speed label is then made bold.
Other.Sound(File.Exists(var__main_fichero_aviso_vel) ? var__main_fichero_aviso_vel : Path.Combine(b4pdir, b4pdir + var__main_fichero_aviso_vel));__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main",("Vel")),true,false,false,false);
// ARGB -65536 is opaque red; the reset branch below uses -16777216, which is opaque black.
__main_vel.ForeColor = Color.FromArgb(-65536);
__main_imgsignal.BringToFront();
// Shows the third image of __main_imagelist1, with the limit as its text.
__main_imgsignal.MyBitmap = Other.GetBitmapFromString(__main_imagelist1[2]);
__main_imgsignal.Text = var__main_limitador_vel;
__main_imgsignal.Visible = true;
__main_panel1.Visible=false;
}
else if (!(double.Parse(__main_vel.Text, cul) > (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) + (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) * (var__main_porcentaje_limitador == "" ? 0d : double.Parse(var__main_porcentaje_limitador, cul)) / 100d) || !LCompareEqual(var__main_aviso_activo, "true")) { if (double.Parse(__main_vel.Text, cul) <= (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) + ((var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) + (var__main_limitador_vel == "" ? 0d : double.Parse(var__main_limitador_vel, cul)) * (var__main_porcentaje_limitador == "" ? 0d : double.Parse(var__main_porcentaje_limitador, cul)) / 100d)) {__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main",("Vel")),false,false,false,false);
// Undoes the alert (normal font, black text, flag cleared, sign hidden) so that a later overshoot
// can fire it again.
__main_vel.ForeColor = Color.FromArgb(-16777216);
var__main_aviso_activo = "false";
__main_imgsignal.Visible = false;
};
};
};
};
// The date field is split into three two-character pieces joined by slashes, so "123456" shows as
// "12/34/56".
if (__main_gps1.UTCDate != "") { __main_fecha.Text=(Other.SubString(__main_gps1.UTCDate,0,2) + "/" + Other.SubString(__main_gps1.UTCDate,2,2) + "/" + Other.SubString(__main_gps1.UTCDate,4,2) + "");
// The local hour is the first two characters of UTCTime plus the huso offset, wrapped by 24. Hour
// 23 with offset 3 gives "2", and hour 1 with offset -3 gives "22". The hour is not zero-padded,
// and it is only worked out when a date is present.
if (double.Parse(Other.SubString(__main_gps1.UTCTime,0,2), cul) + (var__main_huso == "" ? 0d : double.Parse(var__main_huso, cul)) > 24d) { __main_hora.Text=((double.Parse(Other.SubString(__main_gps1.UTCTime,0,2), cul) + (var__main_huso == "" ? 0d : double.Parse(var__main_huso, cul)) - 24d).ToString(cul));
}
else if (double.Parse(Other.SubString(__main_gps1.UTCTime,0,2), cul) + (var__main_huso == "" ? 0d : double.Parse(var__main_huso, cul)) < 0d) { __main_hora.Text=((double.Parse(Other.SubString(__main_gps1.UTCTime,0,2), cul) + (var__main_huso == "" ? 0d : double.Parse(var__main_huso, cul)) + 24d).ToString(cul));
}
else{__main_hora.Text=((double.Parse(Other.SubString(__main_gps1.UTCTime,0,2), cul) + (var__main_huso == "" ? 0d : double.Parse(var__main_huso, cul))).ToString(cul));
;
};
// A sum of exactly 24, such as 22 + 2, is not caught by the wrap above, so it is set to "00" here.
if (__main_hora.Text == "24") {__main_hora.Text=("00");};
;
}
;
// Minutes and seconds are added to whatever hour text is on the label, even if the hour was not
// refreshed on this tick.
if (__main_gps1.UTCTime != "") { __main_hora.Text=(__main_hora.Text + ":" + Other.SubString(__main_gps1.UTCTime,2,2) + ":" + Other.SubString(__main_gps1.UTCTime,4,2) + "");
}
;
// The chime plays at minute 00, second 00 when aviso_hora is "1". avisado_hora stops it repeating
// within that second and is cleared during minute 01, ready for the next hour.
if (Other.SubString(__main_gps1.UTCTime,2,2) == "00" && Other.SubString(__main_gps1.UTCTime,4,2) == "00" && LCompareEqual(var__main_aviso_hora, "1")) { if (LCompareEqual(var__main_avisado_hora, "false")) { Other.Sound(Path.Combine(b4pdir, b4pdir + var__main_fichero_aviso_hora));
var__main_avisado_hora = "true";
};
}
else if (Other.SubString(__main_gps1.UTCTime,2,2) == "01" && LCompareEqual(var__main_aviso_hora, "1")) { var__main_avisado_hora = "false";
}
;
// Only a valid fix resets the empty-read counter; readings without a fix leave it as it is.
var__main_lecturasvacias = "0";
}
else{var__main_heperdidoelsatelite = ((var__main_heperdidoelsatelite == "" ? 0d : double.Parse(var__main_heperdidoelsatelite, cul)) + 1d).ToString(cul);
// Fix loss takes effect on the third reading in a row without status "A" (counter above 2). It
// happens only once, because actsat is then set to "false".
if (LCompareEqual(var__main_actsat, "true")) { if ((var__main_heperdidoelsatelite == "" ? 0d : double.Parse(var__main_heperdidoelsatelite, cul)) > 2d) { __main_sin_satelites();
// If a sound is marked as playing, the player is replaced and then stopped.
if (LCompareEqual(var__main_estoysonando, "true")) { var__main_estoysonando = "false";
htControls.Remove("__main_fmod1");
__main_fmod1 = new FMOD.FMOD();
htControls.Add("__main_fmod1",__main_fmod1);
if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");
__main_fmod1.Play("");
__main_fmod1.Stop1();
}
;
var__main_actsat = "false";
// Empties __main_temp's table and commits the emptied state.
__main_temp.dataTable.Clear();
__main_temp.dataTable.AcceptChanges();
};
}
;
};
}
else{var__main_lecturasvacias = ((var__main_lecturasvacias == "" ? 0d : double.Parse(var__main_lecturasvacias, cul)) + 1d).ToString(cul);
// After five ticks with an empty buffer, counted since the last valid fix, polling stops. The
// timer is disabled, the port is closed and the parser buffer is emptied before the user is asked
// to reconnect.
if ((var__main_lecturasvacias == "" ? 0d : double.Parse(var__main_lecturasvacias, cul)) >= 5d) { var__main_lecturasvacias = "0";
__main_timer1.Enabled = false;
__main_serial1.PortOpen = false;
__main_label1.Text=("Sin conexión!");
__main_gps1.GPSBuffer = "";
if (MessageBox.Show("GPS se desconectó.\r\n¿Desea reconectar?","",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes) { __main_mnuconnect_click();
}
;
}
;
};
// Reached on every normal exit of the handler; the recovery branch makes the same call.
__main_hardware.KeepAlive();
return "";
}catch(Exception _ex){
// An exception raised before errorStep is set goes straight to ShowError.
if(errorStep>0){lastError=_ex;err__main_timer1_tick1=errorStep;
localVars=new string[]{input,headingFormat,knotsFormat,mphFormat,kmhFormat};
return __main_timer1_tick1();
}ShowError(_ex, "__main_timer1_tick1");
}
return "";
}
/// <summary>
/// Removes trailing space characters only, not tabs or other whitespace, by scanning back from the
/// end. The index is held as text in var__main_n and parsed again at each step.
/// </summary>
string __main_rtrim(string var__main_str) {
string var__main_n;
var__main_n="";
try{
var__main_n = var__main_str.Length.ToString(cul);
double var__main_i;
// The loop stops at the last non-space index, or at -1 for an empty or all-space string. For "ab
// " the index goes 3, 2, 1 and stops at 'b'.
do{
var__main_i = (var__main_n == "" ? 0d : double.Parse(var__main_n, cul)) - 1d;
var__main_n=(var__main_i.ToString(cul));
} while((var__main_n == "" ? 0d : double.Parse(var__main_n, cul)) >= 0d && (new String(var__main_str[(int)(var__main_n == "" ? 0d : double.Parse(var__main_n, cul))], 1) == " "));
// Keeps index + 1 characters: "ab" for the example above, "" for -1.
return Other.SubString(var__main_str,0,(int)((var__main_n == "" ? 0d : double.Parse(var__main_n, cul)) + 1d));
;
}catch(Exception _ex){
ShowError(_ex, "__main_rtrim");
}
return "";
}
/// <summary>
/// Saves the GPS settings typed in the form to row ID=1 of table GPS and applies them. It then
/// clears the position fields, reconnects and enables timer2.
/// </summary>
string __main_fgps_close() {
try{
htControls.Remove("__main_qryconfig");
__main_qryconfig = new B4PSQL.Command("", __main_dbconfig.Value);
htControls.Add("__main_qryconfig",__main_qryconfig);
if (!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig))
CEnhancedObject.htShemotAzamim.Add(__main_qryconfig,"__main_qryconfig");
__main_qryconfig.CommandText = ("UPDATE GPS ");
// Single quotes in text values are doubled. The numeric boxes go through double.Parse, so a
// non-numeric entry throws before the UPDATE runs and ends in ShowError.
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + "SET PUERTO ='" + __main_txtpuerto.Text.Replace("'", "''") + "', BAUDIOS=" + double.Parse(__main_txtbaudios.Text, cul).ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", BITS=" + double.Parse(__main_txtbits.Text, cul).ToString(cul) + ", STOPBITS=" + double.Parse(__main_txtstopbits.Text, cul).ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", PARIDAD='" + __main_txtparidad.Text.Replace("'", "''") + "' ");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", FILTRO1_ESCANEO=" + __main_numgpsangulolow.Value.ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", FILTRO2_ESCANEO=" + __main_numgpsangulohigh.Value.ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", LARGO_ESCANEO=" + __main_numgpslargo.Value.ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", ANCHO_ESCANEO=" + __main_numgpsancho.Value.ToString(cul) + "");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + ", AUTOSPEED='" + (var__main_autospeed == null ? "" : var__main_autospeed.Replace("'", "''")) + "'");
__main_qryconfig.CommandText=(__main_qryconfig.CommandText + " WHERE ID=1");
// EndTransaction sits in finally so the transaction is closed even if the UPDATE throws; the
// exception still reaches the outer catch.
__main_dbconfig.BeginTransaction();
try{
__main_qryconfig.ExecuteNonQuery();
}finally{
__main_dbconfig.EndTransaction();
}
// For an external receiver the port is closed before its settings change; otherwise __main_gpsdrv
// is opened instead.
if (LCompareEqual(var__main_gpsexterno, "true")) { if (__main_serial1.PortOpen.ToString(cul).ToLower(cul) == "true") { __main_serial1.PortOpen = false;
}
;
var__main_puerto = __main_txtpuerto.Text;
// The port box must hold a number, because it is parsed into CommPort.
__main_serial1.CommPort = (int)double.Parse(__main_txtpuerto.Text, cul);
__main_serial1.BitRate = (int)(double.Parse(__main_txtbaudios.Text, cul));
__main_serial1.DataBits = (int)(double.Parse(__main_txtbits.Text, cul));
__main_serial1.StopBits = (float)(double.Parse(__main_txtstopbits.Text, cul));
__main_serial1.Parity=(__main_txtparidad.Text);
}
else{__main_gpsdrv.Open();
};
var__main_largo_escaneo = __main_numgpslargo.Value.ToString(cul);
var__main_ancho_escaneo = __main_numgpsancho.Value.ToString(cul);
__main_rumbo.Text=("");
__main_lat.Text=("");
__main_lon.Text=("");
__main_fecha.Text=("");
__main_hora.Text=("");
// Reconnects using the new settings, and only then enables timer2.
__main_mnuconnect_click();
__main_timer2.Enabled = true;
return "";
}catch(Exception _ex){
ShowError(_ex, "__main_fgps_close");
}
return "";
}
/// <summary>
/// Returns the last n characters, with n given as text. "abcdef" with "2" starts at index 4 and
/// gives "ef". An empty n counts as 0.
/// </summary>
string __main_right(string var__main_str, string var__main_n) {
try{
return Other.SubString(var__main_str,(int)(var__main_str.Length - (var__main_n == "" ? 0d : double.Parse(var__main_n, cul))),(int)(var__main_n == "" ? 0d : double.Parse(var__main_n, cul)));
;
}catch(Exception _ex){
ShowError(_ex, "__main_right");
}
return "";
}
/// <summary>
/// Adds π/2 to the angle, reduces it with __main_mod1 using 2π as the modulus, then subtracts π/2
/// again. Values pass between the steps as cul strings, and an empty input counts as 0.
/// </summary>
string __main_modlat(string var__main_x) {
string var__main_y;
var__main_y="";
try{
var__main_y = __main_mod1(((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) + Math.PI / 2).ToString(cul),(2 * Math.PI).ToString(cul));
var__main_y=(((var__main_y == "" ? 0d : double.Parse(var__main_y, cul)) - Math.PI / 2).ToString(cul));
return var__main_y;
;
}catch(Exception _ex){
ShowError(_ex, "__main_modlat");
}
return "";
}
}
}
