/*
 * Loads a two-head project through the Page helper and checks how heads are built and how they
 * react to host and user actions. Each test creates its own Page and disposes it so the monitor's
 * poll ends. The checks cover stored offsets, colour splits per head type, and temperature and
 * voltage lists sent per head. They also cover wave groups sent to the board and the bit masks
 * made from selected heads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inner_Common;
using ObriRa.Core;
using ObriRa.NozzlePage.ViewModels.Epson;
using Xunit;

namespace ObriRa.NozzlePage.Tests
{
    public class HeadTests
    {
        [Fact]
        public void ProjectLoadBuildsHeadsWithTheirStoredOffsetsAndColours()
        {
            using var page = new Page();
            page.LoadProject();
            var heads = page.SprayCar.HeadList;

            Assert.Equal(new[] { "1-1", "1-2" }, heads.Select(h => h.HeadLabel));
            Assert.All(heads, h => Assert.IsType<I3200_4C_600DPI>(h));
            // HeadVector is indexed by row, then column, as LoadProject fills it, so the second
            // head sits in row 0, column 1.
            Assert.Same(heads[1], page.SprayCar.HeadVector[0][1]);
            Assert.Equal(new[] { 22.0f, 22.5f }, heads[1].VoltageList.Select(v => v.ConfigValue));
            Assert.Equal(new[] { 40.0f, 41.0f }, heads[0].TemperatureList.Select(t => t.ConfigValue));
            Assert.Equal(new[] { 42.0f, 43.0f }, heads[1].TemperatureList.Select(t => t.ConfigValue));
            Assert.Equal(new[] { "C", "M", "Y", "K" }, heads[1].ChannelModelList.Select(c => c.Color));
            Assert.Equal(new[] { "#00ffff", "#ff00ff", "#ffff00", "#000000" }, heads[1].ChannelModelList.Select(c => c.ColorRGB));
            // Four channels share the head's two voltage and temperature readings in turn.
            Assert.Same(heads[1].VoltageList[0], heads[1].ChannelModelList[2].Voltage);
            // Channel 2 pairs with reading 0 and channel 3 with reading 1: the channel index taken
            // modulo the two readings.
            Assert.Same(heads[1].TemperatureList[1], heads[1].ChannelModelList[3].Temperature);
            // Single fails unless there is exactly one wave entry; that entry carries both wave
            // names.
            Assert.Equal(new[] { "Wave1", "Wave2" }, heads[1].WaveNumbers.Single().WaveName);
        }

        [Theory]
        [InlineData("EpsonS3200", 1), InlineData("EpsonS3200", 2)]
        [InlineData("I3200_4C_600DPI", 1), InlineData("I3200_4C_600DPI", 2), InlineData("I3200_4C_600DPI", 4)]
        [InlineData("Eps4720_4C_600DPI", 1), InlineData("Eps4720_4C_600DPI", 2), InlineData("Eps4720_4C_600DPI", 4)]
        public void EachHeadTypeSplitsItsChipsIntoTheProjectsColours(string type, int colours)
        {
            var (info, head) = Project(type, colours);
            var abHead = Page.CreateHead(info, head);

            // The head keeps the first colours names of the project, in order: 2 colours gives C,
            // M.
            Assert.Equal(head.Color.Take(colours), abHead.NozzleChannelList.Select(c => c.Color));
            // The first channel's chips hold 8 / colours columns between them: 1 colour gives 8, 2
            // give 4, 4 give 2.
            Assert.Equal(8 / colours, abHead.NozzleChannelList[0].Chips.Sum(chip => chip.Columns.Length));
        }

        [Fact]
        public void ColourCountsWithoutALayoutAreRefused()
        {
            var (info, head) = Project("EpsonS3200", 4);
            // ThrowsAny accepts any exception type, so only the refusal is checked: S3200 refuses
            // 4 colours here, the other two types refuse 3.
            Assert.ThrowsAny<Exception>(() => new EpsonS3200(info, head));
            info.OneHeadColorNumber = 3;
            Assert.ThrowsAny<Exception>(() => new I3200_4C_600DPI(info, head));
            Assert.ThrowsAny<Exception>(() => new Eps4720_4C_600DPI(info, head));
        }

        [Fact]
        public void ChannelColoursFollowTheHostAndUnusedChannelsShowWhite()
        {
            using var page = new Page();
            page.LoadProject();
            var changed = new List<string>();
            page.SprayCar.HeadList[1].PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // One entry per channel across both heads, four each in HeadList order. 0 marks an
            // unused channel, and n picks the project's nth colour, so 4 gives K and 3 gives Y.
            page.Delegate.RaiseUpgradeChannelColor(new[] { 0, 4, 1, 2, 3, 3, 3, 3 });

            var channels = page.SprayCar.HeadList[0].NozzleChannelList;
            Assert.Equal(new[] { "OFF", "K", "C", "M" }, channels.Select(c => c.Color));
            // The unused channel shows uppercase white, while the others keep the project's own
            // RGB strings.
            Assert.Equal(new[] { "#FFFFFF", "#000000", "#00ffff", "#ff00ff" }, channels.Select(c => c.ColorRGB));
            Assert.All(page.SprayCar.HeadList[1].ChannelModelList, c => Assert.Equal("Y", c.Color));
            // Head 1 raises a single change for the whole channel list, not one per channel.
            Assert.Equal(new[] { "ChannelModelList" }, changed);
        }

        [Fact]
        public void SetTemperatureAndVoltageSendOneListPerHead()
        {
            using var page = new Page();
            page.LoadProject();
            // Only this setpoint changes, so the sent list below differs from the loaded values in
            // that one place.
            page.SprayCar.HeadList[1].TemperatureList[0].ConfigValue = 38;

            page.SprayCar.Command_SetTemperature.Execute(null);
            page.SprayCar.Command_SetVoltage.Execute(null);

            // One inner array per head, in HeadList order, with each value written with one
            // decimal.
            Assert.Equal("[[40.0,41.0],[38.0,43.0]]", page.Board.Temperature);
            Assert.Equal("[[20.5,21.0],[22.0,22.5]]", page.Board.Voltage);
        }

        [Fact]
        public void ParamLoadSendsTheStoredWaveGroupsOnlyWhenConnected()
        {
            using var page = new Page();
            page.LoadProject();

            page.Events.GetEvent<ParamLoadedEvent>().Publish(true);
            // With the status left as constructed, the event alone sends no wave selection.
            Assert.Null(page.Board.WaveSelect);

            // LoadConfigs puts the stored group on each head and sends one WaveSelect object per
            // head.
            Assert.True(page.SprayCar.LoadConfigs());
            Assert.Equal(new[] { 0, 1 }, page.SprayCar.HeadList.Select(h => h.WaveGroupIndex));
            Assert.Equal("{\"Head\":[{\"WaveSelect\":[0]},{\"WaveSelect\":[1]}]}", page.Board.WaveSelect);
        }

        [Fact]
        public void WaveGroupsAreSentOnChangeAndStored()
        {
            using var page = new Page();
            page.LoadProject();
            page.SprayCar.LoadConfigs();
            // Cleared so that the asserts below see only what WaveLoad sends.
            page.Board.WaveSelect = null;
            var waveLoad = page.SprayCar.WaveControlVm.Command_WaveLoad;

            waveLoad.Execute(null);
            // With the groups unchanged since load, WaveLoad sends nothing.
            Assert.Null(page.Board.WaveSelect);

            // The -1 does not reach the board: the sent JSON below still carries head 1's earlier
            // group 1.
            page.SprayCar.HeadList[1].WaveGroupIndex = -1;
            page.SprayCar.HeadList[0].WaveGroupIndex = 1;
            waveLoad.Execute(null);
            Assert.Equal("{\"Head\":[{\"WaveSelect\":[1]},{\"WaveSelect\":[1]}]}", page.Board.WaveSelect);
            // The same groups are stored under the profile key as a plain array.
            Assert.Equal("[1,1]", page.Board.Profile["m_HeadWaveSelect"]);
        }

        [Fact]
        public void SelectedHeadsMakeThePrintMasks()
        {
            using var page = new Page();
            page.LoadProject();
            var vm = page.ViewModel;
            var heads = page.SprayCar.HeadList;

            vm.Command_ItemsSelectedChange.Execute(heads[1]);
            // Executing with null leaves the earlier selection in place.
            vm.Command_ItemsSelectedChange.Execute(null);
            Assert.Same(heads[1], page.SprayCar.CurSelectedHeader);

            // One bit per selected head: heads 0 and 1 give 1 + 2 = 3, and dropping head 0 leaves
            // 2.
            Assert.Equal(3, vm.GetHeadFilter());
            heads[0].IsSelected = false;
            Assert.Equal(2, vm.GetHeadFilter());

            var calibration = page.SprayCar.CalibrationModel;
            Assert.Equal(15, calibration.GetPrnFilter());
            calibration.Is_ADJUST_FILTER_HORZ = false;
            calibration.Is_ADJUST_FILTER_POSTURE = false;
            // All four flags give 15; clearing the two adjust filters removes bits worth 10,
            // leaving 5.
            Assert.Equal(5, calibration.GetPrnFilter());
        }

        /// <summary>
        /// A minimal project with two voltage readings, two temperature readings and one waveform,
        /// and RGB numbers 1 to 4 for C, M, Y and K.
        /// </summary>
        private static (PrintProjectInfo, PrintHeadInfo) Project(string type, int colours)
        {
            var info = new PrintProjectInfo { PrintHeadType = type, OneHeadColorNumber = colours, VoltageNumber = 2, TemperatureNumber = 2, WaveformNumber = 1 };
            var head = new PrintHeadInfo { Color = new[] { "C", "M", "Y", "K" }, ColorRGB = new[] { 1, 2, 3, 4 } };
            return (info, head);
        }
    }
}
