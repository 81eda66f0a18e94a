// Stand-in for Unity's cameras and lights: they keep their settings; nothing is drawn or lit.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                        return camera;
                return null;
            }
        }

        public RenderTexture targetTexture { get; set; }

        public void Render()
        {
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Projector : Behaviour
    {
    }
}
