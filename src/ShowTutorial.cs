/*
 * Opens the menu named MenuName when the first MissionManager found in the scene raises
 * MissionStart. The listener is added once, in Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.UI;
using DG.Tweening;

public class ShowTutorial : MonoBehaviour
{
    public static ShowTutorial instance;

    public bool ShowTutorialArrows;
    public bool ShowArrowTutorial;

    [MenuName]
    public string MenuName;

    private void Awake()
    {
        MissionManager manager = FindObjectOfType<MissionManager>();

        if (manager != null) {
            manager.MissionStart.AddListener(OpenMenu);
        }
    }

    private void Start()
    {
        // The first instance to run Start keeps the static reference, and later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        } 

    }

    protected void OpenMenu()
    {
        if (MenuManager.Instance != null) {
            MenuManager.Instance.OpenMenu(MenuName, false, true);
        }
    }    
}
