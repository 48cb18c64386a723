/*
 * Runs the game's menu front end: Main prepares the runtime modules and the five map paths, then
 * RunMainMenu redraws the menu in a loop until the exit button is clicked. All screens share
 * static state. The mouse handlers write the pointer position and the button flag, and every
 * screen loop reads them each frame to hit-test its buttons. Choosing Play runs ChoiseMap, then
 * ChoisePlayer, then loads the sprites and plays maps in order. Choosing the editor runs ChoiseMap
 * and opens the chosen map for editing.
 */
using ConstructorMap;
using GraphABC;
using LoadTextures;
using LoadMap;
using PlayGame;
using System;
using System.Windows.Forms;
using static PABCSystem.PABCSystem;

namespace Game
{
	/// <summary>
	/// An empty marker attribute; the only use shown is on the Game class.
	/// </summary>
	public class MarkAttribute : Attribute
	{
	}

	[Mark]
	public partial class Game
	{
		public static Picture background;
		public static Picture playIcon;
		public static Picture editorIcon;
		public static Picture settingsIcon;
		public static Picture exitsIcon;
		public static Picture cursorIcon;
		/// <summary>
		/// Pointer position stored 10 pixels up and to the left of the real pointer by MouseMove;
		/// both the custom cursor image and every button hit-test use these shifted values.
		/// </summary>
		public static int mouseX;
		public static int mouseY;
		/// <summary>
		/// 1 while a mouse button is held, 0 after release; screens read this as a click each
		/// frame, so ChoiseMap and ChoisePlayer wait for the click that opened them to be released.
		/// </summary>
		public static int clickMouse;
		public static int resolutionX;
		public static int resolutionY;
		public static int menuIconX;
		public static int menuIconY;
		public static bool nextDo;
		public static bool gameDo;
		/// <summary>
		/// Map number from 1 to 5 set by ChoiseMap; it is reduced by one to index mapName, and the
		/// play loop advances it past the chosen map.
		/// </summary>
		public static byte namePointer;
		/// <summary>
		/// Set to "dog" or "cat" by ChoisePlayer and passed to LoadTextures.DogOrCat before play
		/// starts.
		/// </summary>
		public static string ChPlayer;
		public static bool initialized;
		public static MapNameArray mapName;

		/// <summary>
		/// Initialization has to run before the menu opens, because the menu needs the runtime
		/// modules and the filled mapName entries.
		/// </summary>
		public static void Main()
		{
			InitializeRuntime();
			LoadMapNames();
			RunMainMenu();
		}

		public static void MouseDown(int x, int y, int mb)
		{
			clickMouse = 1;
		}

		public static void MouseUp(int x, int y, int mb)
		{
			clickMouse = 0;
		}

		public static void MouseMove(int x, int y, int mb)
		{
			// Hides the system pointer on every move so that only the drawn cursorIcon is visible.
			System.Windows.Forms.Cursor.Hide();
			mouseX = x - 10;
			mouseY = y - 10;
		}

		/// <summary>
		/// Shows a screen with only a back button and loops until that button is clicked; it
		/// returns nothing.
		/// </summary>
		public static void SettingsGame()
		{
			bool exitgame = true;
			background = new Picture(@"Data\MainWindow\MainBG.png");
			Picture backMenu = new Picture(@"Data\MainWindow\back.png");
			while (exitgame)
			{
				background.Draw(0, 0);
				backMenu.Draw(resolutionX - 150, resolutionY - 150);
				cursorIcon.Draw(mouseX, mouseY);
				if (mouseX > resolutionX - 150 && mouseX < resolutionX - 30 && mouseY > resolutionY - 150 && mouseY < resolutionY - 52)
				{
					// While the pointer hovers over the button, the background and the highlighted
					// back image are created again on each frame.
					background = new Picture(@"Data\MainWindow\MainBG.png");
					backMenu = new Picture(@"Data\MainWindow\backCh.png");
					if (clickMouse == 1) exitgame = false;
				}
				else backMenu = new Picture(@"Data\MainWindow\back.png");
				GraphABC.GraphABC.Redraw();
			}
		}

