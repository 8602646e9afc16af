/*
 * Refreshes the main GPS screen from the built-in receiver on each timer tick, and supplies small
 * string helpers used elsewhere in the program. __main_timer1_tick2 reads satellite count,
 * position, heading, speed and time from __main_gpsdrv. It converts them using the unit code in
 * var__main_tipo_vel and the hour offset in var__main_huso, and drives the overspeed alert and the
 * hourly chime through shared string flags. The methods take and return strings, parse numbers
 * with the invariant culture, and read an empty string as 0. On an exception the helpers report
 * through ShowError and return ""; the tick method instead re-enters itself once, through
 * err__main_timer1_tick2 and localVars, to play a no-signal sound.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dbasic.EnhancedControls;
using System.Drawing;
using System.IO;

namespace Dbasic{
public partial class b4p{
private string __main_timer1_tick2(){
string mphFormat="";
string kmhFormat="";
string headingFormat="";
string text="";
string knotsFormat="";
int error_n=0;
try{
// A nonzero flag means this call is the re-entry made from the catch block below. The locals are
// restored in the reverse of the order they were saved into localVars: mph, kmh, heading, text,
// knots.
if(err__main_timer1_tick2>0){
knotsFormat=localVars[4];
text=localVars[3];
headingFormat=localVars[2];
kmhFormat=localVars[1];
mphFormat=localVars[0];
// Recovery path: clear the flag so the next tick runs normally, re-register a fresh FMOD player
// under the same name in both lookup tables, play the no-signal sound, and return without
// refreshing the screen.
if(err__main_timer1_tick2==1){
err__main_timer1_tick2=0;
htControls.Remove("__main_fmod1");
CEnhancedObject.htShemotAzamim.Remove(__main_fmod1);
__main_fmod1=new FMOD.FMOD();
htControls.Add("__main_fmod1", __main_fmod1);
if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
__main_fmod1.Play(b4pdir+"\\sinGPS.wav");
__main_hardware.KeepAlive();
return "";
}
}error_n=1;
Application.DoEvents();
// Three or more satellites count as a fix. Resetting the lost-signal counter here means only
// consecutive low-satellite ticks add up in the else branch below.
if(__main_gpsdrv.SatelliteUsedCount>2.0){
var__main_actsat="true";
var__main_heperdidoelsatelite="0";
// The info panel stays hidden while the other GPS mode or an overspeed alert owns the screen.
if(LCompareEqual(var__main_actgps,"true")||LCompareEqual(var__main_aviso_activo,"true")){
__main_panel1.Visible=false;
}
else{
__main_panel1.Visible=true;
}
if(__main_gpsdrv.SatelliteUsedCount<=16&&(__main_gpsdrv.SatelliteUsedCount.ToString(cul))!="00"){
__main_label1.Text=" Sat. :"+(__main_gpsdrv.SatelliteUsedCount.ToString(cul));
}
else{
__main_sin_satelites();
}
// Latitude is cut to its first 9 characters and longitude to its first 8, as invariant-culture
// text.
__main_lat.Text=Other.SubString((__main_gpsdrv.Latitude.ToString(cul)),0,9);
__main_lon.Text=Other.SubString((__main_gpsdrv.Longitude.ToString(cul)),0,8);
if((__main_gpsdrv.Heading.ToString(cul))==(__main_gpsdrv.InvalidData.ToString(cul))){
__main_rumbo.Text="";
}
else{
// The format is "F0" lower-cased to "f0", so the 'd' integer branch is never taken and the heading
// is rounded to a whole number. For example, 123.6 becomes "124", placed after the direction text
// from __main_dirrumbo.
__main_rumbo.Text=(__main_dirrumbo(__main_gpsdrv.Heading.ToString(cul)))+((((headingFormat="F0".ToLower(cul))[0]!='d')?((double)(__main_gpsdrv.Heading)).ToString(headingFormat,cul):((int)((double)(__main_gpsdrv.Heading))).ToString(headingFormat,cul)));
// The compass graphic is only rotated above a speed of 3 in the driver's units, so heading jitter
// while nearly stopped does not spin it.
if(__main_gpsdrv.Speed>3.0){
__main_rotate(__main_gpsdrv.Heading.ToString(cul));
}
}
// Invalid speed shows 0 and clears the alert, so a later valid reading can trigger it again.
if((__main_gpsdrv.Speed.ToString(cul))==(__main_gpsdrv.InvalidData.ToString(cul))){
__main_vel.Text="0";
var__main_aviso_activo="false";
}
else{
// The factors 1.852 and 1.151 turn knots into km/h and mph, so Speed is read as knots. Code 3
// shows it unchanged. For example, 50 knots in code 1 is 92.6, shown as "93". Any other code
// leaves the label text unchanged.
if(LCompareEqual(var__main_tipo_vel,"1")){
__main_vel.Text=(((kmhFormat="F0".ToLower(cul))[0]!='d')?((__main_gpsdrv.Speed)*1.852).ToString(kmhFormat,cul):(((int)((__main_gpsdrv.Speed)*1.852))).ToString(kmhFormat,cul));
}
else if(LCompareEqual(var__main_tipo_vel,"2")){
__main_vel.Text=(((mphFormat="F0".ToLower(cul))[0]!='d')?((__main_gpsdrv.Speed)*1.151).ToString(mphFormat,cul):(((int)((__main_gpsdrv.Speed)*1.151))).ToString(mphFormat,cul));
}
else if(LCompareEqual(var__main_tipo_vel,"3")){
__main_vel.Text=(((knotsFormat="F0".ToLower(cul))[0]!='d')?((double)(__main_gpsdrv.Speed)).ToString(knotsFormat,cul):((int)((double)(__main_gpsdrv.Speed))).ToString(knotsFormat,cul));
}
// The limiter is off when var__main_limitador_vel is "0", and only runs while var__main_actgps is
// "false". The trigger is limit plus a percentage of it: limit 50 with 10 percent gives 50 +
// 50*10/100 = 55. The displayed, rounded text is what gets compared.
if((!LCompareEqual(var__main_limitador_vel,"0"))&&(LCompareEqual(var__main_actgps,"false"))){
// The first crossing plays the warning file, turns the speed text bold red and shows the limit
// sign. Setting var__main_aviso_activo keeps later ticks above the limit from replaying the sound.
if((Double.Parse(__main_vel.Text,cul))>(((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))+((((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))*(((var__main_porcentaje_limitador)=="")?0:Double.Parse(var__main_porcentaje_limitador,cul)))/100&&LCompareEqual(var__main_aviso_activo,"false")){
var__main_aviso_activo="true";
Other.Sound(File.Exists(var__main_fichero_aviso_vel)?var__main_fichero_aviso_vel:Path.Combine(b4pdir,b4pdir+var__main_fichero_aviso_vel));
__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main","Vel"),true,false,false,false);
__main_vel.ForeColor=Color.FromArgb(unchecked((int)0xFFFF0000));
__main_imgsignal.BringToFront();
__main_imgsignal.MyBitmap=Other.GetBitmapFromString(__main_imagelist1[2]);
__main_imgsignal.Text=var__main_limitador_vel;
__main_imgsignal.Visible=true;
__main_panel1.Visible=false;
}
else if((Double.Parse(__main_vel.Text,cul)>(((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))+((((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))*(((var__main_porcentaje_limitador)=="")?0:Double.Parse(var__main_porcentaje_limitador,cul)))/100)&&LCompareEqual(var__main_aviso_activo,"true")){
}
else if(Double.Parse(__main_vel.Text,cul)<=(((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))+((((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))+(((var__main_limitador_vel)=="")?0:Double.Parse(var__main_limitador_vel,cul))*(((var__main_porcentaje_limitador)=="")?0:Double.Parse(var__main_porcentaje_limitador,cul))/100)){
__main_formlib.SetFontStyle(CEnhancedObject.GetControlStringOrRef("main","Vel"),false,false,false,false);
__main_vel.ForeColor=Color.FromArgb(unchecked((int)0xFF000000));
var__main_aviso_activo="false";
__main_imgsignal.Visible=false;
}
}
}
if((__main_gpsdrv.Time.ToString(cul))!=(__main_gpsdrv.InvalidData.ToString(cul))){
// Time is taken as DateTime ticks. Cutting positions 0-5 and 8-9 from the "MM/dd/yyyy" text gives
// "MM/dd/yy". These offsets depend on dateFormat and timeFormat keeping their default patterns.
text=(new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(dateFormat,cul);
text=(Other.SubString(text,0,6))+(Other.SubString(text,8,2));
__main_fecha.Text=text;
// The offset is added to the hour and wrapped by 24. For example, 22 + 3 = 25 gives 1, and 2 - 3 =
// -1 gives 23. A sum of exactly 24 is not wrapped here but turned into "00" below. The hour text
// is not zero-padded, so 1 shows as "1".
if((Double.Parse(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),0,2),cul))+((var__main_huso=="")?0:Double.Parse(var__main_huso,cul))>24.0){
text=((Double.Parse(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),0,2),cul))+((var__main_huso=="")?0:Double.Parse(var__main_huso,cul))-24.0).ToString(cul);
}
else if((Double.Parse(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),0,2),cul))+((var__main_huso=="")?0:Double.Parse(var__main_huso,cul))<0.0){
text=((Double.Parse(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),0,2),cul))+((var__main_huso=="")?0:Double.Parse(var__main_huso,cul))+24.0).ToString(cul);
}
else{
text=((Double.Parse(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),0,2),cul))+((var__main_huso=="")?0:Double.Parse(var__main_huso,cul))).ToString(cul);
}
if(LCompareEqual(text,"24")){
text="00";
}
}
// Minutes are characters 3-4 of the "HH:mm" text and are not affected by the offset.
text=text+":"+(Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),3,2));
__main_hora.Text=text;
// Minute "00" chimes once, because var__main_avisado_hora blocks repeats while ticks keep landing
// in that minute. Minute "01" re-arms it for the next hour.
if((Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),3,2))=="00"&&LCompareEqual(var__main_aviso_hora,"1")){
if(LCompareEqual(var__main_avisado_hora,"false")){
Other.Sound(Path.Combine(b4pdir,b4pdir+var__main_fichero_aviso_hora));
var__main_avisado_hora="true";
}
}
else if((Other.SubString((new DateTime(((long)(double)(__main_gpsdrv.Time)))).ToString(timeFormat,cul),3,2))=="01"&&LCompareEqual(var__main_aviso_hora,"1")){
var__main_avisado_hora="false";
}
}
else{
// This counts consecutive ticks with two or fewer satellites. The shutdown below runs on the third
// such tick, and only once per loss, because it sets var__main_actsat to "false".
var__main_heperdidoelsatelite=((((var__main_heperdidoelsatelite)=="")?0:Double.Parse(var__main_heperdidoelsatelite,cul))+1.0).ToString(cul);
if(LCompareEqual(var__main_actsat,"true")){
if((((var__main_heperdidoelsatelite)=="")?0:Double.Parse(var__main_heperdidoelsatelite,cul))>2.0){
__main_sin_satelites();
// A sound still playing is stopped by registering a fresh FMOD player, playing an empty name and
// calling Stop1.
if(LCompareEqual(var__main_estoysonando,"true")){
var__main_estoysonando="false";
htControls.Remove("__main_fmod1");
__main_fmod1=new FMOD.FMOD();
htControls.Add("__main_fmod1", __main_fmod1);
if(!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
__main_fmod1.Play("");
__main_fmod1.Stop1();
}
var__main_actsat="false";
// AcceptChanges after Clear leaves the table empty with no pending row changes.
__main_temp.dataTable.Clear();
__main_temp.dataTable.AcceptChanges();
}
}
}
__main_hardware.KeepAlive();
return "";}
catch(Exception e){
if(error_n>0) {
// The locals are saved in the order mph, kmh, heading, text, knots, which is the order the restore
// block reads back. Then the method calls itself once with the flag set to 1.
lastError=e;err__main_timer1_tick2=error_n;localVars=new string[]{mphFormat,kmhFormat,headingFormat,text,knotsFormat};
return __main_timer1_tick2();
}
ShowError(e,"__main_timer1_tick2");
return "";
}
}
/// <summary>
/// Returns the first n characters. n is parsed as a number and truncated, so "3.7" means 3, and ""
/// means 0.
/// </summary>
private string __main_left(string var__main_str,string var__main_n){
try{
return Other.SubString(var__main_str,0,(int)(((var__main_n)=="")?0:Double.Parse(var__main_n,cul)));}
catch(Exception e){
ShowError(e,"__main_left");
return "";
}
}
private string __main_imgbtntccgpsvmedia_click(){
try{
__main_ftccgps.close();
return "";}
catch(Exception e){
ShowError(e,"__main_imgbtntccgpsvmedia_click");
return "";
}
}
/// <summary>
/// Shifts the value up by π, takes __main_mod1 of it with 2π, then shifts back by π. For example, 4
/// becomes 7.1416; a remainder of 0.8584 then gives -2.2832.
/// </summary>
private string __main_modlon(string var__main_x){
var var__main_y = "";
try{
var__main_y=__main_mod1(((((var__main_x)=="")?0:Double.Parse(var__main_x,cul))+Math.PI).ToString(cul),(2 * Math.PI).ToString(cul));
var__main_y=((((var__main_y)=="")?0:Double.Parse(var__main_y,cul))-Math.PI).ToString(cul);
return var__main_y;}
catch(Exception e){
ShowError(e,"__main_modlon");
return "";
}
}
/// <summary>
/// Appends one character per pass, with the index starting at the string's Length and stepping down
/// to 0, so characters come out last to first. The do-while runs at least once, even for an empty
/// string.
/// </summary>
private string __main_reverse(string var__main_str){
var result = "";
var pos = "";
try{
pos=((var__main_str.Length)+1.0).ToString(cul);
do{
result+=Other.SubString(var__main_str,(int)((((pos)=="")?0:Double.Parse(pos,cul))-1.0),1);
pos=((((pos)=="")?0:Double.Parse(pos,cul))-1.0).ToString(cul);
}
while (((((pos)=="")?0:Double.Parse(pos,cul))>0.0));
return result;}
catch(Exception e){
ShowError(e,"__main_reverse");
return "";
}
}
private string __main_txtficheroavisolimitador_gotfocus(){
try{
inputPanel.Enabled=true;
return "";}
catch(Exception e){
ShowError(e,"__main_txtficheroavisolimitador_gotfocus");
return "";
}
}
/// <summary>
/// One-based substring: mid("abcdef","2","3") passes start 1 and length 3 to Other.SubString.
/// </summary>
private string __funciones_mid(string var__funciones_str,string var__funciones_x,string var__funciones_n){
try{
return Other.SubString(var__funciones_str,(int)((((var__funciones_x)=="")?0:Double.Parse(var__funciones_x,cul))-1.0),(int)(((var__funciones_n)=="")?0:Double.Parse(var__funciones_n,cul)));}
catch(Exception e){
ShowError(e,"__funciones_mid");
return "";
}
}
/// <summary>
/// Returns an angle in [0, 2π). Negative x adds π, and positive x with negative y adds 2π. For
/// example, y=-1, x=-1 gives π/4 + π ≈ 3.927. The vertical cases test x as the text "0" (or empty),
/// not numerically. When x and y are both zero, the result is "0".
/// </summary>
private string __main_atan2(string var__main_y,string var__main_x){
var result = "";
try{
result="0";
if(((((var__main_x)=="")?0:Double.Parse(var__main_x,cul))<0.0)){
result=(System.Math.Atan((((var__main_y)=="")?0:Double.Parse(var__main_y,cul))/(((var__main_x)=="")?0:Double.Parse(var__main_x,cul)))+Math.PI).ToString(cul);
}
else if((((var__main_x)=="")?0:Double.Parse(var__main_x,cul))>0.0&&(((var__main_y)=="")?0:Double.Parse(var__main_y,cul))>=0.0){
result=(System.Math.Atan((((var__main_y)=="")?0:Double.Parse(var__main_y,cul))/(((var__main_x)=="")?0:Double.Parse(var__main_x,cul)))).ToString(cul);
}
else if((((var__main_x)=="")?0:Double.Parse(var__main_x,cul))>0.0&&(((var__main_y)=="")?0:Double.Parse(var__main_y,cul))<0.0){
result=(System.Math.Atan((((var__main_y)=="")?0:Double.Parse(var__main_y,cul))/(((var__main_x)=="")?0:Double.Parse(var__main_x,cul)))+2 * Math.PI).ToString(cul);
}
else if(LCompareEqual(var__main_x,"0")&&(((var__main_y)=="")?0:Double.Parse(var__main_y,cul))>0.0){
result=(Math.PI / 2).ToString(cul);
}
else if(LCompareEqual(var__main_x,"0")&&(((var__main_y)=="")?0:Double.Parse(var__main_y,cul))<0.0){
result=(3 * Math.PI / 2).ToString(cul);
}
return result;}
catch(Exception e){
ShowError(e,"__main_atan2");
return "";
}
}
private string __funciones_len(string var__funciones_str){
try{
return ((var__funciones_str.Length)).ToString(cul);}
catch(Exception e){
ShowError(e,"__funciones_len");
return "";
}
}
/// <summary>
/// Picks the second-timer handler by GPS source: tick1 when var__main_gpsexterno is "true", tick2
/// otherwise.
/// </summary>
private string __main_timer2_tick(){
try{
if(LCompareEqual(var__main_gpsexterno,"true")){
__main_timer2_tick1();
}
else{
__main_timer2_tick2();
}
return "";}
catch(Exception e){
ShowError(e,"__main_timer2_tick");
return "";
}
}
/// <summary>
/// Sets the unit label for the same codes 1, 2 and 3 that __main_timer1_tick2 uses to convert
/// speed. Any other code leaves the label unchanged.
/// </summary>
private string __main_inicializo_tipovel(){
try{
if(LCompareEqual(var__main_tipo_vel,"1")){
__main_lbltipovel.Text="Km/h";
}
else if(LCompareEqual(var__main_tipo_vel,"2")){
__main_lbltipovel.Text="Millas";
}
else if(LCompareEqual(var__main_tipo_vel,"3")){
__main_lbltipovel.Text="Mn";
}
return "";}
catch(Exception e){
ShowError(e,"__main_inicializo_tipovel");
return "";
}
}
}
}
