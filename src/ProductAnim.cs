/*
 * Building animation with a production effect that SetProdect shows and each state override hides
 * before running the base state change.
 */
using UnityEngine;

public class ProductAnim : ObjectAnim
{
    public tk2dBaseSprite ProductEffect;

    public void SetProdect()
    {
        // ProductEffect must be assigned, since every override dereferences it.
        ProductEffect.gameObject.SetActive(true);
    }

    public override void SetIdle()
    {
        ProductEffect.gameObject.SetActive(false);
        base.SetIdle();

    }

    public override void SetDestory()
    {
        ProductEffect.gameObject.SetActive(false);
        base.SetDestory();
    }

    public override void SetInUpdate()
    {
        ProductEffect.gameObject.SetActive(false);
        base.SetInUpdate();
    }
}
