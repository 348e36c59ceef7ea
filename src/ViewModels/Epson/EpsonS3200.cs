/*
 * Describes a print head as eight nozzle columns paired into four chips, then gives those chips to
 * one or two colour channels depending on the project's per-head colour count. The constructor
 * builds columns, then chips, then channels, because each step indexes the array built before it.
 * ChannelModelList pairs each channel with a voltage and a temperature from the base lists.
 */
using Inner_Common;
using System;
using System.Collections.ObjectModel;

namespace ObriRa.NozzlePage.ViewModels.Epson
{
    public class EpsonS3200 : AbsHead
    {
        public override NozzleChannel[] NozzleChannelList { get; }

        protected override NozzleColumn[] NozzleColumns { get; }

        protected override NozzleChip[] NozzleChips { get; }

        public override ObservableCollection<ChannelModel> ChannelModelList
        {
            get
            {
                // The same collection instance is cleared and refilled on every read, so anything
                // bound to it sees a reset followed by fresh rows rather than a new object.
                _ChannelModelList.Clear();
                for (int i = 0; i < ProjectInfo.OneHeadColorNumber; i++)
                {
                    // Voltage and temperature wrap by modulo: with two colours and VoltageNumber
                    // 1, both rows take VoltageList[0]; a count of zero would throw
                    // DivideByZeroException.
                    _ChannelModelList.Add(new ChannelModel()
                    {
                        Color = NozzleChannelList[i].Color,
                        ColorRGB = NozzleChannelList[i].ColorRGB,
                        Voltage = VoltageList[i % ProjectInfo.VoltageNumber],
                        Temperature = TemperatureList[i % ProjectInfo.TemperatureNumber],
                    });
                }
                return _ChannelModelList;
            }
        }

        public EpsonS3200(PrintProjectInfo projectInfo, PrintHeadInfo headInfo) : base(projectInfo, headInfo)
        {
            // Columns 3-4 and 7-8 differ from 1-2 and 5-6 only in their last two arguments, 400
            // and -1 instead of 1 and 1.
            NozzleColumns = new NozzleColumn[] { 
                new NozzleColumn(1, 400, 1, 1), 
                new NozzleColumn(2, 400, 1, 1), 
                new NozzleColumn(3, 400, 400, -1), 
                new NozzleColumn(4, 400, 400, -1), 

                new NozzleColumn(5, 400, 1, 1),
                new NozzleColumn(6, 400, 1, 1),
                new NozzleColumn(7, 400, 400, -1),
                new NozzleColumn(8, 400, 400, -1),

            };
            NozzleChips = new NozzleChip[4];
            // j advances by two per chip: chip 0 takes columns 1-2, chip 1 takes 3-4, and so on
            // up to chip 3 with 7-8.
            for (int i = 0, j = 0; i < NozzleChips.Length; i++, j += 2)
            {
                NozzleChips[i] = new NozzleChip(new NozzleColumn[] { NozzleColumns[j], NozzleColumns[j + 1] });
            }

            if (projectInfo.OneHeadColorNumber == 1)
            {
                NozzleChannelList = new NozzleChannel[] { new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[1], NozzleChips[2], NozzleChips[3] }), };
            }
            else if (projectInfo.OneHeadColorNumber == 2)
            {
                // With two colours the chips interleave: chips 0 and 2 feed the first colour,
                // chips 1 and 3 the second.
                NozzleChannelList = new NozzleChannel[] { new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[2] }),
                new NozzleChannel(headInfo.Color[1], headInfo.ColorRGB[1], new NozzleChip[] { NozzleChips[1], NozzleChips[3] }), };
            }
            else
            {
                // Any other colour count stops construction, so ChannelModelList never indexes
                // past the channels built here.
                throw new Exception(string.Format("{0} have no NonHeadColorNumber={1}", projectInfo.PrintHeadType, projectInfo.OneHeadColorNumber));
            }
        }

    }
}
