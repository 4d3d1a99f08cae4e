/*
 *  用于判断基类是继承建筑 兵种
 */
public enum ObjectType
{
    OT_Building = 0,
    OT_Avatar = 1,

}
