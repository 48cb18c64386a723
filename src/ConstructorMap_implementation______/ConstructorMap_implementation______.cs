/*
 * Runs a keyboard-driven level editor. starting_initialization resets the cursor state, hooks
 * keydown to key presses, and loads the tile catalogue into allTile along with one Picture per
 * entry into TilePicture. keydown edits the shared static state: it picks a tile within one of
 * three rows whose index ranges live in tP_path, places it into the next slot of Tiles with Space,
 * nudges it with WASD while addT is set, and commits its target point with a second Space.
 * DrawChoiseLine renders the current row and a direction line, and PauseGame shows a text file's
 * lines while pause stays set.
 */
using System;
using System.Drawing;
using PABCSystem;
using GraphABC;

namespace ConstructorMap_implementation______
{
    [MapEditorAttribute]
	public partial class ConstructorMap_implementation______
	{
		//Редактор уровней
		public static Picture[] TilePicture;
		/// <summary>
		/// Tile catalogue filled by ReadListName. chTile and each placed tile's forDraw are indexes
		/// into it, and TilePicture is resized to the same length.
		/// </summary>
		public static ConstructorMap.TileEntry[] allTile;
		public static Picture background;
		//Открытие файла
		public static PABCSystem.TypedFile FileMap;
		/// <summary>
		/// Handed to TypedFileInit in the static constructor to set up FileMap; it holds the single
		/// value 70.
		/// </summary>
		public static int[] FileLayoutCodes;
		public static int[] TileLayoutCodes;
		public static bool exitConstructor;
		//Пауза
		public static bool pause;
		
