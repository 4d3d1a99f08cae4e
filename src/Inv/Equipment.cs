/*
 * Equipment is an Item with a body slot, an attribute kind and a validity flag tied to hero level.
 * SetValid compares the hero's level with the config's level_requirement, and IsValid reports the
 * result. IsValid forces true while the item sits in the bag (place 0).
 */
using System ;
using Inv ;

namespace Inv
{
    public class Equipment : Item
    {
		public enum Parts
		{
			head,
            neck,
            weapon,
            shield,
            chest,
            feet
        }
			
		public enum Attrs
		{
			hp,
			hit,
			defense,
			speed,
			skill
		}

        private Parts mPartType;

        public  Parts Type
        {
            get { return mPartType; }
            set { mPartType = value ;}
        }

        private Attrs mAttrType;
        private bool mValid ;

        public override bool IsValid
        {
            get 
			{
				if(this.place == 0 )
				{
					mValid = true ;
				}
				return mValid ;
			}
        }

        public  void SetValid(HeroData data)
        {
			mValid = true ;
			if(this.place == 0)
			{
				return ;
			}

			Conf.EquipmentConf confEquip = this.ItCf as Conf.EquipmentConf;

			if(confEquip == null )
			{
				return ;
			}
						
			// Example: a level_requirement of 10 with a hero at level 9 gives invalid. A hero at
			// level 10, or a config that is not equipment, leaves the item valid.
			if(data.level < confEquip.level_requirement)
			{
				mValid = false;
			}
        }

        public Attrs Attr
        {
            get { return mAttrType; }
            set { mAttrType = value; }
        }
    }
}
