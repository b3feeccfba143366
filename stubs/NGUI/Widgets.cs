// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite), UIButton and UIRoot: plain holders of
// what the game's scripts set and read (text, sprite name, colour, fill); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

// A button: the scripts only switch it on and off (Behaviour.enabled).
public class UIButton : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
}
