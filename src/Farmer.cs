/*
 * Moves a farmer NPC between farm targets and the town center. FindTarget picks the next
 * destination and starts an A* search, and ArriveAtDestination decides what happens next. Outside
 * battle, a first seek picks how many farm targets to visit. After those visits the farmer walks
 * to the town center, hides, and schedules another Seek. In battle it runs to the town center at
 * double speed and hides on arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class Farmer : NPC {

	private const int TARGET_COUNT_MAX = 3;
	private const int TARGET_COUNT_MIN = 1;
	private const int STAYIN_TIME_MAX = 3;
	private const int STAYIN_TIME_MIN = 1;

	private int mTargetCount;

	protected override void FindTarget() {
		SceneManager scene = WOECamera.instance.activeSceneManager;
		List<WOEObject> searchList = new List<WOEObject>();

		if (mInBattle) {
			searchList.Add(scene.townCenter);
			mMovementSpeed = mOrginMovementSpeed * SPEEDUP_FACTOR;
		}
		else {
			if (mFirstTimeSeek) {
				if (!gameObject.activeSelf) {
					MapPos pos = scene.townCenter.GetBuildPosition(objectID);
					transform.position = WOEUtility.MapPosToWorldPos(pos, ObjectType.OT_Avatar);
				}

				// Integer Random.Range excludes its max, so the +1 gives 1 to 3 visits.
				mTargetCount = Random.Range(TARGET_COUNT_MIN, TARGET_COUNT_MAX+1);
				gameObject.SetActive(true);
			}

			if (mTargetCount == 0) {
				searchList.Add(scene.townCenter);
			}
			else {
				searchList.Add(scene.GetFarmerTarget());
			}

			mMovementSpeed = mOrginMovementSpeed;
			// With a count of 2, the trips are target (to 1), target (to 0), then town center (to
			// -1); arriving at -1 ends the round.
			mTargetCount --;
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
		else if (mTargetCount < 0) {
			gameObject.SetActive(false);
			mFirstTimeSeek = true;

			// The integer max is exclusive, so the wait before seeking again is 1 or 2.
			int time = Random.Range(STAYIN_TIME_MIN, STAYIN_TIME_MAX);
			MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Seek, uID, uID, time);
		}
		else {
			if (mTarget != null) {
				mDir = mTarget.transform.position - transform.position;

				if (mAnim != null) {
					mAnim.DirectChange(mDir);
				}
			}

			if (mFirstTimeSeek) {
				mFirstTimeSeek = false;
			}

			MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);
		}
	}
}
