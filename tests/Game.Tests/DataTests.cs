/*
 * These tests run the catalogue, current-mission and save code from the state of a newly started
 * app. Each test calls ResourceDatabase.Init itself, plus SaveSystem.Init when it touches
 * progress. The catalogue lists four missions in the order Mission 1, Mission 2, Bonus 1, Mission
 * 3. Progress is written to a prefs file under DataPath and read back with Load.
 * UNITY_PERSISTENT_DATA_PATH switches to another folder to show that a missing save falls back to
 * the catalogue.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WelbeVel.ItemEditor;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The item catalogue (J4), the current mission (J5) and saved progress (J6). Each test is a fresh start of the
    /// game: the catalogue, the save and the current mission are not loaded yet.
    /// </summary>
    public class DataTests : EngineTest
    {
        /// <summary>
        /// This value is checked to be the "Bonus" skin pack in DefaultSaveComesFromTheCatalogue.
        /// </summary>
        private const int BonusSkinIndex = 1; // MissionSave.BonusSkinIndex

        public DataTests()
        {
            // xUnit builds a new instance for each test, so every test starts with the static
            // state reset.
            Restart();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Only J6 points the data path at the "-other" folder, and its contents are deleted
            // with it.
            if (Directory.Exists(DataPath + "-other"))
            {
                Directory.Delete(DataPath + "-other", true);
            }
        }

        /// <summary>The game's static state starts empty, as after a restart of the app.</summary>
        private static void Restart()
        {
            foreach (Type type in new[] { typeof(ResourceDatabase), typeof(SaveSystem), typeof(MissionInfoHandler) })
            {
                // const fields have no storage to write, and readonly ones are left as built. Only
                // the fields the game reassigns are reset.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                {
                    // Value types get their default, such as 0 or false, through
                    // Activator.CreateInstance. Reference fields get null, which is what makes the
                    // calls made before Init throw.
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }

        #region Jobs

        [Fact]
        public void J4_CatalogueGivesMissionsInOrderAndBonusThresholds()
        {
            ResourceDatabase.Init();
            var missions = new MissionItemRepository();

            // The bonus mission keeps its place in the catalogue order, third of four.
            Assert.Equal(new[] { "Mission 1", "Mission 2", "Bonus 1", "Mission 3" }, missions.GetAll().Select(m => m.MissionName));
            MissionItemRepository.BonusData bonus = missions.GetBonusDataByName("Bonus 1");
            Assert.Equal(new[] { 120, 90, 60 }, new[] { bonus.Star1, bonus.Star2, bonus.Star3 });
            MissionItemRepository.BonusData unknown = missions.GetBonusDataByName("Mission 1");
            // A name that is not a bonus still gives a BonusData, one with the default name and -1
            // as Star3, rather than null.
            Assert.Equal(MissionItemRepository.BonusData.DefaultBonusName, unknown.Name);
            Assert.Equal(-1, unknown.Star3);
            // Index 1 is Mission 2, whose vehicle icon is the crane's.
            Assert.Equal("Icons/Vehicles/Crane", missions.GetDataByIndex(1).VehicleIcon.name);
        }

        [Fact]
        public void J5_CurrentMissionSetByNameStepsOnAndStopsAtTheLast()
        {
            ResourceDatabase.Init();
            Assert.Equal("Mission 1", MissionInfoHandler.CurrentMissionData.MissionName);

            MissionInfoHandler.SetCurrentMission("Bonus 1");
            // Bonus 1 sits at index 2. One step forward reaches index 3, the last, and a further
            // step stays there.
            Assert.Equal(2, MissionInfoHandler.CurrentMissionDataIndex);
            MissionInfoHandler.SetCurrentMissionToNextMission();
            Assert.True(MissionInfoHandler.IsAtLastMission);
            MissionInfoHandler.SetCurrentMissionToNextMission();

            Assert.Equal("Mission 3", MissionInfoHandler.CurrentMissionData.MissionName);
            Assert.Equal(3, MissionInfoHandler.CurrentMissionDataIndex);
        }

        [Fact]
        public void J6_ProgressIsReadBackFromThePrefsFile()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();
            SaveSystem.UnlockStar("Mission 1", SaveSystem.FirstStar | SaveSystem.SecondStar);
            // The overlapping bit sets combine, so Mission 1 ends with all three stars, as checked
            // after Load.
            SaveSystem.UnlockStar("Mission 1", SaveSystem.SecondStar | SaveSystem.ThirdStar);
            SaveSystem.UnlockNextMission("Mission 1");
            // Three stars minus two leaves the single star read back below.
            SaveSystem.SubtractStars(2);
            SaveSystem.UnlockBarrierByID(1);
            SaveSystem.UnlockSkinByID("Bonus", "Loader");

            // Another data folder holds no save: the game starts from the catalogue.
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath + "-other");
            // Restart drops the in-memory save, so Init has to build it from the catalogue and not
            // reuse the old one.
            Restart();
            ResourceDatabase.Init();
            SaveSystem.Init();
            Assert.Equal(0, SaveSystem.GetTotalStars());
            Assert.False(SaveSystem.GetMissionByID("Mission 2").IsUnlocked);

            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            // No explicit save was made, so the unlock calls above must have written the file for
            // Load to return true with this data.
            Assert.True(SaveSystem.Load());
            Assert.Equal(1, SaveSystem.GetTotalStars());
            MissionProgressData first = SaveSystem.GetMissionByID("Mission 1");
            Assert.True(first.FirstStarUnlocked && first.SecondStarUnlocked && first.ThirdStarUnlocked);
            Assert.True(SaveSystem.GetMissionByID("Mission 2").IsUnlocked);
            // UnlockNextMission("Mission 1") opened only Mission 2. Bonus 1, which follows it,
            // stays locked.
            Assert.False(SaveSystem.GetMissionByID("Bonus 1").IsUnlocked);
            Assert.True(SaveSystem.GetBarrierByID(1).IsUnlocked);
            Assert.False(SaveSystem.GetBarrierByID(2).IsUnlocked);
            Assert.Equal(new[] { "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
        }

        #endregion

        #region Catalogue and current mission

        [Fact]
        public void DefaultSaveComesFromTheCatalogue()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();

            Assert.Equal(new[] { "Mission 1", "Mission 2", "Bonus 1", "Mission 3" }, SaveSystem.GetAllMissions().Select(m => m.ID));
            Assert.Equal(new[] { true, false, false, false }, SaveSystem.GetAllMissions().Select(m => m.IsUnlocked));
            Assert.True(SaveSystem.GetMissionByID("Bonus 1").IsBonus);
            Assert.Equal("Bonus", SaveSystem.GetSkinByIndex(BonusSkinIndex).ID);
            Assert.False(SaveSystem.GetSkinByIndex(BonusSkinIndex).IsCompletePack);
            Assert.True(SaveSystem.GetSkinByID("Default").IsOwned && SaveSystem.GetSkinByID("Default").IsUsed);
            // The first barrier needs 6 stars and the second 0. The second is also the end
            // barrier.
            Assert.Equal(new[] { 6, 0 }, SaveSystem.GetSaveFile().BarriersData.Select(b => b.Stars));
            Assert.True(SaveSystem.GetBarrierByID(2).IsEndBarrier);
        }

        [Fact]
        public void PlayerDataListsVehiclesAndTheBonusSkinOrder()
        {
            ResourceDatabase.Init();
            var playerData = new PlayerDataItemRepository();

            Assert.Equal(new[] { "Excavator", "Loader", "Dump Truck", "Crane" }, playerData.GetAllVehicleNames());
            Assert.Equal(new[] { "Loader", "Excavator", "Crane", "Dump Truck" }, playerData.GetBonusSkinOrder());
        }

        [Fact]
        public void OnlyTheFirstMissionStartsUnlockedInTheCatalogue()
        {
            ResourceDatabase.Init();

            Assert.Equal(new[] { true, false, false, false }, new MissionItemRepository().GetAll().Select(m => m.IsUnlocked));
        }

        [Fact]
        public void MissionsFromTwoReadsAreEqualAndTheLastIsTheLast()
        {
            ResourceDatabase.Init();
            var repository = new MissionItemRepository();
            // Index 3 is Mission 3, the same mission that GetLastMission returns from the
            // repository's own read.
            MissionInfoHandler.SetCurrentMission(3);

            MissionData last = repository.GetLastMission();
            Assert.NotSame(last, MissionInfoHandler.CurrentMissionData);
            // The two objects are different instances but equal with == and share a hash code.
            Assert.True(last == MissionInfoHandler.CurrentMissionData);
            Assert.Equal(last.GetHashCode(), MissionInfoHandler.CurrentMissionData.GetHashCode());
            last.IsUnlocked = !last.IsUnlocked;
            // They stay equal after IsUnlocked differs, so equality does not depend on that flag.
            Assert.Equal(last, MissionInfoHandler.CurrentMissionData);
            Assert.True(repository.GetDataByIndex(0) != MissionInfoHandler.CurrentMissionData);
        }

        [Fact]
        public void CatalogueAndSaveNeedInitFirst()
        {
            // Before Init, the repository, the current mission and the save all throw
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new MissionItemRepository());
            Assert.Throws<NullReferenceException>(() => MissionInfoHandler.CurrentMissionData);
            Assert.Throws<NullReferenceException>(() => SaveSystem.GetTotalStars());

            // A failed first read of the missions is tried again once the catalogue is there.
            ResourceDatabase.Init();
            Assert.Equal("Mission 1", MissionInfoHandler.CurrentMissionData.MissionName);
        }

        [Fact]
        public void UnknownMissionKeepsTheCurrentOne()
        {
            ResourceDatabase.Init();
            MissionInfoHandler.SetCurrentMission(1);

            // An unknown name throws NullReferenceException, and index 4 is past the four missions
            // (0 to 3). Neither call changes the current mission at index 1.
            Assert.Throws<NullReferenceException>(() => MissionInfoHandler.SetCurrentMission("Mission 9"));
            Assert.Throws<ArgumentOutOfRangeException>(() => MissionInfoHandler.SetCurrentMission(4));
            Assert.Equal("Mission 2", MissionInfoHandler.CurrentMissionData.MissionName);
            Assert.Equal(1, MissionInfoHandler.CurrentMissionDataIndex);
        }

        #endregion

        #region Saved progress

        [Fact]
        public void StarBitsPickStarsAndBonusStarsDoNotCount()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();

            SaveSystem.UnlockStar("Mission 2", SaveSystem.FirstStar | SaveSystem.ThirdStar);
            // A bonus mission's star is recorded but left out of the total. The total of 2 comes
            // from Mission 2's first and third stars.
            SaveSystem.UnlockStar("Bonus 1", 7);

            MissionProgressData second = SaveSystem.GetMissionByID("Mission 2");
            Assert.Equal(new[] { true, false, true }, new[] { second.FirstStarUnlocked, second.SecondStarUnlocked, second.ThirdStarUnlocked });
            Assert.True(SaveSystem.GetMissionByID("Bonus 1").ThirdStarUnlocked);
            Assert.Equal(2, SaveSystem.GetTotalStars());
        }

        [Fact]
        public void UnlockNextMissionOpensOnlyTheFollowingOne()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();

            // Bonus 1's successor, Mission 3, opens. Mission 3 has nothing after it, so that call
            // opens nothing, and Mission 2 stays locked.
            SaveSystem.UnlockNextMission("Bonus 1");
            SaveSystem.UnlockNextMission("Mission 3");

            Assert.Equal(new[] { true, false, false, true }, SaveSystem.GetAllMissions().Select(m => m.IsUnlocked));
        }

        [Fact]
        public void SkinsUnlockByPackAndByVehicleNewestFirst()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();

            // The pack is reached by index here and by ID next. The later vehicle, Excavator,
            // comes first in VehicleIDs.
            SaveSystem.UnlockSkinByIndex(BonusSkinIndex, "Loader");
            SaveSystem.UnlockSkinByID("Bonus", "Excavator");
            SaveSystem.UnlockSkinPackByID("Gold");

            Assert.Equal(new[] { "Excavator", "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
            Assert.True(SaveSystem.GetSkinByID("Gold").IsOwned);
        }

        [Fact]
        public void UnknownIdsThrow()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();

            Assert.Throws<NullReferenceException>(() => SaveSystem.UnlockStar("Mission 9", 1));
            Assert.Throws<NullReferenceException>(() => SaveSystem.UnlockSkinPackByID("Silver"));
            Assert.Throws<NullReferenceException>(() => SaveSystem.UnlockBarrierByID(7));
            // Index 4 is past the four missions, but here it gives IndexOutOfRangeException,
            // unlike SetCurrentMission(4).
            Assert.Throws<IndexOutOfRangeException>(() => SaveSystem.GetMissionByIndex(4));
        }

        [Fact]
        public void ClearedSaveDoesNotLoadAndStartsAgainFromTheCatalogue()
        {
            ResourceDatabase.Init();
            SaveSystem.Init();
            SaveSystem.AddStars(3);

            // Clear removes the saved file, so Load fails, and the three added stars are gone from
            // the save written next.
            SaveSystem.Clear();

            Assert.False(SaveSystem.Load());
            SaveSystem.Init();
            SaveSystem.UnlockStar("Mission 1", SaveSystem.FirstStar);
            // After a new Init, one UnlockStar writes a save again, holding only that star.
            Assert.True(SaveSystem.Load());
            Assert.Equal(1, SaveSystem.GetTotalStars());
        }

        [Fact]
        public void SettingsAssetBuildsTheDefaultSave()
        {
            ResourceDatabase.Init();

            // The default save is built from the settings asset, with one progress entry for each
            // catalogue mission.
            PlayerProgressData save = SaveSystemSettings.GetInstance().GetDefaultSaveFile();

            Assert.Equal(4, save.MissionProgressDatas.Length);
            Assert.Equal(3, save.SkinProgressData.Length);
        }

        #endregion
    }
}
