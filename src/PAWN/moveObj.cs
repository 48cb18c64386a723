/*
 * Models map objects with a position, a size, a velocity and a GraphABC picture. Update applies
 * gravity, moves the object horizontally and resolves overlaps with Col, then does the same
 * vertically, setting onGround on landing. MoveObj instead patrols an object between two points
 * and swaps the endpoints each time it arrives. PlayerObj adds lives and a pickup counter, and
 * ColForTake removes grounded objects it overlaps by nulling them in the caller's array. TileEntry
 * and LoadTile hold the same tile fields with copy helpers.
 */
using GraphABC;
using PABCSystem;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using PAWN;
using ConstructorMap;
using LoadMap;
namespace PAWN
{
    public class moveObj
    {
        public double x;
        public int width;
        public double y;
        public int height;
        public byte state;
        public GraphABC.Picture image;
        public double movementX;
        public bool onGround;
        public double movementY;
        public string name;
        public double fromX;
        public double toX;
        public double fromY;
        public double toY;
        public void EnsureName()
        {
            if (string.IsNullOrEmpty(name)) name = "";
        }
        /// <summary>
        /// Returns the index of the last object whose box overlaps this one, or 255 when none does.
        /// The comparisons are strict, so boxes that only touch edges do not count.
        /// </summary>
        public byte WhatTileNow(ref moveObj[] tileObj)
        {
            byte result = 255;
            int last = tileObj.Length - 1;
            for (int i = 0; i <= last; i++)
            {
                if (x + width > tileObj[i].x && x < tileObj[i].x + tileObj[i].width && y + height > tileObj[i].y && y < tileObj[i].y + tileObj[i].height) result = (byte)i;
            }
            return result;
        }
        protected internal moveObj()
        {
            EnsureName();
        }
        /// <summary>
        /// Builds a patrolling object whose starting point becomes fromX/fromY, with toX/toY as the
        /// far endpoint that MoveObj heads to first.
        /// </summary>
        public moveObj(string name, byte state, int x, int y, int w, int h, double toX, double toY) 
        {
            EnsureName();
            this.name = name;
            this.x = x;
            this.y = y;
            height = h;
            width = w;
            fromX = x;
            this.toX = toX;
            fromY = y;
            this.toY = toY;
            image = new GraphABC.Picture(name);
            this.state = state;
            // movementX and movementY start at 5 with the sign of the direction toward toX and toY.
            if (this.x != this.toX)
            {
                movementX = this.x < this.toX ? 5 : -5;
            }
            else
            {
                movementX = 0;
            }
            if (this.y > this.toY)
            {
                movementY = -5;
            }
            else if (this.y < this.toY)
            {
                movementY = 5;
            }
            else
            {
                movementY = 0;
            }
        }
        /// <summary>
        /// Builds a static object: movement and the from/to endpoints stay zero.
        /// </summary>
        public moveObj(string name, byte state, int x, int y, int w, int h) 
        {
            EnsureName();
            this.name = name;
            this.state = state;
            this.x = x;
            this.y = y;
            height = h;
            width = w;
            image = new GraphABC.Picture(name);
        }
        /// <summary>
        /// dir 1 resolves the horizontal axis and dir 0 the vertical one. Only objects with state
        /// below 5 block movement. An overlapping object is pushed to the blocker's edge on the
        /// side it came from. Landing zeroes vertical speed and sets onGround, hitting from below
        /// only zeroes vertical speed, and horizontal speed is left unchanged.
        /// </summary>
        public void Col(int dir, ref moveObj[] tileObj, char wts, double time)
        {
            int last = tileObj.Length - 1;
            for (int i = 0; i <= last; i++)
            {
                if (tileObj[i].state < 5 && x + width > tileObj[i].x && x < tileObj[i].x + tileObj[i].width && y + height > tileObj[i].y && y < tileObj[i].y + tileObj[i].height)
                {
                    if (dir == 1 && movementX > 0.0)
                    {
                        x = tileObj[i].x - width;
                    }

                    if (dir == 1 && movementX < 0.0)
                    {
                        x = tileObj[i].x + tileObj[i].width;
                    }
                    if (dir == 0 && movementY > 0.0)
                    {
                        y = tileObj[i].y - height;
                        movementY = 0;
                        onGround = true;
                    }
                    if (dir == 0 && movementY < 0.0)
                    {
                        y = tileObj[i].y + tileObj[i].height;
                        movementY = 0;
                    }
                }
            }
        }
        public void Update(ref moveObj[] masObj, double time, ref char wts)
        {
            // Cleared first so that only a landing found by the vertical Col pass this frame sets
            // it again.
            onGround = false;
            // Gravity adds 2 per unit of time; from rest with time 1, movementY becomes 2 and y
            // grows by 2.
            movementY += 2 * time;
            // Moving and resolving x before y lets Col use the sign of each velocity to know which
            // side was hit.
            x = x + movementX * time;
            Col(1, ref masObj, wts, time);
            y = y + movementY * time;
            Col(0, ref masObj, wts, time);
        }

