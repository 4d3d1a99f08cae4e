public interface IConsumer
{
	Resource ReloadResType();

    // minimum cost in action
    int NeedCost();

    int ActiveTimesLeft();

    int ActiveTimes();

    void Reload();

    // reload required cost 
    int ReloadCost();

    // reload required cost in next time
    int ReloadCostNext();

    int ReloadCostMax();
}
