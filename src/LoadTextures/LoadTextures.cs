/*
 * Loads and plays sprite animations from numbered PNG files. DogOrCat fills the four player arrays
 * with ten frames each from the folder named by its argument, and it expects the arrays to already
 * have ten slots. PlayingSprite draws one frame at 70x70 and mirrors it when LR is false;
 * PlayingDeadSprite plays a game-over sequence.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PABCSystem;
using System.Drawing.Drawing2D;

namespace LoadTextures
{
[LoadTexturesModule]
public class LoadTextures
{
    public static GraphABC.Picture[] walkSprite;
    public static GraphABC.Picture[] walkSpriteEnemyF;
    public static GraphABC.Picture[] walkSpriteEnemyM;
    public static GraphABC.Picture[] jumpSprite;
    public static GraphABC.Picture[] idleSprite;
    public static GraphABC.Picture[] deadSprite;
    
    public static void DogOrCat(ref string name)
    {
        for (int i = 0;i <= 9;i++)
        {
            // File names number the frames from 1 to 10, so index i loads "(i + 1)".
            walkSprite[i] = new GraphABC.Picture("Data\\Players\\" + name + "\\Walk (" + (i + 1) + ").png");
            jumpSprite[i] = new GraphABC.Picture("Data\\Players\\" + name + "\\Jump (" + (i + 1) + ").png");
            idleSprite[i] = new GraphABC.Picture("Data\\Players\\" + name + "\\Idle (" + (i + 1) + ").png");
            deadSprite[i] = new GraphABC.Picture("Data\\Players\\" + name + "\\Dead (" + (i + 1) + ").png");
        }
    }
    
    public static void PlayingSprite(ref GraphABC.Picture[] current, double slide, double x, double y, bool LR)
    {
        // The frame is chosen by the rounded slide value modulo the array length: for example,
        // slide 23.4 rounds to 23, which gives frame 3 of 10.
        int currentFrame = PABCSystem.PABCSystem.Round(slide) % PABCSystem.PABCSystem.Length(current);
        // A width of -70 draws the frame mirrored, so the x offset changes from -18 to +45 to
        // place the flipped image.
        if (LR) current[currentFrame].Draw(PABCSystem.PABCSystem.Round(x) - 18, PABCSystem.PABCSystem.Round(y), 70, 70); else current[currentFrame].Draw(PABCSystem.PABCSystem.Round(x) + 45, PABCSystem.PABCSystem.Round(y), -70, 70);
    }
    
    public static void PlayingDeadSprite()
    {
        GraphABC.Picture gameOVER = new GraphABC.Picture("Data\\GameFiles\\Level 1\\Tiles\\Game over1.png");
        // Each step clears to black, draws the game-over image and one 300x300 death frame, waits
        // 300 ms and redraws, so the ten frames take about three seconds.
        for (int i = 0;i <= 9;i++)
        {
            GraphABC.GraphABC.Window().Clear(Color.Black);
            GraphABC.GraphABC.SetFontSize(100);
            gameOVER.Draw(0, 0);
            deadSprite[i].Draw(500, 300, 300, 300);
            PABCSystem.PABCSystem.Sleep(300);
            GraphABC.GraphABC.Redraw();
        }
        
        PABCSystem.PABCSystem.Sleep(1000);
    }
}

public class LoadTexturesModuleAttribute : System.Attribute
{
    public LoadTexturesModuleAttribute()
    {
    }
}
}
