// Replacement for the Basic4ppc runtime's control library (Dbasic.EnhancedControls), which the device's
// Basic4ppc compiler links in and which is not available here. Written for this port on the desktop
// System.Windows.Forms (Mono): forms with a back and a fore drawing layer, the controls that initialize()
// creates, menus, timers and the table. Each event of a control named "__module_x" runs the sub
// "__module_x_<event>" of b4p.htSubs, as Basic4ppc does.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	public class CEnhancedObject
	{
		public Hashtable htShemotAzamim = new Hashtable();   // object -> its name
		private readonly b4p b;

		public CEnhancedObject(b4p b) { this.b = b; }

		public object GetControlStringOrRef(string module, string name)
		{
			return b.htControls[("__" + module + "_" + name).ToLower(b4p.cul)];
		}

		public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
		{
			Hook(b, obj, eventName, subName);
		}

		// The handler of library events (FormLib's Resize): runs "<name of the sender>_resize".
		public void MetapelEruim(object sender, EventArgs e)
		{
			Raise(b, htShemotAzamim[sender] + "_resize");
		}

		internal static void Raise(b4p b, string sub)
		{
			b4p.del0 d = b.htSubs[sub] as b4p.del0;
			if (d != null)
				d();
		}

		internal static void Hook(b4p b, object obj, string eventName, string subName)
		{
			EventInfo ev = obj.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			ev.AddEventHandler(obj, new EventHandler((s, e) => Raise(b, subName)));
		}

		internal static void Wire(b4p b, Control c, string name)
		{
			c.Click += (s, e) => Raise(b, name + "_click");
			c.GotFocus += (s, e) => Raise(b, name + "_gotfocus");
			c.LostFocus += (s, e) => Raise(b, name + "_lostfocus");
		}
	}

	public class CEnhancedForm : Form
	{
		private readonly b4p b;
		private readonly Bitmap back, fore;
		private bool foreLayer;
		public string name;
		public Graphics graphics, foreGraphics;

		public CEnhancedForm(b4p b)
		{
			this.b = b;
			StartPosition = FormStartPosition.Manual;
			Bounds = Screen.PrimaryScreen.Bounds;   // forms fill the screen, as on the device
			DoubleBuffered = true;
			back = new Bitmap(Width, Height);
			fore = new Bitmap(Width, Height);
			graphics = Graphics.FromImage(back);
			foreGraphics = Graphics.FromImage(fore);
		}

		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }

		// The fore layer is drawn over the back layer; b4p.transColor is transparent in it.
		public bool ForeLayer
		{
			get { return foreLayer; }
			set { foreLayer = value; foreGraphics.Clear(b.transColor); Invalidate(); }
		}

		public void show()
		{
			if (b.mainForm == null)
				b.mainForm = b.shownForm = this;
			CEnhancedObject.Raise(b, name + "_show");
			Show();
			BringToFront();
		}

		public void close() { Close(); }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (b.quitFlag)
				return;
			CEnhancedObject.Raise(b, name + "_close");
			if (this != b.mainForm)
			{
				e.Cancel = true;   // a closed form is hidden: it is shown again later
				Hide();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (this == b.mainForm)
				b.CloseProgram();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.DrawImage(back, 0, 0);
			if (!foreLayer)
				return;
			using (ImageAttributes ia = new ImageAttributes())
			{
				ia.SetColorKey(b.transColor, b.transColor);
				e.Graphics.DrawImage(fore, new Rectangle(0, 0, fore.Width, fore.Height), 0, 0, fore.Width, fore.Height, GraphicsUnit.Pixel, ia);
			}
		}

		public void circle(Graphics g, int x, int y, int radius, Color color, bool filled)
		{
			Rectangle r = new Rectangle(x - radius, y - radius, 2 * radius, 2 * radius);
			if (filled)
				using (SolidBrush br = new SolidBrush(color)) g.FillEllipse(br, r);
			else
				using (Pen pen = new Pen(color)) g.DrawEllipse(pen, r);
			Invalidate();
		}

		public void polygon(Graphics g, string[,] points, int start, int count, Color color, bool filled)
		{
			Point[] p = new Point[count];
			for (int i = 0; i < count; i++)
				p[i] = new Point((int)double.Parse(points[start + i, 0], b4p.cul), (int)double.Parse(points[start + i, 1], b4p.cul));
			if (filled)
				using (SolidBrush br = new SolidBrush(color)) g.FillPolygon(br, p);
			else
				using (Pen pen = new Pen(color)) g.DrawPolygon(pen, p);
			Invalidate();
		}

		public void drawImage(Graphics g, Image image, int x, int y)
		{
			g.DrawImage(image, x, y);
			Invalidate();
		}
	}

	public class CEnhancedLabel : Label
	{
		public string name;
		public CEnhancedLabel(b4p b) { }
	}

	public class CEnhancedPanel : Panel
	{
		private readonly b4p b;
		public string name;
		public CEnhancedPanel(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
	}

	// An image with the control's text drawn over it.
	public class CEnhancedImageButton : Button
	{
		private readonly b4p b;
		public string name;
		public CEnhancedImageButton(b4p b) { this.b = b; FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = 0; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
		public Image MyBitmap { get { return BackgroundImage; } set { BackgroundImage = value; } }
		public string imageMode { set { BackgroundImageLayout = value == "cStretchImage" ? ImageLayout.Stretch : ImageLayout.Center; } }
		public bool Transparent { get; set; }

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(Transparent && Parent != null ? Parent.BackColor : BackColor);
		}
	}

	public class CEnhancedImage : PictureBox, IEnhancedControl
	{
		private readonly b4p b;
		public string name;
		public CEnhancedImage(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
		public void AddRunTimeEvent(string eventName, string subName) { CEnhancedObject.Hook(b, this, eventName, subName); }
		public Image MyBitmap { get { return Image; } set { Image = value; } }
		public string MyImageMode { set { SizeMode = value == "cStretchImage" ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.CenterImage; } }
	}

	public class CEnhancedTextBox : TextBox
	{
		private readonly b4p b;
		public string name;
		public CEnhancedTextBox(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
		public bool multiline { get { return Multiline; } set { Multiline = value; } }
	}

	public class CEnhancedCombo : ComboBox
	{
		private readonly b4p b;
		public string name;
		public CEnhancedCombo(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
	}

	public class CEnhancedCheckBox : CheckBox
	{
		private readonly b4p b;
		public string name;
		public CEnhancedCheckBox(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
	}

	public class CEnhancedNumUpDown : NumericUpDown
	{
		private readonly b4p b;
		public string name;
		public CEnhancedNumUpDown(b4p b) { this.b = b; }
		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
	}

	public class CEnhancedTimer : Timer
	{
		private readonly b4p b;
		public string name;
		public CEnhancedTimer(b4p b) { this.b = b; }
		public void AddEvents() { Tick += (s, e) => CEnhancedObject.Raise(b, name + "_tick"); }
	}

	public class CEnhancedMenu : MenuItem
	{
		private readonly b4p b;
		public string name;
		public CEnhancedMenu(b4p b) { this.b = b; }
		public void AddEvents() { Click += (s, e) => CEnhancedObject.Raise(b, name + "_click"); }

		// Adds the menu to a form's menu bar or under another menu.
		public void AddToObject(string parent)
		{
			Form form = b.htControls[parent] as Form;
			if (form == null)
				((MenuItem)b.htControls[parent]).MenuItems.Add(this);
			else
				(form.Menu ?? (form.Menu = new MainMenu())).MenuItems.Add(this);
		}
	}

	// A grid over dataTable; rows are addressed by their index in dataTable.DefaultView (its sort order).
	public class CEnhancedTable : DataGrid
	{
		private readonly b4p b;
		public string name;
		public DataTable dataTable;

		public CEnhancedTable(b4p b, string name)
		{
			this.b = b;
			dataTable = new DataTable(name) { Locale = b4p.cul };
			TableStyles.Add(new DataGridTableStyle { MappingName = name });
		}

		public void AddEvents() { CEnhancedObject.Wire(b, this, name); }
		public Color propColor { get { return BackColor; } set { BackColor = value; } }

		public void AddCol(Type type, string column, int width, bool readOnly)
		{
			dataTable.Columns.Add(column, type);
			TableStyles[0].GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = column, HeaderText = column, Width = width, ReadOnly = readOnly });
			DataSource = dataTable.DefaultView;
		}

		public void AddRow(params object[] values)
		{
			DataRow row = dataTable.NewRow();
			for (int i = 0; i < values.Length; i++)
				row[i] = Convert.ChangeType(values[i], dataTable.Columns[i].DataType, b4p.cul);
			dataTable.Rows.Add(row);
		}

		public object GetCell(string column, int row, bool asString)
		{
			object value = dataTable.DefaultView[row][column];
			return asString ? Convert.ToString(value, b4p.cul) : value;
		}

		public void SetCell(string column, int row, string text)
		{
			dataTable.DefaultView[row].Row[column] = Convert.ChangeType(text, dataTable.Columns[column].DataType, b4p.cul);
		}

		// Throws on a missing or empty file.
		public void LoadCSV(string file, char separator, bool hasHeader, bool addColumns)
		{
			string[] lines = File.ReadAllLines(Other.LocalPath(file));
			// In this stub addColumns is ignored: a header line is only skipped, and each
			// remaining line's fields go by position into the columns that AddCol already made.
			// Basic4ppc's table instead creates the columns from the file's header when addColumns
			// is true.
			int first = hasHeader ? 1 : 0;
			if (lines.Length <= first)
				throw new IOException(file + " is empty");
			for (int i = first; i < lines.Length; i++)
				if (lines[i] != "")
					AddRow(lines[i].Split(separator));
		}

		public void SaveCSV(string file, char separator, bool header)
		{
			using (StreamWriter w = new StreamWriter(Other.LocalPath(file)))
			{
				string[] cells = new string[dataTable.Columns.Count];
				if (header)
				{
					for (int c = 0; c < cells.Length; c++)
						cells[c] = dataTable.Columns[c].ColumnName;
					w.WriteLine(string.Join(separator.ToString(), cells));
				}
				foreach (DataRowView row in dataTable.DefaultView)
				{
					for (int c = 0; c < cells.Length; c++)
						cells[c] = Convert.ToString(row[c], b4p.cul);
					w.WriteLine(string.Join(separator.ToString(), cells));
				}
			}
		}
	}
}
