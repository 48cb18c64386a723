using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GraphABC_implementation______;
using Xunit;
using Impl = GraphABC_implementation______.GraphABC_implementation______;

public class TextIOTests
{
	public TextIOTests()
	{
		Runtime.Start();
	}

	[Fact]
	public void Write_moves_the_cursor_on_and_wraps_at_the_right_edge()
	{
		var io = new IOGraphABCSystem();
		Impl.writecoords = new Point(1, 1);
		io.write("Hello");
		Assert.Equal(new Point(GraphABC.GraphABC.TextWidth("Hello"), 1), Impl.writecoords);
		Impl.writecoords = new Point(1, 1);
		io.write("Hello ");
		Assert.True(Impl.writecoords.X > GraphABC.GraphABC.TextWidth("Hello"), "a trailing space moves the cursor on");
		io.writeln();
		int line = GraphABC.GraphABC.TextHeight("a") - 1;
		Assert.Equal(new Point(1, 1 + line), Impl.writecoords);

		int width = GraphABC.GraphABC.Window().Width;
		io.write(new string('x', width * 3 / 2 / GraphABC.GraphABC.TextWidth("x")));
		Assert.Equal(1 + 2 * line, Impl.writecoords.Y);
		Assert.InRange(Impl.writecoords.X, 2, width);

		// A cursor past the right edge, as after the window is made narrower, starts a new line.
		Impl.writecoords = new Point(width + 50, 1);
		io.write("Hello");
		Assert.Equal(new Point(GraphABC.GraphABC.TextWidth("Hello"), 1 + line), Impl.writecoords);
	}

	/// <summary>
	/// Reads on this thread while another one types a line into the input panel once this thread
	/// waits for it, and sends it with the given action on the form's thread.
	/// </summary>
	static void Type(string text, Action send)
	{
		Thread reader = Thread.CurrentThread;
		Impl.MainThread = reader;
		new Thread(() =>
		{
			while ((reader.ThreadState & ThreadState.Suspended) == 0)
				Thread.Sleep(10);
			Impl.InputBox.Invoke(new Action(() => { Impl.InputBox.Text = text; send(); }));
		}).Start();
	}

	[Fact]
	public void A_line_typed_in_the_panel_is_read_back_whole()
	{
		var io = new IOGraphABCSystem();
		Type("word", () => Impl.EnterButton.PerformClick());
		string line = "";
		for (char c = io.read_symbol(); c != '\n'; c = io.read_symbol())
			line += c;
		Assert.Equal("word", line.TrimEnd('\r'));
		Assert.False(Impl.IOPanel.Visible);
	}

	[Fact]
	public void Peek_leaves_the_character_for_read_symbol()
	{
		var io = new IOGraphABCSystem();
		Type("ok", () => Impl.ReadlnTextBoxKeyDown(Impl.InputBox, new KeyEventArgs(Keys.Return)));
		Assert.Equal('o', io.peek());
		Assert.Equal('o', io.read_symbol());
		Assert.Equal('k', io.read_symbol());
	}
}
