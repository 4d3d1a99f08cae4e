// Stand-in for the Unity engine: Camera, an orthographic view of the scene that maps screen points to the world; it draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        /// <summary>Width over height of the part of the screen the camera covers.</summary>
        public float aspect { get { return PixelWidth / PixelHeight; } }

        float PixelWidth { get { return Mathf.Max(1f, rect.width * (targetTexture != null ? targetTexture.width : Screen.width)); } }

        float PixelHeight { get { return Mathf.Max(1f, rect.height * (targetTexture != null ? targetTexture.height : Screen.height)); } }

        /// <summary>The enabled cameras of the scene.</summary>
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>A world point from a screen point in pixels; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / PixelWidth - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / PixelHeight - 0.5f) * 2f * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        /// <summary>The screen point in pixels of a world point; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (2f * orthographicSize * aspect) + 0.5f) * PixelWidth, (local.y / (2f * orthographicSize) + 0.5f) * PixelHeight, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
        }

        public void CopyFrom(Camera other)
        {
            orthographicSize = other.orthographicSize;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            depth = other.depth;
            cullingMask = other.cullingMask;
            backgroundColor = other.backgroundColor;
            rect = other.rect;
            targetTexture = other.targetTexture;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        /// <summary>Draws nothing: there is no screen.</summary>
        public void Render() { }
    }
}
