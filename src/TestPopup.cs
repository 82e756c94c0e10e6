/*
 * When the A key is released, shows an OK message box with a greeting and the assigned sprite
 * through MenuManager.
 */
using UnityEngine;
using WelbeVel;
using WelbeVel.UI;


public class TestPopup : MonoBehaviour
{

	public Sprite sprite;

	public TestPopup()
	{
	}

    private void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding A opens one box.
        if (Input.GetKeyUp(KeyCode.A)) Do();
    }

    private void Do()
	{
		// Both trailing arguments are null.
		MenuManager.Instance.MessageBox("Hello World!", sprite, MessageType.Ok, null, null);
	}


}
