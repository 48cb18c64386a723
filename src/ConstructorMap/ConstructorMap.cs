/*
 * Builds a level map in an interactive editor and saves it as a file of tile records. CreateMap
 * resets the shared editor state, then writes eight fixed starting tiles into the first entries of
 * Tiles. It then redraws the background, the placed tiles and the palette selection line until
 * doMap turns false or exitConstructor is set. While the loop runs, keydown (driven by the tests
 * below) changes the same static fields it reads: nextNT, offsetX, nextLine, pause and the two
 * exit flags. On a normal exit, the first nextNT entries go to the file named by mapName. On
 * exitConstructor, nothing is written.
 */
using System;
using PABCSystem;

using System.Windows.Forms;
using System.Numerics;
using System.Drawing.Drawing2D;
using LoadTextures;

namespace ConstructorMap
{
/// <summary>
/// Marks the class with the empty attribute declared below, which carries no data or behaviour of
/// its own.
/// </summary>
[MapBuilderModule]
public class ConstructorMap
	{ 
/// <summary>
/// Resets the tile data, puts fixed starting tiles in entries 0 to 7, and runs the editor loop. The
/// map file is written only if the loop ends without exitConstructor.
/// </summary>
public static void CreateMap(ref string mapName)
	    {
	        // Runs before the seeding so the reset cannot overwrite entries 0 to 7. In the editor
	        // tests, two Space presses right after a reset bring nextNT to 9, so the reset leaves
	        // nextNT at 8 and the eight seeded entries count as placed.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.starting_initialization();
	        // Five floor tiles 50×50 at x = 50, 100, 150, 200, 250 and y = 700.
	        for (int i = 1;i <= 5;i++)
	        {
	            // Tile names are clipped to at most 70 characters.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].name = PABCSystem.PABCSystem.ClipShortString("Data\\GameFiles\\Level 1\\Tiles\\TileA2.png", 70);
	            // Entry i - 1 gets x = 50 * i, so i = 1 gives x 50 and i = 5 gives x 250.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].x = 50 * i;
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].y = 700;
	            // When the saved map is opened, OpenMap puts state 1 tiles into mapLoaded, and Col
	            // treats them as solid ground that movers land on and are blocked by.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].state = 1;
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].w = 50;
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].h = 50;
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].toX = 50 * i;
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].toY = 720;
	            // forDraw is the index into TilePicture used by the draw loop below, so every
	            // floor tile is drawn with TilePicture[1].
	            ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].forDraw = 1;
	        }
	        
	        // Entry 5 fills the gap at x = 0, left of the first floor tile at x = 50.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].name = PABCSystem.PABCSystem.ClipShortString("Data\\GameFiles\\Level 1\\Tiles\\TileA1.png", 70);
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].x = 0;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].y = 700;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].state = 1;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].w = 50;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].h = 50;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].toX = 0;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].toY = 720;
	        // This tile is drawn with TilePicture[0], unlike the floor tiles beside it.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[5].forDraw = 0;
	        
	        // Entry 6 sits on the fifth floor tile: y 650 plus height 50 reaches that tile's top
	        // at 700.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].name = PABCSystem.PABCSystem.ClipShortString("Data\\GameFiles\\Level 1\\Tiles\\TileArrowSign2.png", 70);
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].x = 250;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].y = 650;
	        // State 5 also lands in mapLoaded, but Col lets movers pass through it, so this sign
	        // is scenery.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].state = 5;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].w = 50;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].h = 50;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].toX = 0;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].toY = 700;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[6].forDraw = 43;
	        
	        // The 200×150 door at y = 550 ends at 700, resting on the floor row.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].name = PABCSystem.PABCSystem.ClipShortString("Data\\GameFiles\\Level 1\\Tiles\\TileDoor1.png", 70);
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].x = 0;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].y = 550;
	        // The door is state 5 as well, so the hero walks through it rather than against it.
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].state = 5;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].w = 200;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].h = 150;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].toX = 50;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].toY = 650;
	        ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[7].forDraw = 51;
	        
	        // Both flags are changed only by key handling while the loop runs. In the editor
	        // tests, Enter ends the loop with the file written and Esc ends it without.
	        while (ConstructorMap_implementation______.ConstructorMap_implementation______.doMap && !ConstructorMap_implementation______.ConstructorMap_implementation______.exitConstructor)
	        {
	            // Two copies of the background, 6400 px apart, both scroll left as offsetX grows.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.background.Draw(-600 - ConstructorMap_implementation______.ConstructorMap_implementation______.offsetX, 0);
	            // With offsetX 100, the two copies are drawn at x -700 and 5700.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.background.Draw(5800 - ConstructorMap_implementation______.ConstructorMap_implementation______.offsetX, 0);
	            // Only the first nextNT entries are drawn here and saved below; entries after them
	            // are ignored.
	            int n = ConstructorMap_implementation______.ConstructorMap_implementation______.nextNT;
	            // When nextNT is 0 the loop body never runs, and no tile is drawn.
	            for (int i = 1;i <= n;i++)
	            {
	                // forDraw selects the TilePicture; tiles with state 4 are drawn 35 px below
	                // their y.
	                if (ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].state != 4)
	                    ConstructorMap_implementation______.ConstructorMap_implementation______.TilePicture[ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].forDraw].Draw(PABCSystem.PABCSystem.Round(ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].x - ConstructorMap_implementation______.ConstructorMap_implementation______.offsetX), PABCSystem.PABCSystem.Round(ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].y), ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].w, ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].h);
	                else ConstructorMap_implementation______.ConstructorMap_implementation______.TilePicture[ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].forDraw].Draw(PABCSystem.PABCSystem.Round(ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].x - ConstructorMap_implementation______.ConstructorMap_implementation______.offsetX), PABCSystem.PABCSystem.Round(ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].y + 35), ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].w, ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1].h);
	            }
	            
	            // nextLine is a 1-based index into tP_path, so it must be at least 1 here.
	            ConstructorMap_implementation______.ConstructorMap_implementation______.DrawChoiseLine(ref ConstructorMap_implementation______.ConstructorMap_implementation______.tP_path.NullBasedArray[ConstructorMap_implementation______.ConstructorMap_implementation______.nextLine - 1]);
	            // Redraw is called once per pass, after the background, the tiles and the
	            // selection line have all been drawn.
	            GraphABC.GraphABC.Redraw();
	            // The 10 ms sleep limits the loop to at most about 100 redraws a second.
	            PABCSystem.PABCSystem.Sleep(10);
	            // In the F1 test, the help text appears while paused and disappears at the second
	            // F1, after which the loop continues.
	            if (ConstructorMap_implementation______.ConstructorMap_implementation______.pause) ConstructorMap_implementation______.ConstructorMap_implementation______.PauseGame();
	        }
	        
	        // Leaving through exitConstructor writes nothing, so the file on disk stays as it was.
	        if (!ConstructorMap_implementation______.ConstructorMap_implementation______.exitConstructor)
	        {
	            // mapName is passed by ref but only read here, as the path of the file to
	            // overwrite.
	            PABCSystem.PABCSystem.Assign(ConstructorMap_implementation______.ConstructorMap_implementation______.FileMap, mapName);
	            // Rewrite empties the file, so the saved map holds exactly nextNT tiles in array
	            // order.
	            PABCSystem.PABCSystem.Rewrite(ConstructorMap_implementation______.ConstructorMap_implementation______.FileMap);
	            // nextNT is read again after the loop, so tiles placed or removed during editing
	            // are counted.
	            int n = ConstructorMap_implementation______.ConstructorMap_implementation______.nextNT;
	            // Each entry is written as one record. The names were clipped to 70 characters,
	            // the same 70 used when the play tests build a file of TileEntry records.
	            for (int i = 1;i <= n;i++)
	                PABCSystem.PABCSystem.Write(ConstructorMap_implementation______.ConstructorMap_implementation______.FileMap, new object[] { ConstructorMap_implementation______.ConstructorMap_implementation______.Tiles.NullBasedArray[i - 1] });
	            // Closing the file ends the write; CreateMap then returns to its caller.
	            PABCSystem.PABCSystem.Close(ConstructorMap_implementation______.ConstructorMap_implementation______.FileMap);
	        }
	    }
}

/// <summary>
/// An empty marker attribute with no fields, applied as [MapBuilderModule] to the editor class
/// above.
/// </summary>
public class MapBuilderModuleAttribute : System.Attribute
{
    public MapBuilderModuleAttribute()
    {
    }
}

}
