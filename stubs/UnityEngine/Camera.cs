// Stand-in for the Unity engine (headless): Camera, with its viewport on the host-set Screen and real
// ray math for a perspective or orthographic camera. Nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public int pixelWidth { get { return (int)Math.Round(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)Math.Round(rect.height * Screen.height); } }

        // The enabled cameras of active objects (FindObjectsOfType sees active objects only).
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        // The first of them tagged "MainCamera", else the first of them.
        public static Camera main
        {
            get
            {
                Camera[] cameras = allCameras;
                foreach (Camera c in cameras)
                    if (c.gameObject.tag == "MainCamera") return c;
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        // From a pixel position through the near plane, in world space.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = (position.x - rect.x * Screen.width) / pixelWidth;
            float vy = (position.y - rect.y * Screen.height) / pixelHeight;
            Vector3 origin = ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }

        // A viewport point (0..1 across the camera's rect) at z world units in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)pixelWidth / pixelHeight;
            float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfHeight * aspect, (position.y * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
