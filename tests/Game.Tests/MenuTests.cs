using System.Threading;
using GraphABC;
using Xunit;
using G = Game.Game;

public class MenuTests
{
	public MenuTests()
	{
		Runtime.Start();
		// The anchor and the pictures that RunMainMenu sets before any screen opens.
		G.resolutionX = 1366;
		G.resolutionY = 768;
		G.menuIconX = 492;
		G.menuIconY = 77;
		G.background = new Picture(@"Data\MainWindow\MainBG.png");
		G.cursorIcon = new Picture(@"Data\MainWindow\cursor.png");
		G.clickMouse = 0;
	}

	/// <summary>
	/// Holds the button down at a point, in the cursor's stored coordinates.
	/// </summary>
	static void Press(int x, int y)
	{
		G.mouseX = x;
		G.mouseY = y;
		G.clickMouse = 1;
	}

	/// <summary>
	/// Opens a screen with a click outside every box, which chooses nothing.
	/// </summary>
	static System.Threading.Tasks.Task<T> OpenAndClickOutside<T>(System.Func<T> screen)
	{
		Press(20, 20);
		System.Threading.Tasks.Task<T> open = Runtime.Run(screen);
		Thread.Sleep(300);
		Assert.False(open.IsCompleted);
		G.clickMouse = 0;
		return open;
	}

	[Fact]
	public void Settings_ends_only_at_its_back_button()
	{
		var screen = OpenAndClickOutside(() => { G.SettingsGame(); return true; });
		Press(1250, 650);
		Runtime.Finish(screen);
	}

	[Fact]
	public void Choosing_a_map_sets_its_level_and_back_chooses_none()
	{
		int[,] boxes = { { 600, 120 }, { 600, 250 }, { 650, 360 }, { 600, 480 }, { 600, 600 } };
		for (int level = 1; level <= 5; level++)
		{
			G.namePointer = 0;
			Press(boxes[level - 1, 0], boxes[level - 1, 1]);
			Assert.True(Runtime.Finish(Runtime.Run(G.ChoiseMap)));
			Assert.Equal(level, G.namePointer);
		}
		G.namePointer = 0;
		var screen = OpenAndClickOutside(G.ChoiseMap);
		Assert.Equal(0, G.namePointer);
		Press(1200, 640);
		Assert.False(Runtime.Finish(screen));
		Assert.Equal(0, G.namePointer);
	}

	[Fact]
	public void Choosing_a_hero_loads_its_sprites_and_back_chooses_none()
	{
		Press(300, 550);
		Assert.True(Runtime.Finish(Runtime.Run(G.ChoisePlayer)));
		Assert.Equal("dog", G.ChPlayer);
		Press(900, 520);
		Assert.True(Runtime.Finish(Runtime.Run(G.ChoisePlayer)));
		Assert.Equal("cat", G.ChPlayer);
		System.Array.Clear(LoadTextures.LoadTextures.walkSprite, 0, 10);
		System.Array.Clear(LoadTextures.LoadTextures.deadSprite, 0, 10);
		LoadTextures.LoadTextures.DogOrCat(ref G.ChPlayer);
		Assert.All(LoadTextures.LoadTextures.walkSprite, Assert.NotNull);
		Assert.All(LoadTextures.LoadTextures.deadSprite, Assert.NotNull);

		G.ChPlayer = "";
		var screen = OpenAndClickOutside(G.ChoisePlayer);
		Press(1200, 640);
		Assert.False(Runtime.Finish(screen));
		Assert.Equal("", G.ChPlayer);
	}
}
