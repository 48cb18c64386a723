/*
 * Runs one level. Start_Initialization hooks the key handlers and creates the player, so it has to
 * run before Play, which uses that player. Play then loads a map by name and loops frame by frame
 * until the player dies, passes the level or presses Escape. Each frame measures elapsed time,
 * centres the view on the player through offsetX, draws the background and the HUD, and hands
 * movement, collisions and world drawing to Animation in the logic class. Those handlers and
 * Animation set the static flags here that end the loop, and the pause flag sends the loop into
 * PauseGame.
 */
using System;
using System.Windows.Forms;
using GraphABC;
using PAWN;
using LoadMap;
using LoadTextures;

namespace PlayGame
{
    [ScreenMarker]
    public class PlayGame
    {
        /// <summary>
        /// Created in Start_Initialization and kept across Play calls; Play resets only its
        /// position, not its lives or mushroom count.
        /// </summary>
        public static PAWN.PlayerObj player;
        /// <summary>
        /// Index of the last filled slot in LoadMap.bonusOBJ; -1 means none, because loops run from
        /// 0 up to it inclusive.
        /// </summary>
        public static int lengthBonus;
        /// <summary>
        /// offsetX is the camera shift subtracted from world x when drawing; startX/startY are the
        /// respawn point ForDead returns the player to, which the E key can move to a checkpoint
        /// tile.
        /// </summary>
        public static int offsetX, startX, startY;
        /// <summary>
        /// time is the frame's elapsed milliseconds divided by 60 and is passed to every update as
        /// the step; LastTimestamp holds the previous frame's clock; zTime adds up time to pick
        /// sprite frames.
        /// </summary>
        public static double zTime, time, LastTimestamp;
        public static GraphABC.Picture playANDpause; // Картинка паузы
        public static GraphABC.Picture pointMushroom; // Счетчик грибов
        public static GraphABC.Picture test; // Временный квадрат для захвата объектов
        public static GraphABC.Picture background; // Фон
        public static bool exitGame; // Выйти
        public static bool pause; // Пауза
        public static bool dead; // Смерть
        public static bool passed; // Прошел уровень
        public static bool twoJump; // Двойной прыжок 
        public static bool FacingRight;// Для анимации прыжка(Лево право)
        /// <summary>
        /// 'w' while A or D is held, 's' at rest.
        /// </summary>
        public static char MoveState;// Для анимации бега (Wight\Stay)
        /// <summary>
        /// Index into mapInteraction found by the E key; 255 means the player is on no tile.
        /// </summary>
        public static byte whatTile;
        /// <summary>
        /// Runs at every Play from the menu. The key handlers are taken off before they are added, so
        /// each key press runs them once however often this is called.
        /// </summary>
        public static void Start_Initialization()
        {
            // Загрузка данных которые нужны только один раз
            GraphABC.GraphABC.OnKeyDown -= PlayGame_implementation______.PlayGame_implementation______.keydown;
            GraphABC.GraphABC.OnKeyDown += PlayGame_implementation______.PlayGame_implementation______.keydown;
            GraphABC.GraphABC.OnKeyUp -= PlayGame_implementation______.PlayGame_implementation______.keyup;
            GraphABC.GraphABC.OnKeyUp += PlayGame_implementation______.PlayGame_implementation______.keyup;
            // Создание объекта-игрока
            startX = 100; startY = 600;
            dead = false;
            MoveState = 's';
            background = new Picture("Data\\GameFiles\\Level 1\\background.png");
            // Made 500 pixels above startY, but Play moves it to the start point before the first
            // frame.
            player = new PlayerObj("player", startX, startY - 500, 30, 70);
            pointMushroom = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\TileMushroom1.png");
        }
        /// <summary>
        /// Returns true only when the level is passed; a death or Escape gives false.
        /// </summary>
        public static bool Play(ref string mapName)
        {
            passed = false; pause = false; exitGame = false;
            // Resets the respawn point, which a checkpoint may have moved in the previous run.
            startX = 100; startY = 600;
            LoadMap.LoadMap.OpenMap(ref mapName);
            player.x = startX;
            player.y = startY;
            // Empties the bonus list for the new map.
            lengthBonus = -1;
            // Анимация задника
            time = PABCSystem.PABCSystem.Milliseconds() - LastTimestamp; // Сколько прошло секунд с прошлой "прорисовки"
            LastTimestamp = PABCSystem.PABCSystem.Milliseconds();
            time /= 60;
            //---------------- Для меняющихся спрайтов
            GraphABC.Picture frame; // Для обыгрывания меню
            GraphABC.Picture life = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\life.png");
            frame = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\frame.png");
            GraphABC.Picture line = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\f1.png");
            playANDpause = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\play.png");
            //----------------
            while ((dead == false) && (passed == false) && (exitGame == false))
            {
                if (player.onGround) // Для возможности двойного прыжка
                    twoJump = true;
                // Анимация задника
                time = PABCSystem.PABCSystem.Milliseconds() - LastTimestamp; // Сколько прошло секунд с прошлой "прорисовки"
                LastTimestamp = PABCSystem.PABCSystem.Milliseconds();
                time /= 60;
                // Для смещения окна игры
                offsetX = PABCSystem.PABCSystem.Round(player.x - GraphABC.GraphABC.Window().Width / 2.0);
                // Two copies of the background, 6400 pixels apart, cover the scrolling level.
                background.Draw(-600 - offsetX, 0);
                background.Draw(5800 - offsetX, 0);
                int length = player.life;
                for (int i = 1; i <= length; i++)
                {
                    life.Draw(40 * i - 5, 55, 40, 40);
                }
                // Below four mushrooms one icon is drawn; from four up, four icons are stacked 5
                // pixels apart, then the count is printed beside them.
                if (player.pointM < 4) // Счетчик грибов
                    pointMushroom.Draw(20, 1, 35, 35);
                else
                {
                    for (int i = 1; i <= 4; i++)
                    {
                        pointMushroom.Draw(20 + 5 * i, 2, 30, 30);
                    }
                }
                GraphABC.GraphABC.SetFontSize(20);
                GraphABC.GraphABC.TextOut(75, 2, player.pointM);
                frame.Draw(0, 0, 200, 100);
                line.Draw(220, 60, 200, 30);
                playANDpause.Draw(220, 5, 50, 50);
                PlayGame_implementation______.PlayGame_implementation______.Animation();
                player.ColForTake(ref LoadMap.LoadMap.bonusOBJ, MoveState, time);
                // Falling below y 1400 counts as a hit: a life is lost and the player respawns, or
                // dead is set on the last life.
                if ((player.y) > 1400)
                    PlayGame_implementation______.PlayGame_implementation______.ForDead();
                GraphABC.GraphABC.Redraw();
                // The short sleep paces the loop, while time still scales motion to the real
                // interval.
                PABCSystem.PABCSystem.Sleep(5);
                if (pause == true) // Вызов паузы игры
                    PauseGame();
            }
            if (dead == true)
                LoadTextures.LoadTextures.PlayingDeadSprite();
            if (passed == true)
                return true;
            else return false;
        }
        /// <summary>
        /// Reads Game.txt in two passes: it counts the lines, sizes the array, rewinds and reads
        /// them. Then it redraws the background, the pause icon and the text until the F1 handler
        /// clears pause, and finally restores the play icon.
        /// </summary>
        public static void PauseGame()
        {
            PABCSystem.Text f = default(PABCSystem.Text);
            PABCSystem.PABCSystem.TextFileInit(ref f);
            string[] m = null;
            byte length = 0;
            playANDpause.Load("Data\\GameFiles\\Level 1\\Tiles\\pause.png");// Спрайт, когда уже стоит пауза
            // Загрузка из файла для паузы
            PABCSystem.PABCSystem.Assign(f, "Data\\GameFiles\\Game.txt");
            PABCSystem.PABCSystem.Reset(f);
            while (!PABCSystem.PABCSystem.Eof(f))
            {
                PABCSystem.PABCSystem.Readln(f);
                length = (byte)(length + 1);
            }
            PABCSystem.PABCSystem.Reset(f);
            System.Array.Resize(ref m, length);
            for (int k = 0; k < length; k++)
            {
                // Empty strings stand in for any slot the second pass does not fill, so TextOut
                // never gets null.
                if (m[k] == null)
                    m[k] = "";
            }
            length = 0;
            while (!PABCSystem.PABCSystem.Eof(f))
            {
                PABCSystem.PABCSystem.Readln(f, ref m[length]);
                length = (byte)(length + 1);
            }
            PABCSystem.PABCSystem.Close(f);
            //---------
            while (pause == true)
            {
                background.Draw(-600 - offsetX, 0);
                playANDpause.Draw(220, 5, 50, 50);
                // The clock keeps advancing while paused, so after resuming, the game loop's first
                // time covers only the last paused frame and not the whole pause.
                time = PABCSystem.PABCSystem.Milliseconds() - LastTimestamp; // Сколько прошло секунд с прошлой "прорисовки"
                LastTimestamp = PABCSystem.PABCSystem.Milliseconds();
                time /= 60;
                for (int j = 0; j <= PABCSystem.PABCSystem.Length(m) - 1; j++)
                {
                    GraphABC.GraphABC.TextOut(20, 50 + j * 30, m[j]);
                }
                GraphABC.GraphABC.Redraw();
            }
            playANDpause.Load("Data\\GameFiles\\Level 1\\Tiles\\play.png"); // Грузим спрайт изначальный
        }
    }

    /// <summary>
    /// Marker attribute with no members, placed on PlayGame.
    /// </summary>
    public class ScreenMarkerAttribute : System.Attribute
    {
        public ScreenMarkerAttribute()
        {
        }
    }
}
