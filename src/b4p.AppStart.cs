/*
 * Runs the application's startup sequence: it derives width and height scale factors from the
 * primary screen, rescales the controls on form main, opens two database files and reads GPS and
 * speed-limiter settings from them. It then creates either an internal GPS driver or a serial port
 * with a decoder, and prepares the main form's drawing points and two tables. Each runtime object
 * is registered in htControls by name and in CEnhancedObject.htShemotAzamim from object to name. A
 * failure after the early setup goes through a recursive call that only shows an initialization
 * error message, so the remaining steps are skipped.
 */
using System;

namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// Returns an empty string on every path. Error-recovery state lives in the fields
        /// err__main_app_start, localVars and lastError, so a second call made from the catch block
        /// knows it is handling a failure rather than starting fresh.
        /// </summary>
        private string __main_app_start()
        {
            // Loop index for the control rescaling, kept as a string and parsed on each use. It is
            // the only local saved into localVars for the recovery call.
            string var__main_i = "";
            // At 0, a failure is reported through ShowError. Once this is set to 1 below, a
            // failure instead re-enters this method in recovery mode.
            int errorCatchState = 0;
            try
            {
                // Recovery entry, reached only when the catch block set err__main_app_start before
                // calling this method again. The saved loop index is restored first.
                if (err__main_app_start > 0)
                {
                    var__main_i = localVars[0];
                    // State 1 is the only value the catch block stores here. The flag is cleared
                    // before the message so that a later normal call starts from the top, and
                    // returning at once abandons every step that had not yet run.
                    if (err__main_app_start == 1)
                    {
                        err__main_app_start = 0;
                        System.Windows.Forms.MessageBox.Show("Ha ocurrido un error al inicializar la aplicación.\r\nCompruebe que existe suficientes recursos\r\n\r\nDetenga otras aplicaciones sio es necesario o reinicie Windows Mobile", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return "";
                    }
                }
                // Remove before Add keeps htControls.Add from throwing on a duplicate key when an
                // object is already registered under this name, and the Contains check does the
                // same for the object-to-name table. Every runtime object below repeats this
                // pattern.
                htControls.Remove("__main_ni");
                __main_ni = new NotifyIconNS.NotifyIcon();
                htControls.Add("__main_ni", __main_ni);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_ni))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_ni, "__main_ni");
                }
                __main_ni.Version6andAbove = true;
                __main_ni.Add();
                // Lower-casing and then replacing m with M yields dd/MM/yyyy. In .NET format
                // strings MM is the month, while mm would be minutes.
                dateFormat = "dd/mm/yyyy".ToLower(cul).Replace("m", "M");
                // From here on, any exception takes the recovery path in the catch block instead
                // of ShowError.
                errorCatchState = 1;
                // Both dimensions are kept as strings so the switch statements below can match
                // them as text. The height is reduced by 52 before matching, so a 320-pixel-tall
                // screen is matched as 268.
                var__main_gblancho = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString(cul);
                var__main_gblalto = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 52).ToString(cul);
                // Width factor: 238, 240 and 320 map to 1, 480 to 2 and 960 to 3. Any other width
                // matches no case and leaves var__main_gblfactorancho with whatever value it
                // already held. The loop repeats only for an empty selector, retrying with 0,
                // which matches no case, so it ends after at most two passes.
                string selector0 = var__main_gblancho;
                while (true)
                {
                    bool caseMatcher0 = false;
                    switch (selector0)
                    {
                        case "240":
                        case "238":
                            var__main_gblfactorancho = "1";
                            caseMatcher0 = true;
                            break;
                        case "320":
                            var__main_gblfactorancho = "1";
                            caseMatcher0 = true;
                            break;
                        case "480":
                            var__main_gblfactorancho = "2";
                            caseMatcher0 = true;
                            break;
                        case "960":
                            var__main_gblfactorancho = "3";
                            caseMatcher0 = true;
                            break;
                    }
                    if (!caseMatcher0 && selector0 == "")
                    {
                        selector0 = "0";
                        continue;
                    }
                    break;
                }
                // Height factor from the reduced height: 268 maps to 1, 348 to 1.5, 588 to 2 and
                // 748 to 2.6. For example, a 640-pixel-tall screen gives 588 and factor 2.
                // Unmatched heights keep the previous value, and the empty-string retry works as
                // it does for the width.
                string selector1 = var__main_gblalto;
                while (true)
                {
                    bool caseMatcher1 = false;
                    switch (selector1)
                    {
                        case "268":
                            var__main_gblfactoralto = "1";
                            caseMatcher1 = true;
                            break;
                        case "588":
                            var__main_gblfactoralto = "2";
                            caseMatcher1 = true;
                            break;
                        case "348":
                            var__main_gblfactoralto = "1.5";
                            caseMatcher1 = true;
                            break;
                        case "748":
                            var__main_gblfactoralto = "2.6";
                            caseMatcher1 = true;
                            break;
                    }
                    if (!caseMatcher1 && selector1 == "")
                    {
                        selector1 = "0";
                        continue;
                    }
                    break;
                }
                // Gets the names of the controls on form main. Each control is looked up in
                // htControls by an underscore plus the FixRuntimeControlName result, lower-cased.
                var__main_names = this.Other.GetControls("main", "");
                var__main_i = "0";
                {
                    // The counter is a double parsed from var__main_i and runs from 0 to Length -
                    // 1 in steps of 1. With no controls the limit is -1, and the test below skips
                    // the loop entirely.
                    double limit9 = var__main_names.GetLength(0) - 1d;
                    double index9 = double.Parse(var__main_i, cul);
                    if (index9 <= limit9)
                    {
                        double step9 = 1;
                        do
                        {
                            // Ordinary controls scale Top and Height by the height factor and Left
                            // and Width by the width factor, so each axis follows its own ratio;
                            // for example, Top 100 with factor 1.5 becomes 150. ImageButton and
                            // Image scale Height by the width factor as well, so both image sides
                            // grow by the same ratio. The int cast truncates each result, and an
                            // empty factor string multiplies by 0. Control types not listed keep
                            // their designed bounds.
                            if (this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "Button"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "Label"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "Table"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "TextBox"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "NumUpDown"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "ComboBox"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "CheckBox"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "Panel"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "RadioButton")
                            {
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Top = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Top * (var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Left = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Left * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Height = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Height * (var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Width = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Width * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)));
                            }
                            else if (this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "ImageButton"
                                || this.Other.ControlType("main", var__main_names[(int)(double.Parse(var__main_i, cul))]) == "Image")
                            {
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Top = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Top * (var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Left = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Left * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Height = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Height * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)));
                                ((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Width = (int)(((System.Windows.Forms.Control)htControls[("_" + Dbasic.Other.FixRuntimeControlName(var__main_names[(int)(double.Parse(var__main_i, cul))], "main")).ToLower(cul)]).Width * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)));
                            }
                            // The index is written back to var__main_i as a string because the
                            // body reads it through that variable and the catch block saves that
                            // value.
                            index9 += step9;
                            var__main_i = index9.ToString(cul);
                        } while (index9 <= limit9);
                    }
                }
                htControls.Remove("__main_fmod1");
                __main_fmod1 = new FMOD.FMOD();
                htControls.Add("__main_fmod1", __main_fmod1);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_fmod1))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_fmod1, "__main_fmod1");
                }
                htControls.Remove("__main_dbsystem");
                __main_dbsystem = new B4PSQL.Connection();
                htControls.Add("__main_dbsystem", __main_dbsystem);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_dbsystem))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_dbsystem, "__main_dbsystem");
                }
                // Both connections open files under b4pdir. dbconfig must be open before
                // __main_qryconfig is built on its Value below.
                __main_dbsystem.Open("Data Source = " + b4pdir + "\\SystemLite.tsi");
                htControls.Remove("__main_dbconfig");
                __main_dbconfig = new B4PSQL.Connection();
                htControls.Add("__main_dbconfig", __main_dbconfig);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_dbconfig))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_dbconfig, "__main_dbconfig");
                }
                __main_dbconfig.Open("Data Source = " + b4pdir + "\\configLite.tsi");
                htControls.Remove("__main_hardware");
                __main_hardware = new System.Hardware();
                htControls.Add("__main_hardware", __main_hardware);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_hardware))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_hardware, "__main_hardware");
                }
                // Turns the device backlight on once at startup through the hardware object.
                __main_hardware.BackLightOn();
                __main_vel.Text = "0";
                // One colour value is shared by transColor and foreBrush.
                System.Drawing.Color temp0 = System.Drawing.Color.FromArgb(-8126332);
                transColor = temp0;
                foreBrush.Color = temp0;
                htControls.Remove("__main_formlib");
                // FormLib wraps the FPral form, fetched by name from module main. Its Resize event
                // is routed to the shared handler CEnhancedObject.MetapelEruim.
                // __main_formlib_resize is then called directly once, so the initial layout is
                // applied without waiting for a resize.
                __main_formlib = new FormLib.FormLib((System.Windows.Forms.Form)CEnhancedObject.GetControlStringOrRef("main", "FPral"), this);
                htControls.Add("__main_formlib", __main_formlib);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_formlib))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_formlib, "__main_formlib");
                }
                __main_formlib.Resize += CEnhancedObject.MetapelEruim;
                __main_formlib.TextAlignment(CEnhancedObject.GetControlStringOrRef("main", "Label1"), (int)((double)__main_formlib.alLeft));
                __main_formlib.TextAlignment(CEnhancedObject.GetControlStringOrRef("main", "LblDistancia"), (int)((double)__main_formlib.alRight));
                __main_formlib.MinimizeBox = true;
                __main_formlib_resize();
                htControls.Remove("__main_qryconfig");
                // The command is bound to the config connection and is reused for both queries
                // below by changing CommandText.
                __main_qryconfig = new B4PSQL.Command("", __main_dbconfig.Value);
                htControls.Add("__main_qryconfig", __main_qryconfig);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_qryconfig))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_qryconfig, "__main_qryconfig");
                }
                __main_qryconfig.CommandText = "SELECT * FROM GPS";
                htControls.Remove("__main_dsconfig");
                __main_dsconfig = new B4PSQL.DataReader();
                htControls.Add("__main_dsconfig", __main_dsconfig);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_dsconfig))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_dsconfig, "__main_dsconfig");
                }
                __main_dsconfig.Value = __main_qryconfig.ExecuteReader();
                // Reads columns 1 to 14 of the GPS table's result; column 0 is not read. The
                // values are held as strings and are parsed later where numbers are needed, with
                // an empty string read as 0.
                var__main_puerto = __main_dsconfig.GetValue(1);
                var__main_baudios = __main_dsconfig.GetValue(2);
                var__main_paridad = __main_dsconfig.GetValue(3);
                var__main_bits = __main_dsconfig.GetValue(4);
                var__main_stopbits = __main_dsconfig.GetValue(5);
                var__main_tipo_vel = __main_dsconfig.GetValue(6);
                var__main_huso = __main_dsconfig.GetValue(7);
                var__main_aviso_hora = __main_dsconfig.GetValue(8);
                var__main_fichero_aviso_hora = __main_dsconfig.GetValue(9);
                var__main_filtro1_escaneo = __main_dsconfig.GetValue(10);
                var__main_filtro2_escaneo = __main_dsconfig.GetValue(11);
                var__main_largo_escaneo = __main_dsconfig.GetValue(12);
                var__main_ancho_escaneo = __main_dsconfig.GetValue(13);
                var__main_autospeed = __main_dsconfig.GetValue(14);
                var__main_autospeed = "N";
                // An internal GPS driver is created only when the configured port is 0 and cPPC is
                // true, ignoring case. Any other combination marks the GPS as external, and the
                // serial objects for it are created further down, after the limiter settings are
                // read.
                if (LCompareEqual(var__main_puerto, "0") && cPPC.ToLower(cul) == "true")
                {
                    var__main_gpsexterno = "false";
                    htControls.Remove("__main_gpsdrv");
                    __main_gpsdrv = new GPS.GPSDriver();
                    htControls.Add("__main_gpsdrv", __main_gpsdrv);
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_gpsdrv))
                    {
                        CEnhancedObject.htShemotAzamim.Add(__main_gpsdrv, "__main_gpsdrv");
                    }
                }
                else
                {
                    var__main_gpsexterno = "true";
                }
                // The reader is closed before the next query; a fresh DataReader then replaces it
                // under the same htControls key for the LIMITADOR read.
                __main_dsconfig.Close();
                // Clicks on ImgAlarmaGPS are wired to the handler named ImgLimiteGPS_Click. Both
                // names go through the same FixRuntimeControlName mapping used for control
                // lookups.
                AddRuntimeEvent(("_" + Dbasic.Other.FixRuntimeControlName("ImgAlarmaGPS", "main")), "click", ("_" + Dbasic.Other.FixRuntimeControlName("ImgLimiteGPS_Click", "main")));
                // Only the row with ID 1 is read. Its columns 1 to 3 fill the speed limit, the
                // warning file and the limiter percentage.
                __main_qryconfig.CommandText = "SELECT * FROM LIMITADOR WHERE ID=1";
                htControls.Remove("__main_dsconfig");
                __main_dsconfig = new B4PSQL.DataReader();
                htControls.Add("__main_dsconfig", __main_dsconfig);
                if (!CEnhancedObject.htShemotAzamim.Contains(__main_dsconfig))
                {
                    CEnhancedObject.htShemotAzamim.Add(__main_dsconfig, "__main_dsconfig");
                }
                __main_dsconfig.Value = __main_qryconfig.ExecuteReader();
                var__main_limitador_vel = __main_dsconfig.GetValue(1);
                var__main_fichero_aviso_vel = __main_dsconfig.GetValue(2);
                var__main_porcentaje_limitador = __main_dsconfig.GetValue(3);
                __main_dsconfig.Close();
                // These two helpers run after both configuration reads, so any of those fields
                // they use is already set.
                __main_inicializar_infopuntos();
                __main_inicializo_tipovel();
                if (LCompareEqual(var__main_gpsexterno, "true"))
                {
                    htControls.Remove("__main_serial1");
                    // Port, baud rate, data bits and stop bits are parsed from the config strings,
                    // with an empty string read as 0, and parity is passed as text. For example, a
                    // stored port of 3 and 4800 baud give Serial(3, 4800, ...).
                    __main_serial1 = new Serial.Serial((int)(var__main_puerto == "" ? 0d : double.Parse(var__main_puerto, cul)), (int)(var__main_baudios == "" ? 0d : double.Parse(var__main_baudios, cul)), var__main_paridad, (int)(var__main_bits == "" ? 0d : double.Parse(var__main_bits, cul)), (float)(var__main_stopbits == "" ? 0d : double.Parse(var__main_stopbits, cul)));
                    htControls.Add("__main_serial1", __main_serial1);
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_serial1))
                    {
                        CEnhancedObject.htShemotAzamim.Add(__main_serial1, "__main_serial1");
                    }
                    htControls.Remove("__main_gps1");
                    __main_gps1 = new DecodeGPS.GPS();
                    htControls.Add("__main_gps1", __main_gps1);
                    if (!CEnhancedObject.htShemotAzamim.Contains(__main_gps1))
                    {
                        CEnhancedObject.htShemotAzamim.Add(__main_gps1, "__main_gps1");
                    }
                }
                // The connect menu handler runs directly here, after both GPS paths are set up, so
                // it sees var__main_gpsexterno and whichever objects were created.
                __main_mnuconnect_click();
                __main_timer2.Enabled = true;
                __main_fpral.show();
                __main_fpral.ForeLayer = true;
                // A width factor of exactly 1 draws imagelist entry 3, and any other factor draws
                // entry 6. Both are drawn at x = 130 times the width factor, which is 260 at
                // factor 2. The y coordinate is multiplied by 0, so it is 0 for every factor.
                if (LCompareEqual(var__main_gblfactorancho, "1"))
                {
                    __main_fpral.drawImage(__main_fpral.graphics, this.Other.GetBitmapFromString(__main_imagelist1[3]), (int)((130 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)))), (int)((0 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul))))));
                }
                else
                {
                    __main_fpral.drawImage(__main_fpral.graphics, this.Other.GetBitmapFromString(__main_imagelist1[6]), (int)((130 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)))), (int)((0 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul))))));
                }
                ((System.Array)var__main_points).SetValue((180 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul), 0, 0);
                ((System.Array)var__main_points).SetValue((50 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)))).ToString(cul), 0, 1);
                ((System.Array)var__main_points).SetValue((165 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul), 1, 0);
                ((System.Array)var__main_points).SetValue((70 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)))).ToString(cul), 1, 1);
                ((System.Array)var__main_points).SetValue((180 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul), 2, 0);
                ((System.Array)var__main_points).SetValue((15 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)))).ToString(cul), 2, 1);
                ((System.Array)var__main_points).SetValue((195 * (var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul))).ToString(cul), 3, 0);
                ((System.Array)var__main_points).SetValue((70 * Math.Floor((var__main_gblfactoralto == "" ? 0d : double.Parse(var__main_gblfactoralto, cul)))).ToString(cul), 3, 1);
                // The points stored just above form a 4-by-2 table of x,y strings. X values scale
                // by the width factor and y values by the height factor rounded down. At factor 1
                // this gives (180,50), (165,70), (180,15), (195,70), and a height factor of 2.6
                // scales y by 2, so 50 becomes 100. The table is filled before rotate is called
                // with 0.
                __main_rotate("0");
                __main_temp.HeaderBackColor = System.Drawing.Color.FromArgb(-256);
                __main_temp.HeaderForeColor = System.Drawing.Color.FromArgb(-16777216);
                // The column names added here are the keys that the GridColumnStyles lookups below
                // use.
                __main_temp.AddCol(typeof(double), "ID", 10, false);
                __main_temp.AddCol(typeof(double), "Lat", 9, false);
                __main_temp.AddCol(typeof(double), "Lon", 10, false);
                __main_temp.AddCol(typeof(double), "Vel", 3, false);
                __main_temp.AddCol(typeof(double), "Rbo", 3, false);
                __main_temp.AddCol(typeof(String), "Carretera", 50, false);
                __main_temp.AddCol(typeof(String), "PK", 10, false);
                __main_temp.AddCol(typeof(double), "Tipo", 2, false);
                __main_temp.AddCol(typeof(double), "Dst", 5, false);
                __main_temp.AddCol(typeof(double), "X", 1, false);
                __main_temp.AddCol(typeof(String), "ESP", 1, false);
                __main_temp.AddCol(typeof(double), "Dst1", 6, false);
                __main_temp.AddCol(typeof(double), "DR", 3, false);
                __main_temp.AddCol(typeof(String), "Mute", 1, false);
                __main_temp.AddCol(typeof(double), "Nivel", 2, false);
                // Dst is a double column, so the default view orders rows by numeric distance,
                // nearest first.
                __main_temp.dataTable.DefaultView.Sort = "Dst ASC";
                // Display widths are design widths times the width factor; for example, Carretera
                // is 60 at factor 1 and 120 at factor 2. ID, Lat, Lon, X, ESP, Dst1, DR and Mute
                // get width 0 at any factor, so they stay in the data but take no visible space.
                __main_temp.TableStyles[0].GridColumnStyles["ID"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Lat"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Lon"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Vel"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (30));
                __main_temp.TableStyles[0].GridColumnStyles["Rbo"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (30));
                __main_temp.TableStyles[0].GridColumnStyles["Carretera"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (60));
                __main_temp.TableStyles[0].GridColumnStyles["pk"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (30));
                __main_temp.TableStyles[0].GridColumnStyles["Tipo"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (30));
                __main_temp.TableStyles[0].GridColumnStyles["Dst"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (40));
                __main_temp.TableStyles[0].GridColumnStyles["X"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["ESP"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Dst1"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["DR"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Mute"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (0));
                __main_temp.TableStyles[0].GridColumnStyles["Nivel"].Width = (int)((var__main_gblfactorancho == "" ? 0d : double.Parse(var__main_gblfactorancho, cul)) * (30));
                // The alarms table uses fixed widths that are not scaled. Every column is a
                // string, so the Fecha sort below compares text rather than dates.
                __veralarmas_veralarmastable.AddCol(typeof(String), "Lat.", 60, false);
                __veralarmas_veralarmastable.AddCol(typeof(String), "Lon.", 60, false);
                __veralarmas_veralarmastable.AddCol(typeof(String), "Rbo", 30, false);
                __veralarmas_veralarmastable.AddCol(typeof(String), "Fecha", 70, false);
                __veralarmas_veralarmastable.AddCol(typeof(String), "Com.", 60, false);
                __veralarmas_veralarmastable.dataTable.DefaultView.Sort = "Fecha ASC";
                // The GPS limit image starts as imagelist entry 2, and var__main_actgps starts as
                // false.
                __main_imglimitegps.MyBitmap = this.Other.GetBitmapFromString(__main_imagelist1[2]);
                var__main_actgps = "false";
                __main_imgbtnreset.Text = "";
                return "";
            }
            catch (Exception e)
            {
                // Only failures after the checkpoint reach this branch. It records the exception
                // in lastError, stores the state and the loop index, and calls the method again;
                // that call's recovery branch shows the error message and returns.
                if (errorCatchState > 0)
                {
                    lastError = e;
                    err__main_app_start = errorCatchState;
                    localVars = new string[] { var__main_i };
                    return __main_app_start();
                }
                else
                {
                    // Failures before the checkpoint, such as one while creating the notify icon,
                    // are reported through ShowError under this method's name. Startup then
                    // returns without running the remaining steps.
                    ShowError(e, "__main_app_start");
                    return "";
                }
            }
        }
    }
}
