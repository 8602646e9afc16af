/*
 * Runs on each tick of a timer and checks the GPS fix against nearby points from the RADARES
 * table. On one tick in six it queries a box ahead of the vehicle and adds new points to the
 * __main_temp grid. On every tick it then re-measures the listed points and deletes those the
 * vehicle is moving away from. It also scans the rest for one that is close enough, by a
 * speed-scaled threshold, and lies within a course window. The timer is off while this runs and is
 * switched back on only after a tick with no match or after an exception. On failure the locals
 * are saved to localVars and the method calls itself to restore them and resume the timer.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Dbasic.EnhancedControls;
using System.Data;
namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Returns an empty string on every path. Its effects are on __main_temp, on
		/// var__main_contadortick2, and on whether __main_timer2 and __main_temp are enabled.
		/// </summary>
		private string __main_timer2_tick1()
		{
			// All working values are strings, parsed with cul where needed, so the catch block can
			// pack them into localVars. An empty string parses as 0 throughout.
			string umbral = "";
			string distancia = "";
			string velAlarma = "";
			string latTo = "";
			string activo = "";
			string lonFrom = "";
			string tipoDato = "";
			string disTexto2 = "";
			string lon = "";
			string disTexto = "";
			string latFrom = "";
			string distNueva = "";
			string rbo = "";
			string filtro = "";
			string i = "";
			string lonTo = "";
			string lat = "";
			string distAnterior = "";
			int callErrorNum = 0;
			// Each Fin/Pos pair is the last index and the cursor of one loop below. The cursor is
			// copied into the string i for cell lookups.
			double tipoFin;
			double tipoPos;
			double buscaFin;
			double buscaPos;
			double distFin;
			double distPos;
			double borraFin;
			double borraPos;
			double alarmaFin;
			double alarmaPos;
			try
			{
				// A positive err__main_timer2_tick1 means the catch block saved the locals and
				// re-entered. They are read back in the same order the catch wrote them.
				if (err__main_timer2_tick1 > 0)
				{
					umbral = localVars[0];
					distancia = localVars[1];
					velAlarma = localVars[2];
					latTo = localVars[3];
					activo = localVars[4];
					lonFrom = localVars[5];
					tipoDato = localVars[6];
					disTexto2 = localVars[7];
					lon = localVars[8];
					disTexto = localVars[9];
					latFrom = localVars[10];
					distNueva = localVars[11];
					rbo = localVars[12];
					filtro = localVars[13];
					i = localVars[14];
					lonTo = localVars[15];
					lat = localVars[16];
					distAnterior = localVars[17];
					// Code 1 ends the recovery: the flag is cleared and the timer resumed. The
					// failed tick is abandoned, not retried.
					if (err__main_timer2_tick1 == 1)
					{
						err__main_timer2_tick1 = 0;
						(__main_timer2).Enabled = true;
						return "";
					}
				}
				// From here on, any exception takes the recovery path instead of ShowError.
				callErrorNum = 1;
				// Processes pending UI messages before this tick's work.
				Application.DoEvents ();

				// Skips the tick while the fix is flagged "V", a field is empty, or the ground
				// speed is "0" or below 3. The timer is still enabled, so the check repeats next
				// tick. A non-numeric speed throws into recovery.
				if (((__main_gps1).Status == "V") || ((__main_gps1).SpeedOverGround == "") || ((__main_gps1).SpeedOverGround == "0") || ((__main_gps1).Altitude == "") || (((__main_gps1).DecimalLatitude).ToString(cul) == "") || (((__main_gps1).DecimalLongitude).ToString(cul) == "") || Double.Parse((__main_gps1).SpeedOverGround, cul)<3)
				{
					return "";
				}
				// Also skips while the serial port's CommPort reads as "false".
				if (((__main_serial1).CommPort).ToString(cul) == "false" ) {
				return "";}
				lat= ((__main_gps1).DecimalLatitude).ToString(cul);
				lon= ((__main_gps1).DecimalLongitude).ToString(cul);
				// rbo is the course over ground in degrees; it picks which way the search box
				// extends.
				rbo= (__main_gps1).CourseOverGround;
				(__main_timer2).Enabled = false;
				// The query runs only when the counter reads "5"; every other tick adds one. From
				// "0", five ticks raise it to "5" and the sixth queries and resets it. So the
				// query runs once per six ticks that pass the checks above.
				if (LCompareEqual(var__main_contadortick2 , "5"))
				{
				// Heading 0 to 45 (and over 315 to 360 below): the box spans ancho either side in
				// longitude and runs largo north of the current latitude. Offsets are the setting
				// times 0.00001 degrees, with longitude scaled by 4000/3300. E.g. ancho 33 gives
				// 33*4000/3300 = 40, times 0.00001 = 0.0004. Latitude is scaled by 3000/3000, so
				// it is unchanged.
				if (((((rbo=="") ? 0 : Double.Parse(rbo, cul)))>=0) && ((((rbo=="") ? 0 : Double.Parse(rbo, cul)))<=45)){
				lonFrom= (((((lon=="") ? 0 : Double.Parse(lon, cul)))-((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				lonTo= (((((lon=="") ? 0 : Double.Parse(lon, cul)))+((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				latFrom= lat;
				latTo= (((((lat=="") ? 0 : Double.Parse(lat, cul)))+((((((((var__main_largo_escaneo=="") ? 0 : Double.Parse(var__main_largo_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				} else {
				if (((((rbo=="") ? 0 : Double.Parse(rbo, cul)))>315) && ((((rbo=="") ? 0 : Double.Parse(rbo, cul)))<=360)){
				lonFrom= (((((lon=="") ? 0 : Double.Parse(lon, cul)))-((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				lonTo= (((((lon=="") ? 0 : Double.Parse(lon, cul)))+((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				latFrom= lat;
				latTo= (((((lat=="") ? 0 : Double.Parse(lat, cul)))+((((((((var__main_largo_escaneo=="") ? 0 : Double.Parse(var__main_largo_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				} else {
				// Heading over 45 to 135: the box starts at the current longitude and runs largo
				// east, with ancho either side in latitude.
				if (((((rbo=="") ? 0 : Double.Parse(rbo, cul)))>45) && ((((rbo=="") ? 0 : Double.Parse(rbo, cul)))<=135)){
				lonFrom= lon;
				lonTo= (((((lon=="") ? 0 : Double.Parse(lon, cul)))+((((((((var__main_largo_escaneo=="") ? 0 : Double.Parse(var__main_largo_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				latFrom= (((((lat=="") ? 0 : Double.Parse(lat, cul)))-((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				latTo= (((((lat=="") ? 0 : Double.Parse(lat, cul)))+((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				} else {
				// Heading over 135 to 225: ancho either side in longitude, and largo south of the
				// current latitude.
				if (((((rbo=="") ? 0 : Double.Parse(rbo, cul)))>135) && ((((rbo=="") ? 0 : Double.Parse(rbo, cul)))<=225)){
				lonFrom= (((((lon=="") ? 0 : Double.Parse(lon, cul)))-((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				lonTo= (((((lon=="") ? 0 : Double.Parse(lon, cul)))+((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				latFrom= lat;
				latTo= (((((lat=="") ? 0 : Double.Parse(lat, cul)))-((((((((var__main_largo_escaneo=="") ? 0 : Double.Parse(var__main_largo_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				} else {
				// Heading over 225 to 315: largo west of the current longitude, with ancho either
				// side in latitude. A heading outside 0 to 360 matches no branch, and the bounds
				// keep their earlier values; empty strings parse as 0.
				if (((((rbo=="") ? 0 : Double.Parse(rbo, cul)))>225) && ((((rbo=="") ? 0 : Double.Parse(rbo, cul)))<=315)){
				lonFrom= lon;
				lonTo= (((((lon=="") ? 0 : Double.Parse(lon, cul)))-((((((((var__main_largo_escaneo=="") ? 0 : Double.Parse(var__main_largo_escaneo, cul)))*4000)/3300)))*0.00001))).ToString(cul);
				latFrom= (((((lat=="") ? 0 : Double.Parse(lat, cul)))-((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				latTo= (((((lat=="") ? 0 : Double.Parse(lat, cul)))+((((((((var__main_ancho_escaneo=="") ? 0 : Double.Parse(var__main_ancho_escaneo, cul)))*3000)/3000)))*0.00001))).ToString(cul);
				}}}}}
				// The command is recreated on each query and registered under its name in
				// htControls and CEnhancedObject.htShemotAzamim. Removing the old entry first
				// keeps the Add from meeting an existing key.
				htControls.Remove("__main_qrysystem");
				__main_qrysystem =new B4PSQL.Command("",__main_dbsystem.Value);
				htControls.Add("__main_qrysystem",__main_qrysystem);
				if(!CEnhancedObject.htShemotAzamim .Contains(__main_qrysystem))
					{
				CEnhancedObject.htShemotAzamim .Add(__main_qrysystem, "__main_qrysystem");}
				(__main_qrysystem).CommandText = "SELECT ID, LATITUD, LONGITUD, VEL, RUMBO, 'C17' as CARRETERA, '0' as KM, TIPO, ESPECIAL, DISTANCIA FROM RADARES WHERE (LATITUD BETWEEN " + (Math.Min(((latFrom=="") ? 0 : Double.Parse(latFrom, cul)), ((latTo=="") ? 0 : Double.Parse(latTo, cul)))).ToString(cul) + " AND " + (Math.Max(((latFrom=="") ? 0 : Double.Parse(latFrom, cul)), ((latTo=="") ? 0 : Double.Parse(latTo, cul)))).ToString(cul) + ")";
				// Latitude always uses the smaller bound first. If both longitude bounds are
				// negative, the column is compared as stored, with the larger value (nearer zero)
				// first. Otherwise it is cast to REAL and the smaller value goes first.
				if (((((lonFrom=="") ? 0 : Double.Parse(lonFrom, cul)))<0) && ((((lonTo=="") ? 0 : Double.Parse(lonTo, cul)))<0)){
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + "AND (LONGITUD BETWEEN " + ((Math.Max(((lonFrom=="") ? 0 : Double.Parse(lonFrom, cul)), ((lonTo=="") ? 0 : Double.Parse(lonTo, cul)))).ToString(cul)) + " AND " + ((Math.Min(((lonFrom=="") ? 0 : Double.Parse(lonFrom, cul)), ((lonTo=="") ? 0 : Double.Parse(lonTo, cul)))).ToString(cul)) + ")");
				} else {
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + "AND (CAST(LONGITUD AS REAL) BETWEEN " + ((Math.Min(((lonFrom=="") ? 0 : Double.Parse(lonFrom, cul)), ((lonTo=="") ? 0 : Double.Parse(lonTo, cul)))).ToString(cul)) + " AND " + ((Math.Max(((lonFrom=="") ? 0 : Double.Parse(lonFrom, cul)), ((lonTo=="") ? 0 : Double.Parse(lonTo, cul)))).ToString(cul)) + ")");
				}
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + "AND TIPO IN(");
				// Builds the TIPO list from the 15 rows of var__main_puntop. Row r adds type r+1
				// when its column 0 is "1". E.g. rows 0 and 3 enabled give TIPO IN('1', '4'); with
				// none enabled the list stays empty.
				i= "0";
				tipoFin= 14;
				tipoPos= Double.Parse(i, cul);
				while (tipoPos<=tipoFin) {
				activo= ((String[,])var__main_puntop)[(int)((i=="") ? 0 : Double.Parse(i, cul)), 0];
				if (LCompareEqual((activo==null) ? "" : activo, "1")) {
				if (__main_qrysystem.CommandText.EndsWith("IN(")) {
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + "'" + (((i=="") ? 0 : Double.Parse(i, cul))+1).ToString(cul) + "'");
				} else {
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + ", '" + (((i=="") ? 0 : Double.Parse(i, cul))+1).ToString(cul) + "'");
				}}
				tipoPos= tipoPos+1;
				i= tipoPos.ToString(cul);
				} 
				(__main_qrysystem).CommandText = (__main_qrysystem.CommandText + ")");
				// The reader is recreated and registered the same way as the command.
				htControls.Remove("__main_dssystem");
				__main_dssystem =new B4PSQL.DataReader();
				htControls.Add("__main_dssystem",__main_dssystem);
				if(!CEnhancedObject.htShemotAzamim .Contains(__main_dssystem))
					{
				CEnhancedObject.htShemotAzamim .Add(__main_dssystem, "__main_dssystem");}
				(__main_dssystem).Value = (__main_qrysystem).ExecuteReader();
				(__main_temp).Enabled = false;
				// Rows are read only if the reader's first column is not null. The booleans are
				// compared as lower-case text.
				if ((((__main_dssystem).IsDBNull(0)).ToString(cul)).ToLower(cul) == "false") {
				while ((((__main_dssystem).ReadNextRow()).ToString(cul)).ToLower(cul) == "true") {filtro= "false";
				i= "0";
				// Linear search of the grid's ID column, so a point already listed is not added
				// twice.
				buscaFin= ((__main_temp).dataTable.DefaultView.Count-1);
				buscaPos= Double.Parse(i, cul);
				while (buscaPos<=buscaFin) {
				if ((string)__main_temp.GetCell("ID", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == __main_dssystem.GetValue(0)){
				filtro= "true";
				break;}
				buscaPos= buscaPos+1;
				i= buscaPos.ToString(cul);
				} 
				if (LCompareEqual(filtro,"false")) {
				// New points are kept only if __main_calcular_distancia gives 10 or less. The
				// alarm loop later multiplies this stored distance by 1000 into distMetros.
				distancia= (__main_calcular_distancia(lat, lon, __main_dssystem.GetValue(1), __main_dssystem.GetValue(2)));
				if (((distancia=="") ? 0 : Double.Parse(distancia, cul))<=10) {
				// var__main_dis[1] is floored into the new row. tipoDato comes from column 2 of
				// the var__main_puntop row for this TIPO; e.g. TIPO 4 reads row 3.
				disTexto= ((String[])var__main_dis)[1];
				tipoDato= ((String[,])var__main_puntop)[(int)(Double.Parse(__main_dssystem.GetValue(7), cul)-1), 2];
				// VEL and RUMBO pass through __main_decryptit before storing. The row also gets
				// the literal "0" and "N" values.
				__main_temp.AddRow (__main_dssystem.GetValue(0), __main_dssystem.GetValue(1), __main_dssystem.GetValue(2), __main_decryptit (
				__main_dssystem.GetValue(3)), __main_decryptit (__main_dssystem.GetValue(4)), __main_dssystem.GetValue(5), 
				__main_dssystem.GetValue(6), __main_dssystem.GetValue(7), distancia, "0", __main_dssystem.GetValue(8),
				__main_dssystem.GetValue(9), (Math.Floor ((disTexto==null) ? 0 : Double.Parse((disTexto=="") ? "0" : disTexto, cul))).ToString(cul), "N", (tipoDato==null) ? "" : tipoDato); };
				} 
				} 
				} 
				// Closing the reader and resetting the counter happen only on the query tick.
				__main_dssystem.Close ();var__main_contadortick2= "0";
				} else {
				// On other ticks the counter is advanced as a number and stored back as text.
				var__main_contadortick2 = (((((var__main_contadortick2=="") ? 0 : Double.Parse(var__main_contadortick2, cul)))+1)).ToString(cul);}
				// Each listed point is re-measured from the new fix. If it is now farther than its
				// stored Dst, it is marked X = "1"; otherwise Dst and DR are refreshed. E.g.
				// stored 0.40 and new 0.42 marks it; a new 0.40 or less keeps it.
				i= "0";
				distFin= ((__main_temp).dataTable.DefaultView.Count-1);
				distPos= Double.Parse(i, cul);
				while (distPos<=distFin) {
				distAnterior= (string)__main_temp.GetCell("Dst", (int)((i=="") ? 0 : Double.Parse(i, cul)), true);
				distNueva= (__main_calcular_distancia(lat, lon, (string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true)));
				if (((distAnterior=="") ? 0 : Double.Parse(distAnterior, cul))<((distNueva=="") ? 0 : Double.Parse(distNueva, cul))){
				__main_temp.SetCell("X", (int)((i=="") ? 0 : Double.Parse(i, cul)), "1");
				} else {
				__main_temp.SetCell("Dst", (int)((i=="") ? 0 : Double.Parse(i, cul)), distNueva);
				disTexto2= ((String[])var__main_dis)[1];
				__main_temp.SetCell("DR", (int)((i=="") ? 0 : Double.Parse(i, cul)), (Math.Floor ((disTexto2==null) ? 0 : Double.Parse((disTexto2=="") ? "0" : disTexto2, cul))).ToString(cul));};
				distPos= distPos+1;
				i= distPos.ToString(cul);
				} 
				// lat is reused as a restart flag, so after this loop it holds "1", not the
				// latitude. That "1" is also what the catch block would save. Each pass deletes
				// the first marked row, commits with AcceptChanges, and rescans from the top
				// because indices shift. The loop ends after a pass that deletes nothing.
				lat= "0";
				while (LCompareEqual(lat,"0")) {lat= "1";
				i= "0";
				borraFin= ((__main_temp).dataTable.DefaultView.Count-1);
				borraPos= Double.Parse(i, cul);
				while (borraPos<=borraFin) {
				if ((string)__main_temp.GetCell("X", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == "1") {
				__main_temp.dataTable.DefaultView[(int)((i=="") ? 0 : Double.Parse(i, cul))].Delete();
				__main_temp.dataTable.AcceptChanges ();
				lat= "0";
				break;}
				borraPos= borraPos+1;
				i= borraPos.ToString(cul);
				} 
				} 
				// filtro now records whether the alarm scan stopped on a point, and that decides
				// whether the timers resume.
				filtro= "false";
				// velAlarma divides each threshold; it is 1 when var__main_autospeed is "N".
				// Otherwise it depends on __main_vel and the unit label. In Km/h, over 0 up to 50
				// gives 3 and over 50 up to 80 gives 2. In Millas the steps are 31 and 50, and any
				// other label uses 27 and 43. Every other speed, 0 included, gives 1. A
				// non-numeric speed throws into recovery.
				if (LCompareEqual(var__main_autospeed,"N")) {
				velAlarma = "1";
				} else {
				if ((__main_lbltipovel).Text == "Km/h") {
				if ((Double.Parse((__main_vel).Text, cul)>0) && (Double.Parse((__main_vel).Text, cul)<=50)){
				velAlarma = "3";
				} else {
				if ((Double.Parse((__main_vel).Text, cul)>50) && (Double.Parse((__main_vel).Text, cul)<=80)){
				velAlarma = "2";
				} else {
				velAlarma = "1";}}
				} else {
				if ((__main_lbltipovel).Text == "Millas") {
				if ((Double.Parse((__main_vel).Text, cul)>0) && (Double.Parse((__main_vel).Text, cul)<=31)){
				velAlarma = "3";
				} else {
				if ((Double.Parse((__main_vel).Text, cul)>31) && (Double.Parse((__main_vel).Text, cul)<=50)){
				velAlarma = "2";
				} else {
				velAlarma = "1";
				}}
				} else {
				if ((Double.Parse((__main_vel).Text, cul)>0) && (Double.Parse((__main_vel).Text, cul)<=27)){
				velAlarma = "3";
				} else {
				if ((Double.Parse((__main_vel).Text, cul)>27) && (Double.Parse((__main_vel).Text, cul)<=43)){
				velAlarma = "2";
				} else {
				velAlarma = "1";}}};}}
				i= "0";
				alarmaFin= ((__main_temp).dataTable.DefaultView.Count-1);
				alarmaPos= Double.Parse(i, cul);
				// For each point, Dst times 1000 is compared with column 1 of its type's
				// var__main_puntop row, divided by velAlarma. E.g. a threshold of 600 at 40 Km/h
				// gives 600/3 = 200. Then a point at 0.15 (150) qualifies and one at 0.25 does
				// not.
				while (alarmaPos<=alarmaFin) {
				double distMetros= ((double)__main_temp.GetCell("Dst", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))*1000;
				umbral= ((String[,])var__main_puntop)[(int)(((double)__main_temp.GetCell("Tipo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))-1), 1];
				if (distMetros<=((umbral==null) ? 0 : Double.Parse((umbral=="") ? "0" : umbral, cul))/((velAlarma=="") ? 0 : Double.Parse(velAlarma, cul))) {
				// Points at 30 or less after scaling are passed over, and so are points whose Mute
				// is not "N".
				if ((((double)__main_temp.GetCell("Dst", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))*1000)>30) {
				if ((string)__main_temp.GetCell("Mute", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == "N") {
				// ESP "N" points use a course window of plus or minus var__main_filtro1_escaneo;
				// other points use the else branch.
				if ((string)__main_temp.GetCell("ESP", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == "N") {
				// A Rbo of "360" raises the alarm whatever the heading and stops the scan.
				if ((string)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == "360") {
				__main_activar_alarma_gps ((string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), i);
				filtro= "true";
				break;
				}
				// Window inside 0 to 360: a match needs course - filtro1 <= Rbo <= course +
				// filtro1 and __main_doble_rumbo(i) returning "true". A match sets filtro and
				// stops the scan.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))>0)) {
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))) && __main_doble_rumbo(i) == "true") {
				filtro= "true";
				break;
				}
				} else {
				// Window crossing 360: it covers course - filtro1 up to 360, plus 0 up to course +
				// filtro1 - 360. E.g. course 350 with filtro1 20 covers 330 to 360 and 0 to 10, so
				// Rbo 5 matches.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))>360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<360)) {
				if (((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))<=360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) || ((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))>=0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-360>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))))) {
				if (__main_doble_rumbo(i) == "true") {
				filtro= "true";
				break;
				}}
				} else {
				// Window crossing 0: it covers 0 up to course + filtro1, plus 360 + course -
				// filtro1 up to 360. E.g. course 10 with filtro1 20 covers 0 to 30 and 350 to 360.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))>0) && (((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))>=0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) || (360+Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) && __main_doble_rumbo(i) == "true") {
				filtro= "true";
				break;
				}}}
				} else {
				// ESP other than "N" keeps the same "360" rule and then the same three window
				// cases, widened by var__main_filtro2_escaneo. A match calls
				// __main_activar_alarma_gps with no __main_doble_rumbo check.
				if ((string)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), true) == "360") {
				__main_activar_alarma_gps ((string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), i);
				filtro= "true";
				break;
				}
				// E.g. course 90 with filtro1 10 and filtro2 15 raises the alarm for Rbo 65 to
				// 115.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))>0)) {
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) {
				__main_activar_alarma_gps ((string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), i);
				filtro= "true";
				break;
				}
				} else {
				// Same wrap rule as above with the wider window; e.g. course 350, filtro1 10,
				// filtro2 15 covers 325 to 360 and 0 to 15.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))>360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<360)) {
				if (((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))<=360) && (Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) || ((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))>=0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))-360>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))))) {
				__main_activar_alarma_gps ((string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), i);
				filtro= "true";
				break;
				}
				} else {
				// Crossing 0 with the wider window; e.g. course 10, filtro1 10, filtro2 15 covers
				// 0 to 35 and 345 to 360.
				if ((Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))>0)) {
				if (((((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false))>=0) && (Double.Parse((__main_gps1).CourseOverGround, cul)+((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))+((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))>=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) || (360+Double.Parse((__main_gps1).CourseOverGround, cul)-((var__main_filtro1_escaneo=="") ? 0 : Double.Parse(var__main_filtro1_escaneo, cul))-((var__main_filtro2_escaneo=="") ? 0 : Double.Parse(var__main_filtro2_escaneo, cul))<=((double)__main_temp.GetCell("Rbo", (int)((i=="") ? 0 : Double.Parse(i, cul)), false)))) {
				__main_activar_alarma_gps ((string)__main_temp.GetCell("Lat", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), (string)__main_temp.GetCell("Lon", (int)((i=="") ? 0 : Double.Parse(i, cul)), true), i);
				filtro= "true";
				break;
				}}}}}}}}
				// The cursor advances only for points that did not stop the scan.
				alarmaPos= alarmaPos+1;
				i= alarmaPos.ToString(cul);
				} 
				// Only a tick with no match enables the grid and the timer again. After a match
				// this method leaves both off.
				if (LCompareEqual(filtro,"false")) {
				(__main_temp).Refresh ();
				(__main_temp).Enabled = true;
				(__main_timer2).Enabled = true;
				}
				return "";
			} 
			catch (Exception ex)
			{
				// Closes the reader if it was opened before the failure.
				if (__main_dssystem != null && __main_dssystem.Value != null) __main_dssystem.Close();
				 // callErrorNum is 1 once the work starts. A failure then stores the error, sets
				 // code 1, saves the locals and re-enters. The re-entry restores them, clears the
				 // flag, enables the timer and returns. __main_temp keeps whatever enabled state
				 // it had.
				 if (callErrorNum > 0) {
					lastError = ex;
					err__main_timer2_tick1 = callErrorNum;
					localVars = new string[] { umbral, distancia, velAlarma, latTo, activo, lonFrom, tipoDato, disTexto2, lon, disTexto, latFrom, distNueva, rbo, filtro, i, lonTo, lat, distAnterior };
					return __main_timer2_tick1();
				 }
				  // Reached only for a failure before callErrorNum is set, such as in the restore
				  // block.
				  ShowError (ex, "__main_timer2_tick1");
				 return "";
			}
		}
	}
}
