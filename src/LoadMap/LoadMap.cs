/*
 * Loads a map file into arrays of PAWN.moveObj, keeping its counters, file handle and record
 * buffer in LoadMap_implementation______. OpenMap reads the file twice. The first pass counts
 * records per group by state, the arrays are resized to those counts, and the second pass builds
 * an object for each record in the array its state selects. States 0, 2, 3 and 4 go to
 * mapLoadedMove with a target point, states 6 and 7 go to mapInteraction, and every other state
 * goes to mapLoaded. bonusOBJ is sized at five slots per state-0 or state-4 record.
 */
using PAWN;
using System;

namespace LoadMap
{
    [MapLoaderAttribute]
	public class LoadMap
	{	
		public static PAWN.moveObj[] bonusOBJ;
		/// <summary>
		/// mapInteraction holds state-6 and state-7 records, mapLoadedMove holds states 0 and 2-4,
		/// and mapLoaded holds the rest. Each is resized on every OpenMap call.
		/// </summary>
		public static PAWN.moveObj[] mapInteraction;
		public static PAWN.moveObj[] mapLoadedMove;
		public static PAWN.moveObj[] mapLoaded;
		//Запись в массив карты
		public static void OpenMap(ref string name)
		{
			// Every counter is zeroed so a repeated call starts from fresh counts.
			LoadMap_implementation______.LoadMap_implementation______.nameMapChoise = name;
			LoadMap_implementation______.LoadMap_implementation______.iterMap = 0;
			LoadMap_implementation______.LoadMap_implementation______.iterBonus = 0;
			LoadMap_implementation______.LoadMap_implementation______.iterMapMove = 0;
			LoadMap_implementation______.LoadMap_implementation______.iterInteraction = 0;
			PABCSystem.PABCSystem.Assign(LoadMap_implementation______.LoadMap_implementation______.FileMap, LoadMap_implementation______.LoadMap_implementation______.nameMapChoise);
			PABCSystem.PABCSystem.Reset(LoadMap_implementation______.LoadMap_implementation______.FileMap);
			while(PABCSystem.PABCSystem.Eof(LoadMap_implementation______.LoadMap_implementation______.FileMap) == false)
			{
				LoadMap_implementation______.LoadMap_implementation______.tempMap = (LoadTile)PABCSystem.PABCSystem.TypedFileRead(LoadMap_implementation______.LoadMap_implementation______.FileMap);
				// States 0 and 4 also add 5 to iterBonus. For example, two state-0 records and one
				// state-4 record give iterBonus 15.
				if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 0 || LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 4)
					LoadMap_implementation______.LoadMap_implementation______.iterBonus += 5;
				// Each record is counted in exactly one group, matching the branches of the second
				// pass so each write index stays below its array's size.
				if((LoadMap_implementation______.LoadMap_implementation______.tempMap.state >= 2 && LoadMap_implementation______.LoadMap_implementation______.tempMap.state <= 4) || LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 0)
					LoadMap_implementation______.LoadMap_implementation______.iterMapMove += 1;
				else
				{
					if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 6 || LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 7)
						LoadMap_implementation______.LoadMap_implementation______.iterInteraction += 1;
					else
						LoadMap_implementation______.LoadMap_implementation______.iterMap += 1;
				}
			}
			PABCSystem.PABCSystem.Close(LoadMap_implementation______.LoadMap_implementation______.FileMap);
			Array.Resize(ref mapLoaded, LoadMap_implementation______.LoadMap_implementation______.iterMap);
			Array.Resize(ref mapLoadedMove, LoadMap_implementation______.LoadMap_implementation______.iterMapMove);
			Array.Resize(ref mapInteraction, LoadMap_implementation______.LoadMap_implementation______.iterInteraction);
			// The counters are reset here to serve as write positions in the second pass.
			PABCSystem.PABCSystem.Reset(LoadMap_implementation______.LoadMap_implementation______.FileMap);
			LoadMap_implementation______.LoadMap_implementation______.iterMap = 0;
			LoadMap_implementation______.LoadMap_implementation______.iterMapMove = 0;
			LoadMap_implementation______.LoadMap_implementation______.iterInteraction = 0;
			while(PABCSystem.PABCSystem.Eof(LoadMap_implementation______.LoadMap_implementation______.FileMap) == false)
			{
				LoadMap_implementation______.LoadMap_implementation______.tempMap = (LoadTile)PABCSystem.PABCSystem.TypedFileRead(LoadMap_implementation______.LoadMap_implementation______.FileMap);
				if((LoadMap_implementation______.LoadMap_implementation______.tempMap.state >= 2 && LoadMap_implementation______.LoadMap_implementation______.tempMap.state <= 4) || (LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 0 && LoadMap_implementation______.LoadMap_implementation______.tempMap.state != 6 && LoadMap_implementation______.LoadMap_implementation______.tempMap.state != 7))
				{
					// States 2 and 0 copy position and target as read, with x and y rounded. State
					// 3 is shifted 25 down and its toY 20 down, so y 100 and toY 50 become 125 and
					// 70. State 4 copies like state 2.
					if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 2 || LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 0)
						mapLoadedMove[LoadMap_implementation______.LoadMap_implementation______.iterMapMove] = new PAWN.moveObj(LoadMap_implementation______.LoadMap_implementation______.tempMap.name, LoadMap_implementation______.LoadMap_implementation______.tempMap.state, PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.x), PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.y), LoadMap_implementation______.LoadMap_implementation______.tempMap.w, LoadMap_implementation______.LoadMap_implementation______.tempMap.h, LoadMap_implementation______.LoadMap_implementation______.tempMap.toX, LoadMap_implementation______.LoadMap_implementation______.tempMap.toY);
					if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 3)
						mapLoadedMove[LoadMap_implementation______.LoadMap_implementation______.iterMapMove] = new PAWN.moveObj(LoadMap_implementation______.LoadMap_implementation______.tempMap.name, LoadMap_implementation______.LoadMap_implementation______.tempMap.state, PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.x), PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.y + 25), LoadMap_implementation______.LoadMap_implementation______.tempMap.w, LoadMap_implementation______.LoadMap_implementation______.tempMap.h, LoadMap_implementation______.LoadMap_implementation______.tempMap.toX, LoadMap_implementation______.LoadMap_implementation______.tempMap.toY + 20);
					if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 4)
						mapLoadedMove[LoadMap_implementation______.LoadMap_implementation______.iterMapMove] = new PAWN.moveObj(LoadMap_implementation______.LoadMap_implementation______.tempMap.name, LoadMap_implementation______.LoadMap_implementation______.tempMap.state, PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.x), PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.y), LoadMap_implementation______.LoadMap_implementation______.tempMap.w, LoadMap_implementation______.LoadMap_implementation______.tempMap.h, LoadMap_implementation______.LoadMap_implementation______.tempMap.toX, LoadMap_implementation______.LoadMap_implementation______.tempMap.toY);
					LoadMap_implementation______.LoadMap_implementation______.iterMapMove += 1;
				}
				else
				{
					if(LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 6 || LoadMap_implementation______.LoadMap_implementation______.tempMap.state == 7)
					{
						// These objects use the six-argument constructor, with no target point.
						mapInteraction[LoadMap_implementation______.LoadMap_implementation______.iterInteraction] = new PAWN.moveObj(LoadMap_implementation______.LoadMap_implementation______.tempMap.name, LoadMap_implementation______.LoadMap_implementation______.tempMap.state, PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.x), PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.y), LoadMap_implementation______.LoadMap_implementation______.tempMap.w, LoadMap_implementation______.LoadMap_implementation______.tempMap.h);
						LoadMap_implementation______.LoadMap_implementation______.iterInteraction += 1;
					}
					else
					{
						mapLoaded[LoadMap_implementation______.LoadMap_implementation______.iterMap] = new PAWN.moveObj(LoadMap_implementation______.LoadMap_implementation______.tempMap.name, LoadMap_implementation______.LoadMap_implementation______.tempMap.state, PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.x), PABCSystem.PABCSystem.Round(LoadMap_implementation______.LoadMap_implementation______.tempMap.y), LoadMap_implementation______.LoadMap_implementation______.tempMap.w, LoadMap_implementation______.LoadMap_implementation______.tempMap.h);
						LoadMap_implementation______.LoadMap_implementation______.iterMap += 1;
					}
				}
			}
			// Uses iterBonus from the first pass, since the second pass leaves it unchanged.
			Array.Resize(ref bonusOBJ, LoadMap_implementation______.LoadMap_implementation______.iterBonus);
			PABCSystem.PABCSystem.Close(LoadMap_implementation______.LoadMap_implementation______.FileMap);
		}
	}
	public class MapLoaderAttribute: System.Attribute {}
}
