/*
 * Declares an empty PAWN class and an implementation class whose module initializer does nothing,
 * each marked with its own attribute.
 */
using System;
using PABCSystem;

using System.Windows.Forms;
using System.Numerics;
using System.Drawing.Drawing2D;

namespace PAWN
{
[PawnModule]
public class PAWN
	{
}

public class PawnModuleAttribute : System.Attribute
{
    public PawnModuleAttribute()
    {
    }
}
}

namespace PAWN_implementation______
{
[PawnImplementationModule]
public class PAWN_implementation______
	{ 
/// <summary>
/// Empty, so calling it has no effect.
/// </summary>
public static void InvokeModuleInit()
	    {
	    }
}

public class PawnImplementationModuleAttribute : System.Attribute
{
    public PawnImplementationModuleAttribute()
    {
    }
}

}
