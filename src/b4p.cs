/*
 * Starts the program and holds the shared runtime state that all the generated subs work against.
 * The constructor builds the helper objects, finds the program directory, sets globals in
 * _globals, runs __main_app_start, and then blocks in the message loop of whichever form is shown.
 * Controls and library objects are registered by name in htControls and by reference in
 * CEnhancedObject.htShemotAzamim. ShowError and CloseProgram walk htControls to pause timers or
 * dispose everything. Program variables are strings compared through the CompareEqual family,
 * where "" and "0" can stand for the same value, and numbers go to and from text through the
 * invariant culture cul.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Microsoft.WindowsCE.Forms;
using System.Text;
using System.Threading;

using Dbasic.EnhancedControls;
using Decimal;
using Bitwise;
using B4PSQL;
using GPS;
using Common;
using FTP;
using DecodeGPS;
using Serial;
using dzHW;
using FMOD;
using FormLib;
using NotifyIconNS;

namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Everything, including the message loop, runs inside the constructor, so Main returns
		/// only after the program's form closes.
		/// </summary>
		private static void Main(string[] args)
		{
			new b4p(args);
		}

		//--------------------------------------------------------

		//Events

		private void AddRuntimeEvent(string name, string eventName, string subName)
		{
			// Enhanced controls wire their own events; any other registered object is wired
			// through CEnhancedObject using its name.
			if (htControls[name] is IEnhancedControl)
				((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName,subName);
			else
				CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
		}

		//--------------------------------------------------------

		public bool CompareEqual(string lSide, string rSide)
		{
			// An unset string variable is "", so "" and "0" count as equal in both directions. For
			// example, CompareEqual("", "0") and CompareEqual("0", "") are both true.
			if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == ""))
				return true;
			return lSide == rSide;
		}

		/// <summary>
		/// Only an empty left side matches "0" on the right: LCompareEqual("", "0") is true, but
		/// LCompareEqual("0", "") is false. Other pairs need exact, case-sensitive equality.
		/// </summary>
		public bool LCompareEqual(string lSide, string rSide)
		{
			if (lSide == "" && rSide == "0")
				return true;
			return lSide == rSide;
		}

		/// <summary>
		/// Mirror of LCompareEqual: only "0" on the left matches an empty right side.
		/// </summary>
		public bool RCompareEqual(string lSide, string rSide)
		{
			if (lSide == "0" && rSide == "")
				return true;
			return lSide == rSide;
		}

		/// <summary>
		/// Returns true when the program is quitting, whether it was already quitting or the user
		/// chose No. It returns false when the user chose to continue.
		/// </summary>
		public bool ShowError(Exception ex, string subName)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// Once quitting, further errors, such as those raised while CloseProgram tears things
			// down, return at once with no dialog.
			if (quitFlag)
				return true;

			// Enabled timers are paused while the modal box is open, so their ticks cannot raise
			// more error boxes. Only the timers stopped here are re-enabled afterwards, so timers
			// that were already off stay off.
			ArrayList stoppedTimers = new ArrayList();
			foreach (DictionaryEntry entry in htControls)
			{
				object control = entry.Value;
				if (control is System.Windows.Forms.Timer && ((System.Windows.Forms.Timer)control).Enabled)
				{
					((System.Windows.Forms.Timer)control).Enabled = false;
					stoppedTimers.Add(control);
				}
			}

			// Yes is the default button, so confirming continues the program.
			if (System.Windows.Forms.MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?",
			                                         "Basic4ppc",
			                                         System.Windows.Forms.MessageBoxButtons.YesNo,
			                                         System.Windows.Forms.MessageBoxIcon.Error,
			                                         System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
			{
				quitFlag = true;
				if (mainForm != null)
					mainForm.Close();
				return true;
			}

			foreach (System.Windows.Forms.Timer timer in stoppedTimers)
				timer.Enabled = true;
			return false;
		}

		public void CloseProgram()
		{
			// Setting quitFlag first silences ShowError for any failure during the teardown below.
			quitFlag = true;
			shownForm = null;
			if (CEnhancedObject.htShemotAzamim != null)
				CEnhancedObject.htShemotAzamim.Clear();

			// Every stream is closed before the table is emptied.
			foreach (DictionaryEntry entry in htStreams)
				((IStream)entry.Value).Close();
			htStreams.Clear();

			foreach (DictionaryEntry entry in htControls)
			{
				object control = entry.Value;
				// Secondary forms are closed, while the main form is left to end the message loop.
				// Timers are switched off before disposal.
				if (control is CEnhancedForm && control != (object)mainForm)
					((CEnhancedForm)control).Close();
				else if (control is System.Windows.Forms.Timer)
					((System.Windows.Forms.Timer)control).Enabled = false;

				// Dispose failures are swallowed, so one bad object does not stop the rest from
				// being released.
				try
				{
					if (control != null && control is IDisposable)
						((IDisposable)control).Dispose();
				}
				catch
				{
				}
			}
			htControls.Clear();
			System.GC.Collect();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		//--------------------------------------------------------

		public static System.Globalization.CultureInfo cul = System.Globalization.CultureInfo.InvariantCulture;
		/// <summary>
		/// Sub signatures taking zero to three string arguments and returning a string, the shape
		/// every generated sub has.
		/// </summary>
		public delegate string del0();
		public delegate string del1(string a);
		public delegate string del2(string a, string b);
		public delegate string del3(string a, string b, string c);

		public CEnhancedForm mainForm;
		public CEnhancedForm shownForm;
		public CEnhancedObject CEnhancedObject;

		public System.Collections.CaseInsensitiveComparer caseNotCompare;
		public System.Collections.Comparer caseCompare;
		public CCompareNumbers numbersCompare;

		public bool quitFlag = false;
		public System.Drawing.Color transColor;
		public System.Drawing.SolidBrush foreBrush;
		private Other Other;
		/// <summary>
		/// Single buffer shared by the retry path: a sub's catch block saves its locals here just
		/// before re-entering itself, and the re-entry reads them back at once.
		/// </summary>
		private string[] localVars;

		public Hashtable htSubs = new Hashtable();
		/// <summary>
		/// Name-to-object registry. Creating an object follows the order Remove, new, Add, and then
		/// add the reverse mapping to htShemotAzamim if absent. This way a re-created object
		/// replaces its old entry instead of throwing on a duplicate key.
		/// </summary>
		public Hashtable htControls = new Hashtable();
		public ASCIIEncoding ae = new ASCIIEncoding();
		/// <summary>
		/// __main_timer1_tick2 cuts these formatted strings at fixed positions, so changing either
		/// pattern changes what date and time it shows.
		/// </summary>
		public string dateFormat = "MM/dd/yyyy";
		public string timeFormat = "HH:mm";
		public string sender = "";
		private System.Random rnd = new System.Random();

		/// <summary>
		/// Soft keyboard; text boxes enable it when they gain focus.
		/// </summary>
		private InputPanel inputPanel = new InputPanel();

		public Hashtable htStreams = new Hashtable();

		//GLOBALS
		public string b4pdir;   // Current Dir
		/// <summary>
		/// "true" unless the assembly path started with "file:\" and the platform is not Windows
		/// CE.
		/// </summary>
		private string cPPC;   // Current PPC

		public System.Threading.Thread tdRunning;
		public Exception lastError;

		private string[] var__main_args;

		private Dbasic.EnhancedControls.CEnhancedForm __veralarmas_fveralarmas;
		private Dbasic.EnhancedControls.CEnhancedImageButton __veralarmas_veralarmasbtnlimpiar;
		private Dbasic.EnhancedControls.CEnhancedImageButton __veralarmas_veralarmasbtncerrar;
		private Dbasic.EnhancedControls.CEnhancedTable __veralarmas_veralarmastable;
		private Dbasic.EnhancedControls.CEnhancedForm __main_ftcsingps;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label73;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label67;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltcsingpsdistancia;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer4;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbtntcsgpssignal;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltcsgpshoraentrada;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltcsingpshentrada;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltcsingps;
		private Dbasic.EnhancedControls.CEnhancedForm __main_ftccgps;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label3;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label2;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label72;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label71;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltccgpstitulo;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer5;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltccgpsvmedia;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltccgpsvelactual;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbtntccgpsvmedia;
		private Dbasic.EnhancedControls.CEnhancedForm __main_fgps;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_cfggpscomodin;
		private Dbasic.EnhancedControls.CEnhancedNumUpDown __main_configgpsnum1;
		private Dbasic.EnhancedControls.CEnhancedCheckBox __main_chkboxgpsconfig;
		private Dbasic.EnhancedControls.CEnhancedNumUpDown __main_numgpslargo;
		private Dbasic.EnhancedControls.CEnhancedNumUpDown __main_numgpsancho;
		private Dbasic.EnhancedControls.CEnhancedNumUpDown __main_numgpsangulohigh;
		private Dbasic.EnhancedControls.CEnhancedNumUpDown __main_numgpsangulolow;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_txtstopbits;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_txtbits;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_txtparidad;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_txtbaudios;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_txtpuerto;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imggpsconfig;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblstopbits;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblbits;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblparidad;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblbaudios;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblpuerto;
		private Dbasic.EnhancedControls.CEnhancedForm __main_flimitador;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbtnabrirfichero;
		private System.Windows.Forms.OpenFileDialog __main_opendialog1;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_comboconfiglimitadorporcentaje;
		private Dbasic.EnhancedControls.CEnhancedCombo __main_numlimitadorvel;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel90;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel80;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel70;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel50;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel40;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimvel30;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimitadorvel;
		private Dbasic.EnhancedControls.CEnhancedTextBox __main_txtficheroavisolimitador;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbuttonlimitador;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbllimitadorvel;
		private Dbasic.EnhancedControls.CEnhancedForm __main_flicencia;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label15;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label14;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label13;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label12;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label11;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label10;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label9;
		private Dbasic.EnhancedControls.CEnhancedForm __main_fftpdowload;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblftpverapp;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblftp1;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblftp;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbtnftpdownload;
		private Dbasic.EnhancedControls.CEnhancedForm __main_fpral;
		private Dbasic.EnhancedControls.CEnhancedPanel __main_panel1;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label5;
		private Dbasic.EnhancedControls.CEnhancedImage __main_image1;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label8;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label7;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label6;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label4;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timersonidos;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgbtnreset;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_btnmemorizar;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer10;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer3;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer2;
		/// <summary>
		/// __main_timer1_tick2 reads entry 2 as the bitmap string for the speed-limit sign.
		/// </summary>
		private System.Collections.ArrayList __main_imagelist1;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbltipovel;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_hora;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_fecha;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_rumbo;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lon;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lat;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_label1;
		private Dbasic.EnhancedControls.CEnhancedTimer __main_timer1;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imgsignal;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_vel;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_vel1;
		private Dbasic.EnhancedControls.CEnhancedPanel __main_panelalarmaaviso;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lbldistancia;
		private Dbasic.EnhancedControls.CEnhancedLabel __main_lblavisocrta;
		private Dbasic.EnhancedControls.CEnhancedImage __main_imgalarmagps;
		private Dbasic.EnhancedControls.CEnhancedImageButton __main_imglimitegps;
		/// <summary>
		/// Emptied, and its changes accepted, when the satellite signal is lost.
		/// </summary>
		private Dbasic.EnhancedControls.CEnhancedTable __main_temp;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuopciones;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuactualizarftp;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnulimitador;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnulicencia;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuinfo;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuveralarmas;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuconfig;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnugps;
		private Dbasic.EnhancedControls.CEnhancedMenu __main_mnu;
		private Decimal.DecNumber __funciones_decnum2;
		private Decimal.DecOperators __funciones_decope;
		private Decimal.DecNumber __funciones_decnum1;
		private Bitwise.Bitwise __main_bit;
		private B4PSQL.Connection __main_dbconfig;
		private B4PSQL.Command __main_qryconfig;
		/// <summary>
		/// Source of satellite count, position, heading, speed and time for the built-in receiver
		/// path.
		/// </summary>
		private GPS.GPSDriver __main_gpsdrv;
		private System.Hardware __main_hardware;
		private Bitwise.Bitwise __main_bitwise1;
		private NotifyIconNS.NotifyIcon __main_ni;
		private Serial.Serial __main_serial1;
		private dzHW.dzHW __main_dzhw1;
		private FTP.FTP __main_conftp;
		private B4PSQL.Command __main_qrysystem;
		private DecodeGPS.GPS __main_gps1;
		private Common.Crypto __main_crypto;
		private B4PSQL.Connection __main_dbsystem;
		private FMOD.FMOD __main_fmod1;
		private B4PSQL.DataReader __main_dsconfig;
		private B4PSQL.DataReader __main_dssystem;
		private FormLib.FormLib __main_formlib;
		private string[] var__main_names;
		private object var__main_dis;
		private object var__main_res;
		private object var__main_ll;
		private object var__main_points;
		private object var__main_puntop;
		private object var__main_string;
		private object var__main_secret;
		private object var__main_newarray;
		private int err__main_timer1_tick1;
		/// <summary>
		/// Retry flag for __main_timer1_tick2. Nonzero means the next call is the re-entry after an
		/// exception, and the method resets it to 0. The other err__ fields are named after other
		/// subs in the same way.
		/// </summary>
		private int err__main_timer1_tick2;
		private int err__main_mnuconnect_click;
		private int err__veralarmas_fveralarmas_show;
		private int err__main_rotate;
		private int err__main_dirrumbo;
		private int err__main_distance_course;
		private int err__main_btnmemorizar_click;
		private int err__main_app_start;
		private int err__main_timer3_tick;
		private int err__main_timer2_tick2;
		private int err__main_calcular_distancia;
		private int err__main_timer2_tick1;
		private string var__main_con1 = "";
		private string var__main_monitornmea = "";
		private string var__main_degree = "";
		private string var__main_gblalto = "";
		/// <summary>
		/// Speed limit as text. "0" turns the overspeed check off. var__main_porcentaje_limitador
		/// is the percentage of tolerance added above it.
		/// </summary>
		private string var__main_limitador_vel = "";
		private string var__main_gblfactoralto = "";
		private string var__main_templat1 = "";
		private string var__main_tmedia = "";
		private string var__main_gblancho = "";
		private string var__main_largo_escaneo = "";
		private string var__main_contadortick2 = "";
		private string var__main_actgps = "";
		private string var__main_templon = "";
		private string var__main_orientacion = "";
		private string var__main_gblfactorancho = "";
		private string var__main_ed = "";
		private string var__main_vmedia = "";
		private string var__main_avisado_hora = "";
		private string var__main_user = "";
		private string var__main_templon1 = "";
		private string var__main_autoguardarpos = "";
		private string var__main_frmt = "";
		private string var__main_acttramo = "";
		private string var__main_paridad = "";
		private string var__main_sueno100 = "";
		private string var__main_actalarmatramo = "";
		private string var__main_ancho_escaneo = "";
		private string var__main_puerto = "";
		private string var__main_aviso_hora = "";
		private string var__main_filtro2_escaneo = "";
		private string var__main_gpsexterno = "";
		/// <summary>
		/// "true" while an overspeed alert is showing. It keeps the warning sound from replaying
		/// and keeps the info panel hidden.
		/// </summary>
		private string var__main_aviso_activo = "";
		private string var__main_modourgencia = "";
		private string var__main_bits = "";
		private string var__main_east = "";
		private string var__main_templat = "";
		private string var__main_porcentaje_limitador = "";
		private string var__main_fichero_aviso_hora = "";
		private string var__main_north = "";
		/// <summary>
		/// Count of consecutive ticks with too few satellites, stored as text and reset to "0"
		/// whenever a fix returns.
		/// </summary>
		private string var__main_heperdidoelsatelite = "";
		private string var__main_lecturasvacias = "";
		private string var__main_stopbits = "";
		private string var__main_fichero_aviso_vel = "";
		private string var__main_actsat = "";
		private string var__main_filtro1_escaneo = "";
		private string var__main_estoysonando = "";
		private string var__main_baudios = "";
		private string var__main_tipo_vel = "";
		private string var__main_tempi = "";
		/// <summary>
		/// Hour offset added to the GPS time before display, wrapped into 0-23.
		/// </summary>
		private string var__main_huso = "";
		private string var__main_appver = "";
		private string var__main_autospeed = "";

		public b4p(string[] args)
		{
			try
			{

				// CEnhancedObject and Other take this instance and are built before anything else,
				// because the registration and helper calls in the later steps use them.
				CEnhancedObject = new Dbasic.EnhancedControls.CEnhancedObject(this);

				Other = new Other(this);
				transColor = System.Drawing.Color.Violet;
				foreBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Violet);

				tdRunning = System.Threading.Thread.CurrentThread;
				// CodeBase is a location rather than a plain path. When its directory comes back
				// prefixed with "file:\", those 6 characters are stripped, and only then is a
				// non-CE platform marked as not a device.
				b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
				cPPC = "true";



				if (b4pdir.StartsWith("file:\\"))
				{
					b4pdir = b4pdir.Remove(0,6);

					if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
						cPPC = "false";
				}


				var__main_args = args;



				// initialize runs before _globals, and both run before __main_app_start, so the
				// sub starts with every global at its default.
				initialize();


				_globals();
				__main_app_start();

				// Application.Run blocks here until the form closes. If app_start shows no form,
				// the constructor simply returns and the program ends.
				if (shownForm != null)
					System.Windows.Forms.Application.Run(shownForm);


			}
			catch(Exception eX)
			{

				// Any exception during start-up, including from __main_app_start, ends up in this
				// single message box.
				System.Windows.Forms.MessageBox.Show("Error loading program.\n" + eX.Message,
				                                     "Basic4ppc",
				                                     System.Windows.Forms.MessageBoxButtons.OK,
				                                     System.Windows.Forms.MessageBoxIcon.Error,
				                                     System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
		}



		/// <summary>
		/// Resets every program global to its default before the start sub runs. Numeric settings
		/// are stored as text and parsed with cul when used. Array-shaped globals are held as
		/// object and created here with fixed sizes, such as 4 by 2 for points and 15 by 3 for
		/// puntop.
		/// </summary>
		private string _globals()
		{
			var__main_appver = "Feb. 2009 Build 2.20";
			var__main_user = "Versión de evaluación";
			var__main_actgps = "false";
			var__main_actsat = "false";
			var__main_acttramo = "false";
			var__main_estoysonando = "false";
			var__main_puerto = "0";
			var__main_baudios = "9600";
			var__main_paridad = "N";
			var__main_bits = "8";
			var__main_stopbits = "1";
			// These defaults give a one-hour offset, km/h display, the hourly chime on, and the
			// limiter off ("0").
			var__main_huso = "1";
			var__main_tipo_vel = "1";
			var__main_aviso_hora = "1";
			var__main_fichero_aviso_hora = "";
			var__main_avisado_hora = "false";
			var__main_autoguardarpos = "N";
			var__main_heperdidoelsatelite = "0";
			var__main_lecturasvacias = "0";
			var__main_gpsexterno = "false";
			var__main_sueno100 = "false";
			var__main_modourgencia = "false";
			var__main_orientacion = "P";
			var__main_gblancho = "240";
			var__main_gblalto = "320";
			var__main_gblfactorancho = "0";
			var__main_gblfactoralto = "0";
			var__main_names = new string[0];
			var__main_limitador_vel = "0";
			var__main_fichero_aviso_vel = "";
			var__main_porcentaje_limitador = "0";
			var__main_aviso_activo = "false";
			var__main_dis = new string[2];
			var__main_res = new string[2];
			var__main_frmt = "2";
			var__main_north = "1";
			var__main_east = "1";
			var__main_ll = new double[2];
			var__main_points = new string[4,2];
			var__main_ancho_escaneo = "3000";
			var__main_largo_escaneo = "3000";
			var__main_filtro1_escaneo = "30";
			var__main_filtro2_escaneo = "15";
			var__main_autospeed = "N";
			var__main_templat = "0";
			var__main_templon = "0";
			var__main_templat1 = "0";
			var__main_templon1 = "0";
			var__main_tempi = "0";
			var__main_contadortick2 = "0";
			var__main_puntop = new string[15,3];
			var__main_degree = "0";
			var__main_monitornmea = "false";
			var__main_con1 = "";
			var__main_string = new byte[0];
			var__main_secret = new byte[0];
			var__main_newarray = new byte[0];
			// Same register pattern as the FMOD player in __main_timer1_tick2: remove by name,
			// create, add by name, and map the object back to its name if it is not already
			// mapped.
			htControls.Remove("__main_bit");
			__main_bit = new Bitwise.Bitwise();
			htControls.Add("__main_bit", __main_bit);
			if (!CEnhancedObject.htShemotAzamim.Contains(__main_bit))
				CEnhancedObject.htShemotAzamim.Add(__main_bit, "__main_bit");

			htControls.Remove("__main_crypto");
			__main_crypto = new Common.Crypto();
			htControls.Add("__main_crypto", __main_crypto);
			if (!CEnhancedObject.htShemotAzamim.Contains(__main_crypto))
				CEnhancedObject.htShemotAzamim.Add(__main_crypto, "__main_crypto");

			var__main_ed = "142376";
			var__main_vmedia = "0";
			var__main_tmedia = "0";
			var__main_actalarmatramo = "false";

			return "";
		}



	}
}
