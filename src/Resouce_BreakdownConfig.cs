/*
 * An amount of one resource that decomposing an equipment item gives back.
 */
public class Resouce_BreakdownConfig
{
    public Resource resouce_type = Resource.RESOURCE_Iron;
    public CryptoIntVar number = 0;
}
