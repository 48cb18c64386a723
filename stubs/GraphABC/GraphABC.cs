// A replacement of the PascalABC.NET runtime's graphics unit (GraphABC), which no package registry
// serves, on System.Windows.Forms and System.Drawing. It is written from this program's calls to it
// and holds only the members that src/ calls; the form, the back buffer and the IO panel are the
// unit's part in src/GraphABC_implementation______.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Impl = GraphABC_implementation______.GraphABC_implementation______;

namespace GraphABC
{
	public static class GraphABC
	{
		/// <summary>
		/// Mouse handlers get the point in client pixels and the button (1 left, 2 right).
		/// </summary>
		public static Action<int, int, int> OnMouseDown, OnMouseMove, OnMouseUp;
		/// <summary>
		/// Key handlers get the key's Windows key code.
		/// </summary>
		public static Action<int> OnKeyDown, OnKeyUp;

		/// <summary>
		/// Starts the window on its own thread and returns once it has been shown, so that a size or
		/// place set next is not undone by the showing.
		/// </summary>
		public static void InitGraphABC()
		{
			Impl.NotLockDrawing = true;
			Impl.MainFormThread = new Thread(Impl.InitForm0);
			Impl.MainFormThread.IsBackground = true;
			Impl.MainFormThread.SetApartmentState(ApartmentState.STA);
			Impl.MainFormThread.Start();
			while (!Shown)
				Thread.Sleep(10);
		}

		/// <summary>
		/// Set on the form's thread once the form has been shown (see ABCControl.OnParentChanged).
		/// </summary>
		internal static volatile bool Shown;

		public static Form MainForm()
		{
			return Impl._MainForm;
		}

		public static GraphABCWindow Window()
		{
			return Impl._Window;
		}

		public static int ScreenWidth()
		{
			return Screen.PrimaryScreen.Bounds.Width;
		}

		public static int ScreenHeight()
		{
			return Screen.PrimaryScreen.Bounds.Height;
		}

		internal static void OnFormThread(Action action)
		{
			MainForm().Invoke(action);
		}

		public static void SetWindowSize(int w, int h)
		{
			OnFormThread(() => Impl.ChangeFormClientSize(w, h));
		}

		/// <summary>
		/// From now on drawing goes to the back buffer only, until Redraw.
		/// </summary>
		public static void LockDrawing()
		{
			Impl.NotLockDrawing = false;
		}

		/// <summary>
		/// Puts the whole back buffer on screen at once.
		/// </summary>
		public static void Redraw()
		{
			OnFormThread(() =>
			{
				using (Graphics g = Impl.ControlCanvas.CreateGraphics())
					Impl.ControlCanvas.PaintBuffer(g, Impl.ControlCanvas.ClientRectangle);
			});
		}

		/// <summary>
		/// Draws into the back buffer under the canvas lock; unless drawing is locked, it shows at once.
		/// </summary>
		internal static void Draw(Action<Graphics> draw)
		{
			lock (Impl.ControlCanvas)
				draw(Impl.BackGraphics);
			if (Impl.NotLockDrawing)
				Impl.ControlCanvas.BeginInvoke(new Action(Impl.ControlCanvas.Invalidate));
		}

		public static void TextOut(int x, int y, string s)
		{
			Draw(g => g.DrawString(s, Impl._Font.NETFont, GraphABCHelper.GraphABCHelper._CurrentTextBrush, x, y, StringFormat.GenericTypographic));
		}

		public static void TextOut(int x, int y, int n)
		{
			TextOut(x, y, n.ToString());
		}

		/// <summary>
		/// Text is measured with its trailing spaces, so that text written in pieces goes on where
		/// the last piece ended.
		/// </summary>
		private static readonly StringFormat MeasureFormat = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormat.GenericTypographic.FormatFlags | StringFormatFlags.MeasureTrailingSpaces };

		public static int TextWidth(string s)
		{
			lock (Impl.ControlCanvas)
				return (int)Math.Ceiling(Impl.BackGraphics.MeasureString(s, Impl._Font.NETFont, PointF.Empty, MeasureFormat).Width);
		}

		public static int TextHeight(string s)
		{
			lock (Impl.ControlCanvas)
				return (int)Math.Ceiling(Impl._Font.NETFont.GetHeight(Impl.BackGraphics));
		}

		public static void SetFontSize(int size)
		{
			Impl._Font.NETFont = new Font(Impl._Font.NETFont.FontFamily, size);
		}

		public static void SetPenWidth(int width)
		{
			Impl._Pen.NETPen.Width = width;
		}

		public static void SetPenColor(Color color)
		{
			Impl._Pen.NETPen.Color = color;
		}

		/// <summary>
		/// The outline of the rectangle between two corners.
		/// </summary>
		public static void DrawRectangle(int x1, int y1, int x2, int y2)
		{
			Draw(g => g.DrawRectangle(Impl._Pen.NETPen, x1, y1, x2 - x1, y2 - y1));
		}

