/*
 * 
 * 这是个快速的整形随机数算法
 * 
 * 方法 Rand(  )随机一个100以内的数字，用做游戏中的概率
 * 方法 Rand( int max )基于最大值的随机
 * 
 * */
public class WOERandom
{
	protected int mSeed;

	public int Rand()
	{
		// Advances the seed with a wrapping int multiply-add, keeps bits 16 to 30 (0 to 32767),
		// then takes that value modulo 100, so the result is 0 to 99.
		return ( ( mSeed = mSeed * 214013 + 2531011 ) >> 16 & 32767 ) % 100;
	}

	public int Rand( int max )
	{
		// The masked value is never negative, so results fall in 0 to max-1. A max of zero throws
		// DivideByZeroException.
		return ( ( mSeed = mSeed * 214013 + 2531011 ) >> 16 & 32767 ) % max;
	}
	
	public void SetSeed( int seed )
	{
		mSeed = seed;
	}
}
