/*
 * Routes console-style reads and writes through a GraphABC window. Each write turns the object
 * into a string and, under a lock on ControlCanvas, LineWriter draws it at the shared writecoords
 * position. It asks WidthMeasurer how many characters fit before the window's right edge and wraps
 * the rest onto new lines. Reads take characters from the shared readbuffer string. When that
 * buffer is empty, the IO panel is shown on the form's thread and the main thread is suspended,
 * expecting the buffer to be filled before it resumes.
 */
using PABCSystem;
using GraphABC;
using System.Runtime.CompilerServices;
namespace GraphABC_implementation______
{
public class IOGraphABCSystem : IOStandardSystem
{
	public void InitializeIO()
	{
		
	}
	public IOGraphABCSystem() 
	{
		InitializeIO();
		// Clears the shared input buffer under the same lock that output drawing uses, so the
		// reset does not interleave with a write in progress.
		lock (GraphABC_implementation______.ControlCanvas)
		{
			GraphABC_implementation______.readbuffer = "";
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
			GraphABC.GraphABC.MainForm().Invoke(new ReadSymbolShowCallback(GraphABC_implementation______.SetIOPanelVisible));
			GraphABC_implementation______.MainThread.Suspend();
		}
		char result = GraphABC_implementation______.readbuffer[0];
		GraphABC_implementation______.readbuffer = GraphABC_implementation______.readbuffer.Remove(0, 1);
		return result;
	}
	/// <summary>
	/// Works like read_symbol but leaves the character in the buffer, so the next read_symbol
	/// returns the same character; the char is returned widened to int.
	/// </summary>
	public override int peek()
	{
		if (GraphABC_implementation______.readbuffer.Length == 0)
		{
			GraphABC.GraphABC.MainForm().Invoke(new PeekShowCallback(GraphABC_implementation______.SetIOPanelVisible));
			GraphABC_implementation______.MainThread.Suspend();
		}
		return GraphABC_implementation______.readbuffer[0];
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
			lock (GraphABC_implementation______.ControlCanvas)
			{
				OutputWriter.LineWriter.InternalWrite(owner, context, s);
			}
		}
		public class WidthMeasurer
		{
			/// <summary>
			/// Returns how many leading characters of s fit between writecoords.X and the window
			/// width. It starts from a proportional guess, then corrects it by measuring. For
			/// example, with 10 characters 200 px wide and 100 px of room, the guess is
			/// Round(10*100/200) = 5, and the prefix is then shrunk or grown until it fits. It
			/// returns 0 when no room is left and the full length when all of s fits.
			/// </summary>
			public static int CountSymBeforeDivision(IOGraphABCSystem owner, OutputWriter writer, string s)
			{
				int width = GraphABC.GraphABC.TextWidth(s);
				int room = GraphABC.GraphABC.Window().Width - GraphABC_implementation______.writecoords.X;
				int count;
				if (room <= 0)
				{
					count = 0;
				}
				else if (width > room)
				{
					int fit = PABCSystem.PABCSystem.Round((double)(PABCSystem.PABCSystem.Length(s) * room) / width);
					if (fit > PABCSystem.PABCSystem.Length(s)) fit = PABCSystem.PABCSystem.Length(s);
					width = GraphABC.GraphABC.TextWidth(s.Substring(0, fit));
					if (width > room)
					{
						while (width > room)
						{
							fit--;
							width = GraphABC.GraphABC.TextWidth(s.Substring(0, fit));
						}
					}
					else if (width != room)
					{
						// Grows the prefix until it reaches the end of s or reaches the room. If
						// the last added character overshoots, the following line steps back one.
						while (fit < PABCSystem.PABCSystem.Length(s) && width < room)
						{
							fit++;
							width = GraphABC.GraphABC.TextWidth(s.Substring(0, fit));
						}
						if (width > room) fit--;
					}
					count = fit;
				}
				else
				{
					count = PABCSystem.PABCSystem.Length(s);
				}
				return count;
			}
		}
		public class LineWriter
		{
			public static void InternalWrite(IOGraphABCSystem owner, OutputWriter writer, string s)
			{
				int fit = WidthMeasurer.CountSymBeforeDivision(owner, writer, s);
				if (fit == PABCSystem.PABCSystem.Length(s))
				{
					GraphABC.GraphABC.TextOut(GraphABC_implementation______.writecoords.X - 1, GraphABC_implementation______.writecoords.Y - 1, s);
					int advance = GraphABC.GraphABC.TextWidth(s) - 1;
					GraphABC_implementation______.writecoords.X = GraphABC_implementation______.writecoords.X + advance;
				}
				else
				{
					// The part that does not fit is written recursively after moving to the next
					// line. When fit is 0, the whole string moves down.
					string text = s.Substring(fit, s.Length - fit);
					s = s.Substring(0, fit);
					GraphABC.GraphABC.TextOut(GraphABC_implementation______.writecoords.X - 1, GraphABC_implementation______.writecoords.Y - 1, s);
					GraphABC_implementation______.NextLine();
					InternalWrite(owner, writer, text);
				}
			}
		}
	}
}
/// <summary>
/// Parameterless delegates so Form.Invoke can run SetIOPanelVisible on the form's thread.
/// </summary>
public delegate void ReadSymbolShowCallback();
public delegate void PeekShowCallback();
}
