/*
 * Shows the warning panel for one alarm point held as a row of the __main_temp table.
 * __main_activar_alarma_gps fills that panel's labels, image and speed-limit text from the row,
 * may play a sound, and enables the timers. The other two methods close a form each. All three
 * methods return an empty string and pass any exception to ShowError with their own name instead
 * of throwing.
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
        /// Keeps the coordinates and row index in fields so code outside this method can read them
        /// after it returns. The coordinates are not used here. The index chooses the table row
        /// that every later GetCell call reads.
        /// </summary>
        private String __main_activar_alarma_gps(String var__main_localvarlat, String var__main_localvarlon,
                                                 String var__main_i)
        {
            try
            {
                __main_fpral.BringToFront();
                // Sets the state flags as strings rather than booleans: the GPS alarm is active
                // and the stretch alarm is off.
                var__main_actgps = "true";
                var__main_actalarmatramo = "false";
                __main_temp.Enabled = false;
                __main_timer2.Enabled = false;
                __main_panel1.Visible = false;
                var__main_templat1 = var__main_localvarlat;
                var__main_templon1 = var__main_localvarlon;
                var__main_tempi = var__main_i;
                __main_lblavisocrta.ForeColor = Color.FromArgb(-16777216);
                // Turns the index into a row number. An empty string gives row 0; otherwise it is
                // parsed with culture cul and truncated, so "3" gives row 3. The same expression
                // is repeated for each column read below.
                __main_lblavisocrta.Text =
                    (String) (__main_temp.GetCell("Carretera", (int) ((var__main_i == "") ? 0 : Double.Parse(var__main_i, cul)), true));
                __main_lbldistancia.ForeColor = Color.FromArgb(-16777216);
                // A PK value of "0" means the kilometre point is not shown. Any other value is
                // appended, giving label text such as "<road> P.K: 12".
                if (((String)
                     (__main_temp.GetCell("PK", (int) ((var__main_i == "") ? 0 : Double.Parse(var__main_i, cul)), true))) != "0")
                {
                    __main_lblavisocrta.Text = __main_lblavisocrta.Text +
                                               " P.K: " +
                                               (String)
                                               (__main_temp.GetCell("PK",
                                                                    (int) ((var__main_i == "")
                                                                        ? 0 : Double.Parse(var__main_i, cul)),
                                                                    true));
                }
                // The icon file is named after the row's Tipo value: b4pdir\<Tipo>.gif.
                __main_imgalarmagps.MyBitmap =
                    Other.GetBitmapFromString(b4pdir + "\\" +
                                              (String)
                                              (__main_temp.GetCell("Tipo",
                                                                   (int) ((var__main_i == "")
                                                                       ? 0 : Double.Parse(var__main_i, cul)),
                                                                   true)) + ".gif");
                // A Vel value of "0" leaves the limit text blank instead of showing 0.
                if (((String)
                     (__main_temp.GetCell("Vel", (int) ((var__main_i == "") ? 0 : Double.Parse(var__main_i, cul)),
                                          true))) != "0")
                {
                    __main_imglimitegps.Text = (String)
                                               (__main_temp.GetCell("Vel",
                                                                    (int) ((var__main_i == "")
                                                                        ? 0 : Double.Parse(var__main_i, cul)),
                                                                    true));
                }
                else
                {
                    __main_imglimitegps.Text = "";
                }
                // Lets only one call start a sound while var__main_estoysonando is "true". This
                // method sets the flag but never resets it to "false".
                if (LCompareEqual(var__main_estoysonando, "false"))
                {
                    var__main_estoysonando = "true";
                    // Nivel chooses the sound rule. "0" plays nothing, "1" plays only when the
                    // driver is over the limit, and any other value always plays <Tipo>.wav.
                    if (((String)
                         (__main_temp.GetCell("Nivel",
                                              (int) ((var__main_i == "")
                                                  ? 0 : Double.Parse(var__main_i, cul)),
                                              true))) == "0")
                    {
                        var__main_tempi = var__main_tempi;
                    }
                    else if (((String)
                              (__main_temp.GetCell("Nivel",
                                                   (int) ((var__main_i == "")
                                                       ? 0 : Double.Parse(var__main_i, cul)),
                                                   true))) != "1")
                    {
                        Other.Sound(
                            System.IO.Path.Combine(b4pdir,
                                                   b4pdir + "\\" +
                                                   (String)
                                                   (__main_temp.GetCell("Tipo",
                                                                        (int) ((var__main_i == "")
                                                                            ? 0
                                                                            : Double.Parse(var__main_i, cul)),
                                                                        true)) + ".wav"));
                    }
                    else if (Double.Parse(__main_vel.Text, cul) >
                             ((double)
                              (__main_temp.GetCell("Vel",
                                                   (int) ((var__main_i == "")
                                                       ? 0 : Double.Parse(var__main_i, cul)),
                                                   false))))
                    {
                        // Reached only when Nivel is "1". The sound plays only if the parsed
                        // __main_vel.Text is strictly greater than Vel: 95 against 90 plays, 90
                        // against 90 does not. If __main_vel.Text is not numeric, the parse throws
                        // and the catch runs.
                        Other.Sound(
                            System.IO.Path.Combine(b4pdir,
                                                   b4pdir + "\\" +
                                                   (String)
                                                   (__main_temp.GetCell("Tipo",
                                                                        (int) ((var__main_i == "")
                                                                            ? 0
                                                                            : Double.Parse(var__main_i, cul)),
                                                                        true)) + ".wav"));
                    }
                    // Enabled only on the call that started the ringing state. Calls made while
                    // the alarm is already ringing skip it.
                    __main_timer10.Enabled = true;
                }
                // Runs whether or not a sound was considered, so every successful call shows the
                // panel.
                __main_timer3.Enabled = true;
                __main_panelalarmaaviso.Visible = true;
                return "";
            }
            catch (Exception err)
            {
                // An exception part-way through skips all remaining steps. In that case timer3
                // stays off and the panel stays hidden, while the flags and fields set before the
                // failure keep their new values.
                ShowError(err, "__main_activar_alarma_gps");
                return "";
            }
        }

        private String __main_imgbtnftpdownload_click()
        {
            try
            {
                // Closes the download form and returns at once.
                __main_fftpdowload.close();
                return "";
            }
            catch (Exception err)
            {
                ShowError(err, "__main_imgbtnftpdownload_click");
                return "";
            }
        }

        private String __main_imgbuttonlimitador_click()
        {
            try
            {
                // Closes the limiter form. Any failure is reported, not thrown.
                __main_flimitador.close();
                return "";
            }
            catch (Exception err)
            {
                ShowError(err, "__main_imgbuttonlimitador_click");
                return "";
            }
        }
    }
}
