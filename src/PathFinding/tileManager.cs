/*
 * Keeps one shared map of tiles keyed by "x,y,floor" text and offers lookups, random draws and
 * in-place edits of tile fields. Every method reads or writes the same static dictionary, so
 * clearTiles must run before the map is filled again with addTile. Tiles are reference objects, so
 * field changes made here are seen by any caller holding the same tile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PathFinding
{
	public static class tileManager {
		//key is combination of x,y,floor, value is associated tile
		private static Dictionary<string, tile> battleMap = new Dictionary<string, tile> ();
	
		static public void addTile (int aXGamePos, int aYGamePos, int aFloor, tile aGameTile) {
			// Dictionary.Add throws on a key already present, so adding the same x,y,floor twice
			// fails. UpdateNewTile replaces an entry instead.
			battleMap.Add ((aXGamePos.ToString() + "," + aYGamePos.ToString()+ ","+aFloor.ToString()), aGameTile);
		}
		static public void clearTiles(){
			battleMap.Clear();
		}
		static public tile findRandomTile(bool changeFloorAllowed, CrewMembers.LifeForm currentLifeForm) {
			tile aTile = null;
		
			// Keeps drawing until the drawn column has a tile at row 4 on the drawn floor, and
			// returns that tile; one whose roomType is 23 returns straight away.
			while (aTile == null) {
				int xTileLocation = Globals.randomGenerator.randomInteger(2, Player.Commander.commanderShip.maxSize);
			
				int findFloor;
				if (changeFloorAllowed) {
					// The lower bound is 5 minus the floor count, so a 3-floor ship draws from
					// floor 2 upward.
					findFloor = Globals.randomGenerator.randomInteger((5-Player.Commander.commanderShip.floors), 4);
				} else {
					findFloor = currentLifeForm.floor;
				}
				// Ships with a hangar never yield a floor-4 tile; the draw is simply repeated.
				if(Player.Commander.commanderShip.HasHangar && findFloor == 4){
					continue;
				}
				if (battleMap.ContainsKey(xTileLocation.ToString () + "," + 4 + "," + findFloor.ToString())) {
					aTile = battleMap [xTileLocation.ToString () + "," + 4 + "," + findFloor.ToString ()];
					if (aTile.roomType == 23) {
						return aTile;
					}
				}
			}
			return aTile;
		}

		static public void updateEntranceTiles(tile aEntranceTile){
			int changeX = 0;
			int changeY = 0;
			int changeFloor = 0;
			bool found = false;

			//needed to reload existing tiles/rooms
			foreach (KeyValuePair<string, tile> item in battleMap) {
				// A tile matches on xLoc, yLoc and floorValue, but its key is rebuilt from
				// shipFloor. Only a match whose key exists is replaced.
				if (item.Value.xLoc == aEntranceTile.xLoc && item.Value.yLoc == aEntranceTile.yLoc && item.Value.floorValue == aEntranceTile.floorValue &&
					battleMap.ContainsKey(string.Format("{0},{1},{2}", item.Value.xLoc, item.Value.yLoc, item.Value.shipFloor))) {
					found = true;
					changeX = item.Value.xLoc;
					changeY = item.Value.yLoc;
					changeFloor = item.Value.shipFloor;
					break;
				}
			}

			// The write happens after the loop because changing the dictionary while enumerating
			// it throws.
			if (found) {
					battleMap [string.Format ("{0},{1},{2}", changeX, changeY, changeFloor)] = aEntranceTile;
			}
		}
		static public void setWallTile (int wallLocation, int aShipFloor) {
			foreach (KeyValuePair<string, tile> item in battleMap) {
				// Covers the wall column and its two neighbours; for wallLocation 5 that is
				// columns 4, 5 and 6. Only rows below 4 are marked.
				for (int i = wallLocation - 1; i <= wallLocation+1; i++) {
					if (item.Value.xLoc == i && item.Value.floorValue == aShipFloor && item.Value.yLoc < 4) {
						// This changes a field of the stored tile object, not the dictionary, so
						// it is allowed during enumeration.
						item.Value.roomType = 99;
					}
				}
			}
		}
		static public void removeEntranceTile(tile aEntranceTile){
			// The tile stays in the map; only its two fields are reset.
			aEntranceTile.roomType = 0;
			aEntranceTile.floorValue = 0;
		}
		static public void UpdateNewTile(tile aNewTile){
			battleMap [string.Format("{0},{1},{2}", aNewTile.xLoc, aNewTile.yLoc, aNewTile.shipFloor)] = aNewTile;
		}
		static public tile findTile (int xTileLoc, int yTileLoc, int aFloor) {
		
			tile aTile;
			// Gives null when no tile exists at that position.
			if (battleMap.TryGetValue (xTileLoc.ToString () + "," + yTileLoc.ToString () + ","+aFloor.ToString(), out aTile)) {
				return aTile;
			}
			return null;
		}
		static public void updateObjectTile(int aXTileLoc, int yTileLoc, int aFloor, int aRoomType){
			tile aTile = new tile ();
			if (battleMap.TryGetValue (aXTileLoc.ToString () + "," + yTileLoc.ToString () + ","+aFloor.ToString(), out aTile)) {
				aTile.floorValue = 24;
				aTile.roomType = aRoomType;
				battleMap [aXTileLoc.ToString () + "," + yTileLoc.ToString () + ","+aFloor.ToString()] = aTile;
			}
		}
		static public void updateWallTile(int aXTileLoc, int yTileLoc, int aFloor){
			tile aTile;
			if (battleMap.TryGetValue (aXTileLoc.ToString() + "," + yTileLoc.ToString() + ","+aFloor.ToString(), out aTile)) {
				aTile.floorValue = 26;
				battleMap [aXTileLoc.ToString() + "," + yTileLoc.ToString() + ","+aFloor.ToString()] = aTile;
			}
		}
		/// <summary>
		/// Returns the x and y parsed from the key of the first tile at that position on any floor,
		/// with z left at 0. If there is no match, it returns the zero vector.
		/// </summary>
		static public Vector3 getWorldPosition(int xTileLoc, int yTileLoc){
			Vector3 worldPosition;
			worldPosition = new Vector3();
			foreach (KeyValuePair<string, tile> item in battleMap) {
				if (item.Value.xLoc == xTileLoc && item.Value.yLoc == yTileLoc) {
					string[] s;
					s = item.Key.ToString().Split(new char[] {','});
					worldPosition = new Vector3( System.Single.Parse( s[0]), System.Single.Parse(s[1]));
					return worldPosition;
				}
			}
			return worldPosition;
		}
	}
}
