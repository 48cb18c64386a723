/*
 * Drives the map editor in two ways. Some cases run CreateMap on a worker through Runtime, send
 * key codes and then check the saved file through LoadMap. Others set the static fields of C
 * directly and call keydown once per key, with no editor loop running. All of these fields are
 * static and shared between cases, so each case sets the values it depends on before pressing
 * keys. The first case also opens the same map twice in a row, checking that a second CreateMap
 * call works after an Esc exit.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ConstructorMap;
using Xunit;
using C = ConstructorMap_implementation______.ConstructorMap_implementation______;
using L = LoadMap.LoadMap;

public class EditorTests
{
	public EditorTests()
	{
		// xUnit builds a new instance for every case, so Runtime.Start runs before each one.
		Runtime.Start();
	}

	static string CopyOfLevel1()
	{
		string map = Path.GetTempFileName();
		// The copy is what gets edited, so the file under Maps keeps its contents whatever a case
		// saves. The true argument allows the copy to replace the empty temp file.
		File.Copy(Path.Combine("Maps", "Map_1"), map, true);
		return map;
	}

	/// <summary>
	/// Opens the editor on a map, as RunMainMenu does for the chosen level, and waits until its
	/// palette and starting tiles are in place.
	/// </summary>
	static Task<bool> OpenEditor(string map)
	{
		// Clearing TilePicture makes the wait below see this run's palette and not one left from
		// an earlier case.
		C.TilePicture = null;
		Task<bool> editor = Runtime.Run(() => { string name = map; ConstructorMap.ConstructorMap.CreateMap(ref name); return true; });
		// Slot 57 is the last tile of palette row 3, which holds tiles 53 to 57, so the wait ends
		// only once the whole palette is filled.
		Runtime.Until(() => C.TilePicture != null && C.TilePicture[57] != null);
		Thread.Sleep(200);
		return editor;
	}

	[Fact]
	public void Enter_saves_the_placed_tiles_and_the_level_loads_them_also_on_a_second_visit()
	{
		string map = CopyOfLevel1();
		Task<bool> firstVisit = OpenEditor(map);
		// Esc on the first visit ends CreateMap without saving, so the second visit opens the same
		// map.
		Runtime.Press(27);
		Runtime.Finish(firstVisit);

		Task<bool> editor = OpenEditor(map);
		// S moves from row 1 to row 3, whose first tile is 53, and the two D presses step to 55.
		Runtime.Press(83);
		Runtime.Press(68);
		Runtime.Press(68);
		Assert.Equal(55, C.chTile);
		// The walker goes beside the last starting tile, the door at (0, 550) 200 wide.
		Runtime.Press(32);
		Runtime.Press(83);
		Runtime.Press(83);
		for (int i = 0; i < 8; i++)
			Runtime.Press(82);
		Runtime.Press(32);
		Runtime.Press(65);
		Runtime.Press(32);
		Runtime.Press(32);
		Runtime.Press(13);
		Runtime.Finish(editor);

		L.OpenMap(ref map);
		// All eight seeded tiles have state 1 or 5, so they load as static tiles. The two tiles
		// placed here load as moving objects.
		Assert.Equal(8, L.mapLoaded.Length);
		Assert.Empty(L.mapInteraction);
		Assert.Equal(5, L.bonusOBJ.Length);
		PAWN.moveObj walker = L.mapLoadedMove[0], hazard = L.mapLoadedMove[1];
		Assert.Equal(new byte[] { 4, 3 }, new[] { walker.state, hazard.state });
		Assert.Equal(new[] { 200, 600, 260, 600.0 }, new[] { walker.x, walker.y, walker.toX, walker.toY });
		// The hazard's loaded y of 625 is 25 px below a placed y of 600. The sorting test shows
		// the same shift, from 600 to 625.
		Assert.Equal(new[] { 240, 625, 240, 570.0 }, new[] { hazard.x, hazard.y, hazard.toX, hazard.toY });
		File.Delete(map);
	}

	[Fact]
	public void Esc_leaves_the_map_file_as_it_was()
	{
		string map = CopyOfLevel1();
		byte[] before = File.ReadAllBytes(map);
		Task<bool> editor = OpenEditor(map);
		// Two Space presses place a tile before Esc, so the unchanged bytes show that even edits
		// are dropped on exit.
		Runtime.Press(32);
		Runtime.Press(32);
		Runtime.Press(27);
		Runtime.Finish(editor);
		Assert.Equal(before, File.ReadAllBytes(map));
		File.Delete(map);
	}

	[Fact]
	public void F1_pauses_the_editor_with_the_text_of_Redactor_txt()
	{
		string map = CopyOfLevel1();
		Task<bool> editor = OpenEditor(map);
		Assert.False(Runtime.TextShown(60));
		// The first F1 sets pause, and the editor stays in PauseGame, showing its text, until the
		// second F1.
		Runtime.Press(112);
		Runtime.Until(() => Runtime.TextShown(60));
		Runtime.Press(112);
		Runtime.Until(() => !Runtime.TextShown(60));
		Runtime.Press(27);
		Runtime.Finish(editor);
		File.Delete(map);
	}

	[Theory]
	[InlineData(2, true, 150, 600)]
	[InlineData(2, false, 100, 750)]
	[InlineData(3, false, 100, 550)]
	[InlineData(4, false, 150, 600)]
	[InlineData(0, false, 130, 600)]
	[InlineData(5, false, 100, 600)]
	public void Space_fixes_a_placed_tile_s_path_by_its_state(byte state, bool isVertical, double toX, double toY)
	{
		// nextNT 9 makes entry 8 the tile being placed, which Space fixes while addT is true.
		C.nextNT = 9;
		C.addT = true;
		C.isVertical = isVertical;
		C.toPoint = 100;
		C.Tiles.NullBasedArray[8] = new TileEntry { name = "", state = state, x = 100, y = 600, w = 50, h = 50 };
		// With x 100 and toPoint 100, a horizontal state 4 tile gets toX 150. A state 5 tile keeps
		// its own position (100, 600) as its end point.
		C.keydown(32);
		Assert.Equal(new[] { toX, toY }, new[] { C.Tiles.NullBasedArray[8].toX, C.Tiles.NullBasedArray[8].toY });
		Assert.False(C.addT);
		Assert.Equal(0, C.toPoint);
	}

	[Fact]
	public void R_and_F_set_the_path_only_in_row_3_and_not_for_a_hazard_and_Z_turns_only_a_platform()
	{
		C.nextNT = 9;
		C.Tiles.NullBasedArray[8].state = 2;
		C.toPoint = 0;
		// R and F change toPoint only in palette row 3. R, R, F from 0 leaves 12.5.
		C.nextLine = 3;
		C.keydown(82);
		C.keydown(82);
		C.keydown(70);
		Assert.Equal(12.5, C.toPoint);
		// In row 1, the same R press leaves toPoint at 12.5.
		C.nextLine = 1;
		C.keydown(82);
		Assert.Equal(12.5, C.toPoint);

		C.isVertical = false;
		C.keydown(90);
		Assert.True(C.isVertical);
		C.nextLine = 3;
		C.Tiles.NullBasedArray[8].state = 3;
		// For a state 3 tile, neither R nor Z has any effect.
		C.keydown(82);
		C.keydown(90);
		Assert.Equal(12.5, C.toPoint);
		Assert.True(C.isVertical);
	}

	[Fact]
	public void W_S_A_D_wrap_around_the_palette_rows_and_the_arrows_scroll()
	{
		// The reset starts with chTile 0 and nextLine 1.
		C.starting_initialization();
		C.keydown(65);
		// A from tile 0 wraps to 28, the last tile of row 1, and D from 28 wraps back to 0.
		Assert.Equal(28, C.chTile);
		C.keydown(68);
		Assert.Equal(0, C.chTile);
		int[] firsts = new int[3];
		for (int i = 0; i < 3; i++)
		{
			C.keydown(87);
			firsts[i] = C.chTile;
		}
		// Each W moves to the next row and selects that row's first tile: row 2 starts at 29, row
		// 3 at 53, and row 1 at 0.
		Assert.Equal(new[] { 29, 53, 0 }, firsts);
		Assert.Equal(1, C.nextLine);
		C.keydown(83);
		Assert.Equal(3, C.nextLine);
		for (int i = 0; i < 5; i++)
			C.keydown(68);
		// Row 3 holds five tiles, 53 to 57, so five D presses come back to 53.
		Assert.Equal(53, C.chTile);

		C.offsetX = 0;
		// Each arrow press scrolls by 50: right adds 50 to offsetX and left takes it away.
		C.keydown(39);
		Assert.Equal(50, C.offsetX);
		C.keydown(37);
		Assert.Equal(0, C.offsetX);
	}

	[Fact]
	public void Backspace_takes_the_last_tile_back_and_stops_at_the_first()
	{
		C.starting_initialization();
		C.Tiles.NullBasedArray[7] = new TileEntry { name = "", state = 5, x = 0, y = 550, w = 200, h = 150 };
		// The first Space adds entry 8 beside the door at x 200, and the second fixes it, so
		// nextNT is 9.
		C.keydown(32);
		C.keydown(32);
		Assert.Equal(9, C.nextNT);
		C.keydown(8);
		Assert.Equal(8, C.nextNT);
		// D selects tile 1, and the next Space adds a tile drawn with TilePicture[1] at the same x
		// of 200.
		C.keydown(68);
		C.keydown(32);
		Assert.Equal(9, C.nextNT);
		Assert.Equal(1, C.Tiles.NullBasedArray[8].forDraw);
		Assert.Equal(200, C.Tiles.NullBasedArray[8].x);
		C.keydown(32);
		// With nextNT at 1, Backspace leaves it unchanged, so the first entry cannot be removed.
		C.nextNT = 1;
		C.keydown(8);
		Assert.Equal(1, C.nextNT);
		C.keydown(90);
		// nextNT is set back to 8 because the field is shared with later cases.
		C.nextNT = 8;
	}
}
