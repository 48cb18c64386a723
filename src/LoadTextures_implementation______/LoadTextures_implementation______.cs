/*
 * Gives the six shared sprite arrays ten slots each and loads the female and male enemy walk
 * frames. This must run before DogOrCat, which writes indices 0 to 9 into the player arrays
 * without allocating them.
 */
using System;
using PABCSystem;

using System.Windows.Forms;
using System.Numerics;
using System.Drawing.Drawing2D;
using LoadTextures;

namespace LoadTextures_implementation______
{
[SpriteResizerModule]
public class LoadTextures_implementation______
	{ 
public static void ResizeSpriteArrays()
	    {
	    // Array.Resize creates a new ten-element array when the field is null and keeps the
	    // existing elements otherwise.
	    System.Array.Resize(ref LoadTextures.LoadTextures.walkSprite,10);
	    System.Array.Resize(ref LoadTextures.LoadTextures.jumpSprite,10);
	    System.Array.Resize(ref LoadTextures.LoadTextures.idleSprite,10);
	    System.Array.Resize(ref LoadTextures.LoadTextures.deadSprite,10);
	    System.Array.Resize(ref LoadTextures.LoadTextures.walkSpriteEnemyF,10);
	    System.Array.Resize(ref LoadTextures.LoadTextures.walkSpriteEnemyM,10);
	    // Both enemy arrays are filled in one pass from their own folders, with frames numbered 1
	    // to 10.
	    for (int i = 0;i <= 9;i++)
	        {
	            LoadTextures.LoadTextures.walkSpriteEnemyF[i] = new GraphABC.Picture("Data\\GameFiles\\Enemy\\female\\Walk (" + (i + 1) + ").png");
	            LoadTextures.LoadTextures.walkSpriteEnemyM[i] = new GraphABC.Picture("Data\\GameFiles\\Enemy\\male\\Walk (" + (i + 1) + ").png");
	        }
	    
	    }
}

public class SpriteResizerModuleAttribute : System.Attribute
{
    public SpriteResizerModuleAttribute()
    {
    }
}

}
