/*
 * An amount of one resource, as a compound cost or a daily reward.
 */
public class ResConfig
{
    public Resource res = Resource.RESOURCE_Gold;
    public CryptoIntVar number = 0;
}
