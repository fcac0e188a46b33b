/*
 * Tree node with a step, an int value (default -1), a parent link and child ints.
 */
using System.Collections.Generic;

public class PathTree {
    public int step;
    public PathTree parent;
    public int value = -1;
    public List<int> child = new List<int>();

    public PathTree(int _step, int _value, PathTree _parent)
    {
        step = _step;
        value = _value;
        parent = _parent;
    }
}
