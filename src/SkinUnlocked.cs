/*
 * Shows a badge only while the Skin_Unlocked preference is 1 and bobs it up and down. Clicking
 * clears the preference and hides the badge.
 */
using UnityEngine;
using WelbeVel.UI;

public class SkinUnlocked : MonoBehaviour
{
    public float Speed;
    public float Scale;

    private void Awake()
    {
        if (PlayerPrefs.GetInt("Skin_Unlocked", 0) != 1) {
            gameObject.SetActive(false);
        }
    }

    public void OnClicked()
    {
        PlayerPrefs.SetInt("Skin_Unlocked", 0);
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Adds a cosine-shaped step to the position each frame, so Speed sets the bob rate and
        // Scale sets the step size.
        transform.position = transform.position + new Vector3(0f, (Mathf.Cos(Time.time * Speed) * Scale), 0f);
    }
}
