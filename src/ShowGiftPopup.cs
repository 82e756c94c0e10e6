/*
 * Announces a skin unlock in a message box that shows the vehicle's sprite, and plays the unlock
 * sound if one is set. It also sets the Skin_Unlocked preference, which SkinUnlocked reads to
 * display its badge.
 */
using UnityEngine;
using WelbeVel.UI;
using WelbeVel.Common;
using WelbeVel.Audio;

public class ShowGiftPopup : MonoBehaviour
{
    [System.Serializable]
    public class SkinVehicleInfo
    {
        public string Name;
        public Sprite Sprite; 
    }

    public SkinVehicleInfo[] VehicleInfos;
    public AudioClip UnlockSFX;
    public string Message = "You unlocked a skin for this vehicle";

    public void Show(string vehicleName)
    {
        Sprite sprite = GetSprite(vehicleName);

        MenuManager.Instance.MessageBox (string.Empty, sprite, Message, MessageType.Ok, null, null);

        if (UnlockSFX != null) {
            Singleton<AudioManager>.Instance.PlayOneShot (UnlockSFX, 1f, SoundType.FX);
        }

        PlayerPrefs.SetInt("Skin_Unlocked", 1);
    }

    private Sprite GetSprite(string vehicleName)
    {
        // Returns the first entry whose name matches and that has a sprite. If nothing matches,
        // the box gets a null sprite.
        foreach (SkinVehicleInfo info in VehicleInfos) {
            if (info.Name != null && info.Name == vehicleName && info.Sprite != null) {
                return info.Sprite;
            }
        }

        return null;
    }
}