		/// <summary>
		/// Returns true only when a character is clicked; clicking back returns false and leaves
		/// ChPlayer unchanged.
		/// </summary>
		public static bool ChoisePlayer()
		{
			bool exitignore = false;
			bool exitgame = true;
			Picture backMenu = new Picture(@"Data\MainWindow\back.png");
			Picture Djet = new Picture(@"Data\MainWindow\Djet.png");
			Picture TOY = new Picture(@"Data\MainWindow\Toy.png");
			Picture DjetPlayer = new Picture(@"Data\Players\dog\Run (7).png");
			Picture ToyPlayer = new Picture(@"Data\Players\cat\Run (7).png");
			while (clickMouse == 1) PABCSystem.PABCSystem.Sleep(10);
			while (exitgame)
			{
				background.Draw(0, 0);
				backMenu.Draw(menuIconX + 650, menuIconY + 500);
				DjetPlayer.Draw(menuIconX - 450, menuIconY - 50);
				Djet.Draw(menuIconX - 360, menuIconY + 400);
				ToyPlayer.Draw(menuIconX + 200, menuIconY - 50);
				TOY.Draw(menuIconX + 350, menuIconY + 400);
				// Hit boxes use strict comparisons, so a pointer exactly on an edge does not count
				// as inside.
				if (mouseX > menuIconX - 360 && mouseX < menuIconX && mouseY > menuIconY + 400 && mouseY < menuIconY + 533)
				{
					Djet.Load(@"Data\MainWindow\DjetCh.png");
					if (clickMouse == 1) { exitgame = false; exitignore = true; ChPlayer = "dog"; }
				}
				else Djet.Load(@"Data\MainWindow\Djet.png");
				if (mouseX > menuIconX + 350 && mouseX < menuIconX + 630 && mouseY > menuIconY + 400 && mouseY < menuIconY + 502)
				{
					TOY.Load(@"Data\MainWindow\ToyCh.png");
					if (clickMouse == 1) { exitgame = false; exitignore = true; ChPlayer = "cat"; }
				}
				else TOY.Load(@"Data\MainWindow\Toy.png");
				if (mouseX > menuIconX + 650 && mouseX < menuIconX + 802 && mouseY > menuIconY + 500 && mouseY < menuIconY + 620)
				{
					background = new Picture(@"Data\MainWindow\MainBG.png");
					backMenu.Load(@"Data\MainWindow\backCh.png");
					if (clickMouse == 1) { exitgame = false; exitignore = false; }
				}
				else backMenu.Load(@"Data\MainWindow\back.png");
				cursorIcon.Draw(mouseX, mouseY);
				GraphABC.GraphABC.Redraw();
			}
			return exitignore;
		}

		/// <summary>
		/// Returns true and sets namePointer to 1 through 5 when a map tile is clicked; clicking
		/// back returns false and leaves namePointer as it was.
		/// </summary>
		public static bool ChoiseMap()
		{
			bool exitignore = false;
			bool exitgame = true;
			Picture backMenu = new Picture(@"Data\MainWindow\back.png");
			Picture Map1 = new Picture(@"Data\MainWindow\PictureMapList\M1.png");
			Picture Map2 = new Picture(@"Data\MainWindow\PictureMapList\M2.png");
			Picture Map3 = new Picture(@"Data\MainWindow\PictureMapList\M3.png");
			Picture Map4 = new Picture(@"Data\MainWindow\PictureMapList\M4.png");
			Picture Map5 = new Picture(@"Data\MainWindow\PictureMapList\M5.png");
			// The wait lets the click that opened this screen pass before the loop starts reading
			// clickMouse.
			while (clickMouse == 1) PABCSystem.PABCSystem.Sleep(10);
			while (exitgame)
			{
				background.Draw(0, 0);
				Map1.Draw(menuIconX - 40, menuIconY);
				Map2.Draw(menuIconX, menuIconY + 118);
				Map3.Draw(menuIconX + 40, menuIconY + 227);
				Map4.Draw(menuIconX, menuIconY + 339);
				Map5.Draw(menuIconX - 40, menuIconY + 461);
				backMenu.Draw(menuIconX + 650, menuIconY + 500);
				cursorIcon.Draw(mouseX, mouseY);
				if (mouseX > menuIconX - 40 && mouseX < menuIconX + 370 && mouseY > menuIconY && mouseY < menuIconY + 108)
				{
					Map1.Load(@"Data\MainWindow\PictureMapList\M1Ch.png");
					if (clickMouse == 1) { namePointer = 1; exitgame = false; exitignore = true; }
				}
				else Map1.Load(@"Data\MainWindow\PictureMapList\M1.png");
				if (mouseX > menuIconX && mouseX < menuIconX + 327 && mouseY > menuIconY + 118 && mouseY < menuIconY + 217)
				{
					Map2.Load(@"Data\MainWindow\PictureMapList\M2Ch.png");
					if (clickMouse == 1) { namePointer = 2; exitgame = false; exitignore = true; }
				}
				else Map2.Load(@"Data\MainWindow\PictureMapList\M2.png");
				if (mouseX > menuIconX + 40 && mouseX < menuIconX + 295 && mouseY > menuIconY + 227 && mouseY < menuIconY + 339)
				{
					Map3.Load(@"Data\MainWindow\PictureMapList\M3Ch.png");
					if (clickMouse == 1) { namePointer = 3; exitgame = false; exitignore = true; }
				}
				else Map3.Load(@"Data\MainWindow\PictureMapList\M3.png");
				if (mouseX > menuIconX && mouseX < menuIconX + 304 && mouseY > menuIconY + 349 && mouseY < menuIconY + 471)
				{
					Map4.Load(@"Data\MainWindow\PictureMapList\M4Ch.png");
					if (clickMouse == 1) { namePointer = 4; exitgame = false; exitignore = true; }
				}
				else Map4.Load(@"Data\MainWindow\PictureMapList\M4.png");
				if (mouseX > menuIconX - 40 && mouseX < menuIconX + 462 && mouseY > menuIconY + 481 && mouseY < menuIconY + 635)
				{
					Map5.Load(@"Data\MainWindow\PictureMapList\M5Ch.png");
					if (clickMouse == 1) { namePointer = 5; exitgame = false; exitignore = true; }
				}
				else Map5.Load(@"Data\MainWindow\PictureMapList\M5.png");
				if (mouseX > menuIconX + 650 && mouseX < menuIconX + 802 && mouseY > menuIconY + 500 && mouseY < menuIconY + 620)
				{
					background = new Picture(@"Data\MainWindow\MainBG.png");
					backMenu.Load(@"Data\MainWindow\backCh.png");
					if (clickMouse == 1) { exitgame = false; exitignore = false; }
				}
				else backMenu.Load(@"Data\MainWindow\back.png");
				GraphABC.GraphABC.Redraw();
			}
			return exitignore;
		}

