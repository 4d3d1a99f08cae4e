/*
 * Alliance war states with fixed values 0 to 5, from signup through statistics.
 */
namespace EWarData
{
    public enum EWarStateSk
    {
        signup = 0,
        ready = 1,
        battle = 2,
        settlement = 3,
        free = 4,
        statistics = 5,
    }
}
