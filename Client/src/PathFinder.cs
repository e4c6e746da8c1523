/*
 * Finds a route across a grid of shared Node objects with an A* search. FindPath expands nodes
 * taken from a Heap and skips neighbours that fail Walkable for the two object ids. It records
 * each node's cheapest Parent, and RetracePath follows those links back from the target.
 * GetDistance serves as both the step cost and the estimate to the target. When bmp is set,
 * visited cells are painted and the image is saved once a path is found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

public class PathFinder
{
    private Node[,] Grid;
    public Bitmap bmp;
    /// <summary>
    /// Heap capacity is one slot per grid cell, so a 100 by 50 grid gives 5000. The Contains check
    /// in FindPath keeps any node from being added twice, so the open set never exceeds this.
    /// </summary>
    public int MaxSize
    {
        get
        {
            return Grid.GetLength(0) * Grid.GetLength(1);
        }
    }

    public PathFinder(Node[,] grid)
    {
        Grid = grid;
    }
    public List<Node> FindPath(Point start, Point target, uint objectTargetId, uint objectmonId)
    {
        

        Node startNode = GetNode(start);
        Node targetNode = GetNode(target);
        Heap<Node> openSet = new Heap<Node>(MaxSize);
        HashSet<Node> closedSet = new HashSet<Node>();
        openSet.Add(startNode);
        SetPixel(startNode.Location, Color.Blue);
        while (openSet.Count > 0)
        {
            Node node = openSet.RemoveFirst();
            closedSet.Add(node);
            // The nodes are compared by reference. The search stops the first time the target is
            // taken off the heap, and the returned path runs from start to target inclusive.
            if (node == targetNode)
            {              
                return RetracePath(startNode, targetNode); 
            }

            foreach (Node neighbour in GetNeighbours(node))
            {
                if (!neighbour.Walkable(objectTargetId, objectmonId) || closedSet.Contains(neighbour))
                {
                    continue;
                }

                int gCost = node.GCost + GetDistance(node, neighbour);
                // A node not yet in the open set takes the new cost whatever GCost it still
                // carries, which overwrites values left on shared Grid nodes by earlier searches.
                if (gCost < neighbour.GCost || !openSet.Contains(neighbour))
                {
                    neighbour.GCost = gCost;
                    neighbour.HCost = GetDistance(neighbour, targetNode);
                    neighbour.Parent = node;

                    if (!openSet.Contains(neighbour))
                    {
                        openSet.Add(neighbour);
                        SetPixel(neighbour.Location, Color.Blue);
                    }
                    else 
                    {
                        openSet.UpdateItem(neighbour);
                        SetPixel(neighbour.Location, Color.Red);
                    }

                    
                }
            }
        }
        // This is reached when every reachable cell has been expanded without meeting the target,
        // so callers get null rather than an empty list.
        return null;
    }
    public List<Node> RetracePath(Node startNode, Node endNode)
    {
        List<Node> path = new List<Node>();
        Node currentNode = endNode;
        while (currentNode != startNode)
        {
            path.Add(currentNode);
            currentNode = currentNode.Parent;
            SetPixel(currentNode.Location, Color.Green);
        }
        path.Add(startNode);
        SetPixel(startNode.Location, Color.Green);
        path.Reverse();
        SaveImage();
        return path;

    }

    int GetDistance(Node nodeA, Node nodeB)
    {
        int dstX = Math.Abs(nodeA.Location.X - nodeB.Location.X);
        int dstY = Math.Abs(nodeA.Location.Y - nodeB.Location.Y);

        if (dstX > dstY)
            return 14 * dstY + 10 * (dstX - dstY);
        return 14 * dstX + 10 * (dstY - dstX);
    }

    Node GetNode(Point location)
    {
        return Grid[location.X, location.Y];
    }

    List<Node> GetNeighbours(Node node)
    {
        List<Node> neighbours = new List<Node>();
        
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 && y == 0)
                    continue;
                
                int checkX = node.Location.X + x;
                int checkY = node.Location.Y + y;
                if (checkX >= 0 && checkX < Grid.GetLength(0) && checkY >= 0 && checkY < Grid.GetLength(1))
                {
                    neighbours.Add(Grid[checkX, checkY]);
                }
            }
        }

        return neighbours;
    }
    void SetPixel(Point p, Color color)
    {
        if (bmp == null) return;
        bmp.SetPixel(p.X, p.Y, color);
    }
    void SaveImage()
    {
        if (bmp == null)
            return;
        bmp.Save("D:\\Library\\Sample" + new Random().Next().ToString() + ".png");
    }
}
