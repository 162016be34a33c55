using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on each paid track button and shows its unlocked art once "&lt;button name&gt;Purchased" is "true".
/// </summary>
public class trackPreference : MonoBehaviour
{
    public Sprite lockedSprite;
    public Sprite unlockedSprite;

    public void checkTexture()
    {
        if (PlayerPrefs.GetString(name + "Purchased").Equals("true"))
            GetComponent<Image>().sprite = unlockedSprite;
        else
            GetComponent<Image>().sprite = lockedSprite;
    }
}
