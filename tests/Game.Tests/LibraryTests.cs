/*
 * Exercises several library parts against a fresh engine and data folder per test: the data
 * wrappers and file readers that write objects into the persistent data folder, joint
 * configuration save and load, the image registries and their factory defaults, the item editor's
 * templates and JSON Query, and the logic gates. Tests build their subjects directly rather than
 * through a scene; only the joint tests create game objects, through the base class's Make.
 * Several tests also pin down failure behaviour by asserting the exact exception type a bad input
 * gives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WelbeVel.Data.Common;
using WelbeVel.Data.Images;
using WelbeVel.ItemEditor;
using WelbeVel.LogicGates;
using WelbeVel.LogicGates.Api;
using Xunit;

namespace Game.Tests
{
    public class LibraryTests : EngineTest
    {
        #region J37 data files

        /// <summary>
        /// Plain serializable payload for the wrapper and reader tests; its float array checks that
        /// collections survive the round trip, not only scalar fields.
        /// </summary>
        [Serializable]
        public class Crate
        {
            public string Name;
            public int Count;
            public float[] Weights;
        }

        /// <summary>
        /// Runs the same round trip once per listed wrapper kind, and the file name carries the
        /// kind, e.g. crate.JSON, so each run writes its own file.
        /// </summary>
        [Theory]
        [InlineData(DataType.JSON)]
        [InlineData(DataType.Binary)]
        [InlineData(DataType.XML)]
        public void WrapperWritesAnObjectAndReadsItBack(DataType dataType)
        {
            var data = new DataModifiable(new DataFactory().GetWrapper(dataType));
            string path = Path.Combine(Application.persistentDataPath, "crate." + dataType);

            data.Write(path, new Crate { Name = "Bricks", Count = 12, Weights = new[] { 1.5f, 2f } });
            // Both the generic Read<T> and the Type-taking Read overload are checked against the
            // one file.
            Crate back = data.Read<Crate>(path);
            var again = (Crate)data.Read(path, typeof(Crate));

            Assert.Equal("Bricks", back.Name);
            Assert.Equal(12, back.Count);
            Assert.Equal(new[] { 1.5f, 2f }, back.Weights);
            Assert.Equal(12, again.Count);
        }

        [Fact]
        public void ModifiableRefusesAMissingWrapperPathOrObject()
        {
            var data = new DataModifiable(new DataFactory().GetWrapper(DataType.JSON));

            // The test expects ArgumentNullException for a null wrapper, an empty path (not only a
            // null one), a null object and a null path.
            Assert.Throws<ArgumentNullException>(() => new DataModifiable(null));
            Assert.Throws<ArgumentNullException>(() => data.Write("", new Crate()));
            Assert.Throws<ArgumentNullException>(() => data.Write<Crate>("crate.json", null));
            Assert.Throws<ArgumentNullException>(() => data.Read(null, typeof(Crate)));
        }

        [Fact]
        public void UnknownDataTypeGetsTheWrapperThatDoesNothing()
        {
            // The cast value reaches the factory as a kind it has no wrapper for; the test expects
            // the wrapper it returns to throw NotImplementedException on reading rather than
            // return a default.
            var data = new DataModifiable(new DataFactory().GetWrapper((DataType)9));

            Assert.Throws<NotImplementedException>(() => data.Read<Crate>("crate"));
        }

        [Fact]
        public void ItemEditorDataReaderKeepsObjectsAndTextInFiles()
        {
            string folder = Application.persistentDataPath;
            // SaveObject and LoadObject take only a name, while StringToFile and FileToString also
            // take the folder and extension; both are expected to work inside the test's
            // persistent data folder, which the final check reads.
            ItemEditorDataReader.SaveObject(new Crate { Name = "Pipes" }, "crate");
            ItemEditorDataReader.StringToFile("{'items':[]}", "catalogue", folder, "json");

            Assert.Equal("Pipes", ItemEditorDataReader.LoadObject<Crate>("crate").Name);
            Assert.Equal("{'items':[]}", ItemEditorDataReader.FileToString("catalogue", folder, "json"));

            // After DeleteData, LoadObject gives null rather than throwing; DeleteAllFiles then
            // leaves no file at all in the folder, including the catalogue written by
            // StringToFile.
            ItemEditorDataReader.DeleteData("crate");
            Assert.Null(ItemEditorDataReader.LoadObject<Crate>("crate"));
            ItemEditorDataReader.DeleteAllFiles();
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void JointSettingsAreSavedAndLoadedByJointHelperConfiguration()
        {
            // The working directory is moved into the test's data folder, with an Assets folder
            // made there, so relative paths such as Assets/Test.txt resolve inside the folder the
            // base class deletes; the finally block puts the directory back even when an assertion
            // fails.
            string previous = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Assets"));
            Directory.SetCurrentDirectory(Application.persistentDataPath);
            try
            {
                // Records the helper events in the order they fire across both objects: Saved from
                // the source, then the copy's load events, and Released last.
                var steps = new List<string>();
                // The setup runs while Boom is inactive, so the helper and a joint with
                // non-default anchor, motion, drive, limit and break force exist before the
                // configuration component is activated.
                JointHelperConfiguration source = Make<JointHelperConfiguration>("Boom", c =>
                {
                    c.gameObject.AddComponent<ConfigurableJointHelper>().OnSaved.AddListener(() => steps.Add("Saved"));
                    ConfigurableJoint joint = c.gameObject.AddComponent<ConfigurableJoint>();
                    joint.anchor = new Vector3(1, 2, 3);
                    joint.xMotion = ConfigurableJointMotion.Locked;
                    joint.slerpDrive = new JointDrive { positionSpring = 50, maximumForce = 10 };
                    joint.lowAngularXLimit = new SoftJointLimit { limit = -30 };
                    joint.breakForce = 500;
                });
                source.SaveConfigurationData();
                ConfigurableJointHelper helper = null;
                JointHelperConfiguration copy = Make<JointHelperConfiguration>("Copy", c =>
                {
                    helper = c.gameObject.AddComponent<ConfigurableJointHelper>();
                    helper.OnLoaded.AddListener(() => steps.Add("Loaded"));
                    helper.OnConnected.AddListener(() => steps.Add("Connected"));
                    helper.OnInstantiated.AddListener(() => steps.Add("Instantiated"));
                    helper.OnReleased.AddListener(() => steps.Add("Released"));
                    // The copy gets no joint of its own; the test expects loading to leave one on
                    // it, read from the configuration given here.
                    c.Configuration = new TextAsset("Assets/Test.txt");
                });
                copy.LoadConfigurationData();
                // Release is called by hand so that the Released event ends the recorded sequence.
                helper.Release();
                Assert.Equal("Saved Loaded Connected Instantiated Released", string.Join(" ", steps));

                ConfigurableJoint loaded = copy.GetComponent<ConfigurableJoint>();
                Assert.Equal(new Vector3(1, 2, 3), loaded.anchor);
                Assert.Equal(ConfigurableJointMotion.Locked, loaded.xMotion);
                // yMotion was never set on the source, so Free here shows that the load restores
                // untouched settings as well as the set ones.
                Assert.Equal(ConfigurableJointMotion.Free, loaded.yMotion);
                Assert.Equal(50, loaded.slerpDrive.positionSpring);
                Assert.Equal(10, loaded.slerpDrive.maximumForce);
                Assert.Equal(-30, loaded.lowAngularXLimit.limit);
                Assert.Equal(500, loaded.breakForce);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }

        [Fact]
        public void SavingWithoutAJointThrows()
        {
            // The object has a helper but no ConfigurableJoint; the test expects saving to fail
            // with NullReferenceException rather than write an empty configuration.
            JointHelperConfiguration configuration = Make<JointHelperConfiguration>("Empty", c => c.gameObject.AddComponent<ConfigurableJointHelper>());

            Assert.Throws<NullReferenceException>(() => configuration.SaveConfigurationData());
        }

        #endregion

        #region J38 image registries

        [Fact]
        public void AtlasRegistryAddsGetsDeletesAndFallsBackToTheFactoryDefault()
        {
            // A repository wraps a context built on a factory; the factory supplies what Get
            // returns for a name that is not stored.
            var repository = new AtlasInfoRepository(new AtlasInfoContext(new AtlasInfoFactory()));
            var vehicles = new AtlasInfo { AtlasName = "Vehicles", SpriteInfos = new List<ISpriteInfo>() };
            var menus = new AtlasInfo { AtlasName = "Menus" };

            repository.Add(vehicles);
            repository.Add(menus);
            Assert.Same(vehicles, repository.Get("Vehicles"));
            // GetAll is expected in insertion order: vehicles, then menus.
            Assert.Equal(new IAtlasInfo[] { vehicles, menus }, repository.GetAll());

            repository.Delete(vehicles);
            // After Delete, Get for the removed name returns the factory's default, an entry with
            // an empty AtlasName and an empty, non-null SpriteInfos list, rather than null or an
            // exception.
            Assert.Equal(string.Empty, repository.Get("Vehicles").AtlasName);
            Assert.Empty(repository.Get("Vehicles").SpriteInfos);
            repository.DeleteAll();
            Assert.Empty(repository.GetAll());
        }

        [Fact]
        public void SpriteRegistryAddsGetsDeletesAndFallsBackToTheFactoryDefault()
        {
            var repository = new SpriteInfoRepository(new SpriteInfoContext(new SpriteInfoFactory()));
            var dumper = new SpriteInfo { SpriteName = "Dumper" };

            repository.Add(dumper);
            Assert.Same(dumper, repository.Get("Dumper"));
            Assert.Equal(new ISpriteInfo[] { dumper }, repository.GetAll());

            repository.Delete(dumper);
            // The sprite registry falls back in the same way, to an entry whose SpriteName is
            // empty.
            Assert.Equal(string.Empty, repository.Get("Dumper").SpriteName);
        }

        [Fact]
        public void RegistriesRefuseEmptyNamesMissingEntriesAndForeignObjects()
        {
            var atlases = new AtlasInfoRepository(new AtlasInfoContext(new AtlasInfoFactory()));

            // An empty name counts as missing: Get throws ArgumentNullException for string.Empty,
            // as Add does for null.
            Assert.Throws<ArgumentNullException>(() => atlases.Get(string.Empty));
            Assert.Throws<ArgumentNullException>(() => atlases.Add(null));
            // A null context is expected to surface as NullReferenceException at construction, and
            // so is adding a SpriteInfo to an atlas context.
            Assert.Throws<NullReferenceException>(() => new SpriteInfoRepository(null));
            Assert.Throws<NullReferenceException>(() => new AtlasInfoContext(new AtlasInfoFactory()).Add(new SpriteInfo()));
        }

        [Fact]
        public void ImageIdRegistryAddsGetsDeletesAndFallsBackToTheDefaultLocation()
        {
            var repository = new ImageIDRepository(new ImageIDContext(new ImageIDFactory()));
            var location = new SpriteLocation();
            location.SetAtlasName("Vehicles");
            location.SetSpriteName("Dumper");

            // Image ids are keyed by a separate string, here dumper, while Delete takes the
            // location itself.
            repository.Add("dumper", location);
            Assert.Same(location, repository.Get("dumper"));
            Assert.Equal(new ISpriteLocation[] { location }, repository.GetAll());

            repository.Delete(location);
            // The fallback location carries the literal names DEFAULT_ATLAS_NAME and
            // DEFAULT_SPRITE_NAME.
            ISpriteLocation fallback = repository.Get("dumper");
            Assert.Equal("DEFAULT_ATLAS_NAME", fallback.AtlasName);
            Assert.Equal("DEFAULT_SPRITE_NAME", fallback.SpriteName);
        }

        [Fact]
        public void ImageIdContextKeepsTheFirstLocationOfAKey()
        {
            var context = new ImageIDContext(new ImageIDFactory());
            var first = new SpriteLocation();
            context.Add("icon", first);
            // A second Add under an existing key is ignored without an exception, so Get still
            // returns first; a null key is refused.
            context.Add("icon", new SpriteLocation());

            Assert.Same(first, context.Get("icon"));
            Assert.Throws<ArgumentNullException>(() => context.Add(null, first));
        }

        #endregion

        #region J39 item editor

        /// <summary>
        /// Each row gives a template and the fields it must write, as group:name,name groups in
        /// property order; groups with no entries are left out, so templates that write no fields
        /// expect an empty string.
        /// </summary>
        [Theory]
        [InlineData(typeof(MissionItemTemplate), "strings:MissionName,MissionDescription,Objective1,Objective2,Objective3 numbers:StarsUnlocked booleans:IsBonus,IsUnlocked textures:MissionIcon,VehicleIcon")]
        [InlineData(typeof(SkinItemTemplate), "strings:SkinName booleans:IsBuyable,IsUsed,IsOwned,IsCompletePack textures:Icon")]
        [InlineData(typeof(BarrierItemTemplate), "numbers:ID,Stars booleans:IsEndBarrier")]
        [InlineData(typeof(DestructionDerbyTemplate), "types:Class,Tier,Rarity,Sponsor,UniqueSet strings:Title,Description numbers:Health,Damage,Defense,Speed,Price,ReturnScrapValue,ReinforceCost,SortIndex materials:Main,Addon,Extra meshesCollection:Main,Addon")]
        [InlineData(typeof(PlayerDataItemTemplate), "")]
        [InlineData(typeof(EmptyTemplate), "")]
        public void TemplateAddsItsItemWithItsFieldsToTheCatalogue(Type templateType, string fields)
        {
            var catalogue = new JArray();
            var categoryItems = new Dictionary<string, List<Item>> { { "Things", new List<Item>() } };
            // Templates are created by Type so that one test covers every row through the
            // IItemDataTemplate interface.
            var template = (IItemDataTemplate)Activator.CreateInstance(templateType);

            // Apply is expected to append exactly one record to the catalogue behind the Query,
            // and to add to the named category's list an Item that holds the same token and shares
            // its guid.
            JToken token = template.Apply("Things", categoryItems, new Query(catalogue));

            Assert.Same(token, catalogue.Single());
            Assert.Same(token, categoryItems["Things"].Single().token);
            Assert.Equal("Things", (string)token["category"]);
            Assert.Equal((string)token["guid"], categoryItems["Things"][0].guid);
            // Builds the string the row compares against, for example numbers:ID,Stars
            // booleans:IsEndBarrier for the barrier row, naming each group's entries by their name
            // field.
            string written = string.Join(" ", ((JObject)token["properties"]).Properties()
                .Where(p => p.Value.HasValues)
                .Select(p => p.Name + ":" + string.Join(",", p.Value.Select(f => (string)f["name"]))));
            Assert.Equal(fields, written);
        }

        [Fact]
        public void QueryFindsCatalogueItemsByTextAndByField()
        {
            var catalogue = new JArray();
            // Two missions and one skin go into one catalogue through the same Query, so the
            // filters must tell the categories apart.
            var categoryItems = new Dictionary<string, List<Item>> { { "Missions", new List<Item>() }, { "Skins", new List<Item>() } };
            var query = new Query(catalogue);
            JToken first = new MissionItemTemplate().Apply("Missions", categoryItems, query);
            JToken second = new MissionItemTemplate().Apply("Missions", categoryItems, query);
            new SkinItemTemplate().Apply("Skins", categoryItems, query);
            // A mission's first numbers entry is StarsUnlocked, as the template row above lists,
            // so these lines give the two missions 1 and 3 stars.
            first["properties"]["numbers"][0]["value"] = 1;
            second["properties"]["numbers"][0]["value"] = 3;

            IEnumerable<JToken> missions = query.Where("category", "Missions").Result();
            // This Where form looks under properties.numbers for the entry named StarsUnlocked and
            // matches its value against 3; only the second mission passes.
            JToken found = query.Where("category", "Missions").Where("StarsUnlocked", "name", "3", "properties", "numbers").Result().Single();

            Assert.Equal(new[] { first, second }, missions);
            Assert.Same(second, found);
            // After the filtered results were taken, a plain Result() still yields all three
            // records.
            Assert.Equal(3, query.Result().Count());
        }

        [Theory]
        [InlineData(Condition.Equal, "c")]
        [InlineData(Condition.LessThan, "a b")]
        [InlineData(Condition.LessOrEqual, "a b c")]
        [InlineData(Condition.GreaterThan, "d")]
        [InlineData(Condition.GreaterOrEqual, "c d")]
        [InlineData(Condition.NotEqual, "a b d")]
        [InlineData(Condition.Proximity, "b c")]
        public void NumberQueryFollowsItsCondition(Condition condition, string expected)
        {
            // Prices 5, 9.5, 10 and 15 are compared with 10: LessThan keeps a and b, NotEqual
            // drops only c, and Proximity keeps 9.5 and 10 but neither 5 nor 15.
            var query = new Query(JArray.Parse("[{'name':'a','price':5},{'name':'b','price':9.5},{'name':'c','price':10},{'name':'d','price':15}]"));

            IEnumerable<JToken> result = query.Where("price", condition, 10).Result();

            Assert.Equal(expected, string.Join(" ", result.Select(t => (string)t["name"])));
        }

        [Fact]
        public void ChainedQueriesNarrowAndACustomCollectionReplacesTheResult()
        {
            var records = JArray.Parse("[{'name':'a','stats':{'speed':4}},{'name':'b','stats':{'speed':8}},{'name':'a','stats':{'speed':9}}]");
            var query = new Query(records);

            // The optional last argument names a nested object, so the speed test reads
            // stats.speed; only the second a, with speed 9, is above 5.
            JToken fastA = query.Where("speed", Condition.GreaterThan, 5, "stats").Where("name", "a").Result().Single();
            // Given a collection, the last Where runs on it instead of on the narrowed result, so
            // the first record comes back although its speed of 4 fails the earlier filter.
            IEnumerable<JToken> fromCustom = query.Where("speed", Condition.GreaterThan, 5, "stats").Where("name", "a", records.Take(1)).Result();

            Assert.Same(records[2], fastA);
            Assert.Same(records[0], fromCustom.Single());
        }

        [Fact]
        public void FieldQueryThrowsWhenTwoFieldsShareTheName()
        {
            var query = new Query(JArray.Parse("[{'properties':{'numbers':[{'name':'ID','value':'1'},{'name':'ID','value':'2'}]}}]"));

            // ToList forces the query to run inside the lambda, so an exception raised only on
            // enumeration is still caught; the two entries named ID make the field lookup
            // ambiguous.
            Assert.Throws<InvalidOperationException>(() => query.Where("ID", "name", "1", "properties", "numbers").Result().ToList());
        }

        [Fact]
        public void WhereExistsGivesTheValuesOfTheRecordsThatHaveTheProperty()
        {
            var query = new Query(JArray.Parse("[{'icon':'a.png','name':'x'},{'name':'y'}]"));

            // The result holds all property values of each record that has icon, not only the icon
            // values: the first record gives a.png and x, and the second, with no icon, gives
            // nothing.
            IEnumerable<JToken> values = query.WhereExists("icon").Result();

            Assert.Equal(new[] { "a.png", "x" }, values.Select(v => (string)v));
            // When the property is missing, GetItemValue returns the type's default, here 0.
            Assert.Equal(0, Query.GetItemValue<int>(JObject.Parse("{'name':'y'}"), "price"));
        }

        [Fact]
        public void TypedViewReadsTheTextureAndMeshCollections()
        {
            // The JSON is converted to the typed GameItem view, so texturesCollection and
            // meshesCollection must map onto TexturesCollection and MeshesCollection.
            PropertiesData properties = JObject.Parse("{'properties':{'texturesCollection':[{'name':'Decals','items':[{'path':'a.png'}]}],'meshesCollection':[{'name':'Addon'}]}}").ToObject<GameItem>().Properties;

            Assert.Equal("a.png", properties.TexturesCollection[0].Items[0].Path);
            Assert.Equal("Addon", properties.MeshesCollection[0].Name);
        }

        [Fact]
        public void TemplateForAnUnknownCategoryThrowsAfterWritingTheRecord()
        {
            var catalogue = new JArray();

            // The dictionary has no Barriers list, so Apply throws KeyNotFoundException, but only
            // after appending the record, which stays in the catalogue.
            Assert.Throws<KeyNotFoundException>(() => new BarrierItemTemplate().Apply("Barriers", new Dictionary<string, List<Item>>(), new Query(catalogue)));
            Assert.Single(catalogue);
        }

        #endregion

        #region J40 logic gates

        /// <summary>table: the outputs for the inputs 00, 01, 10, 11.</summary>
        [Theory]
        [InlineData(GateTypes.AND, "0001")]
        [InlineData(GateTypes.OR, "0111")]
        [InlineData(GateTypes.XOR, "0110")]
        [InlineData(GateTypes.NOR, "1000")]
        [InlineData(GateTypes.NAND, "1110")]
        [InlineData(GateTypes.XNOR, "1001")]
        [InlineData(GateTypes.NULL, "0000")]
        public void GateGivesItsTruthTable(GateTypes gateType, string table)
        {
            // i runs from 0 to 3 and is split into two input bits, high bit first: i = 2 gives
            // inputs 1 and 0, which produce the third character of the table.
            string outputs = string.Concat(new[] { 0, 1, 2, 3 }.Select(i =>
                LogicGateFactory.GetLogicGate(gateType, new[] { (byte)(i >> 1), (byte)(i & 1) }).Validate()));

            Assert.Equal(table, outputs);
        }

        [Fact]
        public void SequenceFoldsTheInputsLeftToRight()
        {
            var tester = new Tester();

            // Each gate takes the running result and the next input: AND of 1 and 0 is 0, then OR
            // with 1 gives 1; OR of 1 and 0 is 1, then AND with 0 gives 0; XOR over 1, 1, 1, 0
            // goes 0, 1, 1.
            Assert.Equal(1, tester.TestSequence(new[] { GateTypes.AND, GateTypes.OR }, new byte[] { 1, 0, 1 }));
            Assert.Equal(0, tester.TestSequence(new[] { GateTypes.OR, GateTypes.AND }, new byte[] { 1, 0, 0 }));
            Assert.Equal(1, tester.TestSequence(new[] { GateTypes.XOR, GateTypes.XOR, GateTypes.XOR }, new byte[] { 1, 1, 1, 0 }));
        }

        [Fact]
        public void SequenceOfOneInputOrWithoutGatesIsZero()
        {
            var validator = new SequencValidator();

            // A single input with one gate and a null gate list both give 0 rather than an
            // exception.
            Assert.Equal(0, validator.Validate(new[] { GateTypes.OR }, new byte[] { 1 }));
            Assert.Equal(0, validator.Validate(null, new byte[] { 1, 1, 1 }));
        }

        [Theory]
        [InlineData(1, 1, 1)]
        [InlineData(1, 0, 0)]
        public void EveryWayOfFillingAnAndGateGivesTheSameAnswer(byte a, byte b, byte expected)
        {
            var tester = new Tester();

            // All four ways of building an AND gate, including a size of 4, must give the same
            // answer for the same pair.
            Assert.Equal(expected, tester.ValidateANDWithInputArray(a, b));
            Assert.Equal(expected, tester.ValidateANDWithAddInput(a, b));
            Assert.Equal(expected, tester.ValidateANDWithAddInputWithoutSettingSize(a, b));
            Assert.Equal(expected, tester.ValidateANDWithSettingSizeToHigherThen2(a, b, 4));
        }

        [Fact]
        public void GateKeepsOnlyTwoInputsAndAWireOnlyOne()
        {
            // The OR gate is asked for 3 inputs but keeps two, so the third AddInput, the only 1,
            // is dropped and it validates to 0 with Count 2.
            ILogicGate or = LogicGateFactory.GetLogicGate(GateTypes.OR, 3);
            or.AddInput(0);
            or.AddInput(0);
            or.AddInput(1);
            // A wire keeps only its first input, so adding 1 and then 0 still gives 1.
            ILogicGate wire = LogicGateFactory.GetLogicGate(GateTypes.WIRE);
            wire.AddInput(1);
            wire.AddInput(0);

            Assert.Equal(0, or.Validate());
            Assert.Equal(2, or.Count);
            Assert.Equal(1, wire.Validate());
            Assert.Equal(1, wire.Count);
        }

        #endregion
    }
}
