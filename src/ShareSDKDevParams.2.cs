using UnityEngine;
using cn.sharesdk.unity3d;
