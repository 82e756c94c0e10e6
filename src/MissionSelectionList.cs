/*
 * Fills a selection container with every mission from the repository. Each time it is enabled, it
 * refreshes the tiles, barriers and star total from saved progress, then selects the last mission
 * the player can reach. Tile clicks feed SetCurrentIndex, and ChangeIndex highlights the chosen
 * tile, scrolls to it and sets up the ad button for that mission. Barrier events open confirmation
 * boxes, and a confirmed unlock spends stars and is saved. A completed rewarded video unlocks the
 * next mission, grants a star on the current one, saves, and rebuilds the view by running
 * OnDisable and then OnEnable.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.Common;
using WelbeVel.ItemEditor;
using WelbeVel.UI;
using WelbeVel.UI.Container;

public class MissionSelectionList : GenericContainerBase<MissionData>
{
    /// <summary>
    /// Tiles are matched by position with the missions in the collection and with the saved
    /// progress entries.
    /// </summary>
    public MissionSelectionButton[] Buttons;
    public Button SkipWithAdBtn;
    public Text StarsLabel;
    /// <summary>
    /// Paired by position with the entries returned by the barrier repository.
    /// </summary>
    public Barrier[] BarrierButtons;
    public ScrollRect ScrollView;

    private MissionItemRepository _repository;
    private BarrierItemRepository _barrierRepository;

    /// <summary>
    /// The barrier catalogue is cached on the first Init and kept for the lifetime of the
    /// component.
    /// </summary>
    private BarrierData[] _barriers;

    private float _lastScrollPos;
    public const string BarrierNotEnoughStarsMessage = "You don't have enough stars to unlock the barrier";
    public const string BarrierEnoughStarsMessage = "Do you want to unlock this barrier";
    public const string CanUnlockBarrierMessage = "You have enough stars to unlock the barrier";
    public const string AdFailedMessage = "Make sure you're internet is working and watch the whole video!";

    private const string SkipButtonText = "Skip";
    private const string UnlockMoreStarsButtonText = "Unlock More Stars";

    /// <summary>
    /// Init runs first so that the databases and tile indices are ready before the missions are
    /// added to the container.
    /// </summary>
    private void Awake()
    {
        Init();

        if (_repository == null)
        {
            _repository = new MissionItemRepository();
        }

        MissionData[] items = _repository.GetAll();

        foreach (var item in items)
        {
            Add(item);
        }
    }

    /// <summary>
    /// Preloads the rewarded video here so it has time to load before the skip button is pressed.
    /// </summary>
    private void OnEnable()
    {
        HeyzapHandler.Instance.PreloadRewardedVideoAd();

        Init();

        if (Buttons != null)
        {
            foreach (var button in Buttons)
            {
                button.OnClicked += SetCurrentIndex;
            }
        }

        MissionProgressData[] progressData = SaveSystem.GetAllMissions();
        UpdateStarsLabel();

        // The total is read once and passed to every barrier's Init.
        int stars = SaveSystem.GetTotalStars();

        // Barriers are subscribed before their Init, which can raise OnCanBeUnlocked at once.
        foreach (var barrier in BarrierButtons)
        {
            barrier.OnUnlocked += Barrier_OnUnlocked;
            barrier.OnCanBeUnlocked += Barrier_OnCanBeUnlocked;
            barrier.OnButtonPressed += Barrier_OnButtonPressed;
        }

        if (_barriers != null)
        {
            if (BarrierButtons != null)
            {
                // The loop length follows the catalogue, and each entry goes to the barrier button
                // at the same position.
                for (int i = 0; i < _barriers.Length; i++)
                {
                    Barrier barrier = BarrierButtons[i];
                    var barrierData = _barriers[i];

                    if (barrierData != null)
                    {
                        if (barrier != null)
                        {
                            // The catalogue holds no unlock state; a paid barrier is unlocked in the save.
                            bool isUnlocked = SaveSystem.CheckIfBarrierIsUnlocked(SaveSystem.GetBarrierByID(barrierData.ID));
                            barrier.Init(barrierData.ID, barrierData.Stars, stars, isUnlocked, barrierData.IsEndBarrier);
                        }
                    }
                }
            }
        }

        // Saved progress can mark a mission unlocked but never locks it again. Bonus missions keep
        // the name and image already on their tile.
        for (int i = 0; i < progressData.Length; i++)
        {
            var mission = _collection[i];
            var progress = progressData[i];
            var button = Buttons[i];

            if (mission != null && progress != null)
            {
                if (progress.IsUnlocked)
                {
                    mission.IsUnlocked = true;
                }

                if (button != null)
                {
                    button.SetLockedState(!mission.IsUnlocked);
                    button.SetStarsState(0, progress.FirstStarUnlocked);
                    button.SetStarsState(1, progress.SecondStarUnlocked);
                    button.SetStarsState(2, progress.ThirdStarUnlocked);

                    if (!mission.IsBonus)
                    {
                        button.SetMissionName(mission.MissionName);
                        button.SetMissionImage(mission.MissionIcon);
                    }
                }
            }
        }

        // Runs after the tiles are refreshed so the selection uses the updated unlocked flags.
        SelectCurrent();
    }

    /// <summary>
    /// Mirrors the subscriptions made in OnEnable, so a later OnEnable, including the one in
    /// UnlockLevel, does not add duplicate handlers.
    /// </summary>
    private void OnDisable()
    {
        if (Buttons != null)
        {
            foreach (var button in Buttons)
            {
                button.OnClicked -= SetCurrentIndex;
            }
        }

        foreach (var barrier in BarrierButtons)
        {
            barrier.OnUnlocked -= Barrier_OnUnlocked;
            barrier.OnCanBeUnlocked -= Barrier_OnCanBeUnlocked;
            barrier.OnButtonPressed -= Barrier_OnButtonPressed;
        }
    }
    
    /// <summary>
    /// Both outcomes show a box. With enough stars, an OK/Cancel box gets UnlockBarrier as its
    /// callback. Otherwise a plain notice is shown.
    /// </summary>
    private void Barrier_OnButtonPressed(int id, bool canBeUnlocked)
    {
        Debug.Log("Barrier_OnButtonPressed - id : " + id + " canBeUnlocked : " + canBeUnlocked);

        if (canBeUnlocked)
        {
            MenuManager.Instance.MessageBox(BarrierEnoughStarsMessage, MessageType.OKCANCEL, () => {
                UnlockBarrier(id);
            });
        }

        if (!canBeUnlocked)
        {
            MenuManager.Instance.MessageBox(BarrierNotEnoughStarsMessage, MessageType.Ok);
        }
    }

    /// <summary>
    /// Offers the unlock as soon as a barrier reports that the player's stars now cover its cost.
    /// </summary>
    private void Barrier_OnCanBeUnlocked(int id)
    {
        MenuManager.Instance.MessageBox(CanUnlockBarrierMessage, MessageType.YESNO, () =>
        {
            UnlockBarrier(id);
        });
    }

    /// <summary>
    /// Calls Unlock on every barrier with a matching ID. Spending the stars and saving happen in
    /// Barrier_OnUnlocked.
    /// </summary>
    private void UnlockBarrier(int id)
    {
        Debug.Log("Unlock barrier - id : " + id);

        foreach (var barrier in BarrierButtons)
        {
            if (barrier.ID == id)
            {
                barrier.Unlock();
            }
        }
    }

    /// <summary>
    /// Spends the barrier's star cost, records the unlock by ID, then refreshes the label. For
    /// example, a total of 12 stars and a cost of 5 leaves the label showing 7.
    /// </summary>
    private void Barrier_OnUnlocked(int id, int stars)
    {
        SaveSystem.SubtractStars(stars);
        SaveSystem.UnlockBarrierByID(id);
        UpdateStarsLabel();
    }

    /// <summary>
    /// Clears every highlight before setting the chosen one, so only one tile is highlighted. From
    /// the chosen mission's saved progress, the skip button is disabled once the third star is
    /// held, and it shows the more-stars text once the first star is held. One star gives an
    /// enabled "Unlock More Stars" button, and none gives "Skip".
    /// </summary>
    protected override void ChangeIndex()
    {
        base.ChangeIndex();

        if (Buttons != null && Buttons.Length > 0)
        {
            var button = Buttons[_index];

            foreach (var selectionButton in Buttons)
            {
                selectionButton.SetSelectedState(false);
            }

            button.SetSelectedState(true);
            ScrollToSelectedItem();

            MissionProgressData[] progressData = SaveSystem.GetAllMissions();
            if (progressData[Index].ThirdStarUnlocked )
            {
                SkipWithAdBtn.interactable = false;
            }
            else
            {
                SkipWithAdBtn.interactable = true;
            }
            if (progressData[Index].FirstStarUnlocked)
            {
                SkipWithAdBtn.GetComponentInChildren<Text>().text = UnlockMoreStarsButtonText;
            }
            else
            {
                SkipWithAdBtn.GetComponentInChildren<Text>().text = SkipButtonText;
            }
        }
    }

    /// <summary>
    /// Called from both Awake and OnEnable. Tile indices are reassigned on each call, while the
    /// barrier repository and catalogue are created only once.
    /// </summary>
    private void Init()
    {
        ResourceDatabase.Init();
        SaveSystem.Init();

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].SetIndex(i);
        }

        if (_barrierRepository == null)
        {
            _barrierRepository = new BarrierItemRepository();
        }

        if (_barriers == null)
        {
            _barriers = _barrierRepository.GetAllBarriers();
        }
    }

    /// <summary>
    /// Scans every mission and keeps the last one whose name matches. It returns null when none
    /// matches.
    /// </summary>
    private MissionData GetByName(string name)
    {
        MissionData mission = null;

        foreach (var missionData in _collection)
        {
            if (missionData.MissionName == name)
            {
                mission = missionData;
            }
        }

        return mission;
    }

    private void UpdateStarsLabel()
    {
        if (StarsLabel != null)
        {
            StarsLabel.text = SaveSystem.GetTotalStars().ToString();
        }
    }

    /// <summary>
    /// Selects the last unlocked mission before the first locked one. If the first mission is
    /// locked, -1 is clamped to 0. If every mission is unlocked, the loop never breaks and
    /// the last mission is selected.
    /// </summary>
    private void SelectCurrent()
    {
        int currentIndex = _collection.Count - 1;

        for (int i = 0; i < _collection.Count; i++)
        {
            var mission = _collection[i];

            if (!mission.IsUnlocked)
            {
                currentIndex = i - 1;
                break;
            }
        }

        if (currentIndex < 0)
        {
            currentIndex = 0;
        }

        SetCurrentIndex(currentIndex);
        ChangeIndex();
    }

    private void ScrollToSelectedItem()
    {
        float index = (float)_index;
        float collectionCount = (float)_collection.Count;

        // This maps the index to a 0..1 scroll position. For example, index 3 of 10 missions gives
        // 0.33, and the last item gives 1; a list of one or none stays at 0.
        float scrollPos = collectionCount > 1 ? index / (collectionCount - 1) : 0f;
        ScrollView.horizontalNormalizedPosition = scrollPos;
    }

    /// <summary>
    /// Assigns the handler's callbacks before the video is shown, replacing any earlier ones. A
    /// failed show and an incomplete viewing both go to OnAdFailClosed.
    /// </summary>
    public void UnlockLevelWithAd()
    {
        if (HeyzapHandler.Instance != null)
        {
            HeyzapHandler.Instance.OnRewardedVideoAdShow = OnAdClosed;
            HeyzapHandler.Instance.OnRewardedVideoAdShowFailed = OnAdFailClosed;
            HeyzapHandler.Instance.OnRewardedVideoAdResultIncomplete = OnAdFailClosed;
            HeyzapHandler.Instance.ShowRewardedVideoAds();
        }
    }

    /// <summary>
    /// Analytics uses a 1-based mission number, so index 0 is reported as "Mission 1".
    /// </summary>
    private void OnAdFailClosed(string text = "")
    {
        MenuManager.Instance.MessageBox(AdFailedMessage, MessageType.Ok);
        AnalyticsManager.Instance.CreateEvent("AD Mission Unlock Failed", "Mission " + (Index + 1));
    }

    /// <summary>
    /// Preloads the next video after granting the reward, so a later skip has one to show.
    /// </summary>
    private void OnAdClosed(string text = "")
    {
        UnlockLevel();
        HeyzapHandler.Instance.PreloadRewardedVideoAd();
        AnalyticsManager.Instance.CreateEvent("AD Mission Unlock", "Mission " + (Index + 1));
    }

    /// <summary>
    /// Unlocks the mission after the current one and grants the first star not yet held. If the
    /// first two stars are held, the third is granted. The save is written before the OnDisable and
    /// OnEnable pair re-reads it and rebuilds the tiles and the selection.
    /// </summary>
    private void UnlockLevel()
    {
        MissionProgressData[] progressData = SaveSystem.GetAllMissions();
        MissionData data = MissionInfoHandler.CurrentMissionData;
        SaveSystem.UnlockNextMission(progressData[Index].ID);
        if (!progressData[Index].FirstStarUnlocked)
        {
            Debug.Log("1");
            SaveSystem.UnlockStar(progressData[Index].ID, SaveSystem.FirstStar);
        }
        else if (!progressData[Index].SecondStarUnlocked)
        {
            Debug.Log("2");
            SaveSystem.UnlockStar(progressData[Index].ID, SaveSystem.SecondStar);
        }
        else
        {
            Debug.Log("3");
            SaveSystem.UnlockStar(progressData[Index].ID, SaveSystem.ThirdStar);
        }
        SaveSystem.Save();
        OnDisable();
        OnEnable();
    }
}
