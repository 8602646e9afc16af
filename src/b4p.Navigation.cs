using System;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using System.Drawing;

namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Selects item 8 of __main_numlimitadorvel, while the 50 handler further down selects item
		/// 4, so the item order of that control decides which limit each image picks.
		/// </summary>
		private string __main_imglimvel90_click()
		{
		try{
		__main_numlimitadorvel.SelectedIndex=8;
		return "";}catch (Exception e){
ShowError(e,"__main_imglimvel90_click");return "";}
		}

		/// <summary>
		/// Computes distance and course between two points given in degrees as text and writes
		/// both, as text, into the shared string array var__main_res: slot 0 holds the distance and
		/// slot 1 holds the course in degrees. The return value is always empty, so callers must
		/// read var__main_res afterwards.
		/// </summary>
		private string __main_distance_course(string var__main_lat1, string var__main_lon1, string var__main_lat2, string var__main_lon2)
		{string var__main_x="";
		string var__main_y="";
		string var__main_d="";
		int line=0;
		try {
		if(this.err__main_distance_course > 0){ var__main_d = localVars[2];var__main_y = localVars[1];var__main_x = localVars[0];if (this.err__main_distance_course == 1) 
{this.err__main_distance_course=0;
		((string[])var__main_res)[0] = "0";
		((string[])var__main_res)[1] = "0";
		return "";}};
// Marks the point after which exceptions are retried rather than shown, and recovery depends on it
// being set before any parsing happens.
line=1;

		// Each input is converted from degrees to radians, and empty text counts as 0. Both
		// longitudes are negated here, so the sign tests further down work with the opposite
		// longitude sign to the caller's.
		var__main_lat1 = (((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul)) * Math.PI) / 180).ToString(cul);
		var__main_lon1 = (0 - (((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1,cul)) * Math.PI) / 180)).ToString(cul);
		var__main_lat2 = (((var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul)) * Math.PI) / 180).ToString(cul);
		var__main_lon2 = (0 - (((var__main_lon2 == "" ? 0 : double.Parse(var__main_lon2,cul)) * Math.PI) / 180)).ToString(cul);
		// The central angle y, in radians, is 2·asin(sqrt(...)) of the latitude and longitude
		// half-differences combined with DDouble(2). Slot 0 then turns y into arc minutes as
		// y·180·60/π, so y = 0.01 gives about 34.38.
		var__main_y = ((2 * Math.Asin(Math.Sqrt(Math.Sin(((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul)) - (var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul))) / 2) * new DDouble(2) + Math.Cos((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul))) * Math.Cos((var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul))) * (Math.Sin(((var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1,cul)) - (var__main_lon2 == "" ? 0 : double.Parse(var__main_lon2,cul))) / 2) * new DDouble(2)))))).ToString(cul);
		((string[])var__main_res)[0] = (((var__main_y == "" ? 0 : double.Parse(var__main_y,cul)) * 180) * 60 / Math.PI).ToString(cul);
		// When cos(lat1) is almost zero the start lies at a pole and the longitude difference
		// carries no direction, so the course is fixed at π if lat1 is positive and 2π otherwise.
		// Slot 1 later turns these into 180 and 360.
		if (Math.Cos((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul))) < 0.0000001) 
{
if ((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul)) > 0) 
{
		var__main_d = Math.PI.ToString(cul);
}
else
{
		var__main_d = (2 * Math.PI).ToString(cul);
};
}
else
{
		// The sign of x = sin(lon2 − lon1) on the negated longitudes chooses between the acos
		// result and its complement 2π − acos.
		var__main_x = Math.Sin((var__main_lon2 == "" ? 0 : double.Parse(var__main_lon2,cul)) - (var__main_lon1 == "" ? 0 : double.Parse(var__main_lon1,cul))).ToString(cul);
		// With |x| below 1e-7 both points share a meridian, so the course becomes π (180°) when
		// lat1 > lat2 and 2π (360°) otherwise, which also avoids the acos form.
		if (Math.Abs((var__main_x == "" ? 0 : double.Parse(var__main_x,cul))) < 0.0000001) 
{
		if ((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul)) > (var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul))) 
{
		var__main_d = Math.PI.ToString(cul);
}
else
{
		var__main_d = (2 * Math.PI).ToString(cul);
};
}
else
{
		if ((var__main_x == "" ? 0 : double.Parse(var__main_x,cul)) < 0) 
{
		var__main_d = Math.Acos((Math.Sin((var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul))) - Math.Sin((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul))) * Math.Cos((var__main_y == "" ? 0 : double.Parse(var__main_y,cul)))) / (Math.Sin((var__main_y == "" ? 0 : double.Parse(var__main_y,cul))) * Math.Cos((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul))))).ToString(cul);
}
else
{
		var__main_d = (2 * Math.PI - Math.Acos((Math.Sin((var__main_lat2 == "" ? 0 : double.Parse(var__main_lat2,cul))) - Math.Sin((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul))) * Math.Cos((var__main_y == "" ? 0 : double.Parse(var__main_y,cul)))) / (Math.Sin((var__main_y == "" ? 0 : double.Parse(var__main_y,cul))) * Math.Cos((var__main_lat1 == "" ? 0 : double.Parse(var__main_lat1,cul)))))).ToString(cul);
};
};
};
		((string[])var__main_res)[1] = (((var__main_d == "" ? 0 : double.Parse(var__main_d,cul)) * 180) / Math.PI).ToString(cul);
