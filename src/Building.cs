// 建筑在服务器数据中的状态（BuildingData.buildingState），取值与 WOEStateID 一致
public static class Building
{
    public enum BuildState
    {
        BS_DESTROY = (int)WOEStateID.STATE_Destroy,
    }
}
