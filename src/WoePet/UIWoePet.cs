/*
 * Makes a pet object follow a target. SetTarget puts it under the target's parent and reads keep
 * distance and speed from the pet config. Each frame the pet moves toward the target when it is
 * too far away, and it always turns to face it.
 */
using UnityEngine;

using DalsaVan;

namespace WoePet {
    public class UIWoePet : MonoBehaviour 
    {        
        Transform mTgt;
        PetData mData;

        float mKeepDistance = 1.0f;
        float moveSpeed     = 1.0f;
        public void SetTarget(Transform tgt, PetData dt) {
            mTgt = tgt;
            mData = dt;

            transform.SetParent(mTgt.parent);
            transform.localPosition     = Vector3.zero;
            transform.localScale        = Vector3.one;
            transform.localRotation     = Quaternion.identity;
            WOEUtility.SetLayer(transform, mTgt.gameObject.layer);

            if(null == mData) {
                // Without data the values are the squared distance 4 (a distance of 2) and speed
                // 0.5.
                mKeepDistance = 4;
                moveSpeed     = 0.5f;
            }
            else {
                float result = 1;
                if(!float.TryParse(mData.Cnf.keep_distance, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result)) result = 1;
                // Stored squared to match sqrMagnitude in Update: keep_distance "2" gives 4, and
                // an unparsable value gives 1.
                mKeepDistance = result * result;
                if(!float.TryParse(mData.Cnf.move_speed, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result)) result = 1;
                // The config speed is divided by 100, so "50" gives 0.5 before it is scaled by
                // deltaTime as the Slerp fraction.
                moveSpeed = result / 100;
            }
        }

        // Use this for initialization
        void Start() 
        {
        
        }
        
        // Update is called once per frame
        void Update() 
        {
            // Both positions are local, which works because the pet shares the target's parent.
            Vector3 dir = mTgt.localPosition - transform.localPosition;
            float sq = dir.sqrMagnitude;
            if(sq > mKeepDistance) {
                transform.localPosition = Vector3.Slerp(transform.localPosition, mTgt.localPosition, moveSpeed * Time.deltaTime);
            }
            transform.LookAt(mTgt);
        }
    }
}
