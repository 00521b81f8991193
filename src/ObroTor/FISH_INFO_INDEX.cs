namespace ObroTor
{
    /// <summary>
    /// The fields of a fish string "id,type,createTime,roadId,moveTime,radius".
    /// </summary>
    public enum FISH_INFO_INDEX
    {
        FISH_ID = 0,
        FISH_TYPE = 1,
        CREATED_TIME = 2,
        ROAD_ID = 3,
        MOVE_TIME = 4,
        RADIUS = 5
    }
}
