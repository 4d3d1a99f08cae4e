/*
 * Hero state for combat. Enter swaps in a fresh HeroStateMachine and starts it in the global
 * state. Update returns the hero to Idle once the battle scene reports no living enemies, and Exit
 * clears state again.
 */
using UnityEngine;


namespace DalsaVan
{
	public class BattleHeroState: Gof.IHeroState{
		public BattleHeroState(Hero h):base(h){
			
		}
		public override void HandleEvent(int action){
		}
	    public override void Enter(){
			mHero.ClearOldState();
            WOEStateMachine stateMachine = mHero.gameObject.AddComponent<HeroStateMachine>();
            mHero.SetStateMachine(stateMachine);

			mHero.State = WOEStateID.STATE_Gobal;
			MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, mHero.uID, mHero.uID, 0);
            
            BattleSceneManager bsm = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (null != bsm) {
                bsm.UpdateSupportAI();
            }

			// These two hero types start battle with their first-attack flag turned off.
			if ( mHero is Anthony ||
			     mHero is Mercenary ){
				mHero.anim.SetFirstAttack(false);
			}
			
        }
		public override void Update(){
			BattleSceneManager bsm = WOECamera.instance.activeSceneManager as BattleSceneManager;
			if ( bsm.GetAliveEnemyArmy() <= 0 ) {
				mHero.SetNewState(Hero.NewStateSk.Idle);
			}
		}
	    public override void Exit(){
			mHero.ClearOldState();
		}
	}	
}
