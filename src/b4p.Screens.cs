/*
 * Screen event handlers and helpers for a GPS alert program, all on one partial class. They handle
 * the GPS settings form, the speed-limiter form, the alarms table, a rotating heading arrow and
 * small string and angle helpers. Most values are kept as strings, parsed with the shared culture
 * `cul`, and an empty string counts as 0. Every method returns "" or a computed string, and sends
 * unhandled exceptions to ShowError. Database handlers rebuild the shared command and reader
 * fields, and re-register them in htControls and CEnhancedObject.htShemotAzamim, before each
 * query. Three methods use an errorStep/localVars retry: a failure after the risky step re-enters
 * the method, which then takes a quiet fallback path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Microsoft.WindowsCE.Forms;

namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// Loads the alarms table from AvisosRD.txt in b4pdir. A load error does not reach
        /// ShowError; instead the method re-enters itself through the retry branch and shows a
        /// "could not load" message box.
        /// </summary>
        private string __veralarmas_fveralarmas_show()
        {
            {
                // errorStep stays 0 until just before LoadCSV. An exception raised before that
                // point goes straight to ShowError and is not retried.
                var errorStep = 0;
                // On a retry call, err__veralarmas_fveralarmas_show is 1, so the load is skipped,
                // the flag is reset to 0, and control falls through to the message box below.
                try
                {
                    // If err_veralarmas_fveralarmas_show > 0 And err_veralarmas_fveralarmas_show = 1 Then
                    if (err__veralarmas_fveralarmas_show > 0 && err__veralarmas_fveralarmas_show == 1)
                    {
                        // err_veralarmas_fveralarmas_show = 0
                        err__veralarmas_fveralarmas_show = 0;
                        // Else
                    }
                    else
                    {
                        // Setting errorStep to 1 marks LoadCSV as the step whose failure triggers
                        // the re-entry. When the load succeeds, the method returns at once and the
                        // message box is never shown.
                        errorStep = 1;
                        // veralarmastable.LoadCSV(AppPath & "\AvisosRD.txt",";",True,False)
                        __veralarmas_veralarmastable.LoadCSV(b4pdir + "\\AvisosRD.txt", ";"[0], true, false);
                        // Return
                        return "";
                        // End If
                    }
                    // Msgbox("No se han podido cargar los datos.\nEl fichero AvisosRD.txt esta vacio o no existe.","",0,32)
                    System.Windows.Forms.MessageBox.Show("No se han podido cargar los datos.\r\nEl fichero AvisosRD.txt esta vacio o no existe.", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    // Return
                    return "";
                    // Catch
                }
                catch (System.Exception _e)
                {
                    // Example trace: the file is missing, so LoadCSV throws with errorStep 1. The
                    // flag is set to 1 and the method calls itself. The second call resets the
                    // flag, shows the message and returns "".
                    if (errorStep > 0)
                    {
                        // The exception is kept in the shared lastError field before re-entering,
                        // so other code can still read it after the fallback path runs.
                        lastError = _e;
                        // This flag tells the recursive call which step failed. The retry block at
                        // the top tests it for the value 1.
                        err__veralarmas_fveralarmas_show = errorStep;
                        // The method has no locals to restore, so an empty array is stored. This
                        // still replaces any values left in localVars by a different method.
                        localVars = new string[]
                        {
                        };
                        // The recursion runs only once per failure, because the re-entered call
                        // takes the branch that skips LoadCSV and resets the flag.
                        return __veralarmas_fveralarmas_show();
                    }
                    // Msgbox(LastException.Message1,"Error")
                    ShowError(_e, "__veralarmas_fveralarmas_show");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Reduces the string x by 2π through __main_mod1. The 2π value is formatted with `cul`, so
        /// __main_mod1 can parse it back with the same culture as x.
        /// </summary>
        private string __main_modcrs(string var__main_x)
        {
            {
                // Dim x,y
                string var__main_y = "";
                // Try
                try
                {
                    // y=MOD(x,2*pi)
                    var__main_y = __main_mod1(var__main_x, (2 * Math.PI).ToString(cul));
                    // Return y
                    return var__main_y;
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // A failure inside __main_mod1, such as a value that will not parse, shows the
                    // error dialog, and the caller receives "" instead of a number.
                    ShowError(_e, "__main_modcrs");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Stops timers 1 to 3 while this screen is shown, right-aligns the arrival label, computes
        /// its value from the distance and signal labels, and then starts timer4.
        /// </summary>
        private string __main_ftcsingps_show()
        {
            // The label gets (d + d·10/100) / 1000 / s · 3600, with d the distance text and s the
            // signal button text. Example: d = 1000 and s = 60 give 1100 / 1000 = 1.1, then 1.1 /
            // 60 · 3600 = 66. An s of 0 gives Infinity, because double division does not throw.
            // Text that will not parse throws into the catch, and then timer4 stays off.
            try
            {
                // timer1.Enabled=False
                __main_timer1.Enabled = false;
                // timer2.Enabled=False
                __main_timer2.Enabled = false;
                // timer3.Enabled=False
                __main_timer3.Enabled = false;
                // formlib.TextAlignment("main.lblTCSGpsHoraEntrada",formlib.alRight)
                __main_formlib.TextAlignment(CEnhancedObject.GetControlStringOrRef("main", "LblTCSGpsHoraEntrada"), (int)__main_formlib.alRight);
                // lblTCSGpsHoraEntrada.ForeColor = Color.FromArgb(-65536)
                __main_lbltcsgpshoraentrada.ForeColor = System.Drawing.Color.FromArgb(-65536);
                // lblTCSGpsHoraEntrada.Text = (val(lblTCSINGPSdistancia.Text)+val(lblTCSINGPSdistancia.Text)*10/100)/1000/val(imgbtnTCSGpsSignal.Text)*3600
                __main_lbltcsgpshoraentrada.Text = ((double.Parse(__main_lbltcsingpsdistancia.Text, cul) + double.Parse(__main_lbltcsingpsdistancia.Text, cul) * 10d / 100) / 1000 / double.Parse(__main_imgbtntcsgpssignal.Text, cul) * 3600).ToString(cul);
                // timer4.Enabled = True
                __main_timer4.Enabled = true;
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // An exception here skips the timer4.Enabled line, so after a parse failure timers
                // 1 to 4 are all left disabled.
                ShowError(_e, "__main_ftcsingps_show");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Removes leading spaces only, not tabs or other whitespace. The counter starts at -1 so
        /// that the do-loop's first increment examines index 0.
        /// </summary>
        private string __main_ltrim(string var__main_str)
        {
            {
                // Dim i
                string var__main_i = "";
                // Try
                try
                {
                    // i = -1
                    var__main_i = (-1).ToString(cul);
                    // Do
                    do
                    {
                        // i=i+1
                        var__main_i = ((var__main_i == "" ? 0d : double.Parse(var__main_i, cul)) + 1).ToString(cul);
                        // Until i>=Len(str) Or SubString(str,i,1)<>" "
                    } while ((var__main_i == "" ? 0d : double.Parse(var__main_i, cul)) < var__main_str.Length && var__main_str[(int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul))].ToString(cul) == " ");
                    // Return SubString(str,i,Len(str)-i)
                    return Other.SubString(var__main_str, (int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul)), (int)(var__main_str.Length - (var__main_i == "" ? 0d : double.Parse(var__main_i, cul))));
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // The explicit length check in the loop condition keeps this version from
                    // indexing past the end. Example: "  ab" stops at i = 2 and returns
                    // SubString(str, 2, 2), which is "ab". "   " stops at i = 3 with length 0, and
                    // "" stops at i = 0 with length 0.
                    ShowError(_e, "__main_ltrim");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Opens the GPS settings form. The focus call comes after show, so the port text box is
        /// focused once the form is on screen.
        /// </summary>
        private string __main_mnugps_click()
        {
            // If show or Focus throws, the error dialog appears and the form may be left open
            // without the focus set.
            try
            {
                // fgps.show
                __main_fgps.show();
                // txtpuerto.Focus
                __main_txtpuerto.Focus();
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Errors from either call share this one handler, which only reports the error and
                // returns "".
                ShowError(_e, "__main_mnugps_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Prepares the GPS settings form. It stops timers 1 to 3 and releases the GPS input, which
        /// is the serial port when gpsexterno is "true" and gpsdrv otherwise. It then loads row
        /// ID=1 of the GPS table into the form's fields.
        /// </summary>
        private string __main_fgps_show()
        {
            // Each numeric control's Minimum and Maximum are set before any Value is assigned from
            // the database. The ranges are 1–50, 1–120, 0–10000, 0–10000 and 0–4.
            try
            {
                // timer1.Enabled=False
                __main_timer1.Enabled = false;
                // timer2.Enabled=False
                __main_timer2.Enabled = false;
                // timer3.Enabled=False
                __main_timer3.Enabled = false;
                // If gpsexterno ="true" Then
                if (LCompareEqual(var__main_gpsexterno, "true"))
                {
                    // serial1.PortOpen="False"
                    __main_serial1.PortOpen = false;
                    // Else
                }
                else
                {
                    // gpsdrv.Close
                    __main_gpsdrv.Close();
                    // End If
                }
                // imggpsConfig.Image = imagelist1.Item(0)
                __main_imggpsconfig.MyBitmap = Other.GetBitmapFromString(__main_imagelist1[0]);
                // numgpsanguloLow.Minimum = 1
                __main_numgpsangulolow.Minimum = 1;
                // numgpsanguloLow.Maximum = 50
                __main_numgpsangulolow.Maximum = 50;
                // numgpsanguloHigh.Minimum = 1
                __main_numgpsangulohigh.Minimum = 1;
                // numgpsanguloHigh.Maximum = 120
                __main_numgpsangulohigh.Maximum = 120;
                // numgpsLargo.Minimum = 0
                __main_numgpslargo.Minimum = 0;
                // numgpsLargo.Maximum = 10000
                __main_numgpslargo.Maximum = 10000;
                // numgpsAncho.Minimum = 0
                __main_numgpsancho.Minimum = 0;
                // numgpsAncho.Maximum = 10000
                __main_numgpsancho.Maximum = 10000;
                // configgpsnum1.Minimum = 0
                __main_configgpsnum1.Minimum = 0;
                // configgpsnum1.Maximum = 4
                __main_configgpsnum1.Maximum = 4;
                // qryconfig = dbconfig.Command("",Null)
                htControls.Remove("__main_qryconfig");
                // A new command is created on every call. The entry under the same key is removed
                // from htControls first, so the Add below does not collide with the previous
                // instance.
                __main_qryconfig = new B4PSQL.Command("", __main_dbconfig.Value);
                // Registering the object under its field name keeps the name-keyed lookup of
                // htControls pointing at the current instance.
                htControls.Add("__main_qryconfig", __main_qryconfig);
                // htShemotAzamim maps an object to its name. The Contains check stops the same
                // instance from being added twice.
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig)) { CEnhancedObject.htShemotAzamim.Add(__main_qryconfig, "__main_qryconfig"); }
                // qryconfig.CommandText = "SELECT * FROM GPS WHERE ID=1"
                __main_qryconfig.CommandText = "SELECT * FROM GPS WHERE ID=1";
                // dsconfig = dbconfig.DataReader
                htControls.Remove("__main_dsconfig");
                // The reader is rebuilt and re-registered in the same Remove/Add/Contains order as
                // the command above.
                __main_dsconfig = new B4PSQL.DataReader();
                // After this Add, the reader can be found by name, just like the command.
                htControls.Add("__main_dsconfig", __main_dsconfig);
                // Columns are read by position, with 1–5 going to the port fields and 10–14 to the
                // numeric controls and checkbox. So the column order of GPS matters, not the
                // column names. Columns 10–13 are parsed as double and truncated, so "12.7"
                // becomes 12. Column 14 checks the box only when it equals "S" exactly.
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_dsconfig)) { CEnhancedObject.htShemotAzamim.Add(__main_dsconfig, "__main_dsconfig"); }
                // dsconfig=qryconfig.ExecuteReader
                __main_dsconfig.Value = __main_qryconfig.ExecuteReader();
                // txtpuerto.Text = dsconfig.GetValue(1)
                __main_txtpuerto.Text = __main_dsconfig.GetValue(1);
                // txtbaudios.Text = dsconfig.GetValue(2)
                __main_txtbaudios.Text = __main_dsconfig.GetValue(2);
                // txtparidad.Text = dsconfig.GetValue(3)
                __main_txtparidad.Text = __main_dsconfig.GetValue(3);
                // txtbits.Text = dsconfig.GetValue(4)
                __main_txtbits.Text = __main_dsconfig.GetValue(4);
                // txtstopbits.Text = dsconfig.GetValue(5)
                __main_txtstopbits.Text = __main_dsconfig.GetValue(5);
                // numgpsanguloLow.Value = int(val(dsconfig.GetValue(10)))
                __main_numgpsangulolow.Value = (int)double.Parse(__main_dsconfig.GetValue(10), cul);
                // numgpsanguloHigh.Value = int(val(dsconfig.GetValue(11)))
                __main_numgpsangulohigh.Value = (int)double.Parse(__main_dsconfig.GetValue(11), cul);
                // numgpsLargo.Value = int(val(dsconfig.GetValue(12)))
                __main_numgpslargo.Value = (int)double.Parse(__main_dsconfig.GetValue(12), cul);
                // numgpsAncho.Value = int(val(dsconfig.GetValue(13)))
                __main_numgpsancho.Value = (int)double.Parse(__main_dsconfig.GetValue(13), cul);
                // If dsconfig.GetValue(14)="S" Then
                if (__main_dsconfig.GetValue(14) == "S")
                {
                    // chkboxgpsConfig.Checked = True
                    __main_chkboxgpsconfig.Checked = true;
                    // Else
                }
                else
                {
                    // chkboxgpsConfig.Checked = False
                    __main_chkboxgpsconfig.Checked = false;
                    // End If
                }
                // dsconfig.Close
                __main_dsconfig.Close();
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // The reader is closed only if it was opened. A failure before ExecuteReader
                // leaves Value null, and then Close is not called.
                if (__main_dsconfig.Value != null) __main_dsconfig.Close();
                // The reader is closed before the dialog is shown, so the database resource is
                // released even while the error is being displayed.
                ShowError(_e, "__main_fgps_show");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Turns the four-point arrow in var__main_points by the change in course since the last
        /// call, and draws a circle and the arrow on fpral's foreground graphics. The rotation is
        /// incremental: var__main_degree remembers the last course, so each call turns the points
        /// only by the difference.
        /// </summary>
        private string __main_rotate(string var__main_course)
        {
            {
                // errorStep becomes 1 just before the drawing and math work. Any exception after
                // that point makes the method re-enter itself with its locals saved, and the retry
                // returns "" without drawing.
                var errorStep = 0;
                // Dim t,x,y,x1,x2,y1,y2,i
                string var__main_t = "";
                // All working values are strings, parsed with `cul` each time they are used. The
                // ternaries map "" to 0.
                string var__main_x = "";
                // y holds the raw row value of the current point, before it is shifted to the
                // pivot.
                string var__main_y = "";
                // x1 is the point's x offset from the pivot's x of 180 × gblfactorancho.
                string var__main_x1 = "";
                // x2 holds the sine of the turn angle.
                string var__main_x2 = "";
                // y1 is the point's y offset from the pivot's y of 50 × gblfactorancho.
                string var__main_y1 = "";
                // y2 holds the cosine of the turn angle.
                string var__main_y2 = "";
                // i holds the turn angle in radians for this call.
                string var__main_i = "";
                // On re-entry, the locals are restored from localVars in the exact reverse of the
                // order used when they were saved in the catch. Index 0 is y1 and index 7 is x1.
                try
                {
                    // If err_main_rotate > 0 Then
                    if (err__main_rotate > 0)
                    {
                        // x1 = localVars(7) : t = localVars(6) : y2 = localVars(5) : y = localVars(4) : x = localVars(3) : i = localVars(2) : x2 = localVars(1) : y1 = localVars(0)
                        var__main_x1 = localVars[7];
                        // Each index here must match the position of the same variable in the
                        // array built in the catch below.
                        var__main_t = localVars[6];
                        var__main_y2 = localVars[5];
                        var__main_y = localVars[4];
                        var__main_x = localVars[3];
                        var__main_i = localVars[2];
                        var__main_x2 = localVars[1];
                        // After the restore, an err value of 1 makes the method return "" at once,
                        // so a step that failed once is not tried again.
                        var__main_y1 = localVars[0];
                        // If err_main_rotate = 1 Then
                        if (err__main_rotate == 1)
                        {
                            // err_main_rotate = 0
                            err__main_rotate = 0;
                            // Return
                            return "";
                        }
                    }
                    // The course is floored before use, so 90.7 becomes 90, and both the turn
                    // delta and the stored degree are whole numbers. The circle's vertical
                    // position floors gblfactoralto, while its horizontal position and radius use
                    // gblfactorancho as is.
                    errorStep = 1;
                    // var_course = Floor(var_course)
                    var__main_course = Math.Floor((var__main_course == "" ? 0d : double.Parse(var__main_course, cul))).ToString(cul);
                    // fpral.circle(fpral.foreGraphics,180*var_gblfactorancho,50*Floor(var_gblfactoralto),40*var_gblfactorancho,Color.FromArgb(-8126332),True)
                    __main_fpral.circle(__main_fpral.foreGraphics, (int)(180d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))), (int)(50d * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)))), (int)(40d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))), System.Drawing.Color.FromArgb(-8126332), true);
                    // i = (var_course-var_degree)/180*3.14159265358979
                    var__main_i = ((((var__main_course == "" ? 0d : double.Parse(var__main_course, cul)) - (var__main_degree == "" ? 0d : double.Parse(var__main_degree, cul))) / 180 * Math.PI).ToString(cul));
                    // var_degree = var_course
                    var__main_degree = var__main_course;
                    // y2 = Cos(i)
                    var__main_y2 = ((Math.Cos((var__main_i == "" ? 0d : double.Parse(var__main_i, cul)))).ToString(cul));
                    // x2 = Sin(i)
                    var__main_x2 = ((Math.Sin((var__main_i == "" ? 0d : double.Parse(var__main_i, cul)))).ToString(cul));
                    // For t=0 To 3
                    for (var__main_t = "0"; (var__main_t == "" ? 0d : double.Parse(var__main_t, cul)) <= 3; var__main_t = ((var__main_t == "" ? 0d : double.Parse(var__main_t, cul)) + 1).ToString(cul))
                    {
                        // x = var_points(t,0)
                        var__main_x = ((string[,])var__main_points)[(int)(var__main_t == "" ? 0d : double.Parse(var__main_t, cul)), 0];
                        // x1 = x-180*var_gblfactorancho
                        var__main_x1 = (((var__main_x == null ? 0d : double.Parse(var__main_x == "" ? "0" : var__main_x, cul)) - 180d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul));
                        // y = var_points(t,1)
                        var__main_y = ((string[,])var__main_points)[(int)(var__main_t == "" ? 0d : double.Parse(var__main_t, cul)), 1];
                        // y1 = y-50*var_gblfactorancho
                        var__main_y1 = (((var__main_y == null ? 0d : double.Parse(var__main_y == "" ? "0" : var__main_y, cul)) - 50d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul));
                        // var_points(t,0) = x1*y2-y1*x2+180*var_gblfactorancho
                        ((string[,])var__main_points)[(int)(var__main_t == "" ? 0d : double.Parse(var__main_t, cul)), 0] = ((var__main_x1 == "" ? 0d : double.Parse(var__main_x1, cul)) * (var__main_y2 == "" ? 0d : double.Parse(var__main_y2, cul)) - (var__main_y1 == "" ? 0d : double.Parse(var__main_y1, cul)) * (var__main_x2 == "" ? 0d : double.Parse(var__main_x2, cul)) + 180d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul);
                        // var_points(t,1) = y1*y2+x1*x2+50*var_gblfactorancho
                        ((string[,])var__main_points)[(int)(var__main_t == "" ? 0d : double.Parse(var__main_t, cul)), 1] = ((var__main_y1 == "" ? 0d : double.Parse(var__main_y1, cul)) * (var__main_y2 == "" ? 0d : double.Parse(var__main_y2, cul)) + (var__main_x1 == "" ? 0d : double.Parse(var__main_x1, cul)) * (var__main_x2 == "" ? 0d : double.Parse(var__main_x2, cul)) + 50d * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul);
                    }
                    // fpral.polygon(fpral.foreGraphics,var_points,0,4,Color.FromArgb(-65536),True)
                    __main_fpral.polygon(__main_fpral.foreGraphics, (string[,])var__main_points, 0, 4, System.Drawing.Color.FromArgb(-65536), true);
                    // Return
                    return "";
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // Example: with gblfactorancho 1, degree 0 and course 90, i = π/2, so cos = 0
                    // and sin = 1. The point (180, 10) gives x1 = 0 and y1 = -40. The new x is 0·0
                    // − (−40)·1 + 180 = 220 and the new y is −40·0 + 0·1 + 50 = 50. Degree is
                    // already 90 at this point, so the next call turns only by the new difference.
                    if (errorStep > 0)
                    {
                        // lastError keeps the exception so that it outlives the silent retry.
                        lastError = _e;
                        // Setting the flag to errorStep (1) is what makes the re-entered call stop
                        // right after restoring its locals.
                        err__main_rotate = errorStep;
                        // The locals are packed in the order y1, x2, i, x, y, y2, t, x1, matching
                        // the indices read at the top of the method.
                        localVars = new string[]
                        {
                        var__main_y1,
                        var__main_x2,
                        var__main_i,
                        var__main_x,
                        var__main_y,
                        var__main_y2,
                        var__main_t,
                        var__main_x1
                        };
                        // The same course string is passed back, although the retry returns before
                        // it uses it.
                        return __main_rotate(var__main_course);
                    }
                    // This is reached only for a failure before errorStep is set. Such a failure
                    // shows the error dialog instead of retrying.
                    ShowError(_e, "__main_rotate");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Resize handler with no body. It always returns "".
        /// </summary>
        private string __main_formlib_resize()
        {
            // The try block holds only the return statement.
            try
            {
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_formlib_resize");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Folds an angle string. Values in (0, 360] become 360 − x, values above 360 lose one 360,
        /// and 0 or negative values come back as the original string.
        /// </summary>
        private string __main_calcular_angulo(string var__main_x)
        {
            {
                // Examples: "90" gives "270", "360" gives "0", "400" gives "40", "800" gives "440"
                // because only one 360 is subtracted, and "0" or "" is returned unchanged.
                try
                {
                    // If x>0 And x<=360 Then
                    if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 0 && (var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 360)
                    {
                        // x = 360-x
                        var__main_x = ((360 - (var__main_x == "" ? 0d : double.Parse(var__main_x, cul))).ToString(cul));
                        // Elseif x > 360 Then
                    }
                    else if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 360)
                    {
                        // x = x-360
                        var__main_x = (((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) - 360).ToString(cul));
                        // End If
                    }
                    // Return x
                    return var__main_x;
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // Text that will not parse shows the error dialog, and the caller receives "".
                    ShowError(_e, "__main_calcular_angulo");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Selects list entry 6 of numlimitadorvel. flimitador_close later writes the text of the
        /// selected item to the LIMITADOR table.
        /// </summary>
        private string __main_imglimvel70_click()
        {
            // Setting SelectedIndex outside the list's range throws, and the catch reports it.
            try
            {
                // numlimitadorvel.SelectedIndex = 6
                __main_numlimitadorvel.SelectedIndex = 6;
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_imglimvel70_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Removes leading spaces like __main_ltrim, but the loop has no length check. An empty or
        /// all-space string indexes past its end, which throws into the catch, so the caller gets
        /// "" after an error dialog.
        /// </summary>
        private string __funciones_ltrim(string var__funciones_str)
        {
            {
                // Dim i
                string var__funciones_i = "";
                // Try
                try
                {
                    // i = -1
                    var__funciones_i = (-1).ToString(cul);
                    // Do
                    do
                    {
                        // i=i+1
                        var__funciones_i = ((var__funciones_i == "" ? 0d : double.Parse(var__funciones_i, cul)) + 1).ToString(cul);
                        // Until SubString(str,i,1)<>" "
                    } while (var__funciones_str[(int)(var__funciones_i == "" ? 0d : double.Parse(var__funciones_i, cul))].ToString(cul) == " ");
                    // Return SubString(str,i,Len(str)-i)
                    return Other.SubString(var__funciones_str, (int)(var__funciones_i == "" ? 0d : double.Parse(var__funciones_i, cul)), (int)(var__funciones_str.Length - (var__funciones_i == "" ? 0d : double.Parse(var__funciones_i, cul))));
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // Example: "  x" stops at index 2 and returns "x", while "  " throws at index
                    // 2 and ends here.
                    ShowError(_e, "__funciones_ltrim");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Close handler for its form. It stops timer5 so the timer no longer fires after the form
        /// closes.
        /// </summary>
        private string __main_ftccgps_close()
        {
            // Only timer5 is touched. The other timers keep their current state.
            try
            {
                // timer5.Enabled = False
                __main_timer5.Enabled = false;
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_ftccgps_close");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Saves the speed-limiter form to row ID=1 of LIMITADOR and copies the same three values
        /// into the shared limiter variables.
        /// </summary>
        private string __main_flimitador_close()
        {
            {
                // Dim porcentaje
                string var__main_porcentaje = "";
                // Try
                try
                {
                    // qryconfig = dbconfig.Command("",Null)
                    htControls.Remove("__main_qryconfig");
                    // The command is rebuilt and re-registered in the same Remove/Add/Contains
                    // order used by the other database handlers.
                    __main_qryconfig = new B4PSQL.Command("", __main_dbconfig.Value);
                    // After this Add, the command can be found by name under its field key.
                    htControls.Add("__main_qryconfig", __main_qryconfig);
                    // The SQL is built by concatenation. VEL takes the selected item's text
                    // without quotes, and SOUND_FILE has each ' doubled inside quotes, so O'x.wav
                    // is written as 'O''x.wav'. A full example is UPDATE LIMITADOR SET VEL =70,
                    // SOUND_FILE='a.wav', PORCENTAJE=10 WHERE ID=1. A SelectedIndex of -1 makes
                    // Items[-1] throw into the catch.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig)) { CEnhancedObject.htShemotAzamim.Add(__main_qryconfig, "__main_qryconfig"); }
                    // qryconfig.CommandText = "UPDATE LIMITADOR "
                    __main_qryconfig.CommandText = "UPDATE LIMITADOR ";
                    // qryconfig.CommandText = qryconfig.CommandText & "SET VEL =" & numlimitadorvel.Items(numlimitadorvel.SelectedIndex)
                    __main_qryconfig.CommandText = __main_qryconfig.CommandText + "SET VEL =" + __main_numlimitadorvel.Items[__main_numlimitadorvel.SelectedIndex].ToString();
                    // qryconfig.CommandText = qryconfig.CommandText & ", SOUND_FILE='" & txtficheroavisolimitador.text & "'"
                    __main_qryconfig.CommandText = __main_qryconfig.CommandText + ", SOUND_FILE='" + __main_txtficheroavisolimitador.Text.Replace("'", "''") + "'";
                    // Select comboconfiglimitadorporcentaje.SelectedIndex
                    switch (__main_comboconfiglimitadorporcentaje.SelectedIndex)
                    {
                        // Case 0
                        case 0:
                            // porcentaje = "0"
                            var__main_porcentaje = "0";
                            // Combo index 0 stores "0" as the percentage.
                            break;
                        // Case 1
                        case 1:
                            // porcentaje = "5"
                            var__main_porcentaje = "5";
                            // Combo index 1 stores "5".
                            break;
                        // Case 2
                        case 2:
                            // porcentaje = "10"
                            var__main_porcentaje = "10";
                            // Combo index 2 stores "10" and index 3 stores "15". Any other index
                            // leaves porcentaje as "", so nothing follows "PORCENTAJE=" in the
                            // SQL.
                            break;
                        // Case 3
                        case 3:
                            // porcentaje = "15"
                            var__main_porcentaje = "15";
                            // End Select
                            break;
                    }
                    // qryconfig.CommandText = qryconfig.CommandText & ", PORCENTAJE=" & porcentaje
                    __main_qryconfig.CommandText = __main_qryconfig.CommandText + ", PORCENTAJE=" + var__main_porcentaje;
                    // var_limitador_vel = numlimitadorvel.Items(numlimitadorvel.SelectedIndex)
                    var__main_limitador_vel = __main_numlimitadorvel.Items[__main_numlimitadorvel.SelectedIndex].ToString();
                    // var_fichero_aviso_vel = txtficheroavisolimitador.Text
                    var__main_fichero_aviso_vel = __main_txtficheroavisolimitador.Text;
                    // var_porcentaje_limitador = porcentaje
                    var__main_porcentaje_limitador = var__main_porcentaje;
                    // qryconfig.CommandText = qryconfig.CommandText & " WHERE ID=1"
                    __main_qryconfig.CommandText = __main_qryconfig.CommandText + " WHERE ID=1";
                    // dbconfig.BeginTransaction
                    __main_dbconfig.BeginTransaction();
                    // qryconfig.ExecuteNonQuery
                    __main_qryconfig.ExecuteNonQuery();
                    // dbconfig.EndTransaction
                    __main_dbconfig.EndTransaction();
                    // Return
                    return "";
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // The shared variables are assigned before the update runs, so they keep the
                    // new values even when the database write fails and this handler reports the
                    // error.
                    ShowError(_e, "__main_flimitador_close");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Reads the map version from column 0 of the first row returned by SELECT * FROM VERSION,
        /// and shows it in an information box.
        /// </summary>
        private string __main_mnuinfo_click()
        {
            {
                // Dim version
                string var__main_version = "";
                // Try
                try
                {
                    // qrysystem = dbsystem.Command("",Null)
                    htControls.Remove("__main_qrysystem");
                    // The command is created against dbsystem, not dbconfig, so the version comes
                    // from the system database.
                    __main_qrysystem = new B4PSQL.Command("", __main_dbsystem.Value);
                    // The entry under this key was removed first, so this Add registers the new
                    // command.
                    htControls.Add("__main_qrysystem", __main_qrysystem);
                    // The Contains check stops the same instance from being added to
                    // htShemotAzamim twice.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_qrysystem)) { CEnhancedObject.htShemotAzamim.Add(__main_qrysystem, "__main_qrysystem"); }
                    // qrysystem.CommandText = "SELECT * FROM VERSION"
                    __main_qrysystem.CommandText = "SELECT * FROM VERSION";
                    // dssystem = dbsystem.DataReader
                    htControls.Remove("__main_dssystem");
                    // The reader is rebuilt and re-registered in the same Remove/Add/Contains
                    // order as the command.
                    __main_dssystem = new B4PSQL.DataReader();
                    // After this Add, the reader can be found by name.
                    htControls.Add("__main_dssystem", __main_dssystem);
                    // The reader is closed right after the single value is read, before the
                    // message box waits for the user.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_dssystem)) { CEnhancedObject.htShemotAzamim.Add(__main_dssystem, "__main_dssystem"); }
                    // dssystem=qrysystem.ExecuteReader
                    __main_dssystem.Value = __main_qrysystem.ExecuteReader();
                    // version = dssystem.GetValue(0)
                    var__main_version = __main_dssystem.GetValue(0);
                    // dssystem.Close
                    __main_dssystem.Close();
                    // Msgbox("Avisador GPS de radares\nAPro Lite para WM\nVer. Mapa: "&version,"",0,32)
                    System.Windows.Forms.MessageBox.Show("Avisador GPS de radares\r\nAPro Lite para WM\r\nVer. Mapa: " + var__main_version, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    // Return
                    return "";
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // Reports the error through ShowError and returns "".
                    ShowError(_e, "__main_mnuinfo_click");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Ends a GPS alarm. It stops timer3, hides the alarm panel, turns temp and timer2 back on,
        /// resets actgps and the distance label to "2000", and brings the main panel and its labels
        /// back into view.
        /// </summary>
        private string __main_desactivar_alarma_gps()
        {
            // The sound step runs only when estoysonando is "true". That flag is also cleared by
            // timer10_tick.
            try
            {
                // timer3.Enabled=False
                __main_timer3.Enabled = false;
                // panelAlarmaAviso.Visible = False
                __main_panelalarmaaviso.Visible = false;
                // temp.Enabled = True
                __main_temp.Enabled = true;
                // timer2.Enabled = True
                __main_timer2.Enabled = true;
                // var_actgps ="false"
                var__main_actgps = "false";
                // lbldistancia.Text="2000"
                __main_lbldistancia.Text = "2000";
                // If estoysonando = "true" Then
                if (LCompareEqual(var__main_estoysonando, "true"))
                {
                    // estoysonando = "false"
                    var__main_estoysonando = "false";
                    // fmod1=Fmod.FMOD
                    htControls.Remove("__main_fmod1");
                    // A new FMOD instance replaces the registered one under the same key. Play("")
                    // is then followed at once by Stop1 on that instance.
                    __main_fmod1 = new FMOD.FMOD();
                    // After this Add, the new player can be found by name.
                    htControls.Add("__main_fmod1", __main_fmod1);
                    // The Contains check stops the same instance from being added to
                    // htShemotAzamim twice.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1)) { CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1"); }
                    // fmod1.Play("")
                    __main_fmod1.Play("");
                    // fmod1.Stop1
                    __main_fmod1.Stop1();
                    // End If
                }
                // Panel1.BringToFront
                __main_panel1.BringToFront();
                // Panel1.Visible=True
                __main_panel1.Visible = true;
                // Label4.Visible = True
                __main_label4.Visible = true;
                // Label5.Visible = True
                __main_label5.Visible = true;
                // Label6.Visible = True
                __main_label6.Visible = true;
                // Label7.Visible = True
                __main_label7.Visible = true;
                // Label8.Visible = True
                __main_label8.Visible = true;
                // Image1.Visible = True
                __main_image1.Visible = true;
                // Panel1.Refresh
                __main_panel1.Refresh();
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // An exception partway through leaves the screen half switched, for example with
                // the alarm panel hidden but Panel1 not yet shown.
                ShowError(_e, "__main_desactivar_alarma_gps");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Selects list entry 7 of numlimitadorvel. flimitador_close saves the selected item's
        /// text.
        /// </summary>
        private string __main_imglimvel80_click()
        {
            // An index outside the list's range throws into the catch.
            try
            {
                // numlimitadorvel.SelectedIndex = 7
                __main_numlimitadorvel.SelectedIndex = 7;
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_imglimvel80_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Fills one row of the shared var__main_puntop array for each TIPO_CONTROL row, in CODIGO
        /// order. Columns 1 and 2 get "450" and "3", and column 0 gets "1" for codes 1, 3, 4 and 15
        /// and "0" for all others.
        /// </summary>
        private string __main_inicializar_infopuntos()
        {
            {
                // Dim i
                string var__main_i = "";
                // Try
                try
                {
                    // qryconfig = dbconfig.Command("",Null)
                    htControls.Remove("__main_qryconfig");
                    // The command and reader are rebuilt and re-registered in the same
                    // Remove/Add/Contains order used by the other database handlers.
                    __main_qryconfig = new B4PSQL.Command("", __main_dbconfig.Value);
                    // After this Add, the command can be found by name under its field key.
                    htControls.Add("__main_qryconfig", __main_qryconfig);
                    // The Contains check stops the same instance from being added to
                    // htShemotAzamim twice.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig)) { CEnhancedObject.htShemotAzamim.Add(__main_qryconfig, "__main_qryconfig"); }
                    // qryconfig.CommandText = "SELECT * FROM TIPO_CONTROL ORDER BY CODIGO"
                    __main_qryconfig.CommandText = "SELECT * FROM TIPO_CONTROL ORDER BY CODIGO";
                    // dsconfig = dbconfig.DataReader
                    htControls.Remove("__main_dsconfig");
                    // The reader is rebuilt before the query is run.
                    __main_dsconfig = new B4PSQL.DataReader();
                    // After this Add, the reader can be found by name.
                    htControls.Add("__main_dsconfig", __main_dsconfig);
                    // i counts rows from 0. There must be no more rows than var__main_puntop has
                    // in its first dimension, or the store throws, and the catch closes the
                    // reader.
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_dsconfig)) { CEnhancedObject.htShemotAzamim.Add(__main_dsconfig, "__main_dsconfig"); }
                    // dsconfig=qryconfig.ExecuteReader
                    __main_dsconfig.Value = __main_qryconfig.ExecuteReader();
                    // i=0
                    var__main_i = "0";
                    // Do While dsconfig.ReadNextRow = True
                    while (__main_dsconfig.ReadNextRow().ToString(cul).ToLower(cul) == "true")
                    {
                        // var_puntop(i,1) = 450
                        ((string[,])var__main_puntop)[(int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul)), 1] = "450";
                        // var_puntop(i,2) = 3
                        ((string[,])var__main_puntop)[(int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul)), 2] = "3";
                        // var_puntop(i,0) = 0
                        ((string[,])var__main_puntop)[(int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul)), 0] = "0";
                        // Select dsconfig.GetValue(0)
                        switch (__main_dsconfig.GetValue(0))
                        {
                            // Case 1,3,4,15
                            case "1":
                            // The codes are matched as exact strings, so a value such as "03" or
                            // "3.0" falls through and keeps column 0 at "0".
                            case "3":
                            // Code "4" also marks column 0 with "1".
                            case "4":
                            // Code "15" is the last code that marks column 0. No other code
                            // changes the default "0".
                            case "15":
                                // var_puntop(i,0) = 1
                                ((string[,])var__main_puntop)[(int)(var__main_i == "" ? 0d : double.Parse(var__main_i, cul)), 0] = "1";
                                // Column 0 is set to "0" before the switch, so each row starts
                                // from the default before any matching code raises it to "1".
                                break;
                        }
                        // i = i+1
                        var__main_i = ((var__main_i == "" ? 0d : double.Parse(var__main_i, cul)) + 1).ToString(cul);
                        // Loop
                    }
                    // dsconfig.Close
                    __main_dsconfig.Close();
                    // Return
                    return "";
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // The reader is closed only if ExecuteReader got as far as setting Value.
                    if (__main_dsconfig.Value != null) __main_dsconfig.Close();
                    // Rows filled before the failure keep their values, and later rows of puntop
                    // are left as they were.
                    ShowError(_e, "__main_inicializar_infopuntos");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
        /// <summary>
        /// Single-shot timer: it processes pending window messages, switches itself off, and clears
        /// estoysonando. That flag is the one desactivar_alarma_gps checks before stopping the
        /// sound.
        /// </summary>
        private string __main_timer10_tick()
        {
            // DoEvents runs before the timer is disabled, so queued messages are handled while
            // timer10 is still enabled.
            try
            {
                // Application.DoEvents
                System.Windows.Forms.Application.DoEvents();
                // timer10.Enabled = False
                __main_timer10.Enabled = false;
                // estoysonando = "false"
                var__main_estoysonando = "false";
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_timer10_tick");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Selects list entry 3 of numlimitadorvel. flimitador_close saves the selected item's
        /// text.
        /// </summary>
        private string __main_imglimvel40_click()
        {
            // An index outside the list's range throws into the catch.
            try
            {
                // numlimitadorvel.SelectedIndex = 3
                __main_numlimitadorvel.SelectedIndex = 3;
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_imglimvel40_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Sets var__main_autospeed to "S" or "N". These are the same two codes fgps_show reads
        /// from column 14 to set this checkbox.
        /// </summary>
        private string __main_chkboxgpsconfig_click()
        {
            // Checked is turned into lowercase text and compared with "true", which matches only
            // when the box is checked.
            try
            {
                // If chkboxgpsConfig.Checked.ToString.ToLower = "true" Then
                if (__main_chkboxgpsconfig.Checked.ToString(cul).ToLower(cul) == "true")
                {
                    // var_autospeed = "S"
                    var__main_autospeed = "S";
                    // Else
                }
                else
                {
                    // var_autospeed = "N"
                    var__main_autospeed = "N";
                    // End If
                }
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_chkboxgpsconfig_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// After a Yes answer, empties the alarms table and overwrites AvisosRD.txt, the file
        /// fveralarmas_show loads. A No answer changes nothing.
        /// </summary>
        private string __veralarmas_veralarmasbtnlimpiar_click()
        {
            // Clear is followed by AcceptChanges, so the table holds no rows and no pending
            // deletions when SaveCSV writes it out.
            try
            {
                // If Msgbox("¿Está Vd. Seguro?","Borrar",4,48) = 6 Then
                if (System.Windows.Forms.MessageBox.Show("¿Está Vd. Seguro?", "Borrar", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    // veralarmastable.dataTable.Clear
                    __veralarmas_veralarmastable.dataTable.Clear();
                    // veralarmastable.dataTable.AcceptChanges
                    __veralarmas_veralarmastable.dataTable.AcceptChanges();
                    // veralarmastable.SaveCSV(AppPath & "\AvisosRD.txt",";",False)
                    __veralarmas_veralarmastable.SaveCSV(b4pdir + "\\AvisosRD.txt", ";"[0], false);
                    // End If
                }
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // If SaveCSV fails, the in-memory table is already empty while the file keeps its
                // old rows.
                ShowError(_e, "__veralarmas_veralarmasbtnlimpiar_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Ignores jdate and always returns "".
        /// </summary>
        private string __funciones_juliantodate(string var__funciones_jdate)
        {
            // The try block holds only the return statement.
            try
            {
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__funciones_juliantodate");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Close handler with no body. It always returns "".
        /// </summary>
        private string __main_fftpdowload_close()
        {
            // The try block holds only the return statement.
            try
            {
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_fftpdowload_close");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Closes the GPS settings form that mnugps_click opens.
        /// </summary>
        private string __main_imggpsconfig_click()
        {
            // This closes the form without saving its fields.
            try
            {
                // fgps.Close
                __main_fgps.close();
                // Return
                return "";
                // Catch
            }
            catch (System.Exception _e)
            {
                // Reports the error through ShowError and returns "".
                ShowError(_e, "__main_imggpsconfig_click");
                // Return
                return "";
                // End Try
            }
        }
        /// <summary>
        /// Maps a heading in degrees to a compass code. [0,15] and [345,∞) give "N", (15,75] "NE",
        /// (75,105] "E", (105,165] "SE", (165,195] "S", (195,255] "SO", (255,285] "O" and (285,345)
        /// "NO". Negative values give "". Example: 200 gives "SO", 345 gives "N", and -5 gives "".
        /// </summary>
        private string __main_dirrumbo(string var__main_x)
        {
            {
                // errorStep is set to 1 before the first parse, so every failure in the mapping
                // goes to the silent retry instead of the error dialog.
                var errorStep = 0;
                // On the retry call, err__main_dirrumbo is 1, so the mapping is skipped, the flag
                // is reset, and the method returns "".
                try
                {
                    // If err_main_dirrumbo > 0 And err_main_dirrumbo = 1 Then
                    if (err__main_dirrumbo > 0 && err__main_dirrumbo == 1)
                    {
                        // err_main_dirrumbo = 0
                        err__main_dirrumbo = 0;
                        // Else
                    }
                    else
                    {
                        // The checks run in order, and the first match returns. Each range's lower
                        // bound is exclusive, so a boundary such as 75 belongs to the range below
                        // it ("NE").
                        errorStep = 1;
                        // If x >= 0 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) >= 0)
                        {
                            // If x <= 15 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 15)
                            {
                                // Return "N"
                                return "N";
                                // End If
                            }
                        }
                        // If x >= 345 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) >= 345)
                        {
                            // Return "N"
                            return "N";
                            // End If
                        }
                        // If x > 15 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 15)
                        {
                            // If x <= 75 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 75)
                            {
                                // Return "NE"
                                return "NE";
                                // End If
                            }
                        }
                        // If x > 75 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 75)
                        {
                            // If x <= 105 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 105)
                            {
                                // Return "E"
                                return "E";
                                // End If
                            }
                        }
                        // If x > 105 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 105)
                        {
                            // If x <= 165 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 165)
                            {
                                // Return "SE"
                                return "SE";
                                // End If
                            }
                        }
                        // If x > 165 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 165)
                        {
                            // If x <= 195 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 195)
                            {
                                // Return "S"
                                return "S";
                                // End If
                            }
                        }
                        // If x > 195 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 195)
                        {
                            // If x <= 255 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 255)
                            {
                                // Return "SO"
                                return "SO";
                                // End If
                            }
                        }
                        // If x > 255 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 255)
                        {
                            // If x <= 285 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) <= 285)
                            {
                                // Return "O"
                                return "O";
                                // End If
                            }
                        }
                        // If x > 285 Then
                        if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) > 285)
                        {
                            // If x < 345 Then
                            if ((var__main_x == "" ? 0d : double.Parse(var__main_x, cul)) < 345)
                            {
                                // Return "NO"
                                return "NO";
                                // End If
                            }
                        }
                        // Return ""
                        return "";
                    }
                    // End If
                    // Return
                    return "";
                    // Catch
                    // Msgbox(LastException.Message1,"Error")
                }
                catch (System.Exception _e)
                {
                    // Example: x = "abc" makes the first parse throw with errorStep 1. The flag is
                    // set, the method re-enters, the flag is reset, and "" is returned without a
                    // dialog.
                    if (errorStep > 0)
                    {
                        // The exception is kept in lastError even though no dialog is shown.
                        lastError = _e;
                        // The recursive call reads this value to skip straight to the "" return.
                        err__main_dirrumbo = errorStep;
                        // There are no locals to save, so localVars is replaced by an empty array.
                        localVars = new string[]
                        {
                        };
                        // The same input is passed back. The re-entered call does not use it,
                        // because it returns at the flag check.
                        return __main_dirrumbo(var__main_x);
                    }
                    // This is reached only when errorStep is still 0, which means a failure before
                    // the mapping started.
                    ShowError(_e, "__main_dirrumbo");
                    // Return
                    return "";
                    // End Try
                }
            }
        }
    }
}