		/// <summary>
		/// The menu sets the window to 1366x768, so menuIconX is Round(491.76) = 492 and menuIconY
		/// is Round(76.8) = 77, and all button positions are offsets from these values.
		/// </summary>
		public static void RunMainMenu()
		{
			nextDo = false;
			gameDo = false;
			resolutionX = 1366;
			resolutionY = 768;
			menuIconX = Round(resolutionX * 0.36);
			menuIconY = Round(resolutionY * 0.1);
			GraphABC.GraphABC.Window().Caption = "My Game";
			GraphABC.GraphABC.Window().Left = 0;
			GraphABC.GraphABC.Window().Top = 0;
			GraphABC.GraphABC.Window().IsFixedSize = true;
			GraphABC.GraphABC.SetWindowSize(resolutionX, resolutionY);
			// Drawing is locked, so nothing appears until each frame calls Redraw; every loop here
			// draws its frame first and calls Redraw at the end.
			GraphABC.GraphABC.LockDrawing();
			namePointer = 0;

			// Registers the handlers that keep mouseX, mouseY and clickMouse current for every
			// screen loop.
			GraphABC.GraphABC.OnMouseDown = MouseDown;
			GraphABC.GraphABC.OnMouseMove = MouseMove;
			GraphABC.GraphABC.OnMouseUp = MouseUp;

			background = new Picture(@"Data\MainWindow\MainBG.png");
			playIcon = new Picture(@"Data\MainWindow\play.png");
			editorIcon = new Picture(@"Data\MainWindow\editor.png");
			settingsIcon = new Picture(@"Data\MainWindow\settings.png");
			exitsIcon = new Picture(@"Data\MainWindow\exit.png");
			cursorIcon = new Picture(@"Data\MainWindow\cursor.png");

			do {
				background.Draw(0, 0);
				playIcon.Draw(menuIconX, menuIconY);
				editorIcon.Draw(menuIconX - 40, menuIconY + 124);
				settingsIcon.Draw(menuIconX - 50, menuIconY + 236);
				exitsIcon.Draw(menuIconX - 10, menuIconY + 360);
				cursorIcon.Draw(mouseX, mouseY);
				if (mouseX > menuIconX && mouseX < menuIconX + 334 && mouseY > menuIconY && mouseY < menuIconY + 114)
				{
					playIcon = new Picture("Data\\MainWindow\\playCh.png");
					if (clickMouse == 1) {
						// Each step runs only if the one before it returned true, so clicking back
						// on either chooser returns to this menu.
						nextDo = ChoiseMap();
						if (nextDo) nextDo = ChoisePlayer();
						if (nextDo) { LoadTextures.LoadTextures.DogOrCat(ref ChPlayer); }
						if (nextDo)
						{
							PlayGame.PlayGame.Start_Initialization();
							// Plays maps in order starting with the chosen one while Play returns
							// true. For example, choosing map 3 plays mapName entry 2, then moves
							// on to 4 and 5; after map 5, namePointer becomes 6 and the loop ends.
							while (nextDo == true && namePointer <= 5)
							{
								// Passes the mapName array element itself by reference, not a
								// local copy.
								nextDo = PlayGame.PlayGame.Play(ref mapName.NullBasedArray[namePointer - 1]); namePointer++;
							}
						}
					}
				}
				else playIcon = new Picture("Data\\MainWindow\\play.png");
				if (mouseX > menuIconX - 40 && mouseX < menuIconX + 392 && mouseY > menuIconY + 124 && mouseY < menuIconY + 225)
				{
					editorIcon = new Picture("Data\\MainWindow\\editorCh.png");
					if (clickMouse == 1)
					{
						nextDo = ChoiseMap();
						// Opens the editor only after a map has been chosen, using the map path at
						// namePointer - 1.
						if (nextDo) ConstructorMap.ConstructorMap.CreateMap(ref mapName.NullBasedArray[namePointer - 1]);
					}
				}
				else editorIcon = new Picture("Data\\MainWindow\\editor.png");
				if (mouseX > menuIconX - 50 && mouseX < menuIconX + 412 && mouseY > menuIconY + 236 && mouseY < menuIconY + 350)
				{
					settingsIcon = new Picture("Data\\MainWindow\\settingsCh.png");
					if (clickMouse == 1) SettingsGame();
				}
				else settingsIcon = new Picture("Data\\MainWindow\\settings.png");
				if (mouseX > menuIconX - 10 && mouseX < menuIconX + 356 && mouseY > menuIconY + 360 && mouseY < menuIconY + 465)
				{
					exitsIcon = new Picture("Data\\MainWindow\\exitCh.png");
					// Ending the do-while loop closes the window, which ends the program.
					if (clickMouse == 1) gameDo = true;
				}
				else exitsIcon = new Picture("Data\\MainWindow\\exit.png");
				GraphABC.GraphABC.Redraw();
			} while (gameDo == false);
			GraphABC.GraphABC.Window().Close();
		}

