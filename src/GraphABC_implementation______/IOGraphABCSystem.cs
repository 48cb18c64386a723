using PABCSystem;
using GraphABC;
using System.Threading;
using System.Runtime.CompilerServices;
namespace GraphABC_implementation______
{
/// <summary>
/// Console text output drawn onto the GraphABC window. Input is read from a shared buffer that the
/// IO panel fills.
/// </summary>
public class IOGraphABCSystem : IOStandardSystem
{
	public void InitializeIO()
	{
		
	}
	public IOGraphABCSystem() 
	{
		InitializeIO();
		// The buffer reset takes the ControlCanvas lock, the same lock write takes, so it cannot
		// overlap with drawing.
		object obj2 = GraphABC_implementation______.ControlCanvas;
		Monitor.Enter(obj2);
		try
		{
			GraphABC_implementation______.readbuffer = "";
		}
		finally
		{
			Monitor.Exit(obj2);
		}
	}
	public override void write(object obj)
	{
		OutputWriter.write(this, obj);
	}
	public override void writeln()
	{
		GraphABC_implementation______.NextLine();
	}
	public override char read_symbol()
	{
		// With nothing buffered, the IO panel is shown through the form's Invoke (the hidden
		// panel has no window handle of its own yet) and the main thread suspends. Indexing [0]
		// below relies on the buffer holding input once it resumes.
		if (GraphABC_implementation______.readbuffer.Length == 0)
		{
			object[] args = new object[0];
			GraphABC.GraphABC.MainForm().Invoke(new ag(GraphABC_implementation______.SetIOPanelVisible), args);
			GraphABC_implementation______.MainThread.Suspend();
		}
		char result = GraphABC_implementation______.readbuffer[0];
		// Consumes the character, whereas peek reads it without removing it.
		GraphABC_implementation______.readbuffer = GraphABC_implementation______.readbuffer.Remove(0, 1);
		return result;
	}
	public override int peek()
	{
		if (GraphABC_implementation______.readbuffer.Length == 0)
		{
			object[] args = new object[0];
			GraphABC.GraphABC.MainForm().Invoke(new ah(GraphABC_implementation______.SetIOPanelVisible), args);
			GraphABC_implementation______.MainThread.Suspend();
		}
		return (int)GraphABC_implementation______.readbuffer[0];
	}
	public class OutputWriter
	{
		public IOGraphABCSystem Owner;
		public object obj;
		private void Initialize()
		{
			
		}
		public OutputWriter() => Initialize();
		public static void write(IOGraphABCSystem owner, object obj)
		{
			OutputWriter context = new OutputWriter();
			context.obj = obj;
			string s = PABCSystem.PABCSystem._ObjectToString(context.obj);
			object obj2 = GraphABC_implementation______.ControlCanvas;
			Monitor.Enter(obj2);
			try
			{
				OutputWriter.LineWriter.InternalWrite(owner, context, s);
			}
			finally
			{
				Monitor.Exit(obj2);
			}
		}
		public class WidthMeasurer
		{
			public OutputWriter Writer;
			private void Initialize()
			{
				
			}
			public WidthMeasurer(OutputWriter writer) 
			{
				Writer = writer;
				Initialize();
			}
			/// <summary>
			/// Returns how many leading characters of s fit between writecoords.X and the window's
			/// right edge, or 0 when no room is left.
			/// </summary>
			public static int CountSymBeforeDivision(IOGraphABCSystem owner, OutputWriter writer, string s)
			{
				WidthMeasurer context = new WidthMeasurer(writer);
				int width = GraphABC.GraphABC.TextWidth(s);
				int num = GraphABC.GraphABC.Window().Width - GraphABC_implementation______.writecoords.X;
				int num2;
				if (num <= 0)
				{
					num2 = 0;
				}
				else if (width > num)
				{
					// The first guess scales by room over full text width. For example, 20
					// characters measuring 200 px with 50 px left gives Round(20*50/200) = 5. The
					// loops below then correct it by measuring prefixes.
					int num3 = PABCSystem.PABCSystem.Round((double)(PABCSystem.PABCSystem.Length(s) * num) / (double)GraphABC.GraphABC.TextWidth(s));
					if (num3 > PABCSystem.PABCSystem.Length(s)) num3 = PABCSystem.PABCSystem.Length(s);
					width = GraphABC.GraphABC.TextWidth(s.Substring(0, num3));
					if (width > num)
					{
						while (width > num)
						{
							num3--;
							width = GraphABC.GraphABC.TextWidth(s.Substring(0, num3));
						}
					}
					else if (width != num)
					{
						while (num3 < PABCSystem.PABCSystem.Length(s) && width < num)
						{
							num3++;
							width = GraphABC.GraphABC.TextWidth(s.Substring(0, num3));
						}
						// The growing loop ends one character past the fit when its last step
						// overshoots, so step back one.
						if (width > num) num3--;
					}
					num2 = num3;
				}
				else
				{
					num2 = PABCSystem.PABCSystem.Length(s);
				}
				return num2;
			}
		}
		public class LineWriter
		{
			public OutputWriter Writer;
			private void Initialize()
			{
				
			}
			public LineWriter(OutputWriter writer) 
			{
				Writer = writer;
				Initialize();
			}
			public static void InternalWrite(IOGraphABCSystem owner, OutputWriter writer, string s)
			{
				LineWriter context = new LineWriter(writer);
				int num = WidthMeasurer.CountSymBeforeDivision(owner, context.Writer, s);
				if (num == PABCSystem.PABCSystem.Length(s))
				{
					// Drawn one pixel up and left of writecoords, then X advances by the drawn
					// width minus one.
					GraphABC.GraphABC.TextOut(GraphABC_implementation______.writecoords.X - 1, GraphABC_implementation______.writecoords.Y - 1, s);
					int num2 = GraphABC.GraphABC.TextWidth(s) - 1;
					GraphABC_implementation______.writecoords.X = GraphABC_implementation______.writecoords.X + num2;
				}
				else
				{
					// The part that does not fit goes to the next line, and the recursion keeps
					// splitting until a piece fits.
					string text = s.Substring(num, s.Length - num);
					s = s.Substring(0, num);
					GraphABC.GraphABC.TextOut(GraphABC_implementation______.writecoords.X - 1, GraphABC_implementation______.writecoords.Y - 1, s);
					GraphABC_implementation______.NextLine();
					InternalWrite(owner, context.Writer, text);
				}
			}
		}
	}
}
public delegate void ag();
public delegate void ah();
}
