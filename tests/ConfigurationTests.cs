/*
 * Tests for saving, exporting and remapping the hardware configuration. Build assembles one
 * configuration that refers to category 1, group 1 and TestModel.Pgm from every place that can
 * hold such numbers: a patched slave, a master program step, desk buttons and a fader. Xml turns a
 * configuration into text, so two of them can be compared field by field. The configuration then
 * goes through a gzipped file, a category change and a program usage query, while the last test
 * works on a single fixture model.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using DMX_Slave;
using FileUtils;
using GroupPrograms;
using HardwareConfigData;
using MasterPrograms;
using Xunit;
using SavedButton = ProgramButtonSaveData.ProgramButtonSaveData;

namespace Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Every part built here points at category 1, group 1, and the category change test checks
        /// each of them.
        /// </summary>
        static cHardwareConfigData Build()
        {
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = TestModel.Build() };
            var line = new cConfigDMXLine { name = "Line 1" };
            // The patched slave's tag is the model's own slave object, which ties the patch to
            // category 1, group 1.
            line.slave.Add(new cConfigDMXSlave { name = "Head 1", tag = hcd.ModelAssignementDefinition.Category[1].Group[1].Slave[0] });
            hcd.ConfigDMXLineList.Add(line);

            var master = new cMasterPrograms.cMasterProgram("Show");
            var step = new cMasterPrograms.cMasterStep("Step 1");
            step.GroupPrograms.Add(new cMasterPrograms.cMasterStepPGM { CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm, DimmingLevel = 0.5 });
            master.Steps.Add(step);
            hcd.ModelAssignementDefinition.MasterPrograms.MasterProgramsList.Add(master);

            hcd.DeskSaveData.DeskInfoList.Add(new DeskInfo { Name = "Desk 1", FeedbackColor = System.Drawing.Color.Red });
            hcd.DeskSaveData.ButtonData.Add(new SavedButton { ButtonText = "Two steps", CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm });
            // This button holds the master category and group instead of a real one, so a category
            // change must leave it alone.
            hcd.DeskSaveData.ButtonData.Add(new SavedButton { ButtonText = "Show", CategoryNo = cMasterPrograms.MASTER_CATEGORY, GroupNo = cMasterPrograms.MASTER_GROUP });
            hcd.FaderSaveData.FaderInfoList.Add(new FaderInfo { FaderMode = FaderInfo.EFaderMode.GroupDimmer, CategoryNo = 1, GroupNo = 1 });
            return hcd;
        }

        static string Xml(cHardwareConfigData hcd)
        {
            var w = new StringWriter();
            // Comparing the serialized text checks every serialized field at once, without needing
            // equality members on the types.
            new XmlSerializer(typeof(cHardwareConfigData)).Serialize(w, hcd);
            return w.ToString();
        }

        [Fact]
        public void ConfigurationSavedAsHcdzLoadsBackEqual()
        {
            var hcd = Build();
            string file = Path.Combine(Path.GetTempPath(), "engine-test-" + System.Guid.NewGuid() + ".hcdz");
            try
            {
                Assert.Equal(0, FileHandling.WriteObjectToFile(hcd, file, true));
                byte[] head = new byte[2];
                // Only the first two bytes are read, enough to tell gzip from plain text.
                using (var f = File.OpenRead(file)) f.Read(head, 0, 2);
                Assert.Equal(new byte[] { 0x1f, 0x8b }, head); // gzip

                object loaded = new cHardwareConfigData();
                Assert.Equal(0, FileHandling.ReadObjectFromFile(ref loaded, file));
                var back = (cHardwareConfigData)loaded;
                // Equal XML means nothing serializable was lost or changed by the trip through the
                // file.
                Assert.Equal(Xml(hcd), Xml(back));
                Assert.Equal(200, back.ModelAssignementDefinition.Category[1].Group[1].ProgramList.PGM[TestModel.Pgm].Step[0].Device[1].Function[0].Value);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ProgramExportedToTextImportsBackEqual()
        {
            var group = TestModel.Build().Category[1].Group[1];
            var slave = group.GetGroupSlave();
            // The value set here and the crossfade flag below are part of what the text must carry
            // back.
            group.ProgramList.SetProgramValue(slave, TestModel.Pgm, 0, 0, slave.FunctionList.Count, 2, true);
            group.ProgramList.PGM[TestModel.Pgm].Step[0].Device[0].VirtualFunction[0].CanXFade = true; // the effect selection, crossfaded in the editor
            string text = group.ProgramList.PGM[TestModel.Pgm].ExportToString(slave, TestModel.Pgm);

            // A fresh program at the next number gives the import a target apart from the source.
            group.ProgramList.GenerateNewProgram(slave, 2, TestModel.Pgm + 1);
            var imported = group.ProgramList.PGM[TestModel.Pgm + 1];
            Assert.Equal(0, imported.ImportFromString(text, slave));
            Assert.Equal("Two steps", imported.Name);
            // Exported under the original number, the text matches the first export only if the
            // import kept every step, value and flag.
            Assert.Equal(text, imported.ExportToString(slave, TestModel.Pgm));
            Assert.Equal(100, imported.Step[1].Device[1].Function[0].Value);
            // An inactive function stays inactive after the trip through text.
            Assert.False(imported.Step[1].Device[1].Function[2].isActivated);
        }

        [Fact]
        public void CategoryChangeReachesPatchMasterProgramsDesksAndFaders()
        {
            var hcd = Build();
            // Before the move, exactly one master step uses the program.
            Assert.Single(hcd.GetProgramUsagesInMasterPrograms(1, 1, TestModel.Pgm));

            // Each array holds old category, old group, new category and new group, so here 1/1
            // becomes 2/3.
            hcd.ChangeCategoryGroup(new List<int[]> { new[] { 1, 1, 2, 3 } });

            Assert.Equal(2, hcd.ConfigDMXLineList[0].slave[0].tag.CategoryNo);
            Assert.Equal(3, hcd.ConfigDMXLineList[0].slave[0].tag.GroupNo);
            var gp = hcd.ModelAssignementDefinition.MasterPrograms.MasterProgramsList[0].Steps[0].GroupPrograms[0];
            Assert.Equal((2, 3), (gp.CategoryNo, gp.GroupNo));
            Assert.Equal((2, 3), (hcd.DeskSaveData.ButtonData[0].CategoryNo, hcd.DeskSaveData.ButtonData[0].GroupNo));
            // The master button holds no real group, so its master category stays.
            Assert.Equal(cMasterPrograms.MASTER_CATEGORY, hcd.DeskSaveData.ButtonData[1].CategoryNo);
            Assert.Equal((2, 3), (hcd.FaderSaveData.FaderInfoList[0].CategoryNo, hcd.FaderSaveData.FaderInfoList[0].GroupNo));
            // After the move, nothing is found under the old numbers.
            Assert.Empty(hcd.GetProgramUsagesInMasterPrograms(1, 1, TestModel.Pgm));
        }
        [Fact]
        public void FixtureModelTextsPairsUpdatesAndImage()
        {
            var slave = TestModel.NewSlave(1, 1);
            var color = slave.FunctionList[1];
            color.NumberType = cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList;
            color.FixedValueList.Add(new cDMXSlave.cFixedValues { Text = "Open", Min = 0, Max = 9, Value = 0 });
            // 5 lies in the entry's 0 to 9 range, so its text comes back. Exact stays false, with
            // 5 not being the entry's Value of 0.
            Assert.Equal("Open", color.GetTextFromValue(5, out bool fixedOnly, out bool exact));
            Assert.True(fixedOnly);
            Assert.False(exact);
            Assert.Equal(1.0, cDMXSlave.cFunction.GetNormalizedValue(255, cDMXSlave.enumDMXSlaveFunctionNumerType.Percent));
            // Signed percent puts 128 at the middle, 0.0, while plain percent maps 255 to 1.0.
            Assert.Equal(0.0, cDMXSlave.cFunction.GetNormalizedValue(128, cDMXSlave.enumDMXSlaveFunctionNumerType.PercentSigned));

            slave.FunctionList.Add(new cDMXSlave.cFunction { Name = "Pan 2", Type = cDMXSlave.enumDMXSlaveFunction.Pan8Bit });
            slave.FunctionList.Add(new cDMXSlave.cFunction { Name = "Tilt 2", Type = cDMXSlave.enumDMXSlaveFunction.Tilt8Bit });
            var sets = slave.Clone().GetMovementIndices();
            // The model already has a pan/tilt pair at indices 2 and 3. The two added functions
            // form a second pair at 4 and 5, found on a clone as well.
            Assert.Equal(new[] { (2, 3), (4, 5) }, sets.Select(m => (m.PanIndex, m.TiltIndex)));

            var newer = slave.Clone();
            newer.Model = "Head MkII";
            newer.DMXLine = 3;
            newer.TimestampModelLastChange = slave.TimestampModelLastChange.AddDays(1);
            var patched = slave;
            Assert.Equal(1, cDMXSlave.UpdateSlaveModel(ref patched, newer, false));
            Assert.Equal(("Head MkII", 0, 1, 1010001), (patched.Model, patched.DMXLine, patched.StartAdress, patched.AssignementID));
            // The functions are copied, not shared with the newer model.
            Assert.NotSame(newer.FunctionList[0], patched.FunctionList[0]);

            // A slave without an image of its own still has one.
            Assert.NotNull(patched.ModelImage); // the placeholder
            patched.ModelImage = new Bitmap(8, 4);
            // Clone carries the image, checked here by its size.
            Assert.Equal(new Size(8, 4), patched.Clone().ModelImage.Size);
        }
    }
}
