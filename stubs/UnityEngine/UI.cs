// Stand-in for Unity (not on these machines): the UI components the scripts set.
namespace UnityEngine.UI;

public class Image : MonoBehaviour { public Sprite sprite; }
public class Text : MonoBehaviour { public string text; }
