using System;
using System.Diagnostics;
using Xunit;

public class StartTests
{
	static int Run(string file, string arguments)
	{
		using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
		{
			p.WaitForExit();
			return p.ExitCode;
		}
	}

	/// <summary>
	/// The start command opens the menu in the window "My Game", and a click on Exit ends the process.
	/// </summary>
	[Fact]
	public void Start_command_opens_the_menu_and_Exit_ends_the_program()
	{
		var start = new ProcessStartInfo("mono", "Game.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
		using (Process game = Process.Start(start))
		{
			try
			{
				Assert.Equal(0, Run("timeout", "30 xdotool search --sync --onlyvisible --name \"^My Game$\""));
				System.Threading.Thread.Sleep(1000);
				Assert.False(game.HasExited);
				// Over the tests' own window, if it is there: Exit at (600, 500) in the game's.
				Run("xdotool", "search --onlyvisible --name \"^My Game$\" windowraise mousemove --window %1 600 500 sleep 0.3 mousedown 1 sleep 0.1 mouseup 1");
				Assert.True(game.WaitForExit(15000), "the game did not end");
			}
			finally
			{
				if (!game.HasExited) game.Kill();
			}
		}
	}
}
