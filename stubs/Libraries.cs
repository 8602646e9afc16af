// Replacements for Basic4ppc libraries that are not available here: Bitwise, Crypto (Common) and
// FormLib do their work on the desktop framework; Decimal, dzHW and FTP are only declared by the
// program (fields it never uses), so they are empty.
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Bitwise
{
	public class Bitwise
	{
		public byte[] StringToBytes(string s, int start, int count) { return Encoding.UTF8.GetBytes(s.Substring(start, count)); }
		public string BytesToString(byte[] bytes, int start, int count) { return Encoding.UTF8.GetString(bytes, start, count); }
		public string DecToHex(int value) { return value.ToString("X", Dbasic.b4p.cul); }
		public int HexToDec(string hex) { return Convert.ToInt32(hex, 16); }
	}
}

namespace Common
{
	// Symmetric encryption with a pass phrase: AES, its key and IV hashed from the phrase.
	public class Crypto
	{
		public byte[] Encrypt(string key, byte[] data) { return Transform(key, data, true); }
		public byte[] Decrypt(string key, byte[] data) { return Transform(key, data, false); }

		private static byte[] Transform(string key, byte[] data, bool encrypt)
		{
			byte[] phrase = Encoding.UTF8.GetBytes(key);
			using (Aes aes = Aes.Create())
			using (SHA256 sha = SHA256.Create())
			using (MD5 md5 = MD5.Create())
			{
				aes.Key = sha.ComputeHash(phrase);
				aes.IV = md5.ComputeHash(phrase);
				using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
					return t.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}
}

namespace FormLib
{
	public class FormLib
	{
		private readonly Form form;
		public readonly int alLeft = 0, alRight = 1;
		public event EventHandler Resize;

		public FormLib(Form form, Dbasic.b4p b)
		{
			this.form = form;
			form.Resize += (s, e) => { if (Resize != null) Resize(this, e); };
		}

		public bool MinimizeBox { get { return form.MinimizeBox; } set { form.MinimizeBox = value; } }

		public void TextAlignment(object label, int alignment)
		{
			((Label)label).TextAlign = alignment == alRight ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
		}

		public void SetFontStyle(object control, bool bold, bool italic, bool underline, bool strikeout)
		{
			Control c = (Control)control;
			c.Font = new Font(c.Font, (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0)
				| (underline ? FontStyle.Underline : 0) | (strikeout ? FontStyle.Strikeout : 0));
		}
	}
}

namespace Decimal
{
	public class DecNumber { }
	public class DecOperators { }
}

namespace dzHW
{
	public class dzHW { }
}

namespace FTP
{
	public class FTP { }
}
