/*
 * Applies one of several stored position-and-scale presets to groups of UI transforms, in edit
 * mode as well as play mode. SetUIIndex passes one preset index to every entry in uiElements, and
 * each entry copies that preset into its root's local position and scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CocUI {
    [ExecuteInEditMode]
    public class CustomUISettings : MonoBehaviour {
        [Serializable]
        public class UISettings {
            public Vector3 position = Vector3.zero;
            public Vector3 scale = Vector3.one;
        }
        [Serializable]
        public class UIUnitDataRef {
            public Transform uiRoot;
            public List<UISettings> settings;

            public void Refresh(int idx) {
                // A null settings list, or an index at or past its end, leaves uiRoot as it is.
                if (settings == null || settings.Count <= idx)
                    return;

                uiRoot.localPosition = settings[idx].position;
                uiRoot.localScale = settings[idx].scale;
            }
        }

        public List<UIUnitDataRef> uiElements;

        void Start () {
		
	    }
        void Update() {

        }

        public void SetUIIndex(int idx) {
            for (int i = 0; i < uiElements.Count; ++i) {
                uiElements[i].Refresh(idx);
            }
        }
    }
}