		/// <summary>
		/// The initialized flag is set before any module is set up, so later or nested calls do
		/// nothing.
		/// </summary>
		public static void InitializeRuntime()
		{
			if (!initialized)
			{
				initialized = true;
				
				PABCSystem.PABCSystem.IsConsoleApplication = false;
				// The locale settings are added before any module initializer runs; the modules
				// are then set up in the order listed.
				PABCSystem.PABCSystem.__CONFIG__.Add("locale", @"ru");
				PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", @"ru-RU");
				PABCSystem_implementation______.PABCSystem_implementation______.InvokeModuleInit();
				PABCExtensions_implementation______.PABCExtensions_implementation______.InvokeModuleInit();
				__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.InvokeModuleInit();
				GraphABCHelper_implementation______.GraphABCHelper_implementation______.InvokeModuleInit();
				GraphABC_implementation______.GraphABC_implementation______.InvokeModuleInit();
				LoadTextures_implementation______.LoadTextures_implementation______.ResizeSpriteArrays();
				PAWN_implementation______.PAWN_implementation______.InvokeModuleInit();
				ConstructorMap_implementation______.ConstructorMap_implementation______.InvokeModuleInit();
				LoadMap_implementation______.LoadMap_implementation______.InvokeModuleInit();
				PlayGame_implementation______.PlayGame_implementation______.InvokeModuleInit();
			}
		}

		/// <summary>
		/// Creates mapName only if it does not exist yet, then writes the relative map paths into
		/// slots 0 through 4, which namePointer 1 through 5 select.
		/// </summary>
		public static void LoadMapNames()
		{
			if (mapName == null) mapName = new MapNameArray();
			string[] names = mapName.NullBasedArray;
			names[0] = @"Maps\Map_1";
			names[1] = @"Maps\Map_2";
			names[2] = @"Maps\Map_3";
			names[3] = @"Maps\Map_4";
			names[4] = @"Maps\Map_5";
			// Clears the character choice so that ChoisePlayer sets it again.
			ChPlayer = "";
		}
	}
}

/// <summary>
/// Stores a count and a namespace name passed to its constructor; the constructor argument size
/// becomes count.
/// </summary>
public class NameInfoAttribute : Attribute
{
	public string NamespaceName;
	public int count;

	public NameInfoAttribute(int size, string ns)
	{
		this.count = size;
		this.NamespaceName = ns;
	}
}
