/*
 * Plays level 1 for real: Play runs on a worker through Runtime while the cases send key events
 * and watch the static PlayGame and LoadMap fields. The cases cover walking and scrolling,
 * jumping, the finish tile, checkpoints with falling deaths, and F1 pause. Each case starts from
 * Start_Initialization with the dog textures loaded. Play's return value tells whether the level
 * was passed: true after the finish and false after Esc or game over.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PAWN;
using Xunit;
using L = LoadMap.LoadMap;
using P = PlayGame.PlayGame;

public class PlayTests
{
	public PlayTests()
	{
		Runtime.Start();
		string hero = "dog";
		LoadTextures.LoadTextures.DogOrCat(ref hero);
		P.Start_Initialization();
	}

	/// <summary>
	/// Plays level 1 on a thread, as RunMainMenu does, and waits until the hero stands on its ground.
	/// </summary>
	static Task<bool> PlayLevel()
	{
		// Clearing bonusOBJ lets the wait below tell when this run's OpenMap has filled it.
		L.bonusOBJ = null;
		Task<bool> level = Runtime.Run(() => P.Play(ref Game.Game.mapName.NullBasedArray[0]));
		Runtime.Until(() => L.bonusOBJ != null && P.player.y == 630);
		return level;
	}

	static void StandAt(moveObj tile)
	{
		P.player.x = tile.x;
		// Puts the hero's bottom level with the tile's bottom, so its y is the tile's y plus the
		// tile's height minus the hero's height.
		P.player.y = tile.y + tile.height - P.player.height;
	}

	[Fact]
	public void Hero_walks_while_A_or_D_is_held_jumps_from_the_ground_only_and_Esc_leaves()
	{
		Task<bool> level = PlayLevel();
		double x = P.player.x;
		GraphABC.GraphABC.OnKeyDown(68);
		Runtime.Until(() => P.player.x > x + 30);
		GraphABC.GraphABC.OnKeyUp(68);
		Thread.Sleep(50);
		x = P.player.x;
		Thread.Sleep(200);
		Assert.Equal(x, P.player.x);
		// offsetX follows the hero: it equals x minus 683, rounded.
		Assert.Equal(PABCSystem.PABCSystem.Round(x - 683), P.offsetX);
		GraphABC.GraphABC.OnKeyDown(65);
		Runtime.Until(() => P.player.x < x - 30);
		GraphABC.GraphABC.OnKeyUp(65);

		Runtime.Press(32);
		Runtime.Until(() => P.player.y < 600);
		Runtime.Press(32);
		// A Space press while in the air must not start a new jump.
		Assert.True(P.player.movementY > -17, "a second jump in the air");
		Runtime.Until(() => P.player.y == 630);

		Runtime.Press(27);
		Assert.False(Runtime.Finish(level));
	}

	[Fact]
	public void E_on_the_finish_passes_the_level()
	{
		Task<bool> level = PlayLevel();
		// E pressed on the state 7 finish tile ends Play with true.
		StandAt(Array.Find(L.mapInteraction, tile => tile.state == 7));
		Runtime.Press(69);
		Assert.True(Runtime.Finish(level));
	}

	[Fact]
	public void Falls_cost_hearts_and_respawn_at_the_checkpoint_until_the_last_ends_the_game()
	{
		Task<bool> level = PlayLevel();
		moveObj checkpoint = Array.Find(L.mapInteraction, tile => tile.state == 6);
		StandAt(checkpoint);
		Runtime.Press(69);
		// E on a state 6 checkpoint turns it to state 8 and moves the respawn x to the
		// checkpoint's x.
		Assert.Equal(8, checkpoint.state);
		Assert.Equal(checkpoint.x, P.startX);

		P.player.x = 1200;
		// A y of 1500 is far below the level, so the hero dies by falling on a following frame.
		P.player.y = 1500;
		Runtime.Until(() => P.player.life == 2);
		Assert.Equal(checkpoint.x, P.player.x);
		P.player.y = 1500;
		Runtime.Until(() => P.player.life == 1);
		P.player.y = 1500;
		// The game-over animation plays, then Play returns to the menu.
		Assert.False(Runtime.Finish(level));
		Assert.True(P.dead);
	}

	[Fact]
	public void F1_pauses_with_the_text_of_Game_txt_also_when_Play_is_chosen_again()
	{
		// A second Play from the menu initializes again.
		P.Start_Initialization();
		Task<bool> level = PlayLevel();
		Assert.False(Runtime.TextShown(50));
		Runtime.Press(112);
		Runtime.Until(() => Runtime.TextShown(50));
		GraphABC.GraphABC.OnKeyDown(68);
		double x = P.player.x;
		Thread.Sleep(300);
		// While paused, holding D does not move the hero.
		Assert.Equal(x, P.player.x);
		Runtime.Press(112);
		Runtime.Until(() => P.player.x > x);
		GraphABC.GraphABC.OnKeyUp(68);
		Runtime.Press(27);
		Assert.False(Runtime.Finish(level));
	}
}
