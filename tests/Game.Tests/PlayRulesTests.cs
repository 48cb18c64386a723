/*
 * Checks game rules piece by piece, without running the game loop. The cases cover how OpenMap
 * sorts saved tiles, how moveObj patrols and collides, the hero's pickups and deaths, mushroom
 * drops, and single Animation frames with one moving object. PlayGame and LoadMap keep everything
 * in static fields, so the constructor resets the hero, the start point, the time, the scroll and
 * the tile groups before each case. Positions are top-left corners, and a mover stands on a tile
 * when its y plus its height equals the tile's y.
 */
using System.IO;
using System.Linq;
using PAWN;
using Xunit;
using Frame = PlayGame_implementation______.PlayGame_implementation______;
using L = LoadMap.LoadMap;
using P = PlayGame.PlayGame;

public class PlayRulesTests
{
	const string Tile = @"Data\GameFiles\Level 1\Tiles\TileA1.png";

	public PlayRulesTests()
	{
		Runtime.Start();
		string hero = "cat";
		LoadTextures.LoadTextures.DogOrCat(ref hero);
		// A hero 70 tall at y 630 has its bottom at 700, the top of the floor row.
		P.player = new PlayerObj("player", 100, 630, 30, 70);
		P.startX = 100;
		P.startY = 600;
		P.dead = false;
		P.MoveState = 's';
		P.time = 0;
		P.offsetX = 0;
		// lengthBonus is the index of the last filled bonusOBJ slot, so -1 means no mushroom has
		// dropped yet.
		P.lengthBonus = -1;
		L.bonusOBJ = new moveObj[10];
		L.mapLoaded = new moveObj[0];
		L.mapInteraction = new moveObj[0];
	}

	[Fact]
	public void OpenMap_sorts_tiles_by_state_and_sizes_the_mushrooms()
	{
		string file = Path.GetTempFileName();
		var f = default(PABCSystem.TypedFile);
		// The typed file holds TileEntry records, and the 70 matches the editor's 70-character
		// name clipping.
		PABCSystem.PABCSystem.TypedFileInit(ref f, typeof(ConstructorMap.TileEntry), 71, new[] { 70 });
		PABCSystem.PABCSystem.Assign(f, file);
		PABCSystem.PABCSystem.Rewrite(f);
		// One tile is written for each state from 0 to 7, at x = 100 * state.
		for (byte state = 0; state <= 7; state++)
			PABCSystem.PABCSystem.Write(f, new object[] { new ConstructorMap.TileEntry { name = Tile, state = state, x = 100 * state, y = 600, toX = 100 * state, toY = 550, w = 50, h = 50 } });
		PABCSystem.PABCSystem.Close(f);

		L.OpenMap(ref file);
		// States 1 and 5 become static tiles, 0, 2, 3 and 4 become moving objects, and 6 and 7
		// become interaction tiles, each group in file order.
		Assert.Equal(new byte[] { 1, 5 }, L.mapLoaded.Select(o => o.state));
		Assert.Equal(new byte[] { 0, 2, 3, 4 }, L.mapLoadedMove.Select(o => o.state));
		Assert.Equal(new byte[] { 6, 7 }, L.mapInteraction.Select(o => o.state));
		Assert.Equal(10, L.bonusOBJ.Length);
		Assert.All(L.bonusOBJ, Assert.Null);
		// The state 3 tile is third among the moving objects. Its y moves from 600 to 625 and its
		// end y from 550 to 570 on loading.
		moveObj hazard = L.mapLoadedMove[2];
		Assert.Equal(new[] { 300, 625, 570.0 }, new[] { hazard.x, hazard.y, hazard.toY });
		File.Delete(file);
	}

	[Fact]
	public void MoveObj_patrols_between_its_ends_in_either_direction()
	{
		// The arguments are name, state, x, y, width, height and end point. A state 2 platform
		// from x 100 toward 300 moves 5 px per call with 1.
		var platform = new moveObj(Tile, 2, 100, 600, 100, 30, 300, 600);
		platform.MoveObj(1);
		Assert.Equal(105, platform.x);
		// Within 10 of its end it turns on the spot, and the ends swap.
		platform.x = 295;
		platform.MoveObj(1);
		Assert.Equal(new[] { 295, -5, 100, 300.0 }, new[] { platform.x, platform.movementX, platform.toX, platform.fromX });
		platform.MoveObj(1);
		Assert.Equal(290, platform.x);

		// The end x of 100 lies left of the start x of 300, so the walker moves 5 px to the left.
		var leftward = new moveObj(Tile, 4, 300, 650, 40, 50, 100, 650);
		leftward.MoveObj(1);
		Assert.Equal(295, leftward.x);

		// The end y of 640 lies above the start, so this state 3 hazard rises 5 px, from 695 to
		// 690.
		var hazard = new moveObj(Tile, 3, 500, 695, 50, 50, 500, 640);
		hazard.MoveObj(1);
		Assert.Equal(690, hazard.y);
		hazard.y = 645;
		hazard.MoveObj(1);
		// At y 645, within 10 of the end at 640, the hazard turns and moves down by 2.
		Assert.Equal(2, hazard.movementY);
	}

