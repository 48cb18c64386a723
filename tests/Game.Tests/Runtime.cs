using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// The tests share the game's static state and its one window.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Runtime
{
	static bool started;

	/// <summary>
	/// Starts the runtime once, as Game.Main does, with the window at the menu's size and drawing
	/// locked as RunMainMenu leaves it.
	/// </summary>
	public static void Start()
	{
		if (started) return;
		started = true;
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		Game.Game.InitializeRuntime();
		Game.Game.LoadMapNames();
		GraphABC.GraphABC.SetWindowSize(1366, 768);
		GraphABC.GraphABC.LockDrawing();
		Until(() => GraphABC.GraphABC.Window().Width == 1366);
	}

	/// <summary>
	/// Runs a screen's loop on a thread of its own, as the program's main thread would.
	/// </summary>
	public static Task<T> Run<T>(Func<T> loop)
	{
		return Task.Factory.StartNew(loop, TaskCreationOptions.LongRunning);
	}

	public static T Finish<T>(Task<T> loop)
	{
		Assert.True(loop.Wait(15000), "the loop did not end");
		return loop.Result;
	}

	public static void Until(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Whether black text stands in the back buffer's strip from (20, top) to (300, top + 20),
	/// where the pause screens write their first line.
	/// </summary>
	public static bool TextShown(int top)
	{
		System.Drawing.Bitmap buffer = GraphABC_implementation______.GraphABC_implementation______.BackBitmap;
		lock (GraphABC_implementation______.GraphABC_implementation______.ControlCanvas)
			for (int x = 20; x < 300; x++)
				for (int y = top; y < top + 20; y++)
					if (buffer.GetPixel(x, y).ToArgb() == System.Drawing.Color.Black.ToArgb())
						return true;
		return false;
	}

	/// <summary>
	/// A key pressed and released in the window.
	/// </summary>
	public static void Press(int key)
	{
		GraphABC.GraphABC.OnKeyDown?.Invoke(key);
		GraphABC.GraphABC.OnKeyUp?.Invoke(key);
	}
}
