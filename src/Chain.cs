using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Go
{
    /// <summary>
    /// Flood-fills a group of connected points of one state. For each side, it records which group
    /// points meet the board edge or a border-state point, then tests or clears the group.
    /// </summary>
    class Chain
    {
        /// <summary>
        /// Work queue: the first entry is taken each pass and newly found neighbours go on the end,
        /// so the fill spreads breadth-first.
        /// </summary>
        private List<int> nodes = new List<int>();               // The nodes yet to be examined

        private List<int> completedNodes = new List<int>();      // The nodes that have been part of the chain

        private List<int> topBorderNodes = new List<int>();      // The nodes that are connected to the top border

        private List<int> rightBorderNodes = new List<int>();    // The nodes that are connected to the right border

        private List<int> downBorderNodes = new List<int>();     // The nodes that are connected to the bottom border

        private List<int> leftBorderNodes = new List<int>();     // The nodes that are connected to the left border

        /// <summary>
        /// Points in this state join the group. Neighbours that are neither this state nor
        /// stateBorder are skipped and recorded nowhere.
        /// </summary>
        private Intersection.IntersectionState stateToCount;     // The state of nodes on tile to be counted (will be empty if checking liberties of chain)

        private Intersection.IntersectionState stateBorder;      // The state that works as the boarder for the chain

        private List<Intersection> allNodes = new List<Intersection>();  // List of all the nodes on the board

        public List<int> CompletedNodes
        {
            get { return completedNodes; }
            set { completedNodes = value; }
        }

        public Intersection.IntersectionState StateToCount
        {
            get { return stateToCount; }
            set { stateToCount = value; }
        }

        public Intersection.IntersectionState StateBorder
        {
            get { return stateBorder; }
            set { stateBorder = value; }
        }


        /// <summary>
        /// Constructor for chain.  Takes in a list of all the board's intersections
        /// </summary>
        /// <param name="intersections">A list of all the intersections on the board</param>    
        public Chain(List<Intersection> intersections)
        {
            allNodes = intersections;
        }


        /// <summary>
        /// This is the main part of the chain object.  This method takes in a single node
        /// and generates the chain from its neighbors.  
        /// </summary>
        /// <param name="firstNode">the single node to generate the chain from </param>    
        public void CreateChain(int firstNode)
        {
            // Only the queue is reset. Completed and border lists keep their entries from earlier
            // calls, so one Chain per group keeps results apart.
            nodes.Clear();
            nodes.Add(firstNode);

            while (nodes.Count > 0)
            {
                int up, right, down, left;
                int node = nodes[0];
                
                // CheckNeighbors is ordered up, right, down, left, and -1 means off the board,
                // which counts as a border on that side.
                up = allNodes[node].CheckNeighbors[0];
                if (up == -1 || allNodes[up].Intersection_State == stateBorder)
                {
                    if (!topBorderNodes.Contains(node))
                    {
                        topBorderNodes.Add(node);
                    }
                }
                else if (allNodes[up].Intersection_State == stateToCount)
                {
                    // Checking both lists keeps each point from being queued or expanded twice.
                    if (!completedNodes.Contains(up))
                    {
                        if (!nodes.Contains(up))
                        {
                            nodes.Add(up);
                        }
                    }
                }

                right = allNodes[node].CheckNeighbors[1];
                if (right == -1 || allNodes[right].Intersection_State == stateBorder)
                {
                    if (!rightBorderNodes.Contains(node))
                    {
                        rightBorderNodes.Add(node);
                    }
                }
                else if (allNodes[right].Intersection_State == stateToCount)
                {
                    if (!completedNodes.Contains(right))
                    {
                        if (!nodes.Contains(right))
                        {
                            nodes.Add(right);
                        }
                    }
                }
                
                down = allNodes[node].CheckNeighbors[2];
                if (down == -1 || allNodes[down].Intersection_State == stateBorder)
                {
                    if (!downBorderNodes.Contains(node))
                    {
                        downBorderNodes.Add(node);
                    }
                }
                else if (allNodes[down].Intersection_State == stateToCount)
                {
                    if (!completedNodes.Contains(down))
                    {
                        if (!nodes.Contains(down))
                        {
                            nodes.Add(down);
                        }
                    }
                }

                left = allNodes[node].CheckNeighbors[3];
                if (left == -1 || allNodes[left].Intersection_State == stateBorder)
                {
                    if (!leftBorderNodes.Contains(node))
                    {
                        leftBorderNodes.Add(node);
                    }
                }
                else if (allNodes[left].Intersection_State == stateToCount)
                {
                    if (!completedNodes.Contains(left))
                    {
                        if (!nodes.Contains(left))
                        {
                            nodes.Add(left);
                        }
                    }
                }

                if (!completedNodes.Contains(node))
                {
                    completedNodes.Add(node);
                }

                // The node is always nodes[0], so this removes the head of the queue.
                nodes.Remove(node);
            }
        }


        /// <summary>
        /// This method takes in a single state that is used for the chain object's border.  If the
        /// chain has any liberties inside or outside of it's border, the method returns false.
        /// In cases where the chain does not have a liberty, the method returns true. 
        /// </summary>
        /// <param name="surroundingState">The surrounding state to test</param>   
        /// <returns>Returns a bool value, true if the chain does not have a liberty, otherwise false. </returns>  
        public bool HasLiberty(Intersection.IntersectionState surroundingState)
        {
            // First pass: any empty point next to any group point makes the result false. That
            // includes empty points reached through neighbours that were skipped during the fill.
            int node = 0;
            for (; node < completedNodes.Count; node++)
            {
                int currentNode = completedNodes[node];
                int up = allNodes[currentNode].CheckNeighbors[0];
                int right = allNodes[currentNode].CheckNeighbors[1];
                int down = allNodes[currentNode].CheckNeighbors[2];
                int left = allNodes[currentNode].CheckNeighbors[3];
                if (up != -1 && allNodes[up].Intersection_State == Intersection.IntersectionState.Empty)
                    return false;
                if (right != -1 && allNodes[right].Intersection_State == Intersection.IntersectionState.Empty)
                    return false;
                if (down != -1 && allNodes[down].Intersection_State == Intersection.IntersectionState.Empty)
                    return false;
                if (left != -1 && allNodes[left].Intersection_State == Intersection.IntersectionState.Empty)
                    return false;
            }

            // Second pass: each recorded border neighbour that is on the board must be exactly
            // surroundingState, while edge sides are ignored. The result is true only when both
            // passes find nothing.
            node = 0;
            for (; node < topBorderNodes.Count; node++)
            {
                int currentNode = topBorderNodes[node];
                int up = allNodes[currentNode].CheckNeighbors[0];
                if (up != -1 && allNodes[up].Intersection_State != surroundingState)
                    return false;
            }

            node = 0;
            for (; node < rightBorderNodes.Count; node++)
            {
                int currentNode = rightBorderNodes[node];
                int right = allNodes[currentNode].CheckNeighbors[1];
                if (right != -1 && allNodes[right].Intersection_State != surroundingState)
                    return false;
            }

            node = 0;
            for (; node < downBorderNodes.Count; node++)
            {
                int currentNode = downBorderNodes[node];
                int down = allNodes[currentNode].CheckNeighbors[2];
                if (down != -1 && allNodes[down].Intersection_State != surroundingState)
                    return false;
            }

            node = 0;
            for (; node < leftBorderNodes.Count; node++)
            {
                int currentNode = leftBorderNodes[node];
                int left = allNodes[currentNode].CheckNeighbors[3];
                if (left != -1 && allNodes[left].Intersection_State != surroundingState)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// This method takes in a single state that is used for the chain object's border.  If the
        /// chain is surrounded by only one tile type, the method returns true, else it returns false.
        /// </summary>
        /// <param name="surroundingState">The surrounding state to test</param>   
        /// <returns>Returns a bool value, true if the chain is surronded by only by possibility specified, otherwise false. </returns>  
        public bool Surrounded(Intersection.IntersectionState surroundingState)
        {
            // Set once any border neighbour on the board matches. A group whose only border is the
            // board edge therefore returns false rather than true.
            bool touchesSurroundingState = false;
            int node = 0;
            for (; node < topBorderNodes.Count; node++)
            {
                int currentNode = topBorderNodes[node];
                int up = allNodes[currentNode].CheckNeighbors[0];
                // Any on-board border neighbour of a different state ends the test at once.
                if (up != -1 && allNodes[up].Intersection_State != surroundingState)
                    return false;
                if(up != -1 && allNodes[up].Intersection_State == surroundingState)
                    touchesSurroundingState = true;
            }

            node = 0;
            for (; node < rightBorderNodes.Count; node++)
            {
                int currentNode = rightBorderNodes[node];
                int right = allNodes[currentNode].CheckNeighbors[1];
                if (right != -1 && allNodes[right].Intersection_State != surroundingState)
                    return false;
                if (right != -1 && allNodes[right].Intersection_State == surroundingState)
                    touchesSurroundingState = true;
            }

            node = 0;
            for (; node < downBorderNodes.Count; node++)
            {
                int currentNode = downBorderNodes[node];
                int down = allNodes[currentNode].CheckNeighbors[2];
                if (down != -1 && allNodes[down].Intersection_State != surroundingState)
                    return false;
                if (down != -1 && allNodes[down].Intersection_State == surroundingState)
                    touchesSurroundingState = true;
            }

            node = 0;
            for (; node < leftBorderNodes.Count; node++)
            {
                int currentNode = leftBorderNodes[node];
                int left = allNodes[currentNode].CheckNeighbors[3];
                if (left != -1 && allNodes[left].Intersection_State != surroundingState)
                    return false;
                if (left != -1 && allNodes[left].Intersection_State == surroundingState)
                    touchesSurroundingState = true;
            }

            if (touchesSurroundingState == false)
                return false;
            else
                return true;
        }


        /// <summary>
        /// This method is used to capture a chain
        /// </summary>
        /// <returns>Returns an int value that is the total number of pieces transfered back to the player</returns>  
        public int Capture()
        {
            // Clears every point collected by CreateChain to Empty. The returned count always
            // equals CompletedNodes.Count, and it is 0 if no chain was built.
            int pieces = 0;

            for (int node = 0; node < completedNodes.Count; node++)
            {
                allNodes[completedNodes[node]].Intersection_State = Intersection.IntersectionState.Empty;
                pieces++;
            }

            return pieces;
        }

    }
}
