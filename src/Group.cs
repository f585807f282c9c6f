/*
 * Hands out building prefabs from one group in two ways. The rotation returns all locked prefabs
 * first, in order, then the random ones shuffled; it rebakes each time a pass ends. The hole-size
 * pick selects a random entry from fillers. Both the constructor and Peek(int) read the Pref
 * singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	public class Group
	{
		public List<BuildingPrefab> locked;
		public List<BuildingPrefab> randoms;
		/// <summary>
		/// Each fillers[size] holds indices into randoms for prefabs that fit that hole size.
		/// </summary>
		public List<int>[] fillers;

		private int pointer = -1;
		private List<BuildingPrefab> bakedList;
		
		
		public Group()
		{
			locked          = new List<BuildingPrefab>(5);
			randoms         = new List<BuildingPrefab>(5);
			bakedList       = new List<BuildingPrefab>(5);

			var buildTime = MonoSingletonUndying<Pref>.Inst.building.buildtime;
			fillers         = new List<int>[buildTime.fillerMaxSize];
			for (int i = 0; i < buildTime.fillerMaxSize; i++)
			{
				fillers[i]      = new List<int>();
			}
		}

		public void Dispose()
		{
			if (locked != null)
			{
				locked.Clear();
				locked = null;
			}

			if (randoms != null)
			{
				randoms.Clear();
				randoms = null;
			}

			if (bakedList != null)
			{
				bakedList.Clear();
				bakedList = null;
			}


			if (fillers != null)
			{
				foreach (var item in fillers)
				{
					item.Clear();
				}
			}
			fillers = null;
		}
		
		public BuildingPrefab Peek( out bool rotationFinished )
		{
			rotationFinished = false;
			if (bakedList == null || bakedList.Count == 0 || pointer < 0)
				Bake();
			
			if( bakedList.Count == 0 )
				return null;
		
			var temp = bakedList[pointer++];
			// After the last item the list is cleared and the pointer reset, so the next call
			// bakes and shuffles again.
			if( bakedList.Count <= pointer )
			{
				bakedList.Clear();
				rotationFinished = true;
				pointer = -1;
			}
			return temp;
		}

		public BuildingPrefab Peek( int holeSize )
		{
			if (fillers == null || fillers.Length == 0)
			{
				return null;
			}
			var buildTime = MonoSingletonUndying<Pref>.Inst.building.buildtime;
			if (buildTime.fillerMaxSize <= holeSize)
			{
				holeSize = buildTime.fillerMaxSize - 1;
			}
			
			// Steps down to smaller non-empty buckets, stopping at 1, so bucket 0 is read only
			// when asked for directly; e.g. holeSize 4 with buckets 4 and 3 empty picks from
			// bucket 2.
			for (; fillers[holeSize].Count == 0 && 1 < holeSize; holeSize--);
			if (fillers[holeSize].Count == 0)
			{
				return null;
			}
			
			int idRandom = UnityEngine.Random.Range(0, fillers[holeSize].Count);
			int idDB     = fillers[holeSize][idRandom];
			
			BuildingPrefab bp = randoms[idDB];
			return bp;
		}

		private void Bake()
		{
			foreach( BuildingPrefab bp in  locked )
			{
				bakedList.Add( bp );
			}

			foreach (BuildingPrefab bp in randoms)
			{
				bakedList.Add(bp);
			}

			Shuffle( bakedList, locked.Count );
			pointer = 0;
		}
		

		private void Shuffle( List<BuildingPrefab> list, int from )
		{
			// Only items from index from onward move, keeping the locked prefabs at the front.
			int amount = list.Count - from;
			for( int k = 0; k < amount; ++k )
			{
				int random = UnityEngine.Random.Range( from, list.Count );
				BuildingPrefab temp = list[random];
				list.RemoveAt( random );
				list.Add( temp );
			}
		}
	}
}