	[Fact]
	public void Col_lands_on_ground_blocks_sideways_and_lets_scenery_through()
	{
		// These are a ground tile at (100, 700), a scenery tile of state 5, and a wall at x 300
		// reaching from 550 down to 700.
		moveObj[] tiles = { new moveObj(Tile, 1, 100, 700, 50, 50), new moveObj(Tile, 5, 200, 650, 50, 50), new moveObj(Tile, 1, 300, 550, 50, 150) };
		var falling = new moveObj(Tile, 10, 110, 640, 20, 70) { movementY = 3 };
		// In these cases Col with 0 handles vertical moves. The faller's bottom would reach 713,
		// so it is put back to y 630 with its bottom on the tile top at 700.
		falling.Col(0, ref tiles, 's', 1);
		Assert.Equal(630, falling.y);
		Assert.Equal(0, falling.movementY);
		Assert.True(falling.onGround);

		var walking = new moveObj(Tile, 10, 85, 680, 20, 30) { movementX = 5 };
		// In these cases Col with 1 handles sideways moves. Moving right by 5 from x 85 would put
		// the right edge at 110, inside the tile at 100, so the mover is set back to 80.
		walking.Col(1, ref tiles, 's', 1);
		Assert.Equal(80, walking.x);
		// A wall taller than the mover blocks it, and a tile above stops a jump.
		walking = new moveObj(Tile, 10, 285, 650, 20, 30) { movementX = 5 };
		walking.Col(1, ref tiles, 's', 1);
		Assert.Equal(280, walking.x);
		var jumping = new moveObj(Tile, 10, 110, 740, 20, 30) { movementY = -3 };
		jumping.Col(0, ref tiles, 's', 1);
		// Rising by 3 from 740 would reach 737, above the tile's bottom at 750, so the mover is
		// held at 750.
		Assert.Equal(750, jumping.y);

		var passing = new moveObj(Tile, 10, 190, 640, 20, 40) { movementX = 5, movementY = 3 };
		passing.Col(1, ref tiles, 's', 1);
		passing.Col(0, ref tiles, 's', 1);
		Assert.Equal(new[] { 190, 640.0 }, new[] { passing.x, passing.y });
		Assert.False(passing.onGround);
	}

	[Fact]
	public void WhatTileNow_gives_the_last_tile_under_the_hero_or_255()
	{
		moveObj[] tiles = { new moveObj(Tile, 6, 0, 600, 50, 100), new moveObj(Tile, 7, 20, 600, 50, 100), new moveObj(Tile, 6, 500, 600, 50, 100) };
		P.player.x = 30;
		// At x 30 the hero overlaps both tile 0 (0 to 50) and tile 1 (20 to 70), and the later
		// index, 1, is returned.
		Assert.Equal(1, P.player.WhatTileNow(ref tiles));
		P.player.x = 300;
		Assert.Equal(255, P.player.WhatTileNow(ref tiles));
	}

	[Fact]
	public void Hero_takes_only_the_landed_mushrooms_it_touches()
	{
		var landed = new moveObj(Tile, 10, 110, 680, 20, 20) { onGround = true };
		var falling = new moveObj(Tile, 10, 110, 680, 20, 20);
		var away = new moveObj(Tile, 10, 400, 680, 20, 20) { onGround = true };
		moveObj[] mushrooms = { landed, falling, away, null };
		P.player.ColForTake(ref mushrooms, 's', 1);
		// Only a mushroom that has landed and overlaps the hero is taken: its slot becomes null
		// and pointM goes up by one. Null slots are skipped.
		Assert.Equal(new[] { null, falling, away, null }, mushrooms);
		Assert.Equal(1, P.player.pointM);
	}

