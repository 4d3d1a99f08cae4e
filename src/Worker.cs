/*
 * Moves a worker NPC between its hut and the building the hut is upgrading. In battle it heads to
 * the town center at double speed and hides on arrival. Otherwise, while the hut is idle, it walks
 * home at normal speed and hides there. While an upgrade runs, it walks to the building and faces
 * its old center. It then sends a ChangeState message.
 */
using UnityEngine;
using System.Collections.Generic;

public class Worker : NPC {

	private Hut mHut;

	public Hut hut {
		get { return mHut; }
		set { mHut = value; }
	}

	protected override void FindTarget() {
		SceneManager scene = WOECamera.instance.activeSceneManager;
		List<WOEObject> searchList = new List<WOEObject>();
		
		if (mInBattle) {
			searchList.Add(scene.townCenter);
			mMovementSpeed = mOrginMovementSpeed * SPEEDUP_FACTOR;
		}
		else {
			gameObject.SetActive(true);

			if (mHut.isIdle) {
				searchList.Add(mHut);
				// Re-arming the flag makes the next trip to an upgrade run at double speed.
				mFirstTimeSeek = true;
				mMovementSpeed = mOrginMovementSpeed;
			}
			else {
				searchList.Add(mHut.upgradeBuilding);

				if (mFirstTimeSeek) {
					mMovementSpeed = mOrginMovementSpeed * SPEEDUP_FACTOR;
				}
			}
		}
		
		mPathList = null;
		mSearchPos = transform.position;
		AStarPath.instance.FindPath(this, searchList);
		target = searchList[0];
	}
	
	protected override void ArriveAtDestination() {
		StopJump();

		if (mInBattle) {
			gameObject.SetActive(false);
		}
		else {
			if (mHut.isIdle) {
				gameObject.SetActive(false);
			}
			else {
				Vector3 pos = WOEUtility.MapPosToWorldPos(mHut.upgradeBuilding.OldBuildingCenter, ObjectType.OT_Building);
				mDir = pos - transform.position;

				if (mAnim != null) {
					mAnim.DirectChange(mDir);
				}

				MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);

				// Only the first trip after idling is sped up, so speed is restored here and later
				// seeks walk normally.
				if (mFirstTimeSeek) {
					mMovementSpeed = mOrginMovementSpeed;
					mFirstTimeSeek = false;
				}
			}
		}
	}
}