return "";} catch (Exception e)
{if (line > 0){ this.lastError=e; this.err__main_distance_course = line; this.localVars= new string[]{var__main_x,var__main_y,var__main_d}; return __main_distance_course(var__main_lat1,var__main_lon1,var__main_lat2,var__main_lon2);};
ShowError(e,"__main_distance_course");return "";}
		}
		
		/// <summary>
		/// Each tick keeps a running sum in var__main_vmedia and a tick count in var__main_tmedia,
		/// then shows the floored average speed. The average is compared with the threshold held in
		/// __main_imgbtntccgpsvmedia.Text, which starts or stops a looping alarm. After 900 ticks
		/// the form __main_ftccgps is closed.
		/// </summary>
		private string __main_timer5_tick()
		{
		try{
		Application.DoEvents();
		if ((Other.IsNumber(__main_vel.Text)).ToLower(cul) == "true") 
{
		var__main_vmedia = ((var__main_vmedia == "" ? 0 : double.Parse(var__main_vmedia,cul)) + (double.Parse(__main_vel.Text,cul))).ToString(cul);
};
		// The count rises on every tick, even when the speed text is not numeric, so such ticks
		// count as 0 in the average: readings of 50, "abc" and 70 give 120/3 = 40. Because the
		// increment comes before the division, the count is at least 1 when it is used.
		var__main_tmedia = ((var__main_tmedia == "" ? 0 : double.Parse(var__main_tmedia,cul)) + (1)).ToString(cul);
		if ((Other.IsNumber(__main_vel.Text)).ToLower(cul) == "true") 
{
		__main_lbltccgpsvelactual.Text = __main_vel.Text;
};
		__main_lbltccgpsvmedia.Text = (Math.Floor(((var__main_vmedia == "" ? 0 : double.Parse(var__main_vmedia,cul)) / (var__main_tmedia == "" ? 0 : double.Parse(var__main_tmedia,cul))))).ToString(cul);
		
		// Both label texts are parsed with double.Parse, so non-numeric threshold text throws and
		// ends the tick through ShowError.
		if ((double.Parse(__main_lbltccgpsvmedia.Text,cul)) > (double.Parse(__main_imgbtntccgpsvmedia.Text,cul))) 
{
		__main_lbltccgpsvmedia.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
		// The flag var__main_actalarmatramo makes the alarm start only once per stretch above the
		// threshold; later ticks that are still above it leave the sound playing.
		if (LCompareEqual(var__main_actalarmatramo, "false")) 
{
		// A new FMOD object replaces the old one under the same key in htControls, and it is added
		// to htShemotAzamim only when it is not already present.
		htControls.Remove("__main_fmod1");
		__main_fmod1 = new FMOD.FMOD();
		htControls.Add("__main_fmod1",__main_fmod1);
		if(CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)==false){CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");}
		var__main_estoysonando = "true";
		__main_fmod1.PlayLoop(b4pdir+"\\fintramo.mp3");
		var__main_actalarmatramo = "true";
};
}
else
{
		var__main_actalarmatramo = "false";
		// Sound is stopped only when var__main_estoysonando is "true". A fresh FMOD instance is
		// used, Play("") and then Stop1 are called, and the flag is cleared first.
		if (LCompareEqual(var__main_estoysonando, "true")) 
{
		var__main_estoysonando = "false";
		htControls.Remove("__main_fmod1");
		__main_fmod1 = new FMOD.FMOD();
		htControls.Add("__main_fmod1",__main_fmod1);
		if(CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)==false){CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");}
		__main_fmod1.Play("");
		__main_fmod1.Stop1();
};
		__main_lbltccgpsvmedia.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
		var__main_actalarmatramo = "false";
};
		if ((var__main_tmedia == "" ? 0 : double.Parse(var__main_tmedia,cul)) >= 900) 
{
		__main_ftccgps.close();
};
return "";}catch (Exception e){
ShowError(e,"__main_timer5_tick");return "";}
		}
		
		/// <summary>
		/// Converts a 1-based start position to the 0-based start passed to Other.SubString, so x =
		/// "1" becomes 0. Empty x becomes −1 and empty n becomes a length of 0.
		/// </summary>
		private string __main_mid(string var__main_str, string var__main_x, string var__main_n)
		{
		try{
		return Other.SubString( var__main_str, (int) (((var__main_x == "" ? 0 : double.Parse(var__main_x,cul)) - 1)), (int) ((var__main_n == "" ? 0 : double.Parse(var__main_n,cul))));
}catch (Exception e){
ShowError(e,"__main_mid");return "";}
		}
		
		/// <summary>
		/// Returns the numeric text multiplied by var__main_northeast, so "40.5" with "-1" gives
		/// "-40.5". Non-numeric text gives "0", and an empty multiplier also gives 0.
		/// </summary>
		private string __main_latlonfromstring(string var__main_s, string var__main_northeast)
		{
		try{
		if ((Other.IsNumber(var__main_s)).ToLower(cul)=="true") 
{
return ((var__main_northeast == "" ? 0 : double.Parse(var__main_northeast,cul)) * (var__main_s == "" ? 0 : double.Parse(var__main_s,cul))).ToString(cul);
}
else
{
return (0).ToString(cul);
};
}catch (Exception e){
ShowError(e,"__main_latlonfromstring");return "";}
		}
		
		private string __main_imglimitegps_click()
		{
		try{
		// Marks row var__main_tempi of __main_temp as muted with "S", but only when the table view
		// has rows.
		if (__main_temp.dataTable.DefaultView.Count > 0) 
{
		__main_temp.SetCell("Mute",(int)((var__main_tempi == "" ? 0 : double.Parse(var__main_tempi,cul))),"S");
};
		if (LCompareEqual(var__main_estoysonando, "true")) 
{
		// A playing sound is stopped here only when the current row's Nivel is "1", "3" or "4".
		// __main_desactivar_alarma_gps runs afterwards in every case that does not throw.
		if (((string)(__main_temp.GetCell("Nivel",(int)((var__main_tempi == "" ? 0 : double.Parse(var__main_tempi,cul))),true)) == "3") || (((string)(__main_temp.GetCell("Nivel",(int)((var__main_tempi == "" ? 0 : double.Parse(var__main_tempi,cul))),true)) == "4") || ((string)(__main_temp.GetCell("Nivel",(int)((var__main_tempi == "" ? 0 : double.Parse(var__main_tempi,cul))),true)) == "1"))) 
{
		var__main_estoysonando = "false";
		htControls.Remove("__main_fmod1");
		__main_fmod1 = new FMOD.FMOD();
		htControls.Add("__main_fmod1",__main_fmod1);
		if(CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)==false){CEnhancedObject.htShemotAzamim.Add(__main_fmod1,"__main_fmod1");}
		__main_fmod1.Play("");
		__main_fmod1.Stop1();
};
};
		__main_desactivar_alarma_gps();
return "";}catch (Exception e){
ShowError(e,"__main_imglimitegps_click");return "";}
		}
		
		private string __main_imglimvel50_click()
		{
		try{
		__main_numlimitadorvel.SelectedIndex=4;
return "";}catch (Exception e){
ShowError(e,"__main_imglimvel50_click");return "";}
		}
		
		/// <summary>
		/// Stores the current position, course and local time as a row of DATOS_USUARIO. Timers 2
		/// and 3 are paused while this happens and then put back to their earlier states, and a
		/// sound plays if none is playing.
		/// </summary>
		private string __main_btnmemorizar_click()
		{string var__main_c="";
		string var__main_la="";
		string var__main_lo="";
		string var__main_h="";
		string var__main_tgps3="";
		string var__main_tgps2="";
		int line=0;
		try {
		if(this.err__main_btnmemorizar_click > 0){ var__main_h = localVars[5];var__main_tgps2 = localVars[4];var__main_tgps3 = localVars[3];var__main_lo = localVars[2];var__main_la = localVars[1];var__main_c = localVars[0];if (this.err__main_btnmemorizar_click == 1) 
{this.err__main_btnmemorizar_click=0;
		__main_timer2.Enabled = bool.Parse(var__main_tgps2.ToLower(cul));
		__main_timer3.Enabled = bool.Parse(var__main_tgps3.ToLower(cul));
		return "";}};

		// Nothing is stored without a course, meaning the external GPS reports an empty
		// CourseOverGround or the built-in GPS reports Heading equal to InvalidData. These early
		// returns happen before the timers are touched.
		if (LCompareEqual(var__main_gpsexterno, "true")) 
{
		if (__main_gps1.CourseOverGround == "") 
{
return "";
};
}
else
{
		if ((__main_gpsdrv.Heading).ToString(cul) == (__main_gpsdrv.InvalidData).ToString(cul)) 
{
return "";
};
};
line=1;

		// The saved states are kept as "true" or "false" text so that bool.Parse can put them back
		// at the end or in the retry path.
		var__main_tgps3 = __main_timer3.Enabled.ToString(cul).ToLower(cul);
		var__main_tgps2 = __main_timer2.Enabled.ToString(cul).ToLower(cul);
		__main_timer2.Enabled = false;
		__main_timer3.Enabled = false;
		if (LCompareEqual(var__main_gpsexterno, "true")) 
{
		var__main_la = (__main_gps1.DecimalLatitude).ToString(cul);
		var__main_lo = (__main_gps1.DecimalLongitude).ToString(cul);
		var__main_c = __main_gps1.CourseOverGround;
}
else
{
		var__main_la = (__main_gpsdrv.Latitude).ToString(cul);
		var__main_lo = (__main_gpsdrv.Longitude).ToString(cul);
		var__main_c = (__main_gpsdrv.Heading).ToString(cul);
};
		// The timestamp has no zero padding, so a time nine minutes past the hour shows its minute
		// as 9 rather than 09.
		var__main_h = string.Concat(new string[]{(System.DateTime.Now.Year).ToString(cul),"-",(System.DateTime.Now.Month).ToString(cul),"-",(System.DateTime.Now.Day).ToString(cul)," ",(System.DateTime.Now.Hour).ToString(cul),":",(System.DateTime.Now.Minute).ToString(cul),":",(System.DateTime.Now.Second).ToString(cul)});
		// Plays guardar.wav and enables __main_timer10 only when no other sound is marked as
		// playing.
		if (LCompareEqual(var__main_estoysonando, "false")) 
{
		var__main_estoysonando = "true";
		__main_timer10.Enabled = true;
		__main_fmod1.Play((b4pdir+"\\guardar.wav"));
};

		// A new command is created on __main_dbconfig.Value and registered under the same key.
		// Parameter names are given without '@', while the SQL uses @lat, @lon, @course and @date.
		htControls.Remove("__main_qryconfig");
		__main_qryconfig= new B4PSQL.Command("",__main_dbconfig.Value);
		htControls.Add("__main_qryconfig",__main_qryconfig);
		if(CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig)==false){CEnhancedObject.htShemotAzamim.Add(__main_qryconfig,"__main_qryconfig");}
		// EndTransaction sits in a finally block, so the transaction is closed even when
		// ExecuteNonQuery throws; the exception then reaches the outer catch.
		__main_dbconfig.BeginTransaction();
		__main_qryconfig.CommandText="INSERT INTO DATOS_USUARIO (LATITUD, LONGITUD, RUMBO, FECHA, CARRETERA, PK, COMENTARIO) VALUES ";
		__main_qryconfig.CommandText=__main_qryconfig.CommandText+"(@lat, @lon, @course, @date,'','','')";
		__main_qryconfig.AddParameter("lat");
		__main_qryconfig.AddParameter("lon");
		__main_qryconfig.AddParameter("course");
		__main_qryconfig.AddParameter("date");
		__main_qryconfig.SetParameter("lat",var__main_la);
		__main_qryconfig.SetParameter("lon",var__main_lo);
		// The course is stored floored to a whole number, so 123.7 is stored as "123".
		__main_qryconfig.SetParameter("course",(Math.Floor((var__main_c == "" ? 0 : double.Parse(var__main_c,cul)))).ToString(cul));
		__main_qryconfig.SetParameter("date",var__main_h);
		try {
		__main_qryconfig.ExecuteNonQuery();
		} finally {
		__main_dbconfig.EndTransaction();
		}
		__main_timer2.Enabled = bool.Parse(var__main_tgps2.ToLower(cul));
		__main_timer3.Enabled = bool.Parse(var__main_tgps3.ToLower(cul));
return "";} catch (Exception e)
{if (line > 0){ this.lastError=e; this.err__main_btnmemorizar_click = line; this.localVars= new string[]{var__main_c,var__main_la,var__main_lo,var__main_tgps3,var__main_tgps2,var__main_h}; return __main_btnmemorizar_click();};
ShowError(e,"__main_btnmemorizar_click");return "";}
		}

		/// <summary>
		/// Works out rise, transit and set values for a date given as text in day/month/year order
		/// and a latitude and longitude in degrees. It shows two message boxes along the way and
		/// returns the set value n. Errors are shown and give "".
		/// </summary>
		private string __funciones_sunset(string var__funciones_fecha, string var__funciones_latitud, string var__funciones_longitud)
		{
		string var__funciones_d="";
		string var__funciones_y="";
		string var__funciones_n="";
		string var__funciones_f="";
		string var__funciones_l="";
		string var__funciones_t="";
		string var__funciones_m="";
		string var__funciones_g="";
		string var__funciones_j="";
		string var__funciones_x="";
		string var__funciones_s="";
		string var__funciones_dhotzaatHahama="";
		string var__funciones_dhotzaatHandara="";
		string var__funciones_to="";
		try {
		// Characters 6 to 9 of the date text are taken as the year, as in the "31/12/" text built
		// below.
		var__funciones_s = Other.SubString( var__funciones_fecha, 6, 4);
		var__funciones_l = (0).ToString(cul);
		var__funciones_to = (2000).ToString(cul);
		// Adds the day-of-year of 31 December for each year from 2000 up to the year before the
		// date's year, which is 365 or 366 per year. "01/01/2001" adds 366 once; a year before
		// 2001 adds nothing.
		while (((var__funciones_s == "" ? 0 : double.Parse(var__funciones_s,cul)) - 1) >= ((double.Parse(var__funciones_to,cul)))){
		var__funciones_l = ((var__funciones_l == "" ? 0 : double.Parse(var__funciones_l,cul)) + (new DateTime((long)Other.DateTimeParse("31/12/"+var__funciones_to, dateFormat))).DayOfYear).ToString(cul);
		var__funciones_to = ((double.Parse(var__funciones_to,cul)) + (1)).ToString(cul);
}
;
		// After the day-of-year minus one is added, l counts days since 1 January 2000, and then
		// the fixed offset 2451545 is added.
		var__funciones_l = ((var__funciones_l == "" ? 0 : double.Parse(var__funciones_l,cul)) + (new DateTime((long)Other.DateTimeParse(var__funciones_fecha, dateFormat))).DayOfYear - 1).ToString(cul);
		var__funciones_l = ((var__funciones_l == "" ? 0 : double.Parse(var__funciones_l,cul)) + 2451545).ToString(cul);
		// t is that day count less 0.0009 and longitude/360, rounded to a whole day. With
		// longitude 0, l − 2451545 = 366 gives round(365.9991) = 366.
		var__funciones_t = ((var__funciones_l == "" ? 0 : double.Parse(var__funciones_l,cul)) - 2451545 - 0.0009 - (var__funciones_longitud == "" ? 0 : double.Parse(var__funciones_longitud,cul)) / 360).ToString(cul);
		var__funciones_t = ((Math.Round((var__funciones_t == "" ? 0 : double.Parse(var__funciones_t,cul)), 0))).ToString(cul);
		var__funciones_g = (2451545.0009 + (var__funciones_longitud == "" ? 0 : double.Parse(var__funciones_longitud,cul)) / 360 + (var__funciones_t == "" ? 0 : double.Parse(var__funciones_t,cul))).ToString(cul);
		// m is a linear function of g reduced with % 360. A negative value stays negative after %
		// in C#.
		var__funciones_m = (357.5291 + 0.98560028 * ((var__funciones_g == "" ? 0 : double.Parse(var__funciones_g,cul)) - 2451545)).ToString(cul);
		var__funciones_m = (((var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) % 360)).ToString(cul);
		MessageBox.Show(var__funciones_m,"",MessageBoxButtons.OK,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
		var__funciones_j = (1.9148 * Math.Sin((var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) * Math.PI / 180) + 0.02 * Math.Sin(2 * (var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) * Math.PI / 180) + 0.0003 * Math.Sin(3 * (var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) * Math.PI / 180)).ToString(cul);
		var__funciones_x = ((((var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) + 102.9372 + (var__funciones_j == "" ? 0 : double.Parse(var__funciones_j,cul)) + 180) % 360)).ToString(cul);
		var__funciones_y = ((var__funciones_g == "" ? 0 : double.Parse(var__funciones_g,cul)) + 0.0053 * Math.Sin((var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) * Math.PI / 180) - 0.0069 * Math.Sin(2 * (var__funciones_x == "" ? 0 : double.Parse(var__funciones_x,cul)) * Math.PI / 180)).ToString(cul);
		// f is asin(sin x · sin 23.45°) converted back to degrees.
		var__funciones_f = (Math.Asin(Math.Sin((var__funciones_x == "" ? 0 : double.Parse(var__funciones_x,cul)) * Math.PI / 180) * Math.Sin(23.45 * Math.PI / 180)) * 180 / Math.PI).ToString(cul);
		// d is the acos of (sin −0.83° − sin lat · sin f)/(cos lat · cos f), in degrees.
		var__funciones_d = (Math.Acos((Math.Sin(-0.83 * Math.PI / 180) - Math.Sin((var__funciones_latitud == "" ? 0 : double.Parse(var__funciones_latitud,cul)) * Math.PI / 180) * Math.Sin((var__funciones_f == "" ? 0 : double.Parse(var__funciones_f,cul)) * Math.PI / 180)) / (Math.Cos((var__funciones_latitud == "" ? 0 : double.Parse(var__funciones_latitud,cul)) * Math.PI / 180) * Math.Cos((var__funciones_f == "" ? 0 : double.Parse(var__funciones_f,cul)) * Math.PI / 180))) * 180 / Math.PI).ToString(cul);
		// When the acos argument falls outside −1..1, d becomes NaN, and if its text is "NaN", d
		// is reset to 0 so the later sums stay numeric.
		if (LCompareEqual(var__funciones_d, "NaN")) 
{
		var__funciones_d = (0).ToString(cul);
};
		// The set value uses the same form as g but with (d + longitude)/360 and the same two sine
		// corrections that y uses.
		var__funciones_t = (2451545.0009 + ((var__funciones_d == "" ? 0 : double.Parse(var__funciones_d,cul)) + (var__funciones_longitud == "" ? 0 : double.Parse(var__funciones_longitud,cul))) / 360 + (var__funciones_t == "" ? 0 : double.Parse(var__funciones_t,cul))).ToString(cul);
		var__funciones_n = ((var__funciones_t == "" ? 0 : double.Parse(var__funciones_t,cul)) + 0.0053 * Math.Sin((var__funciones_m == "" ? 0 : double.Parse(var__funciones_m,cul)) * Math.PI / 180) - 0.0069 * Math.Sin(2 * (var__funciones_x == "" ? 0 : double.Parse(var__funciones_x,cul)) * Math.PI / 180)).ToString(cul);
		// The rise value mirrors set about transit: 2y − n. Multiplying by 1 leaves
		// var__funciones_dhotzaatHahama equal to var__funciones_dhotzaatHandara.
		var__funciones_dhotzaatHandara = ((var__funciones_y == "" ? 0 : double.Parse(var__funciones_y,cul)) - ((var__funciones_n == "" ? 0 : double.Parse(var__funciones_n,cul)) - (var__funciones_y == "" ? 0 : double.Parse(var__funciones_y,cul)))).ToString(cul);
		var__funciones_dhotzaatHahama = ((var__funciones_dhotzaatHandara == "" ? 0 : double.Parse(var__funciones_dhotzaatHandara,cul)) * 1).ToString(cul);
		MessageBox.Show("JSet "+var__funciones_n+"\r\nJRise "+var__funciones_dhotzaatHahama+"\r\nJTransit "+var__funciones_y,"",MessageBoxButtons.OK,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
return var__funciones_n;
} catch (Exception e)
{ShowError(e,"__funciones_sunset");return "";}
		}
	}
}