	[Fact]
	public void ForDead_costs_a_heart_and_respawns_but_the_last_heart_ends_the_game()
	{
		P.startX = 1500;
		P.player.x = 900;
		P.player.y = 1450;
		P.player.movementX = 12;
		// The hero respawns at startX and startY, with movementX cleared, and loses one of its
		// three hearts.
		Frame.ForDead();
		Assert.Equal(new[] { 1500, 600, 0.0 }, new[] { P.player.x, P.player.y, P.player.movementX });
		Assert.Equal(2, P.player.life);
		Assert.False(P.dead);
		P.player.life = 1;
		// With one heart left, dead is set and life is not lowered any further.
		Frame.ForDead();
		Assert.True(P.dead);
		Assert.Equal(1, P.player.life);
	}

	[Fact]
	public void Bonus_drops_mushrooms_after_the_last_ones_upward_only_from_a_walker()
	{
		// A drop from a state 4 object at x 100 and width 50 adds 3 to 5 mushrooms, each at x 100
		// to 149 and moving up at 20.
		Frame.Bonus(4, 100, 600, 50);
		int last = P.lengthBonus;
		Assert.InRange(last, 2, 4);
		for (int i = 0; i <= last; i++)
		{
			Assert.InRange(L.bonusOBJ[i].x, 100, 149);
			Assert.Equal(-20, L.bonusOBJ[i].movementY);
		}
		Assert.Null(L.bonusOBJ[last + 1]);
		// A second drop appends after the current last mushroom; from a state 0 object the new
		// mushrooms get no upward speed.
		Frame.Bonus(0, 300, 600, 50);
		Assert.InRange(P.lengthBonus - last, 3, 5);
		for (int i = last + 1; i <= P.lengthBonus; i++)
			Assert.Equal(0, L.bonusOBJ[i].movementY);
	}

	/// <summary>
	/// One frame with a single moving object and the hero where the test puts it; with time 0
	/// nothing moves by itself.
	/// </summary>
	static void FrameWith(moveObj thing, double heroX, double heroY)
	{
		// Replacing the whole array keeps objects from earlier cases out of the frame.
		L.mapLoadedMove = new[] { thing };
		P.player.x = heroX;
		P.player.y = heroY;
		Frame.Animation();
	}

	[Fact]
	public void Hazard_kills_from_the_side_and_from_above()
	{
		var hazard = new moveObj(Tile, 3, 200, 630, 50, 50, 200, 580);
		// The hero's right edge at 205 overlaps the hazard's left side at 200, so one heart is
		// lost and the hero returns to startX 100.
		FrameWith(hazard, 175, 630);
		Assert.Equal(2, P.player.life);
		Assert.Equal(100, P.player.x);
		// A hero at y 580 has its bottom at 650, inside the hazard from above, and that costs a
		// second heart.
		FrameWith(hazard, 210, 580);
		Assert.Equal(1, P.player.life);
	}

	[Fact]
	public void Stomped_walker_turns_to_stone_and_a_block_drops_mushrooms_once()
	{
		var walker = new moveObj(@"Data\GameFiles\Enemy\female\Walk (1).png", 4, 200, 650, 40, 50, 400, 650);
		// The hero's bottom at 670 is inside the walker's top at 650, so the walker becomes a
		// 50×50 state 5 stone and drops mushrooms, and no heart is lost.
		FrameWith(walker, 205, 600);
		Assert.Equal(new[] { 5, 50, 50 }, new[] { walker.state, walker.width, walker.height });
		Assert.InRange(P.lengthBonus, 2, 4);
		Assert.Equal(3, P.player.life);

		P.lengthBonus = -1;
		var block = new moveObj(Tile, 0, 200, 620, 50, 50, 230, 620);
		// Landing on the block's top at 620 sets the hero to 620 - 70 = 550 and turns the block to
		// state 9. A state 9 block drops nothing more on later frames.
		FrameWith(block, 205, 560);
		Assert.Equal(9, block.state);
		Assert.Equal(550, P.player.y);
		int dropped = P.lengthBonus;
		Assert.InRange(dropped, 2, 4);
		FrameWith(block, 205, 560);
		Assert.Equal(dropped, P.lengthBonus);
	}

	[Fact]
	public void Platform_carries_a_standing_hero_but_a_walking_one_steers()
	{
		var platform = new moveObj(Tile, 2, 200, 650, 100, 30, 500, 650);
		// The hero stands on the platform's top at 650, so it is set to y 580 and takes the
		// platform's speed of 5 as its movementX.
		FrameWith(platform, 230, 590);
		Assert.Equal(580, P.player.y);
		Assert.Equal(5, P.player.movementX);
		Assert.True(P.player.onGround);

		P.MoveState = 'w';
		P.player.movementX = -12;
		FrameWith(platform, 230, 590);
		// With MoveState 'w', the hero's own movementX of -12 is kept instead of the platform's
		// speed.
		Assert.Equal(-12, P.player.movementX);
	}
}
