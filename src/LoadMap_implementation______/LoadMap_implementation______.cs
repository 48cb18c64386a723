/*
 * Holds the shared state OpenMap works with: the chosen map path, the typed map file set up for
 * LoadTile records in the static constructor, the per-group counters, and the record buffer
 * tempMap.
 */
using PABCSystem;
using PAWN;
using System;

namespace LoadMap_implementation______
{
    [LoadMapStateAttribute]
	public class LoadMap_implementation______
	{
		public static string nameMapChoise;
		public static PABCSystem.TypedFile FileMap;
		public static int[] LayoutCodes;
		public static int[] SpareCodes;
		//Количество элементов в файле
		public static int iterInteraction, iterBonus, iterMapMove, iterMap;
		//Объявление переменной временной карты
		public static LoadMap.LoadTile tempMap;
		
		public static void InvokeModuleInit()
		{
		}
		
		static LoadMap_implementation______()
		{
			nameMapChoise = "";
			Array.Resize(ref LayoutCodes, 1);
			LayoutCodes[0] = 70;
			PABCSystem.PABCSystem.TypedFileInit(ref FileMap, typeof(LoadMap.LoadTile), 71, LayoutCodes);
			tempMap = new LoadMap.LoadTile();
		}
	}
	public class LoadMapStateAttribute: System.Attribute {}
}
