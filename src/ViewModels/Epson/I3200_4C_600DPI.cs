/*
 * Models a print head of eight nozzle columns paired into four chips, and splits the chips among
 * one, two or four colour channels depending on the project's per-head colour count. Construction
 * runs columns, then chips, then channels, each indexing the array built just before.
 * ChannelModelList joins each channel's colour with a voltage and a temperature chosen from the
 * base lists to give one display row per colour.
 */
using Inner_Common;
using System;
using System.Collections.ObjectModel;

namespace ObriRa.NozzlePage.ViewModels.Epson
{
    public class I3200_4C_600DPI : AbsHead
    {
        public override NozzleChannel[] NozzleChannelList { get; }

        protected override NozzleColumn[] NozzleColumns { get; }

        protected override NozzleChip[] NozzleChips { get; }

        public override ObservableCollection<ChannelModel> ChannelModelList
        {
            get
            {
                // Rebuilding into the shared _ChannelModelList keeps one collection instance for
                // binding; reading the property twice returns the same object with fresh rows.
                _ChannelModelList.Clear();
                for (int i = 0; i < ProjectInfo.OneHeadColorNumber; i++)
                {
                    // i stays below OneHeadColorNumber, which the constructor makes equal to the
                    // channel count; with four colours and TemperatureNumber 2, channels 0 and 2
                    // both take TemperatureList[0].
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

        public I3200_4C_600DPI(PrintProjectInfo projectInfo, PrintHeadInfo headInfo) : base(projectInfo, headInfo)
        {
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
            // Chip i takes array entries 2i and 2i+1, so chip 3 gets columns 7 and 8.
            for (int i = 0, j = 0; i < NozzleChips.Length; i++, j += 2)
            {
                NozzleChips[i] = new NozzleChip(new NozzleColumn[] { NozzleColumns[j], NozzleColumns[j + 1] });
            }

            if (projectInfo.OneHeadColorNumber == 1)
            {
                // A single colour owns all four chips; headInfo.Color and ColorRGB need at least
                // as many entries as the colour count chosen here.
                NozzleChannelList = new NozzleChannel[] { new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[1], NozzleChips[2], NozzleChips[3] }), };
            }
            else if (projectInfo.OneHeadColorNumber == 2)
            {
                NozzleChannelList = new NozzleChannel[] { new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[2] }),
                new NozzleChannel(headInfo.Color[1], headInfo.ColorRGB[1], new NozzleChip[] { NozzleChips[1], NozzleChips[3] }), };
            }
            else if (projectInfo.OneHeadColorNumber == 4)
            {
                // With four colours each chip becomes its own channel, in chip order.
                NozzleChannelList = new NozzleChannel[] { new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0] }),
                new NozzleChannel(headInfo.Color[1], headInfo.ColorRGB[1], new NozzleChip[] { NozzleChips[1] }),
                new NozzleChannel(headInfo.Color[2], headInfo.ColorRGB[2], new NozzleChip[] { NozzleChips[2] }),
                new NozzleChannel(headInfo.Color[3], headInfo.ColorRGB[3], new NozzleChip[] { NozzleChips[3] }),
            };
            }
            else
            {
                // Counts other than 1, 2 or 4, including 3, abort construction with this
                // exception.
                throw new Exception(string.Format("S3200 have no NonHeadColorNumber={0}", projectInfo.OneHeadColorNumber));
            }
        }

    }
}