		/// <summary>
		/// Slots for placed tiles, always addressed as nextNT - 1 for the tile being edited.
		/// </summary>
		public static MapArray Tiles;
		public static BeginEndMatrixArray tP_path;
		/// <summary>
		/// nextLine is the selected row, 1 to 3, read from tP_path at nextLine-1. nextNT counts
		/// used slots in Tiles. chTile is the catalogue index of the highlighted tile and is kept
		/// inside the current row's first..last range.
		/// </summary>
		public static int nextLine, nextNT, chTile;
		/// <summary>
		/// On the commit of a state-2 tile, this selects whether toPoint offsets toX (true) or toY
		/// (false); Z flips it.
		/// </summary>
		public static bool isVertical;
		/// <summary>
		/// doMap stays true until Enter. addT is true between the Space that places a tile and the
		/// Space that commits it, and it switches WASD from choosing tiles to moving the placed
		/// one.
		/// </summary>
		public static bool doMap, addT;
		/// <summary>
		/// Horizontal scroll subtracted when drawing direction lines; Left and Right change it in
		/// steps of 50.
		/// </summary>
		public static int offsetX;
		/// <summary>
		/// Distance added to the target point on commit. R and F change it by 12.5, and the commit
		/// resets it to 0.
		/// </summary>
		public static double toPoint;
		//Начальные установки
		public static void starting_initialization()
		{
			exitConstructor = false;
			GraphABC.GraphABC.SetFontSize(20);
			nextLine = 1;
			// Three rows of catalogue indices: 0-28, 29-52 and 53-57.
			tP_path.NullBasedArray[0].first = 0;
			tP_path.NullBasedArray[0].last = 28;
			tP_path.NullBasedArray[1].first = 29;
			tP_path.NullBasedArray[1].last = 52;
			tP_path.NullBasedArray[2].first = 53;
			tP_path.NullBasedArray[2].last = 57;
			doMap = true;
			addT = false;
			// Starting at 8 means the first Space fills slot index 8 and leaves slots 0-7 as they
			// are.
			nextNT = 8;
			chTile = 0;
			// Removing before adding keeps a repeated call from registering keydown twice.
			GraphABC.GraphABC.OnKeyDown -= keydown;
			GraphABC.GraphABC.OnKeyDown += keydown;
			// Must run before the Resize and the picture loop, which both rely on allTile being
			// filled.
			ReadListName();
			Array.Resize(ref TilePicture, allTile.Length);
			GraphABC.GraphABC.SetPenWidth(4);
			//TilePicture - все создаются через цикл исходя из allTile.name
			background = new Picture("Data\\GameFiles\\Level 1\\background.png");
			// Loads pictures for indices 0-57, the span of the three rows, so the catalogue must
			// hold at least 58 entries.
			for(var i = 0; i <= 57; i++)
				TilePicture[i] = new Picture(allTile[i].name);
		}
		//Обработка нажатий клавиши
		public static void keydown(int key)
		{
			switch(key)
			{
				// Escape only sets a flag that the caller's loop checks.
				case (int)System.Windows.Forms.Keys.Escape:
					exitConstructor = true;
					break;
				// F1 toggles pause, which keeps PauseGame looping until F1 is pressed again.
				case (int)System.Windows.Forms.Keys.F1:
					if(pause)
						pause = false;
					else
						pause = true;
					break;
				case (int)System.Windows.Forms.Keys.Z:
					// Z flips isVertical only while the current slot holds a state-2 tile.
					if(Tiles.NullBasedArray[nextNT - 1].state == 2)
					if(isVertical)
						isVertical = false;
					else
						isVertical = true;
					break;
				case (int)System.Windows.Forms.Keys.R:
					// R and F change toPoint only when row 3 is selected and the current slot's
					// tile is not state 3.
					if(nextLine == 3 && Tiles.NullBasedArray[nextNT - 1].state != 3)
						toPoint += 12.5;
					break;
				case (int)System.Windows.Forms.Keys.F:
					if(nextLine == 3 && Tiles.NullBasedArray[nextNT - 1].state != 3)
						toPoint += -12.5;
					break;
				case (int)System.Windows.Forms.Keys.Left:
					offsetX -= 50;
					break;
				case (int)System.Windows.Forms.Keys.Right:
					offsetX += 50;
					break;
				// Backspace steps back one slot. The guard stops nextNT at 1, so the other cases'
				// nextNT-1 stays a slot.
				case (int)System.Windows.Forms.Keys.Back:
					if(nextNT > 1)
						nextNT -= 1;
					break;
				case (int)System.Windows.Forms.Keys.D:
					// Without a placed tile, D moves the highlight right and wraps from the row's
					// last index to its first. For example, in row 2, chTile 52 becomes 29. With a
					// placed tile, D moves that tile 25 to the right.
					if(addT == false)
					{
						chTile += 1;
						if(chTile > tP_path.NullBasedArray[nextLine-1].last)
							chTile = tP_path.NullBasedArray[nextLine-1].first;
					}
					else
						Tiles.NullBasedArray[nextNT - 1].x += 25;
					break;
				case (int)System.Windows.Forms.Keys.A:
					if(addT == false)
					{
						chTile -= 1;
						if(chTile < tP_path.NullBasedArray[nextLine-1].first)
							chTile = tP_path.NullBasedArray[nextLine-1].last;
					}
					else
						Tiles.NullBasedArray[nextNT - 1].x -= 25;
					break;
				case (int)System.Windows.Forms.Keys.W:
					// W cycles rows 1→2→3→1 and S cycles the other way, each resetting chTile to
					// the new row's first index. While addT is set, they move the tile 25 up or
					// down instead.
					if(addT == false)
					{
						if(nextLine <= 2)
							nextLine += 1;
						else
							nextLine = 1;
						chTile = tP_path.NullBasedArray[nextLine-1].first;
					}
					else
						Tiles.NullBasedArray[nextNT - 1].y -= 25;
					break;
				case (int)System.Windows.Forms.Keys.S:
					if(addT == false)
					{
						if(nextLine > 1)
							nextLine -= 1;
						else
							nextLine = 3;
						chTile = tP_path.NullBasedArray[nextLine - 1].first;
					}
					else
						Tiles.NullBasedArray[nextNT - 1].y += 25;
					break;
				case (int)System.Windows.Forms.Keys.Space:
					if(addT == false)
					{
						// The cap stops nextNT at 1500, so once it is reached, Space overwrites
						// slot 1499 instead of advancing.
						if(nextNT < 1500)
							nextNT += 1;
						// Copies the chosen catalogue entry into the new slot, with the name
						// passed through ClipShortString. forDraw keeps the catalogue index so the
						// tile's picture can be found.
						Tiles.NullBasedArray[nextNT - 1].name = PABCSystem.PABCSystem.ClipShortString(allTile[chTile].name, 70);
						Tiles.NullBasedArray[nextNT - 1].state = allTile[chTile].state;
						Tiles.NullBasedArray[nextNT - 1].w = allTile[chTile].w;
						Tiles.NullBasedArray[nextNT - 1].h = allTile[chTile].h;
						Tiles.NullBasedArray[nextNT - 1].forDraw = chTile;
						// The new tile starts flush to the right of the previous slot's tile at
						// the same y. For example, a previous x of 100 with w 50 gives x 150.
						if(nextNT > 1)
						{
							Tiles.NullBasedArray[nextNT - 1].x = Tiles.NullBasedArray[(nextNT - 1) - 1].x + Tiles.NullBasedArray[(nextNT - 1) - 1].w;
							Tiles.NullBasedArray[nextNT - 1].y = Tiles.NullBasedArray[(nextNT - 1) - 1].y;
						}
						addT = true;
					}
					else
					{
						// The second Space sets the target point by state. State 2 gives toX = x +
						// toPoint - w if vertical, otherwise toY = y + toPoint + h. State 3
						// targets 50 above, state 4 uses the vertical state-2 formula, state 0
						// targets 30 to the right, and any other state targets its own position.
						// For example, x 200, w 50 and toPoint 100 give toX 250.
						if(Tiles.NullBasedArray[nextNT - 1].state == 2)
						{
							if(isVertical == true)
							{
								Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x + toPoint - Tiles.NullBasedArray[nextNT - 1].w;
								Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y;
							}
							else
							{
								Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x;
								Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y + toPoint + Tiles.NullBasedArray[nextNT - 1].h;
							}
						}
						else
						{
							if(Tiles.NullBasedArray[nextNT - 1].state == 3)
							{
								Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x;
								Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y - 50;
							}
							else
							{
								if(Tiles.NullBasedArray[nextNT - 1].state == 4)
								{
									Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x + toPoint - Tiles.NullBasedArray[nextNT - 1].w;
									Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y;
								}
								else
								{
									if(Tiles.NullBasedArray[nextNT - 1].state == 0)
									{
										Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x + 30;
										Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y;
									}
									else
									{
										Tiles.NullBasedArray[nextNT - 1].toX = Tiles.NullBasedArray[nextNT - 1].x;
										Tiles.NullBasedArray[nextNT - 1].toY = Tiles.NullBasedArray[nextNT - 1].y;
									}
								}
							}
						}
						// Clearing toPoint and addT readies the next placement.
						toPoint = 0;
						addT = false;
					}
					break;
				case (int)System.Windows.Forms.Keys.Enter:
					doMap = false;
					break;
			}
		}
		//Чтение из файла 
		public static void ReadListName()
		{
			var FileTemp = default(PABCSystem.TypedFile);
			// Two passes over the same file: the first only counts records so allTile can be
			// sized, and the second reads them in.
			PABCSystem.PABCSystem.TypedFileInit(ref FileTemp, typeof(ConstructorMap.TileEntry), 71, new [] {70});
			var TempMap = new ConstructorMap.TileEntry();
			var countValue = 0;
			PABCSystem.PABCSystem.Assign(FileTemp, "LoadFile\\PathPicture");
			PABCSystem.PABCSystem.Reset(FileTemp);
			while(PABCSystem.PABCSystem.Eof(FileTemp) == false)
			{
				TempMap = (ConstructorMap.TileEntry)PABCSystem.PABCSystem.TypedFileRead(FileTemp);
				countValue += 1;
			}
			PABCSystem.PABCSystem.Close(FileTemp);
			// Reset after Close reopens the file from its start for the second pass.
			PABCSystem.PABCSystem.Reset(FileTemp);
			var oldLength = allTile == null ? 0 : allTile.Length;
			Array.Resize(ref allTile, countValue);
			// Only slots beyond the old length get fresh entries; the second pass then assigns
			// each slot in order.
			for(var i = oldLength; i < countValue; i++)
				allTile[i] = new ConstructorMap.TileEntry();
			countValue = 0;
			while(PABCSystem.PABCSystem.Eof(FileTemp) == false)
			{
				allTile[countValue] = (ConstructorMap.TileEntry)PABCSystem.PABCSystem.TypedFileRead(FileTemp);
				countValue += 1;
			}
			PABCSystem.PABCSystem.Close(FileTemp);
		}
		//Отрисовка
		public static void DrawChoiseLine(ref ConstructorMap.begin_and_end_matrix currentLine)
		{
			//Отрисовка панели с плитками
			for(var i = currentLine.first; i <= currentLine.last; i++)
			{
				// Tiles are drawn 45 apart starting at x 45. For row 2 (first index 29), index 31
				// sits at (31+1-29)*45 = 135. Its frame is blue if it is chTile and gold
				// otherwise.
				TilePicture[i].Draw((i + 1 - currentLine.first) * 45, 20, 30, 30);
				if(chTile == i)
					GraphABC.GraphABC.SetPenColor(System.Drawing.Color.Blue);
				else
					GraphABC.GraphABC.SetPenColor(System.Drawing.Color.Gold);
				GraphABC.GraphABC.DrawRectangle((i + 1 - currentLine.first) * 45 - 6, 15, (i + 1 - currentLine.first) * 45 + 36, 56);
			}
			//Напарвление передвижений для платформ
			if(addT == true && Tiles.NullBasedArray[nextNT - 1].state == 2)
			{
				if(isVertical == true)
					GraphABC.GraphABC.Line(PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x - offsetX), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x + toPoint)  - offsetX, PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y));
				else
					GraphABC.GraphABC.Line(PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x - offsetX), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x)  - offsetX, PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y + 40 + toPoint));
			}
			//Направление шипов
			if(addT == true && Tiles.NullBasedArray[nextNT - 1].state == 4)
			{
				// Drawing a state-4 tile also sets isVertical to true, and it stays true for later
				// placements.
				isVertical = true;
				GraphABC.GraphABC.Line(PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x - offsetX), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y), PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].x + toPoint) - offsetX, PABCSystem.PABCSystem.Round(Tiles.NullBasedArray[nextNT - 1].y));
			}
		}
		//Пауза
		public static void PauseGame()
		{
			var TempFile = default(PABCSystem.Text);
			PABCSystem.PABCSystem.TextFileInit(ref TempFile);
			string[] str = null;
			// The counter is a byte, so it holds 0 to 255.
			byte AllStr = 0;
			PABCSystem.PABCSystem.Assign(TempFile, "Data\\GameFiles\\Redactor.txt");
			PABCSystem.PABCSystem.Reset(TempFile);
			// Uses the same count-then-read pattern as ReadListName: the first pass sizes str and
			// the second fills it.
			while(PABCSystem.PABCSystem.Eof(TempFile) == false)
			{
				PABCSystem.PABCSystem.Readln(TempFile);
				AllStr += 1;
			}
			PABCSystem.PABCSystem.Reset(TempFile);
			var oldLength = str == null ? 0 : str.Length;
			Array.Resize(ref str, AllStr);
			for(var i = oldLength; i < AllStr; i++)
				if(str[i] == null || str[i] == "")
					str[i] = "";
			AllStr = 0;
			while(PABCSystem.PABCSystem.Eof(TempFile) == false)
			{
				PABCSystem.PABCSystem.Readln(TempFile, ref str[AllStr]);
				AllStr += 1;
			}
			PABCSystem.PABCSystem.Close(TempFile);
			// Redraws the lines over and over until keydown clears pause with F1.
			while(pause)
			{
				var max = str.Length - 1;
				for(var i = 0; i <= max; i++)
					GraphABC.GraphABC.TextOut(20, 50 + i * 30, str[i]);
				GraphABC.GraphABC.Redraw();
			}
		}
		
		public static void InvokeModuleInit()
		{
		}
		
		/// <summary>
		/// Runs before the class is first used: it creates tP_path and Tiles if absent and sets up
		/// FileMap's record layout.
		/// </summary>
		static ConstructorMap_implementation______()
		{
			if(tP_path == null)
				tP_path = new BeginEndMatrixArray();
			if(Tiles == null)
				Tiles = new MapArray();
			Array.Resize(ref FileLayoutCodes, 1);
			FileLayoutCodes[0] = 70;
			PABCSystem.PABCSystem.TypedFileInit(ref FileMap, typeof(ConstructorMap.TileEntry), 71, FileLayoutCodes);
		}
	}
	public class MapEditorAttribute: System.Attribute {}
}
