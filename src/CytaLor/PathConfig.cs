/*
 * Data containers for movement paths. Each PathElement holds parallel lists of x, y, radius and
 * duration per point, PathListStore groups road ids, and PathConfig keys both by string.
 */
using System.Collections.Generic;
namespace CytaLor
{
    public class PathConfig
    {
        public Dictionary<string, PathElement> path = new Dictionary<string, PathElement>();
        public Dictionary<string, PathListStore> listRoad = new Dictionary<string, PathListStore>();
    }

    public class PathElement
    {
        public int id;
        public List<int> x;
        public List<int> y;
        public List<float> radius;
        public List<float> duration;
    }

    public class PathListStore
    {
        public int id;
        public List<int> listRoad;
    }

}
