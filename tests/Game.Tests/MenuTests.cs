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
	/// Clicks at a point again and again, as a user does, until the screen ends.
	/// </summary>
	static T ClickUntilDone<T>(System.Threading.Tasks.Task<T> screen, int x, int y)
	{
		Runtime.Until(() => { Press(x, y); Thread.Sleep(50); G.clickMouse = 0; Thread.Sleep(50); return screen.IsCompleted; });
		return Runtime.Finish(screen);
	}

	/// <summary>
	/// Opens a screen with a click held at a point, which chooses nothing while it is held.
	/// </summary>
	static System.Threading.Tasks.Task<T> OpenWithClickAt<T>(System.Func<T> screen, int x, int y)
	{
		Press(x, y);
		System.Threading.Tasks.Task<T> open = Runtime.Run(screen);
		Thread.Sleep(300);
		Assert.False(open.IsCompleted);
		G.clickMouse = 0;
		return open;
	}

	[Fact]
	public void Settings_ends_only_at_its_back_button()
	{
		var screen = OpenWithClickAt(() => { G.SettingsGame(); return true; }, 20, 20);
		ClickUntilDone(screen, 1250, 650);
	}

	[Fact]
	public void Choosing_a_map_sets_its_level_and_back_chooses_none()
	{
		int[,] boxes = { { 600, 120 }, { 600, 250 }, { 650, 360 }, { 600, 480 }, { 600, 600 } };
		for (int level = 1; level <= 5; level++)
		{
			G.namePointer = 0;
			Assert.True(ClickUntilDone(Runtime.Run(G.ChoiseMap), boxes[level - 1, 0], boxes[level - 1, 1]));
			Assert.Equal(level, G.namePointer);
		}
		G.namePointer = 0;
		// Play's click, held where the first map's box lies.
		var screen = OpenWithClickAt(G.ChoiseMap, 600, 120);
		Assert.Equal(0, G.namePointer);
		Assert.False(ClickUntilDone(screen, 1200, 640));
		Assert.Equal(0, G.namePointer);
	}

	[Fact]
	public void Choosing_a_hero_loads_its_sprites_and_back_chooses_none()
	{
		Assert.True(ClickUntilDone(Runtime.Run(G.ChoisePlayer), 300, 550));
		Assert.Equal("dog", G.ChPlayer);
		Assert.True(ClickUntilDone(Runtime.Run(G.ChoisePlayer), 900, 520));
		Assert.Equal("cat", G.ChPlayer);
		System.Array.Clear(LoadTextures.LoadTextures.walkSprite, 0, 10);
		System.Array.Clear(LoadTextures.LoadTextures.deadSprite, 0, 10);
		LoadTextures.LoadTextures.DogOrCat(ref G.ChPlayer);
		Assert.All(LoadTextures.LoadTextures.walkSprite, Assert.NotNull);
		Assert.All(LoadTextures.LoadTextures.deadSprite, Assert.NotNull);

		G.ChPlayer = "";
		// The fifth map's click, held where the dog's box lies.
		var screen = OpenWithClickAt(G.ChoisePlayer, 470, 590);
		Assert.False(ClickUntilDone(screen, 1200, 640));
		Assert.Equal("", G.ChPlayer);
	}
}
