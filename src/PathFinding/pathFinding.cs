/*
 * Finds a walking route between two tiles on one floor using A*. performPathFinding keeps open and
 * closed lists and expands the open node with the lowest f score. getNeighbors supplies up to four
 * neighbours, dropping steps that rooms.isAValidMovement rejects or that land on blocked tiles.
 * When the destination comes off the open list, getPath follows parent links back, so the list
 * runs from the destination toward the start and leaves the start tile out. nextMove then pops
 * steps from the list's end, beginning with the tile next to the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoomsControls;

namespace PathFinding
{
    public class pathFinding
    {
        public pathFinding()
        {
        }

        /// <summary>
        /// Returns a path list.
        /// </summary>
        /// <param name="aGameNode"></param>
        /// <param name="aPathList"></param>
        /// <returns></returns>
        //recursive
        static List<tile> getPath(node aGameNode, ref List<tile> aPathList)
        {
            // The loop body always returns, so it acts as an if: each call adds one tile and
            // recurses to the parent, stopping at the start node, whose tile is left out. Example:
            // route S, A, B, G yields [G, B, A]; a start equal to the destination yields an empty
            // list.
            while (aGameNode.parentNode != null)
            {
                aPathList.Add(aGameNode.gameTile);
                return getPath(aGameNode.parentNode, ref aPathList);
            }
            return aPathList;
        }

        /// <summary>
        /// Returns the next tile to move on.
        /// </summary>
        /// <param name="aTileList"></param>
        /// <returns></returns>
        public static tile nextMove(List<tile> aTileList)
        {
            // Takes the last tile, the one nearest the start. The list must not be empty, since
            // index -1 would throw.
            tile aNextMove = aTileList[aTileList.Count - 1];
            aTileList.RemoveAt(aTileList.Count - 1);
            return aNextMove;
        }

        /// <summary>
        /// Determines if a person can move from the best tile
        /// onto the tile next to it.
        /// </summary>
        /// <param name="aBestTile"></param>
        /// <param name="aNeighborTile"></param>
        /// <returns></returns>
        static bool isMatchingTile(tile aBestTile, tile aNeighborTile, tile startTile, tile endTile)
        {
            bool aIsMatchingTile = false;

            // A step is allowed when the two room types permit the move and the neighbour is not a
            // blocked tile.
            if ((rooms.isAValidMovement(aBestTile.roomType, aNeighborTile.roomType)) && !isNeighborObject(aNeighborTile, endTile))
            {
                aIsMatchingTile = true;
            }
            return aIsMatchingTile;
        }

        static bool isNeighborObject(tile aNeighborTile, tile aEndTile)
        {
            // The destination is never treated as blocked, so a route may end on such a tile.
            if (aNeighborTile == aEndTile)
                return false;

            // Tiles with these floorValue codes cannot be walked through.
            if (aNeighborTile.floorValue == 99 || aNeighborTile.floorValue == 24 || aNeighborTile.floorValue == 25 || aNeighborTile.floorValue == 26)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Gets the neighbor tiles next to the aBestNode that can be
        /// moved onto.
        /// </summary>
        /// <param name="aBestNode"></param>
        /// <param name="aGoalEnd"></param>
        /// <returns></returns>
        static List<node> getNeighbors(node aBestNode, node aGoalEnd, int aFloor, node aStartNode)
        {
            List<node> aTempList = new List<node>();

            // The heuristic is measured to the goal tile. Each new node gets that distance alone
            // as its f score, and performPathFinding recomputes f as g plus h before using it.
            int aXLoc = aGoalEnd.gameTile.xLoc;
            int aYLoc = aGoalEnd.gameTile.yLoc;
            tile aStartTile = tileManager.findTile(aStartNode.gameTile.xLoc, aStartNode.gameTile.yLoc, aFloor);

            // Neighbours are checked left, right, up, down, keeping x within 0 to maxSize - 1 of
            // the commander ship and y within 0 to 5.
            if (aBestNode.gameTile.xLoc > 0)
            {
                tile aLeftNeighbor = tileManager.findTile(aBestNode.gameTile.xLoc - 1,
                aBestNode.gameTile.yLoc, aFloor);

                node aNeighborTile = new node(aLeftNeighbor, getManhattanDistance(aLeftNeighbor.xLoc, aLeftNeighbor.yLoc, aXLoc, aYLoc),
                aBestNode.g_score + 1);
                aNeighborTile.g_score = aBestNode.g_score + 1;
                if (isMatchingTile(aBestNode.gameTile, aLeftNeighbor, aStartTile, aGoalEnd.gameTile))
                {
                    aTempList.Add(aNeighborTile);
                }
            }

            if (aBestNode.gameTile.xLoc < Player.Commander.commanderShip.maxSize - 1)
            {
                tile aRightNeighbor = tileManager.findTile(aBestNode.gameTile.xLoc + 1,
                    aBestNode.gameTile.yLoc, aFloor);

                if (isMatchingTile(aBestNode.gameTile, aRightNeighbor, aStartTile, aGoalEnd.gameTile))
                {
                    aTempList.Add(new node(aRightNeighbor, getManhattanDistance(aRightNeighbor.xLoc,
                        aRightNeighbor.yLoc, aXLoc, aYLoc),
                        aBestNode.g_score + 1));
                }
            }

            if (aBestNode.gameTile.yLoc > 0)
            {
                tile aUpNeighbor = tileManager.findTile(aBestNode.gameTile.xLoc, aBestNode.gameTile.yLoc - 1,
                    aFloor);

                if (isMatchingTile(aBestNode.gameTile, aUpNeighbor, aStartTile, aGoalEnd.gameTile))
                {
                    aTempList.Add(new node(aUpNeighbor, getManhattanDistance(aUpNeighbor.xLoc, aUpNeighbor.yLoc,
                        aXLoc, aYLoc), aBestNode.g_score + 1));
                }
            }

            if (aBestNode.gameTile.yLoc < 5)
            {
                tile aDownNeighbor = tileManager.findTile(aBestNode.gameTile.xLoc, aBestNode.gameTile.yLoc + 1,
                    aFloor);

                if (isMatchingTile(aBestNode.gameTile, aDownNeighbor, aStartTile, aGoalEnd.gameTile))
                {
                    aTempList.Add(new node(aDownNeighbor, getManhattanDistance(aDownNeighbor.xLoc,
                        aDownNeighbor.yLoc, aXLoc, aYLoc), aBestNode.g_score + 1));
                }
            }

            return aTempList;
        }

        /// <summary>
        /// Returns the best node on the oppenList.
        /// </summary>
        /// <param name="aOpenList"></param>
        /// <returns></returns>
        static node getBestNode(List<node> aOpenList)
        {
            // A linear scan for the lowest f score; on ties, the earliest node in the list wins.
            // performPathFinding calls this only while the list has entries, so the empty
            // placeholder node is never returned.
            float currentHeuristic = float.MaxValue;
            node aBestNode = new node();
            foreach (node aNode in aOpenList)
            {
                if (aNode.f_score < currentHeuristic)
                {
                    aBestNode = aNode;
                    currentHeuristic = aBestNode.f_score;
                }
            }

            return aBestNode;
        }

        /// <summary>
        /// Removes a node from the openlist.
        /// </summary>
        /// <param name="aBestNode"></param>
        /// <param name="aOpenList"></param>
        /// <returns></returns>
        static List<node> removeNode(node aBestNode, List<node> aOpenList)
        {
            int aPosition = 0;
            bool aFound = false;
            foreach (node aNode in aOpenList)
            {
                // Nodes match by x and y, not by reference, and only the first match is removed.
                if (aNode.gameTile.xLoc == aBestNode.gameTile.xLoc &&
                    aNode.gameTile.yLoc == aBestNode.gameTile.yLoc)
                {
                    aFound = true;
                    break;
                }
                aPosition++;
            }
            if (aFound)
            {
                aOpenList.RemoveAt(aPosition);
            }
            return aOpenList;
        }

        /// <summary>
        /// Returns if a node is in the openlist.
        /// </summary>
        /// <param name="aBestNode"></param>
        /// <param name="aOpenList"></param>
        /// <returns></returns>
        static bool isValueInList(node aBestNode, List<node> aOpenList)
        {
            foreach (node aNode in aOpenList)
            {
                // Uses the same x and y match without comparing floors, since a search stays on
                // one floor.
                if (aNode.gameTile.xLoc == aBestNode.gameTile.xLoc &&
                    aNode.gameTile.yLoc == aBestNode.gameTile.yLoc)
                {
                    return true;
                }
            }
            return false;
        }

        public static int getManhattanDistance(int startX, int startY, int endX, int endY)
        {
            // Example: (2,1) to (5,3) is 3 + 2 = 5.
            return Math.Abs(endX - startX) + Math.Abs(endY - startY);
        }

        /// <summary>
        /// Performs pathfinding with the a* algorithm.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static List<tile> performPathFinding(tile start, tile destination, int aFloor)
        {
            node goalEnd = new node(destination, 0, 0);
            node goalStart = new node(start, getManhattanDistance(start.xLoc, start.yLoc, destination.xLoc,
                destination.yLoc), 0);
            List<node> aOpenList = new List<node>();
            List<node> aClosedList = new List<node>();
            aOpenList.Add(goalStart);
            List<tile> aTempList = new List<tile>();
            goalStart.g_score = 0;
            goalStart.f_score = goalStart.g_score + getManhattanDistance(start.xLoc, start.yLoc,
                destination.xLoc, destination.yLoc);

            while (aOpenList.Count > 0)
            {
                node aBestNode = getBestNode(aOpenList);

                // Tiles are compared by reference, so the goal is reached only when a neighbour
                // lookup returns the same tile object as destination.
                if (aBestNode.gameTile == goalEnd.gameTile)
                {
                    getPath(aBestNode, ref aTempList);
                    return aTempList;
                }
                // Nodes on the closed list are never reopened. With unit steps and the Manhattan
                // heuristic, a node's first expansion already has its lowest cost.
                aOpenList = removeNode(aBestNode, aOpenList);
                aClosedList.Add(aBestNode);

                List<node> aNeighborList = getNeighbors(aBestNode, goalEnd, aFloor, goalStart);

                foreach (node aNeighbor in aNeighborList)
                {
                    if (isValueInList(aNeighbor, aClosedList))
                    {
                        continue;
                    }
                    else
                    {
                        // Neighbours are adjacent, so this distance is always 1 and the tentative
                        // cost is the parent's g plus 1.
                        float tentative_g_score = aBestNode.g_score +
                            getManhattanDistance(aNeighbor.gameTile.xLoc, aNeighbor.gameTile.yLoc,
                            aBestNode.gameTile.xLoc, aBestNode.gameTile.yLoc);

                        node aOpenNode = aOpenList.FirstOrDefault(n => n.gameTile.xLoc == aNeighbor.gameTile.xLoc &&
                            n.gameTile.yLoc == aNeighbor.gameTile.yLoc);
                        // A neighbour already on the open list is updated in place when this route
                        // is cheaper, rather than being added twice; a new neighbour is linked to
                        // this node and added.
                        if (aOpenNode == null || tentative_g_score < aOpenNode.g_score)
                        {
                            node aTarget = aOpenNode ?? aNeighbor;
                            aTarget.parentNode = aBestNode;
                            aTarget.g_score = tentative_g_score;
                            aTarget.f_score = aTarget.g_score + getManhattanDistance(aTarget.gameTile.xLoc,
                                aTarget.gameTile.yLoc, goalEnd.gameTile.xLoc, goalEnd.gameTile.yLoc);

                            if (aOpenNode == null)
                            {
                                aOpenList.Add(aNeighbor);
                            }
                        }
                    }
                }
            }
            // Reached only when the open list empties without finding the destination, so the list
            // is empty.
            return aTempList;
        }
    }
}
