/*
 * Stops a UI Text breaking lines at spaces by swapping them for no-break spaces each time its
 * vertices go dirty, also in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class TextLine : MonoBehaviour
{
    public static readonly string no_breaking_space = "\u00A0";

    protected Text text;
    void Awake()
    {
        text = GetComponent<Text>();
        text.RegisterDirtyVerticesCallback(OnTextChange);
    }
    public void OnTextChange()
    {
        // The check ends the recursion: setting text marks it dirty again, but the second pass
        // finds no space.
        if (text.text.Contains(" "))
        {
            text.text = text.text.Replace(" ", no_breaking_space);
        }
    }
}
