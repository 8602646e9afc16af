/*
 * Partial class methods for a Windows CE GPS form. They project a destination point from a start
 * position, distance and bearing, and handle the connect, menu and timer events for either a
 * serial GPS or a GPS driver. They also load the speed-limiter settings from a SQL table and
 * provide small string and number helpers. Every numeric value is held as a string, parsed with
 * `cul`, and an empty string is read as 0. Most methods return "" and pass any exception to
 * ShowError.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsCE.Forms;

namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Takes a start latitude and longitude in degrees, a distance and a bearing in degrees,
		/// and writes the destination in degrees to var__main_templat and var__main_templon. It
		/// always returns "". If an exception is passed to ShowError before those assignments, the
		/// two fields keep their old values.
		/// </summary>
		private string __main_buscar_coordenada(string var__main_lat1, string var__main_lon1, string var__main_dst, string var__main_rbo) {
			string lonOrig = ""; 
			string sinAz = ""; 
			string sigma = ""; 
			string c2a = ""; 
			string lat2 = ""; 
			string su = ""; 
			string tu = ""; 
			string oneMinusF = ""; 
			string dTerm = ""; 
			string eTerm = ""; 
			string sy = ""; 
			string flattening = ""; 
			string cu = ""; 
			string radius = ""; 
			string sa = ""; 
			string baz = ""; 
			string lon2 = ""; 
			string cTerm = ""; 
			string cosAz = ""; 
			string cy = ""; 
			string cz = ""; 
			string latOrig = ""; 
			string xTerm = ""; 
			string eps = ""; 
			try{
				// Convergence tolerance for the sigma loop below.
				eps="5E-11";
				radius="0";
				dTerm="0";
				su="0";
				lat2="0";
				lon2="0";
				// The signed inputs are kept because the radian conversions below drop the signs,
				// which are restored near the end.
				latOrig=var__main_lat1;
				lonOrig=var__main_lon1;
				// When the longitude is positive, the bearing is rotated by half a turn: 90
				// becomes 270 and 200 becomes 20.
				if((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1, cul)) > 0) {
					if((var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul)) <= 180) {
						var__main_rbo=((var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul)) + 180).ToString(cul);
					}
					else {
						var__main_rbo=((var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul)) - 180).ToString(cul);
					}
				}
				// Stores the latitude's magnitude in radians, so both -45 and 45 give 0.7854.
				if((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1, cul)) >= 0) {
					var__main_lat1=((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1, cul)) / 180 * Math.PI).ToString(cul);
				}
				else {
					var__main_lat1=(0 - (var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1, cul)) / 180 * Math.PI).ToString(cul);
				}
				// A positive longitude becomes negative radians and a negative one stays negative,
				// so both 3 and -3 give -0.05236.
				if((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1, cul)) >= 0) {
					var__main_lon1=(0 - (var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1, cul)) / 180 * Math.PI).ToString(cul);
				}
				else {
					var__main_lon1=((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1, cul)) / 180 * Math.PI).ToString(cul);
				}
				bool breakFlag_0 = false;
				string breakTarget_0 = var__main_tipo_vel;
					
				// Switch on var__main_tipo_vel: "1" divides the distance by 1.852, "2" divides it
				// by 1.151, and any other non-empty value leaves it unchanged. An empty value is
				// replaced by "0" and tested once more, which also leaves the distance unchanged.
				while(true) {
					if(breakTarget_0 == "1") {
						var__main_dst=((var__main_dst == "" ? 0 : double.Parse(var__main_dst, cul)) / 1.852).ToString(cul);
						breakFlag_0 = true;
					}
					else if(breakTarget_0 == "2") {
						var__main_dst=((var__main_dst == "" ? 0 : double.Parse(var__main_dst, cul)) / 1.151).ToString(cul);
						breakFlag_0 = true;
					}
					if (breakFlag_0 || breakTarget_0 != "") 
						break;
					breakTarget_0 = "0";
				}
				var__main_rbo=((var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul)) * Math.PI / 180).ToString(cul);
				radius="3443.91846652268";
				// flattening is 1/298.257222101 and oneMinusF is 1 minus that value. Both are
				// reused throughout the series terms.
				flattening=(1 / 298.257222101).ToString(cul);
				oneMinusF=(1 - (flattening == "" ? 0 : double.Parse(flattening, cul))).ToString(cul);
				// tu is (1−f)·tan(start latitude). cu and su, computed below, are the cosine and
				// sine of the angle whose tangent is tu.
				tu=((oneMinusF == "" ? 0 : double.Parse(oneMinusF, cul)) * System.Math.Tan(var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1, cul))).ToString(cul);
				sinAz=(System.Math.Sin(var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul))).ToString(cul);
				cosAz=(System.Math.Cos(var__main_rbo == "" ? 0 : double.Parse(var__main_rbo, cul))).ToString(cul);
				// LCompareEqual decides the zero case. When it matches, baz is 0 and __main_atan2
				// is not called.
				if(LCompareEqual(cosAz, "0")) {
					baz="0";
				}
				else {
					baz=__main_atan2(tu, cosAz);
					baz=(2 * (baz == "" ? 0 : double.Parse(baz, cul))).ToString(cul);
				}
				// cos(atan t) = 1/√(1+t²). For example, tu = 1 gives cu ≈ 0.7071 and su ≈ 0.7071.
				cu=(1 / System.Math.Sqrt(1 + (tu == "" ? 0 : double.Parse(tu, cul)) * (tu == "" ? 0 : double.Parse(tu, cul)))).ToString(cul);
				su=((tu == "" ? 0 : double.Parse(tu, cul)) * (cu == "" ? 0 : double.Parse(cu, cul))).ToString(cul);
				sa=((cu == "" ? 0 : double.Parse(cu, cul)) * (sinAz == "" ? 0 : double.Parse(sinAz, cul))).ToString(cul);
				c2a=(1 - (sa == "" ? 0 : double.Parse(sa, cul)) * (sa == "" ? 0 : double.Parse(sa, cul))).ToString(cul);
				// xTerm, cTerm and dTerm are series coefficients built from c2a and (1−f). dTerm
				// must be final before tu and the loop use it.
				xTerm=(1 + System.Math.Sqrt(1 + (c2a == "" ? 0 : double.Parse(c2a, cul)) * (1 / ((oneMinusF == "" ? 0 : double.Parse(oneMinusF, cul)) * (oneMinusF == "" ? 0 : double.Parse(oneMinusF, cul))) - 1))).ToString(cul);
				xTerm=(((xTerm == "" ? 0 : double.Parse(xTerm, cul)) - 2) / (xTerm == "" ? 0 : double.Parse(xTerm, cul))).ToString(cul);
				cTerm=(1 - (xTerm == "" ? 0 : double.Parse(xTerm, cul))).ToString(cul);
				cTerm=(((xTerm == "" ? 0 : double.Parse(xTerm, cul)) * (xTerm == "" ? 0 : double.Parse(xTerm, cul)) / 4 + 1) / (cTerm == "" ? 0 : double.Parse(cTerm, cul))).ToString(cul);
				dTerm=((0.375 * (xTerm == "" ? 0 : double.Parse(xTerm, cul)) * (xTerm == "" ? 0 : double.Parse(xTerm, cul)) - 1) * (xTerm == "" ? 0 : double.Parse(xTerm, cul))).ToString(cul);
				// tu is reused as the first sigma estimate: the distance over (1−f)·radius·cTerm.
				// It is also the constant term added on each pass of the loop.
				tu=((var__main_dst == "" ? 0 : double.Parse(var__main_dst, cul)) / ((oneMinusF == "" ? 0 : double.Parse(oneMinusF, cul)) * (radius == "" ? 0 : double.Parse(radius, cul)) * (cTerm == "" ? 0 : double.Parse(cTerm, cul)))).ToString(cul);
				sigma=tu;
				// Setting cTerm to sigma+1 makes the first difference 1, which is above eps, so
				// the loop body runs at least once. sy, cy, cz and eTerm used after the loop
				// therefore always come from a completed pass.
				cTerm=((sigma == "" ? 0 : double.Parse(sigma, cul)) + 1).ToString(cul);
				// Each pass saves the previous sigma in cTerm and recomputes sigma. The loop ends
				// when two successive values differ by no more than eps.
				while(System.Math.Abs((sigma == "" ? 0 : double.Parse(sigma, cul)) - (cTerm == "" ? 0 : double.Parse(cTerm, cul))) > (eps == "" ? 0 : double.Parse(eps, cul))) {
					sy=(System.Math.Sin(sigma == "" ? 0 : double.Parse(sigma, cul))).ToString(cul);
					cy=(System.Math.Cos(sigma == "" ? 0 : double.Parse(sigma, cul))).ToString(cul);
					cz=(System.Math.Cos((baz == "" ? 0 : double.Parse(baz, cul)) + (sigma == "" ? 0 : double.Parse(sigma, cul)))).ToString(cul);
					eTerm=(2 * (cz == "" ? 0 : double.Parse(cz, cul)) * (cz == "" ? 0 : double.Parse(cz, cul)) - 1).ToString(cul);
					cTerm=sigma;
					xTerm=((eTerm == "" ? 0 : double.Parse(eTerm, cul)) * (cy == "" ? 0 : double.Parse(cy, cul))).ToString(cul);
					// sigma briefly holds 2·eTerm−1, which the next line reads before overwriting
					// sigma with the new estimate.
					sigma=((eTerm == "" ? 0 : double.Parse(eTerm, cul)) + (eTerm == "" ? 0 : double.Parse(eTerm, cul)) - 1).ToString(cul);
					sigma=(((((sy == "" ? 0 : double.Parse(sy, cul)) * (sy == "" ? 0 : double.Parse(sy, cul)) * 4 - 3) * (sigma == "" ? 0 : double.Parse(sigma, cul)) * (cz == "" ? 0 : double.Parse(cz, cul)) * (dTerm == "" ? 0 : double.Parse(dTerm, cul)) / 6 + (xTerm == "" ? 0 : double.Parse(xTerm, cul))) * (dTerm == "" ? 0 : double.Parse(dTerm, cul)) / 4 - (cz == "" ? 0 : double.Parse(cz, cul))) * (sy == "" ? 0 : double.Parse(sy, cul)) * (dTerm == "" ? 0 : double.Parse(dTerm, cul)) + (tu == "" ? 0 : double.Parse(tu, cul))).ToString(cul);
				}
				// baz is reused for cu·cy·cosAz − su·sy. Together with sa it forms the denominator
				// of the destination latitude.
				baz=((cu == "" ? 0 : double.Parse(cu, cul)) * (cy == "" ? 0 : double.Parse(cy, cul)) * (cosAz == "" ? 0 : double.Parse(cosAz, cul)) - (su == "" ? 0 : double.Parse(su, cul)) * (sy == "" ? 0 : double.Parse(sy, cul))).ToString(cul);
				cTerm=((oneMinusF == "" ? 0 : double.Parse(oneMinusF, cul)) * System.Math.Sqrt((sa == "" ? 0 : double.Parse(sa, cul)) * (sa == "" ? 0 : double.Parse(sa, cul)) + (baz == "" ? 0 : double.Parse(baz, cul)) * (baz == "" ? 0 : double.Parse(baz, cul)))).ToString(cul);
				dTerm=((su == "" ? 0 : double.Parse(su, cul)) * (cy == "" ? 0 : double.Parse(cy, cul)) + (cu == "" ? 0 : double.Parse(cu, cul)) * (sy == "" ? 0 : double.Parse(sy, cul)) * (cosAz == "" ? 0 : double.Parse(cosAz, cul))).ToString(cul);
				// The latitude comes from __main_atan2 and is then passed through __main_modlat.
				lat2=__main_atan2(dTerm, cTerm);
				lat2=__main_modlat(lat2);
				// The longitude offset is minus atan2(sy·sinAz, cu·cy − su·sy·cosAz).
				cTerm=((cu == "" ? 0 : double.Parse(cu, cul)) * (cy == "" ? 0 : double.Parse(cy, cul)) - (su == "" ? 0 : double.Parse(su, cul)) * (sy == "" ? 0 : double.Parse(sy, cul)) * (cosAz == "" ? 0 : double.Parse(cosAz, cul))).ToString(cul);
				xTerm=__main_atan2(((sy == "" ? 0 : double.Parse(sy, cul)) * (sinAz == "" ? 0 : double.Parse(sinAz, cul))).ToString(cul), cTerm);
				xTerm=((xTerm == "" ? 0 : double.Parse(xTerm, cul)) * -1).ToString(cul);
				// cTerm becomes a new correction coefficient from c2a and f. dTerm then weights it
				// with the final loop values, and the sum is passed through __main_modlon.
				cTerm=(((0 - 3 * (c2a == "" ? 0 : double.Parse(c2a, cul)) + 4) * (flattening == "" ? 0 : double.Parse(flattening, cul)) + 4) * (c2a == "" ? 0 : double.Parse(c2a, cul)) * (flattening == "" ? 0 : double.Parse(flattening, cul)) / 16).ToString(cul);
				dTerm=((((eTerm == "" ? 0 : double.Parse(eTerm, cul)) * (cy == "" ? 0 : double.Parse(cy, cul)) * (cTerm == "" ? 0 : double.Parse(cTerm, cul)) + (cz == "" ? 0 : double.Parse(cz, cul))) * (sy == "" ? 0 : double.Parse(sy, cul)) * (cTerm == "" ? 0 : double.Parse(cTerm, cul)) + (sigma == "" ? 0 : double.Parse(sigma, cul))) * (sa == "" ? 0 : double.Parse(sa, cul))).ToString(cul);
				lon2=__main_modlon(((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1, cul)) + (xTerm == "" ? 0 : double.Parse(xTerm, cul)) - (1 - (cTerm == "" ? 0 : double.Parse(cTerm, cul))) * (dTerm == "" ? 0 : double.Parse(dTerm, cul)) * (flattening == "" ? 0 : double.Parse(flattening, cul))).ToString(cul));
				// Restores the signs that the earlier radian conversions dropped, using the saved
				// degree inputs.
				if((latOrig == "" ? 0 : double.Parse(latOrig, cul)) < 0) {
					lat2=((lat2 == "" ? 0 : double.Parse(lat2, cul)) * -1).ToString(cul);
				}
				else {
					lat2=((lat2 == "" ? 0 : double.Parse(lat2, cul)) * 1).ToString(cul);
				}
				if((lonOrig == "" ? 0 : double.Parse(lonOrig, cul)) < 0) {
					lon2=((lon2 == "" ? 0 : double.Parse(lon2, cul)) * -1).ToString(cul);
				}
				else {
					lon2=((lon2 == "" ? 0 : double.Parse(lon2, cul)) * 1).ToString(cul);
				}
				// 57.29577951308238 is 180/π, so this converts radians to degrees. The longitude
				// is also negated.
				var__main_templat=((lat2 == "" ? 0 : double.Parse(lat2, cul)) * 57.29577951308238).ToString(cul);
				var__main_templon=((lon2 == "" ? 0 : double.Parse(lon2, cul)) * 57.29577951308238 * -1).ToString(cul);
				// Wraps the longitude into range: 190 becomes -170.
				if((var__main_templon == "" ? 0 : double.Parse(var__main_templon, cul)) > 180) {
					var__main_templon=((var__main_templon == "" ? 0 : double.Parse(var__main_templon, cul)) - 360).ToString(cul);
				}
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_buscar_coordenada");
				return ""; 
			}
		}
		/// <summary>
		/// When var__main_modourgencia is "true", the menu item does nothing. Otherwise it closes
		/// the __main_fpral form.
		/// </summary>
		private string __main_mnu_click() {
			try {
				if(LCompareEqual(var__main_modourgencia, "true")) {
					return "";
				}
				__main_fpral.close();
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnu_click");
				return ""; 
			}
		}
		/// <summary>
		/// With an external GPS, the tick goes to __main_timer1_tick1. Otherwise it polls the
		/// driver and calls __main_timer1_tick2 only when GetGpsData(6000) returns something whose
		/// lowercase text is "true".
		/// </summary>
		private string __main_timer1_tick() {
			try {
				if(LCompareEqual(var__main_gpsexterno, "true")) {
					__main_timer1_tick1();
				}
				else {
					__main_gpsdrv.GetDeviceData();
					if((__main_gpsdrv.GetGpsData(6000)).ToString(cul).ToLower(cul) == ("true")) {
						__main_timer1_tick2();
					}
				}
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_timer1_tick");
				return ""; 
			}
		}
		/// <summary>
		/// Right-trims first, then left-trims. A failure in either helper is reported here and
		/// gives "".
		/// </summary>
		private string __funciones_trim(string var__funciones_str) {
			try {
				return __funciones_ltrim(__funciones_rtrim(var__funciones_str));
			}
			catch(Exception ex)
			{
				ShowError(ex, "__funciones_trim");
				return ""; 
			}
		}
		/// <summary>
		/// Seeds the average speed from the current speed text with a sample count of "1". It
		/// right-aligns both speed labels before enabling timer5.
		/// </summary>
		private string __main_ftccgps_show() {
			try {
				var__main_vmedia=__main_vel.Text;
				var__main_tmedia="1";
				__main_formlib.TextAlignment(CEnhancedObject.GetControlStringOrRef("main", "LblTCCGpsVelActual"), (int)(double)__main_formlib.alRight);
				__main_formlib.TextAlignment(CEnhancedObject.GetControlStringOrRef("main", "LblTCCGpsVMedia"), (int)(double)__main_formlib.alRight);
				__main_timer5.Enabled = true;
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_ftccgps_show");
				return ""; 
			}
		}
		/// <summary>
		/// The limiter form is shown first so that focus lands on its speed list.
		/// </summary>
		private string __main_mnulimitador_click() {
			try {
				__main_flimitador.show();
				__main_numlimitadorvel.Focus();
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnulimitador_click");
				return ""; 
			}
		}
		/// <summary>
		/// Counts the label's number down by one on each tick. Text that does not parse makes
		/// ShowError handle the tick.
		/// </summary>
		private string __main_timer4_tick() {
			try {
				Application.DoEvents();
				__main_lbltcsgpshoraentrada.Text=(double.Parse(__main_lbltcsgpshoraentrada.Text, cul) - 1).ToString(cul);
				// The match is on exact text, so only the tick that produces "30" starts the
				// looping fintramo.mp3.
				if(__main_lbltcsgpshoraentrada.Text == ("30")) {
					var__main_estoysonando=("true");
					// The player is replaced by removing its key, creating a new instance, adding
					// the key back and registering the name once. Removing the key first means the
					// Add never meets an existing key.
					htControls.Remove("__main_fmod1");
					__main_fmod1=new FMOD.FMOD();
					htControls.Add("__main_fmod1", __main_fmod1);
					if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
					__main_fmod1.PlayLoop(b4pdir + "\\fintramo.mp3");
				}
				else if(__main_lbltcsgpshoraentrada.Text == ("0")) {
					htControls.Remove("__main_fmod1");
					__main_fmod1=new FMOD.FMOD();
					htControls.Add("__main_fmod1", __main_fmod1);
					if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
					__main_fmod1.Play("");
					__main_fmod1.Stop1();
					var__main_estoysonando=("false");
					if(LCompareEqual(var__main_estoysonando, "false")) {
						var__main_estoysonando=("true");
						__main_timer10.Enabled = true;
						__main_fmod1.Play(b4pdir + "\\4.wav");
					}
					__main_lbltcsgpshoraentrada.ForeColor = Color.FromArgb(-16743936);
					__main_ftcsingps.close();
				}
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_timer4_tick");
				return ""; 
			}
		}
		/// <summary>
		/// Fills the limiter form from row ID=1 of LIMITADOR. Column 1 selects the speed, column 3
		/// selects the percentage and column 2 is the warning file text. The reader is closed at
		/// the end.
		/// </summary>
		private string __main_flimitador_show() {
			string idx = "";
			try {
				__main_imgbuttonlimitador.MyBitmap = Other.GetBitmapFromString(__main_imagelist1[0]);
				__main_imglimitadorvel.MyBitmap = Other.GetBitmapFromString(__main_imagelist1[1]);
				// The command and reader are recreated each time the form is shown, and their
				// names are re-registered in htControls and htShemotAzamim.
				htControls.Remove("__main_qryconfig");
				__main_qryconfig=new B4PSQL.Command("", __main_dbconfig.Value);
				htControls.Add("__main_qryconfig", __main_qryconfig);
				if(!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig)) CEnhancedObject.htShemotAzamim.Add(__main_qryconfig, "__main_qryconfig");
				__main_qryconfig.CommandText=("SELECT * FROM LIMITADOR WHERE ID=1");
				htControls.Remove("__main_dsconfig");
				__main_dsconfig=new B4PSQL.DataReader();
				htControls.Add("__main_dsconfig", __main_dsconfig);
				if(!CEnhancedObject.htShemotAzamim.Contains(__main_dsconfig)) CEnhancedObject.htShemotAzamim.Add(__main_dsconfig, "__main_dsconfig");
				__main_dsconfig.Value=__main_qryconfig.ExecuteReader();
				idx="0";
				{ double _incr=1, _to=__main_numlimitadorvel.Items.Count - 1;
					for(idx = (double.Parse(idx, cul)).ToString(cul) ; (_incr > 0 && (idx == "" ? 0 : double.Parse(idx, cul))<=_to) || (_incr < 0 && (idx == "" ? 0 : double.Parse(idx, cul))>=_to) ; idx = ((idx == "" ? 0 : double.Parse(idx, cul)) + _incr).ToString(cul))
					{
						if(__main_numlimitadorvel.Items[(int)(idx == "" ? 0 : double.Parse(idx, cul))].ToString() == __main_dsconfig.GetValue(1)) {
							__main_numlimitadorvel.SelectedIndex = (int)(idx == "" ? 0 : double.Parse(idx, cul));
							break;
						}
					}
				}
				bool breakFlag_0 = false;
				// Maps the percentage "0", "5", "10" or "15" to combo indexes 0 to 3. An empty
				// value is treated as "0". Any other value leaves the selection unchanged.
				string breakTarget_0 = __main_dsconfig.GetValue(3);
					
				while(true) {
					if(breakTarget_0 == "0") {
						__main_comboconfiglimitadorporcentaje.SelectedIndex = 0;
						breakFlag_0 = true;
					}
					else if(breakTarget_0 == "5") {
						__main_comboconfiglimitadorporcentaje.SelectedIndex = 1;
						breakFlag_0 = true;
					}
					else if(breakTarget_0 == "10") {
						__main_comboconfiglimitadorporcentaje.SelectedIndex = 2;
						breakFlag_0 = true;
					}
					else if(breakTarget_0 == "15") {
						__main_comboconfiglimitadorporcentaje.SelectedIndex = 3;
						breakFlag_0 = true;
					}
					if (breakFlag_0 || breakTarget_0 != "") 
						break;
					breakTarget_0 = "0";
				}
				__main_imglimvel30.MyBitmap = Other.GetBitmapFromString(__main_imagelist1[2]);
				// Limiter images 40 to 90 each get a new Bitmap copied from the one loaded for 30.
				__main_imglimvel40.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_imglimvel30.MyBitmap));
				__main_imglimvel50.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_imglimvel30.MyBitmap));
				__main_imglimvel70.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_imglimvel30.MyBitmap));
				__main_imglimvel80.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_imglimvel30.MyBitmap));
				__main_imglimvel90.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_imglimvel30.MyBitmap));
				__main_txtficheroavisolimitador.Text=__main_dsconfig.GetValue(2);
				__main_dsconfig.Close();
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_flimitador_show");
				return ""; 
			}
		}
		/// <summary>
		/// The err flag drives a single recovery pass. An exception after err=1 stores the error,
		/// sets err__main_mnuconnect_click to 1 and calls the method again. That call clears the
		/// flag and only shows the port error text.
		/// </summary>
		private string __main_mnuconnect_click() {
			int err = 0;
			try {
				if(err__main_mnuconnect_click > 0 && err__main_mnuconnect_click == 1) {
					err__main_mnuconnect_click=0;
				}
				else {
					err=1;
					if(LCompareEqual(var__main_gpsexterno, "true")) {
						// An already open serial port is closed first so that it can be opened
						// again.
						if(__main_serial1.PortOpen.ToString(cul).ToLower(cul) == ("true")) {
							__main_serial1.PortOpen = false;
						}
						__main_label1.Text=("Intentando conectar...");
						__main_label1.Visible = true;
						__main_serial1.PortOpen = true;
						__main_label1.Text=("Puerto serie abierto.");
						__main_timer1.Enabled = true;
						htControls.Remove("__main_fmod1");
						__main_fmod1=new FMOD.FMOD();
						htControls.Add("__main_fmod1", __main_fmod1);
						if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
						__main_fmod1.Play(b4pdir + "\\conGPS.wav");
					}
					else {
						__main_label1.Text=("Intentando conectar...");
						__main_label1.Visible = true;
						__main_label1.Refresh();
						__main_gpsdrv.Open();
						// The driver's Opened state selects the label text. Either way, timer1 is
						// enabled and conGPS.wav is played.
						if(__main_gpsdrv.Opened.ToString(cul).ToLower(cul) == ("true")) {
							__main_label1.Text=("Puerto GPS abierto.");
						}
						else {
							__main_label1.Text=("Error al abrir GPS Driver " + var__main_puerto);
						}
						__main_timer1.Enabled = true;
						htControls.Remove("__main_fmod1");
						__main_fmod1=new FMOD.FMOD();
						htControls.Add("__main_fmod1", __main_fmod1);
						if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
						__main_fmod1.Play(b4pdir + "\\conGPS.wav");
					}
					return "";
				}
				__main_label1.Text=("Error al abrir el puerto " + var__main_puerto);
				return "";
			}
			catch(Exception ex)
			{
				if(err > 0) { 
					lastError = ex;
					err__main_mnuconnect_click=err;
					localVars = new string[0];
					return __main_mnuconnect_click();
				}
				ShowError(ex, "__main_mnuconnect_click");
				return ""; 
			}
		}
		/// <summary>
		/// Asks Other.SubString for n characters starting at Length−n. For example, "ABCDE" with n
		/// "2" starts at 3 and asks for 2 characters.
		/// </summary>
		private string __funciones_right(string var__funciones_str, string var__funciones_n) {
			try {
				return Other.SubString(var__funciones_str, (int)(var__funciones_str.Length - (var__funciones_n == "" ? 0 : double.Parse(var__funciones_n, cul))), (int)(var__funciones_n == "" ? 0 : double.Parse(var__funciones_n, cul)));
			}
			catch(Exception ex)
			{
				ShowError(ex, "__funciones_right");
				return ""; 
			}
		}
		/// <summary>
		/// Turns a hex string into bytes, two characters per byte, and decrypts them with a key
		/// string of var__main_ed·3+15. For example, ed "2" gives the key "21". The decrypted bytes
		/// are then turned back into text.
		/// </summary>
		private string __main_decryptit(string var__main_aa) {
			string len = "";
			string idx = "";
			string text = "";
			try {
				// The byte count is truncated. A string of length 5 gives 2.5, which makes 2
				// bytes, and the loop runs idx 0 and 1 because _to is 1.5.
				len=(var__main_aa.Length / 2d).ToString(cul);
				var__main_newarray = new byte[(int)(len == "" ? 0 : double.Parse(len, cul))];
				idx="0";
				{ double _incr=1, _to=var__main_aa.Length / 2d - 1;
					for(idx = (double.Parse(idx, cul)).ToString(cul) ; (_incr > 0 && (idx == "" ? 0 : double.Parse(idx, cul))<=_to) || (_incr < 0 && (idx == "" ? 0 : double.Parse(idx, cul))>=_to) ; idx = ((idx == "" ? 0 : double.Parse(idx, cul)) + _incr).ToString(cul))
					{
						((byte[])var__main_newarray)[(int)(idx == "" ? 0 : double.Parse(idx, cul))] = (byte)(double)__main_bit.HexToDec(var__main_aa.Substring((int)((idx == "" ? 0 : double.Parse(idx, cul)) * 2), 1) + var__main_aa.Substring((int)((idx == "" ? 0 : double.Parse(idx, cul)) * 2 + 1), 1));
					}
				}
				// An input too short to form one byte returns "" without calling Decrypt.
				if(((System.Array)var__main_newarray).GetLength(0).ToString(cul) == ("0")) {
					return "";
				}
				var__main_string=__main_crypto.Decrypt(((var__main_ed == "" ? 0 : double.Parse(var__main_ed, cul)) * 3 + 15).ToString(cul), (byte[])var__main_newarray);
				text=__main_bit.BytesToString((byte[])var__main_string, 0, ((System.Array)var__main_string).GetLength(0));
				return text;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_decryptit");
				return ""; 
			}
		}
		private string __funciones_reverse(string var__funciones_str) {
			string result = "";
			string pos = "";
			try {
				// pos runs from Length+1 down to 1, taking one character at pos−1 on each pass, so
				// characters are appended last to first. The body runs at least once, even for an
				// empty string.
				pos=(var__funciones_str.Length + 1d).ToString(cul);
				while(true) {
					result+=Other.SubString(var__funciones_str, (int)((pos == "" ? 0 : double.Parse(pos, cul)) - 1), 1);
					pos=((pos == "" ? 0 : double.Parse(pos, cul)) - 1).ToString(cul);
					if(!((pos == "" ? 0 : double.Parse(pos, cul)) > 0)) 
						break;
				}
				return result;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__funciones_reverse");
				return ""; 
			}
		}
		/// <summary>
		/// Returns x minus y times x/y rounded to the nearest whole number, so the result lies
		/// roughly between −y/2 and y/2. For example, 7,3 gives 1, and 8,3 gives 8−9 = −1.
		/// </summary>
		private string __main_mod1(string var__main_x, string var__main_y) {
			string result = "";
			try {
				// Math.Round uses round-half-to-even here. x=3,y=2 rounds 1.5 up to 2 and gives
				// −1, while x=5,y=2 rounds 2.5 down to 2 and gives 1.
				result=((var__main_y == "" ? 0 : double.Parse(var__main_y, cul)) * System.Math.Round((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) / (var__main_y == "" ? 0 : double.Parse(var__main_y, cul)), 0)).ToString(cul);
				result=((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - (result == "" ? 0 : double.Parse(result, cul))).ToString(cul);
				return result;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mod1");
				return ""; 
			}
		}
		
	}
}
