// Stand-in for Unity's UI module (UnityEngine.UI): the graphics only hold what the scripts set.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