        /// <summary>
        /// Speed depends on state: 5 for state 2, 0.5 for states 0 and 9, and 2 otherwise. Velocity
        /// takes this speed only when it reverses, so the first leg keeps the constructor's ±5.
        /// </summary>
        public void MoveObj(double time)
        {
            double speed;
            if (this.state == 2)
            {
                speed = 5;
            }
            else
            {
                if (this.state == 0 || this.state == 9)
                {
                    speed = 0.5;
                }
                else
                {
                    speed = 2;
                }
            }
            if (this.x != this.toX)
            {
                // Arrival is x within [toX-10, toX+10). For example, with toX 300, x 292 gives 302
                // >= 300 and 292 < 310, so the direction flips.
                if (x + 10 >= toX && x < toX + 10)
                {
                    if (movementX > 0)
                    {
                        movementX = -speed;
                    }
                    else
                    {
                        movementX = speed;
                    }
                    // Swapping the endpoints makes the next leg head back to where this one
                    // started.
                    double q = toX;
                    toX = fromX;
                    fromX = q;
                }
                else
                {
                    x = x + movementX * time;
                }
            }
            if (y != toY)
            {
                // The same arrival window and endpoint swap as on the x axis.
                if (y + 10 >= toY && y < toY + 10)
                {
                    if (movementY > 0)
                    {
                        movementY = -speed;
                    }
                    else
                    {
                        movementY = speed;
                    }
                    double q = this.toY;
                    toY = fromY;
                    fromY = q;
                }
                else
                {
                    this.y = this.y + movementY * time;
                }
            }
        }
    }
    public class PlayerObj : moveObj
    {
        public int pointM;
        public int life;
        public void ResetLife() => life = 3;
        /// <summary>
        /// A player always gets the fixed idle picture whatever name is passed, and starts in state
        /// 7 with 3 lives and no points.
        /// </summary>
        public PlayerObj(string name, int x, int y, int w, int h) 
        {
            ResetLife();
            pointM = 0;
            this.name = name;
            this.x = x;
            this.y = y;
            height = h;
            width = w;
            image = new GraphABC.Picture("Data\\Players\\cat\\Idle (9).png");
            state = 7;
        }
        /// <summary>
        /// Collects objects that are on the ground and overlap the top half of the player's box,
        /// since y must be above the object's top plus half its height. Each collected entry is set
        /// to null in the caller's array and adds one to pointM, so later passes over that array
        /// meet null slots.
        /// </summary>
        public void ColForTake(ref moveObj[] tileObj,char wts, double time)
        {
            int last = tileObj.Length - 1;
            for (int i = 0; i <= last; i++)
            {
                if ((tileObj[i] != null) && x + width > tileObj[i].x && x < tileObj[i].x + tileObj[i].width && y + height > tileObj[i].y && y < tileObj[i].y + tileObj[i].height - tileObj[i].height / 2.0 && tileObj[i].onGround)
                {
                    tileObj[i] = null;
				    pointM++;
                }
            }
        }
        protected internal PlayerObj()
        {
            ResetLife();
        }
    }
}
namespace ConstructorMap
{
    /// <summary>
    /// A plain record of one tile's name, state, position, target point, size and forDraw value.
    /// </summary>
    public struct TileEntry
    {
        public string name;
        public byte state;
        public double x;
        public double y;
        public double toX;
        public double toY;
        public int w;
        public int h;
        public int forDraw;
        public void EnsureName()
        {
            if (string.IsNullOrEmpty(name)) name = "";
        }
        /// <summary>
        /// Copies the fields one by one into a default value. The EnsureName call only fills an
        /// empty name, which the copied name then replaces.
        /// </summary>
        public TileEntry Clone()
        {
            TileEntry result = default;
            result.EnsureName();
            result.name = name;
            result.state = state;
            result.x = x;
            result.y = y;
            result.toX = toX;
            result.toY = toY;
            result.w = w;
            result.h = h;
            result.forDraw = forDraw;
            return result;
        }
        public void CopyFrom(TileEntry a)
        {
            name = a.name;
            state = a.state;
            x = a.x;
            y = a.y;
            toX = a.toX;
            toY = a.toY;
            w = a.w;
            h = a.h;
            forDraw = a.forDraw;
        }
        /// <summary>
        /// Allocates a pinned GCHandle for the current name string.
        /// </summary>
        public void PinName() 
        {
            GCHandle.Alloc(name, GCHandleType.Pinned);
        }
    }
    public struct begin_and_end_matrix
    {
        public int first;
        public int last;
        public void Reset()
        {
            
        }
        public void Finish()
        {
            
        }
    }
}
namespace LoadMap
{
    /// <summary>
    /// Same fields and helpers as TileEntry.
    /// </summary>
    public struct LoadTile
    {
        public string name;
        public byte state;
        public double x;
        public double y;
        public double toX;
        public double toY;
        public int w;
        public int h;
        public int forDraw;

        public void EnsureName()
        {
            if (string.IsNullOrEmpty(name)) name = "";
        }
        public LoadTile Clone()
        {
            LoadTile result = default(LoadTile);
            result.EnsureName();
            result.name = this.name;
            result.state = this.state;
            result.x = this.x;
            result.y = this.y;
            result.toX = this.toX;
            result.toY = this.toY;
            result.w = this.w;
            result.h = this.h;
            result.forDraw = this.forDraw;
            return result;
        }

        public void CopyFrom(LoadTile a)
        {
            name = a.name;
            state = a.state;
            x = a.x;
            y = a.y;
            toX = a.toX;
            toY = a.toY;
            w = a.w;
            h = a.h;
            forDraw = a.forDraw;
        }
        public void PinName()
        {
            GCHandle.Alloc(name, GCHandleType.Pinned);
        }
    }
}
