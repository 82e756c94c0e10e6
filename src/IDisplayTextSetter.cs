/*
 * Lets callers set displayed text through an interface; TextDisplayReferencer does it by writing
 * into a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IDisplayTextSetter
{
    void SetDisplay(string text);
}
public class TextDisplayReferencer : MonoBehaviour,IDisplayTextSetter
{

    public Text TextDisplay;

    public void SetDisplay(string text)
    {
        TextDisplay.text = text;
        
    }
}