		public static void Line(int x1, int y1, int x2, int y2)
		{
			Draw(g => g.DrawLine(Impl._Pen.NETPen, x1, y1, x2, y2));
		}
	}

	public class Picture
	{
		// Screens make a new Picture of the same file every frame, so each file is loaded once.
		private static Dictionary<string, Image> Loaded = new Dictionary<string, Image>();
		private Image image;

		public Picture(string fileName)
		{
			Load(fileName);
		}

		public void Load(string fileName)
		{
			lock (Loaded)
				if (!Loaded.TryGetValue(fileName, out image))
					Loaded[fileName] = image = Image.FromFile(fileName.Replace('\\', Path.DirectorySeparatorChar));
		}

		public void Draw(int x, int y)
		{
			Image drawn = image;
			GraphABC.Draw(g => g.DrawImage(drawn, x, y, drawn.Width, drawn.Height));
		}

		/// <summary>
		/// Draws the picture scaled to w by h; a negative w mirrors it, leftward from x.
		/// </summary>
		public void Draw(int x, int y, int w, int h)
		{
			Image drawn = image;
			GraphABC.Draw(g => g.DrawImage(drawn, new[] { new Point(x, y), new Point(x + w, y), new Point(x, y + h) }));
		}
	}

	public class GraphABCWindow
	{
		public string Caption
		{
			set { GraphABC.OnFormThread(() => Impl.ChangeFormTitle(value)); }
		}

		public int Left
		{
			set { GraphABC.OnFormThread(() => Impl.ChangeFormPos(value, GraphABC.MainForm().Top)); }
		}

		public int Top
		{
			set { GraphABC.OnFormThread(() => Impl.ChangeFormPos(GraphABC.MainForm().Left, value)); }
		}

		/// <summary>
		/// A fixed size takes a fixed border and no maximize box.
		/// </summary>
		public bool IsFixedSize
		{
			set
			{
				GraphABC.OnFormThread(() =>
				{
					Impl.SetBorderStyleInternal(value ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable);
					Impl.SetMaximizeBoxInternal(!value);
				});
			}
		}

		public int Width
		{
			get { return Impl.ControlCanvas.Width; }
		}

		public int Height
		{
			get { return Impl.ControlCanvas.Height; }
		}

		public void Clear(Color color)
		{
			GraphABC.Draw(g => g.Clear(color));
		}

		/// <summary>
		/// Closes the window, which ends the program.
		/// </summary>
		public void Close()
		{
			GraphABC.OnFormThread(GraphABC.MainForm().Close);
		}
	}

	/// <summary>
	/// The canvas: it fills the form, shows the back buffer and passes the mouse and keys on.
	/// </summary>
	public class ABCControl : Control
	{
		public ABCControl(int w, int h)
		{
			Size = new Size(w, h);
			Dock = DockStyle.Fill;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.Selectable, true);
		}

		/// <summary>
		/// The form that the canvas is put on, before it runs, tells when it has been shown.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			((Form)Parent).Shown += (sender, args) => GraphABC.Shown = true;
		}

		/// <summary>
		/// Closing the window ends the program.
		/// </summary>
		public void OnClosing(object sender, FormClosingEventArgs e)
		{
			Environment.Exit(0);
		}

		internal void PaintBuffer(Graphics g, Rectangle area)
		{
			lock (this)
				g.DrawImage(Impl.BackBitmap, area, area, GraphicsUnit.Pixel);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintBuffer(e.Graphics, e.ClipRectangle);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		private static int ButtonNumber(MouseEventArgs e)
		{
			return e.Button == MouseButtons.Right ? 2 : 1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			GraphABC.OnMouseDown?.Invoke(e.X, e.Y, ButtonNumber(e));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			GraphABC.OnMouseMove?.Invoke(e.X, e.Y, ButtonNumber(e));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			GraphABC.OnMouseUp?.Invoke(e.X, e.Y, ButtonNumber(e));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			GraphABC.OnKeyDown?.Invoke((int)e.KeyCode);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			GraphABC.OnKeyUp?.Invoke((int)e.KeyCode);
		}
	}

	/// <summary>
	/// The current pen that lines and rectangles are drawn with.
	/// </summary>
	public class GraphABCPen
	{
		public Pen NETPen = new Pen(Color.Black);
	}

	/// <summary>
	/// The current brush; nothing that src/ calls fills a shape with it.
	/// </summary>
	public class GraphABCBrush
	{
	}

	/// <summary>
	/// The current font that text is written in.
	/// </summary>
	public class GraphABCFont
	{
		public Font NETFont = new Font(FontFamily.GenericSansSerif, 10);
	}
}

namespace GraphABCHelper
{
	public static class GraphABCHelper
	{
		/// <summary>
		/// The brush that text is written with.
		/// </summary>
		public static SolidBrush _CurrentTextBrush;
		public static Pen _ColorLinePen;
	}
}

namespace GraphABCHelper_implementation______
{
	public static class GraphABCHelper_implementation______
	{
		/// <summary>
		/// The helper unit's brush and pen are set when the form is built (InitForm).
		/// </summary>
		public static void InvokeModuleInit()
		{
		}
	}
}
