/*
 * Holds the shared static state of a windowed drawing layer: the main form, a canvas control, a
 * hidden input panel, and the graphics objects that draw to the screen and to an off-screen
 * bitmap. InitForm builds the form, the canvas and a bottom panel with a text box and button,
 * creates MainGraphics from the canvas handle, and then calls InitBMP to make a white back bitmap
 * the size of the screen. InitForm0 runs InitForm, sets StartIsComplete, and starts the message
 * loop on the calling thread. Text input works through SetIOPanelVisible, which shows the panel
 * and grows the form; pressing Return or the button then stores the text in readbuffer, hides the
 * panel on the UI thread and resumes MainThread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using PABCSystem;
namespace GraphABC_implementation______
{
	[GraphABCModule]
	public partial class GraphABC_implementation______
	{
	    
	    /// <summary>
	    /// Set by __InitModule to the thread that initializes the module; the input handlers resume
	    /// it once a line has been submitted.
	    /// </summary>
	    public static System.Threading.Thread MainThread;
	    /// <summary>
	    /// Holds the last submitted line with a newline appended; the static constructor sets it to
	    /// an empty string.
	    /// </summary>
	    public static string readbuffer;
	    public static GraphABC.GraphABCWindow _Window;
	    public static System.Windows.Forms.Form _MainForm;
	    public static GraphABC.ABCControl _GraphABCControl;
	    public static GraphABC.GraphABCPen _Pen;
	    public static GraphABC.GraphABCBrush _Brush;
	    public static GraphABC.GraphABCFont _Font;
	    /// <summary>
	    /// InitBMP points this at the same bitmap as BackBitmap.
	    /// </summary>
	    public static System.Drawing.Bitmap __buffer;
	    public static System.Drawing.Bitmap BackBitmap;
	    public static System.Drawing.Graphics MainGraphics;
	    public static System.Drawing.Graphics BackGraphics;
	    public static GraphABC.ABCControl ControlCanvas;
	    public static System.Windows.Forms.TextBox InputBox;
	    public static System.Windows.Forms.Panel IOPanel;
	    public static System.Windows.Forms.Button EnterButton;
	    public static SolidBrush CurrentSolidBrush;
	    public static System.Drawing.Drawing2D.HatchBrush CurrentHatchBrush;
	    public static System.Drawing.Drawing2D.LinearGradientBrush CurrentGradientBrush;
	    public static SolidBrush PixelBrush;
	    public static int x_coord;
	    public static int y_coord;
	    public static bool NotLockDrawing;
	    /// <summary>
	    /// InitForm0 sets this after the form is built and just before its message loop starts.
	    /// </summary>
	    public static bool StartIsComplete;
	    public static System.Threading.Thread MainFormThread;
	    /// <summary>
	    /// Text output position; it starts at (1,1) and NextLine advances it.
	    /// </summary>
	    public static System.Drawing.Point writecoords;
	    public static System.Drawing.StringFormat TextFormat;
	    public static bool firstcall;
	    public static void ChangeFormTitle(string s)
	    {
	        GraphABC.GraphABC.MainForm().Text = s;
	    }
	    
	    public static void ChangeFormPos(int l, int t)
	    {
	        GraphABC.GraphABC.MainForm().Left = l;
	        GraphABC.GraphABC.MainForm().Top = t;
	    }
	    
	    public static void SetMaximizeBoxInternal(bool b)
	    {
	        GraphABC.GraphABC.MainForm().MaximizeBox = b;
	    }
	    
	    public static void SetBorderStyleInternal(System.Windows.Forms.FormBorderStyle st)
	    {
	        GraphABC.GraphABC.MainForm().FormBorderStyle = st;
	    }
	    
	    public static void ChangeFormClientSize(int w, int h)
	    {
	        GraphABC.GraphABC.MainForm().ClientSize = new System.Drawing.Size(w, h);
	        // The client area has changed, so MainGraphics is rebuilt for the canvas handle.
	        ResizeHelper();
	    }
	    
	    public static void ResizeHelper()
	    {
	        // Locking ControlCanvas keeps any other code that locks the same object from drawing
	        // through MainGraphics while it is disposed and replaced.
	        System.Threading.Monitor.Enter(ControlCanvas);
	        // The transform and smoothing mode are saved here because a new Graphics from FromHwnd
	        // starts with default settings, which would drop any scaling or antialiasing already
	        // applied.
	        System.Drawing.Drawing2D.SmoothingMode a = MainGraphics.SmoothingMode;
	        System.Drawing.Drawing2D.Matrix b = MainGraphics.Transform;
	        MainGraphics.Dispose();
	        MainGraphics = System.Drawing.Graphics.FromHwnd(ControlCanvas.Handle);
	        MainGraphics.Transform = b;
	        MainGraphics.SmoothingMode = a;
	        System.Threading.Monitor.Exit(ControlCanvas);
	    }
	    
	    public static void InvokeModuleInit()
	    {
	        __InitModule();
	    }
	    
	    public static void __InitModule()
	    {
	        MainThread = System.Threading.Thread.CurrentThread;
	        GraphABC.GraphABC.InitGraphABC();
	    }
	    
	    public static void InitForm0()
	    {
	        InitForm();
	        StartIsComplete = true;
	        // Application.Run blocks the calling thread until the main form closes.
	        System.Windows.Forms.Application.Run(GraphABC.GraphABC.MainForm());
	    }
	    
	    public static void InitForm()
	    {
	        GraphABCHelper.GraphABCHelper._CurrentTextBrush = new SolidBrush(System.Drawing.Color.Black);
	        GraphABCHelper.GraphABCHelper._ColorLinePen = new Pen(System.Drawing.Color.Black);
	        ControlCanvas = new GraphABC.ABCControl(640, 480);
	        _MainForm = new System.Windows.Forms.Form();
	        _MainForm.Text = "GraphABC.NET";
	        _MainForm.ClientSize = new System.Drawing.Size(640, 480);
	        _MainForm.BackColor = System.Drawing.Color.White;
	        _MainForm.Controls.Add(ControlCanvas);
	        _MainForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	        _MainForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ControlCanvas.OnClosing);
	        IOPanel = new System.Windows.Forms.Panel();
	        IOPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
	        InputBox = new System.Windows.Forms.TextBox();
	        InputBox.Dock = System.Windows.Forms.DockStyle.Fill;
	        
	        InputBox.Top = 480;
	        EnterButton = new System.Windows.Forms.Button();
	        
	        EnterButton.Text = "Ввести";
	        
	        EnterButton.Dock = System.Windows.Forms.DockStyle.Right;
	        EnterButton.Click += new System.EventHandler(EnterButtonClick);
	        
	        IOPanel.Visible = false;
	        // The panel is exactly one text box tall, so showing and hiding it changes the form
	        // height by InputBox.Height.
	        IOPanel.Size = new System.Drawing.Size(640, InputBox.Height);
	        IOPanel.Controls.Add(InputBox);
	        IOPanel.Controls.Add(EnterButton);
	        
	        // KeyPreview lets the form's KeyDown handler see Return before the text box consumes
	        // it.
	        _MainForm.KeyPreview = true;
	        _MainForm.KeyDown += new System.Windows.Forms.KeyEventHandler(ReadlnTextBoxKeyDown);
	        _MainForm.Controls.Add(IOPanel);
	        // This must come before InitBMP, which uses MainGraphics when it creates the back
	        // bitmap.
	        MainGraphics = System.Drawing.Graphics.FromHwnd(ControlCanvas.Handle);
	        
	        InitBMP();
	    }
	    
	    public static void EnterButtonClick(object Sender, EventArgs e)
	    {
	        // Clicks are ignored unless the panel is shown, that is, unless a read is waiting.
	        if (!IOPanel.Visible)
	        {
	            return;
	        }
	        else
	        {
	            readbuffer = InputBox.Text + Environment.NewLine;
	            
	            // Invoke runs the hiding code on the panel's UI thread and waits for it to finish
	            // before MainThread is resumed.
	            IOPanel.Invoke(new PanelHideCallback(SetIOPanelInVisible));
	            MainThread.Resume();
	        }
	    }
	    
	    public static void SetIOPanelInVisible()
	    {
	        IOPanel.Visible = false;
	        GraphABC.GraphABC.MainForm().ActiveControl = ControlCanvas;
	        GraphABC.GraphABC.MainForm().Height = GraphABC.GraphABC.MainForm().Height - InputBox.Height;
	    }
	    
	    public static void ReadlnTextBoxKeyDown(object Sender, KeyEventArgs e)
	    {
	        if (!IOPanel.Visible)
	        {
	            return;
	        }
	        else
	        {
	            // Only Return submits the line; any other key goes to the text box as usual.
	            if (e.KeyCode == Keys.Return)
	            {
	                readbuffer = InputBox.Text + Environment.NewLine;
	                
	                IOPanel.Invoke(new ReadlnHideCallback(SetIOPanelInVisible));
	                MainThread.Resume();
	            }
	        }
	    }
	    
	    public static void InitBMP()
	    {
	        int w = GraphABC.GraphABC.ScreenWidth();
	        int h = GraphABC.GraphABC.ScreenHeight();
	        // The bitmap is sized to the screen rather than the window, so it still covers the
	        // canvas after the form is enlarged.
	        BackBitmap = new System.Drawing.Bitmap(w, h, MainGraphics);
	        BackGraphics = System.Drawing.Graphics.FromImage(BackBitmap);
	        __buffer = BackBitmap;
	        // The fill is white to match the form's BackColor.
	        BackGraphics.FillRectangle(Brushes.White, 0, 0, w, h);
	    }
	    
	    public static void DoNothing()
	    {
	    }
	    
	    public static void NextLine()
	    {
	        writecoords.X = 1;
	        // Example: with a TextHeight of 16, Y goes 1, 16, 31, and so on; once it passes the
	        // window height it wraps back to 1.
	        writecoords.Y = writecoords.Y + (GraphABC.GraphABC.TextHeight("a") - 1);
	        if (writecoords.Y > GraphABC.GraphABC.Window().Height)
	        {
	            writecoords.Y = 1;
	        }
	    }
	    
	    public static void SetIOPanelVisible()
	    {
	        InputBox.Text = "";
	        IOPanel.Visible = true;
	        // The form grows by the panel's height so the docked panel does not shrink the canvas
	        // area.
	        GraphABC.GraphABC.MainForm().Height = GraphABC.GraphABC.MainForm().Height + InputBox.Height;
	        GraphABC.GraphABC.MainForm().ActiveControl = InputBox;
	    }
	    
	    static GraphABC_implementation______()
	    {
	        readbuffer = "";
	        _Window = new GraphABC.GraphABCWindow();
	        _Pen = new GraphABC.GraphABCPen();
	        _Brush = new GraphABC.GraphABCBrush();
	        _Font = new GraphABC.GraphABCFont();
	        writecoords = new System.Drawing.Point(1, 1);
	        firstcall = true;
	    }
	}
	
	/// <summary>
	/// Used with IOPanel.Invoke so the panel is hidden on its own UI thread.
	/// </summary>
	public delegate void PanelHideCallback();
	public delegate void ReadlnHideCallback();

	public class GraphABCModuleAttribute : System.Attribute
	{
	    public GraphABCModuleAttribute()
	    {
	    }
	}
}
