/*
 * Holds the level logic, driven by key events and by the frame loop in PlayGame. keydown and keyup
 * turn keys into player speed, MoveState, facing and the pause, exit and passed flags. Animation
 * is called once a frame. It moves the bonus objects, the player and the moving map objects near
 * the player, and resolves the player's collisions with those objects. Then it draws the static
 * and interaction tiles, with the player's sprite last. Collisions call ForDead to take a life or
 * end the run, and Bonus to spawn mushrooms into LoadMap.bonusOBJ, whose end lengthBonus marks.
 */
using System;
using System.Windows.Forms;
using GraphABC;
using PAWN;
using LoadMap;
using LoadTextures;

namespace PlayGame_implementation______
{
    [LogicMarker]
    public class PlayGame_implementation______
    {
        /// <summary>
        /// GraphABC calls this once per key press; key is compared with System.Windows.Forms.Keys
        /// values.
        /// </summary>
        public static void keydown(int key) // можно записать только целочисленное выражение
        {
            // Keys: Esc quits the map, Space jumps, F1 toggles pause, E interacts with a tile, D
            // moves right and A moves left.
            switch (key)
            {
                case (int)Keys.Escape:
                    {
                        PlayGame.PlayGame.exitGame = true;
                        break;
                    }
                case (int)Keys.Space:
                    {
                        if (PlayGame.PlayGame.player.onGround)
                        {
                            // A negative speed goes up because y grows downward; clearing onGround
                            // blocks another Space until the player lands again.
                            PlayGame.PlayGame.player.movementY = -19;
                            PlayGame.PlayGame.player.onGround = false;
                        }
                        break;
                    }
                case (int)Keys.F1:
                    {
                        // PauseGame loops while this flag is set, so pressing F1 a second time
                        // resumes play.
                        if (PlayGame.PlayGame.pause == true)
                            PlayGame.PlayGame.pause = false;
                        else PlayGame.PlayGame.pause = true;
                        break;
                    }
                case (int)Keys.E: // Взаимодействие с Т/С (выключатели и т.д.)
                    {
                        // WhatTileNow returns the index of the interaction tile under the player,
                        // or 255 when there is none.
                        PlayGame.PlayGame.whatTile = PlayGame.PlayGame.player.WhatTileNow(ref LoadMap.LoadMap.mapInteraction);
                        if (PlayGame.PlayGame.whatTile != 255)
                        {
                            // A state 6 tile becomes the new respawn point, then switches to state
                            // 8 with a new image, so a second press no longer matches. A state 7
                            // tile sets passed, which makes Play return true.
                            if (LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].state == 6)
                            {
                                PlayGame.PlayGame.startX = PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].x);
                                PlayGame.PlayGame.startY = PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].y);
                                LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].state = 8;
                                LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].image = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\TileSwitch2.png");
                            }
                            else if (LoadMap.LoadMap.mapInteraction[PlayGame.PlayGame.whatTile].state == 7)
                                PlayGame.PlayGame.passed = true;
                        }
                        break;
                    }
                case (int)Keys.D: // Движение вправо
                    {
                        // The speed holds until a key is released; releasing D while A is held
                        // still stops movement, because keyup clears movementX for either key.
                        PlayGame.PlayGame.player.movementX = 12;
                        PlayGame.PlayGame.MoveState = 'w';
                        PlayGame.PlayGame.FacingRight = true;
                        break;
                    }
                case (int)Keys.A: // Движение влево
                    {
                        PlayGame.PlayGame.player.movementX = -12;
                        PlayGame.PlayGame.MoveState = 'w';
                        PlayGame.PlayGame.FacingRight = false;
                        break;
                    }
            }
        }

        public static void keyup(int key)
        {
            switch (key)
            {
                // Either key's release zeroes horizontal speed, whichever direction it had.
                case (int)Keys.D: // Обнуление передвижения вправо
                    {
                        PlayGame.PlayGame.player.movementX = 0;
                        PlayGame.PlayGame.MoveState = 's';
                        break;
                    }
                case (int)Keys.A: // Обнуление передвижения влево
                    {
                        PlayGame.PlayGame.player.movementX = 0;
                        PlayGame.PlayGame.MoveState = 's';
                        break;
                    }
            }
        }
        /// <summary>
        /// Each frame runs in a fixed order: bonus objects, then the player, then moving objects
        /// within 800 pixels of the player with collision checks, then static tiles, then
        /// interaction tiles, and last the player's sprite, which is drawn on top.
        /// </summary>
        public static void Animation()
        {
            PlayGame.PlayGame.zTime += PlayGame.PlayGame.time; // Для анимации ходьбы и прыжка
            var centerX = 0.0;
            var centerY = 0.0;
            // Covers slots 0 to lengthBonus and skips nulls; a bonus object stops sliding once it
            // touches ground.
            for (int i = 0; i <= PlayGame.PlayGame.lengthBonus; i++)
            {
                if (LoadMap.LoadMap.bonusOBJ[i] != null)
                {
                    LoadMap.LoadMap.bonusOBJ[i].Update(ref LoadMap.LoadMap.mapLoaded, PlayGame.PlayGame.time, ref PlayGame.PlayGame.MoveState);
                    LoadMap.LoadMap.bonusOBJ[i].image.Draw(PABCSystem.PABCSystem.Round(LoadMap.LoadMap.bonusOBJ[i].x - PlayGame.PlayGame.offsetX), PABCSystem.PABCSystem.Round(LoadMap.LoadMap.bonusOBJ[i].y), LoadMap.LoadMap.bonusOBJ[i].width, LoadMap.LoadMap.bonusOBJ[i].height);
                    if (LoadMap.LoadMap.bonusOBJ[i].onGround)
                        LoadMap.LoadMap.bonusOBJ[i].movementX = 0;
                }
            }
            PlayGame.PlayGame.player.Update(ref LoadMap.LoadMap.mapLoaded, PlayGame.PlayGame.time, ref PlayGame.PlayGame.MoveState);
            // The player's centre is x + width/2: x 100 with width 30 gives 115. The same is done
            // with height for y.
            centerX = PlayGame.PlayGame.player.x + (PlayGame.PlayGame.player.x + PlayGame.PlayGame.player.width - PlayGame.PlayGame.player.x) / 2.0; // Центр по X
            centerY = PlayGame.PlayGame.player.y + (PlayGame.PlayGame.player.y + PlayGame.PlayGame.player.height - PlayGame.PlayGame.player.y) / 2.0; // Центр по Y
            // Only objects whose x lies within 800 pixels of player.x on either side are moved,
            // drawn and tested; offsetX cancels out of the comparison.
            for (int i = 0; i <= PABCSystem.PABCSystem.Length(LoadMap.LoadMap.mapLoadedMove) - 1; i++) // Смещение координат
            {
                if (((LoadMap.LoadMap.mapLoadedMove[i].x - PlayGame.PlayGame.offsetX > PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX - 800) && // Вне игрового поля игнорируется
                    (LoadMap.LoadMap.mapLoadedMove[i].x - PlayGame.PlayGame.offsetX < PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX + 800)))
                {// Проверка мягкой почвы
                        // State 5 objects stay still. State 4 objects are drawn with the enemy
                        // walk frames instead of their image: female frames when their image path
                        // matches, male otherwise, facing right while movementX is positive.
                        if (!(LoadMap.LoadMap.mapLoadedMove[i].state == 5))                            
                            LoadMap.LoadMap.mapLoadedMove[i].MoveObj(PlayGame.PlayGame.time);
                        if (LoadMap.LoadMap.mapLoadedMove[i].state != 4) // Только призрак и человек будут анимейтед
                            LoadMap.LoadMap.mapLoadedMove[i].image.Draw(PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].x) - PlayGame.PlayGame.offsetX, PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].y), LoadMap.LoadMap.mapLoadedMove[i].width, LoadMap.LoadMap.mapLoadedMove[i].height);
                        else
                        {
                            LoadMap.LoadMap.mapLoadedMove[i].Update(ref LoadMap.LoadMap.mapLoaded, PlayGame.PlayGame.time, ref PlayGame.PlayGame.MoveState);
                            bool enemyRight = false;
                            if (LoadMap.LoadMap.mapLoadedMove[i].movementX > 0) enemyRight = true;
                            else enemyRight = false;
                            if (LoadMap.LoadMap.mapLoadedMove[i].name == "Data\\GameFiles\\Enemy\\female\\Walk (1).png")
                                LoadTextures.LoadTextures.PlayingSprite(ref LoadTextures.LoadTextures.walkSpriteEnemyF, PlayGame.PlayGame.zTime, LoadMap.LoadMap.mapLoadedMove[i].x - PlayGame.PlayGame.offsetX, LoadMap.LoadMap.mapLoadedMove[i].y - 20, enemyRight);
                            else LoadTextures.LoadTextures.PlayingSprite(ref LoadTextures.LoadTextures.walkSpriteEnemyM, PlayGame.PlayGame.zTime, LoadMap.LoadMap.mapLoadedMove[i].x - PlayGame.PlayGame.offsetX, LoadMap.LoadMap.mapLoadedMove[i].y - 20, enemyRight);
                        }
                    
                        // The boxes overlap, with the object's bottom trimmed by 20 pixels; state
                        // 5 objects never collide.
                        if ((LoadMap.LoadMap.mapLoadedMove[i].x + LoadMap.LoadMap.mapLoadedMove[i].width > PlayGame.PlayGame.player.x) && 
                            (LoadMap.LoadMap.mapLoadedMove[i].x < PlayGame.PlayGame.player.x + PlayGame.PlayGame.player.width) && 
                            (LoadMap.LoadMap.mapLoadedMove[i].y + LoadMap.LoadMap.mapLoadedMove[i].height - 20 > PlayGame.PlayGame.player.y) && 
                            (LoadMap.LoadMap.mapLoadedMove[i].y < PlayGame.PlayGame.player.y + PlayGame.PlayGame.player.height) && 
                            (LoadMap.LoadMap.mapLoadedMove[i].state != 5))
                        {
                            // If the centre is left of the object and within its height, this is a
                            // side hit; state 3 or 4 calls ForDead and break ends the checks for
                            // this frame. Any other state pushes the player back, e.g. object x
                            // 400 and width 30 put the player at x 370. The mirrored branch below
                            // handles hits from the right side.
                            if ((centerX < LoadMap.LoadMap.mapLoadedMove[i].x) && (centerY > LoadMap.LoadMap.mapLoadedMove[i].y) && (centerY < LoadMap.LoadMap.mapLoadedMove[i].y + LoadMap.LoadMap.mapLoadedMove[i].height))
                            { // Столкновение с объктом справа
                                if ((LoadMap.LoadMap.mapLoadedMove[i].state == 3) || (LoadMap.LoadMap.mapLoadedMove[i].state == 4))
                                {
                                    PlayGame_implementation______.ForDead();
                                    break;
                                }
                                else PlayGame.PlayGame.player.x = LoadMap.LoadMap.mapLoadedMove[i].x - PlayGame.PlayGame.player.width;
                            }
                            else if ((centerX > LoadMap.LoadMap.mapLoadedMove[i].x + LoadMap.LoadMap.mapLoadedMove[i].width) && (centerY > LoadMap.LoadMap.mapLoadedMove[i].y) && (centerY < LoadMap.LoadMap.mapLoadedMove[i].y + LoadMap.LoadMap.mapLoadedMove[i].height))
                            {// Столкновение с объктом слева
                                if ((LoadMap.LoadMap.mapLoadedMove[i].state == 3) || (LoadMap.LoadMap.mapLoadedMove[i].state == 4))
                                {
                                    PlayGame_implementation______.ForDead();
                                    break;
                                }
                                else PlayGame.PlayGame.player.x = LoadMap.LoadMap.mapLoadedMove[i].x + LoadMap.LoadMap.mapLoadedMove[i].width;

                            }
                            else
                            {
                                // Neither side: a player whose top is above the object's top
                                // counts as landed. The player snaps onto the object when its
                                // centre is also above the object's top.
                                if (PlayGame.PlayGame.player.y < LoadMap.LoadMap.mapLoadedMove[i].y)
                                {// Для определения состояния - стоит на земле или нет
                                    if (PlayGame.PlayGame.player.onGround == false)
                                    {
                                        PlayGame.PlayGame.player.movementY = 0;
                                        PlayGame.PlayGame.player.onGround = true;
                                    }
                                    if (centerY < LoadMap.LoadMap.mapLoadedMove[i].y)
                                    { // Столкновение с объктом сверху
                                        PlayGame.PlayGame.player.y = LoadMap.LoadMap.mapLoadedMove[i].y - PlayGame.PlayGame.player.height;
                                        // State 0 gives mushrooms once, then turns into state 9.
                                        if (LoadMap.LoadMap.mapLoadedMove[i].state == 0) // Пополнение грибов
                                        {
                                            PlayGame_implementation______.Bonus(LoadMap.LoadMap.mapLoadedMove[i].state, PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].x), PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].y), LoadMap.LoadMap.mapLoadedMove[i].width);
                                            LoadMap.LoadMap.mapLoadedMove[i].state = 9;
                                        }
                                        // State 4 throws mushrooms upward, becomes a 50 by 50
                                        // stone of state 5 that no longer moves or collides, and
                                        // break ends the loop.
                                        if (LoadMap.LoadMap.mapLoadedMove[i].state == 4) // Разлом BrickS
                                        {
                                            PlayGame_implementation______.Bonus(LoadMap.LoadMap.mapLoadedMove[i].state, PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].x), PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoadedMove[i].y), LoadMap.LoadMap.mapLoadedMove[i].width);
                                            LoadMap.LoadMap.mapLoadedMove[i].state = 5;
                                            LoadMap.LoadMap.mapLoadedMove[i].width = 50;
                                            LoadMap.LoadMap.mapLoadedMove[i].height = 50;
                                            LoadMap.LoadMap.mapLoadedMove[i].image.Load("Data\\GameFiles\\Level 1\\Tiles\\TileStone.png");
                                            break;
                                        }
                                        if (LoadMap.LoadMap.mapLoadedMove[i].state == 3) // Если нашел черепаху то АХТУНГ
                                        {
                                            PlayGame_implementation______.ForDead();
                                            break;
                                        }
                                        // The player takes the object's vertical speed, and also
                                        // its horizontal speed unless walking, so it rides along
                                        // on a moving object.
                                        PlayGame.PlayGame.player.movementY = LoadMap.LoadMap.mapLoadedMove[i].movementY;
                                        if (PlayGame.PlayGame.MoveState != 'w')
                                            PlayGame.PlayGame.player.movementX = LoadMap.LoadMap.mapLoadedMove[i].movementX;
                                        PlayGame.PlayGame.player.onGround = true;
                                    }
                                }
                                else if ((centerY > LoadMap.LoadMap.mapLoadedMove[i].y + LoadMap.LoadMap.mapLoadedMove[i].height - 25) && 
                                    (centerX > LoadMap.LoadMap.mapLoadedMove[i].x) && (centerX < LoadMap.LoadMap.mapLoadedMove[i].x + LoadMap.LoadMap.mapLoadedMove[i].width) && 
                                    (LoadMap.LoadMap.mapLoadedMove[i].state != 0))
                                { 
                                    // Столкновение с объктом снизу
                                    PlayGame.PlayGame.player.y = LoadMap.LoadMap.mapLoadedMove[i].y + 30;
                                    // A hit from below needs the centre within 25 pixels of the
                                    // object's bottom and inside its width, and state 0 is left
                                    // out. The player is pushed down and given a small downward
                                    // speed, so the fall starts at once.
                                    PlayGame.PlayGame.player.movementY = 1;
                                    PlayGame.PlayGame.player.onGround = false;
                                }
                            }
                        
                    }
                }
            }
            // Static tiles are only drawn here, within the same 800-pixel range; the Update calls
            // above receive mapLoaded.
            for (int i = 0; i <= PABCSystem.PABCSystem.Length(LoadMap.LoadMap.mapLoaded) - 1; i++) // Все другие объекты
            {
                if (((LoadMap.LoadMap.mapLoaded[i].x - PlayGame.PlayGame.offsetX > PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX - 800) && (LoadMap.LoadMap.mapLoaded[i].x - PlayGame.PlayGame.offsetX < PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX + 800)))
                    LoadMap.LoadMap.mapLoaded[i].image.Draw(PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoaded[i].x - PlayGame.PlayGame.offsetX), PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapLoaded[i].y), LoadMap.LoadMap.mapLoaded[i].width, LoadMap.LoadMap.mapLoaded[i].height);
                
            }
            // Interaction tiles are drawn at any distance.
            for (int i = 0; i <= PABCSystem.PABCSystem.Length(LoadMap.LoadMap.mapInteraction) - 1; i++)// Смзначительные объекты(ход(флаг), лампа(финал), и т.д.)
            {
                
                    LoadMap.LoadMap.mapInteraction[i].image.Draw(PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapInteraction[i].x - PlayGame.PlayGame.offsetX), PABCSystem.PABCSystem.Round(LoadMap.LoadMap.mapInteraction[i].y), LoadMap.LoadMap.mapInteraction[i].width, LoadMap.LoadMap.mapInteraction[i].height);
                
            }
            // Анимация бега и прыжка
            if (PlayGame.PlayGame.player.onGround == false)
                LoadTextures.LoadTextures.PlayingSprite(ref LoadTextures.LoadTextures.jumpSprite, PlayGame.PlayGame.zTime, PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX, PlayGame.PlayGame.player.y, PlayGame.PlayGame.FacingRight);
            else // анимации ходьбы
            {
                if (PlayGame.PlayGame.MoveState == 'w')
                    LoadTextures.LoadTextures.PlayingSprite(ref LoadTextures.LoadTextures.walkSprite, PlayGame.PlayGame.zTime, PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX, PlayGame.PlayGame.player.y, PlayGame.PlayGame.FacingRight);
                if ((PlayGame.PlayGame.MoveState != 'w') && PlayGame.PlayGame.player.onGround)
                    PlayGame.PlayGame.MoveState = 's';
                if (PlayGame.PlayGame.MoveState == 's') // Если не бег и не прыжок, то при любом нажатии будет анимация бега
                    LoadTextures.LoadTextures.PlayingSprite(ref LoadTextures.LoadTextures.idleSprite, PlayGame.PlayGame.zTime, PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX, PlayGame.PlayGame.player.y, PlayGame.PlayGame.FacingRight);
                if (PlayGame.PlayGame.MoveState == 'g') // Временное
                    PlayGame.PlayGame.test.Draw(PABCSystem.PABCSystem.Round(PlayGame.PlayGame.player.x - PlayGame.PlayGame.offsetX), PABCSystem.PABCSystem.Round(PlayGame.PlayGame.player.y + 10), 30, 25);
            }
        }

        /// <summary>
        /// Stops the player. With one life or fewer it sets dead, which ends the loop in Play;
        /// otherwise it takes a life and returns the player to startX/startY, e.g. 3 lives become
        /// 2.
        /// </summary>
        public static void ForDead()
        { // Если нашли черепаху 
            PlayGame.PlayGame.player.movementX = 0;
            PlayGame.PlayGame.player.movementY = 0;
            if (PlayGame.PlayGame.player.life <= 1)
            {
                PlayGame.PlayGame.dead = true;
            }
            else
            {
                PlayGame.PlayGame.player.life = PlayGame.PlayGame.player.life - 1;
                PlayGame.PlayGame.player.x = PlayGame.PlayGame.startX;
                PlayGame.PlayGame.player.y = PlayGame.PlayGame.startY;
            }
        }
        public static void Bonus(byte state, int x, int y, int w) // Гриб
        {
            // Random(3) gives 0 to 2, so length is 2 to 4 and the loop fills length + 1 slots
            // after lengthBonus.
            int length = PABCSystem.PABCSystem.Random(3) + 2;
            int t;
            for (int i = PlayGame.PlayGame.lengthBonus + 1; i <= PlayGame.PlayGame.lengthBonus + 1 + length; i++)
            {
                // Each mushroom starts at a random x across the object's width, 5 pixels below its
                // top.
                t = PABCSystem.PABCSystem.Random(w) + x;
                LoadMap.LoadMap.bonusOBJ[i] = new PAWN.moveObj("Data\\GameFiles\\Level 1\\Tiles\\TileMushroom1.png", 10, t, y + 5, 20, 20);
                // Mushrooms from a state 4 object fly upward at speed -20; from any other state
                // they start with no vertical speed.
                if (state == 4)
                    LoadMap.LoadMap.bonusOBJ[i].movementY = -20;
                else LoadMap.LoadMap.bonusOBJ[i].movementY = 0;
                // Mushrooms right of the object's centre move right, the rest left, at speed 1 or
                // 2 by the centre's parity: x 400 and w 50 give 425, which is odd, so the speed is
                // 2 or -2.
                if (t > x + w / 2.0)
                    LoadMap.LoadMap.bonusOBJ[i].movementX = (x + w / 2) % 2 + 1;
                else LoadMap.LoadMap.bonusOBJ[i].movementX = -((x + w / 2) % 2) - 1;
            }
            // Moves lengthBonus past the length + 1 slots just filled.
            PlayGame.PlayGame.lengthBonus += length + 1;
        }
        /// <summary>
        /// Does nothing and returns.
        /// </summary>
        public static void InvokeModuleInit()
        {
            return;
        }
    }

    /// <summary>
    /// Marker attribute with no members, placed on PlayGame_implementation______.
    /// </summary>
    public class LogicMarkerAttribute : System.Attribute
    {
        public LogicMarkerAttribute()
        {
        }
    }
}
