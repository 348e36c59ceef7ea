/*
 * Head type laid out as eight nozzle columns grouped in pairs into four chips. The chips are split
 * among one, two or four colour channels, depending on how many colours the project gives each
 * head. CreateHead finds it by its class name. The channel list and the base class's value lists
 * together feed ChannelModelList.
 */
using Inner_Common;
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.NozzlePage.Models;
using ObriRa.NozzlePage.ViewModels.Epson;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;

namespace ObriRa.NozzlePage.ViewModels.Epson
{
    public class Eps4720_4C_600DPI : AbsHead
    {
        public override NozzleChannel[] NozzleChannelList { get;  }

        protected override NozzleColumn[] NozzleColumns { get; }

        protected override NozzleChip[] NozzleChips { get; }

        public override ObservableCollection<ChannelModel> ChannelModelList
        { 
            get
            {
                // Rebuilt on every read: the shared list is cleared and refilled with one fresh
                // ChannelModel per colour.
                _ChannelModelList.Clear();
                for (int i = 0; i < ProjectInfo.OneHeadColorNumber; i++)
                {
                    _ChannelModelList.Add(new ChannelModel() 
                    {
                        Color = NozzleChannelList[i].Color,
                        ColorRGB = NozzleChannelList[i].ColorRGB,
                        Voltage = VoltageList[i%ProjectInfo.VoltageNumber],
                        Temperature = TemperatureList[i % ProjectInfo.TemperatureNumber]
                    });
                }
                return _ChannelModelList;
            }
        }

        public Eps4720_4C_600DPI(PrintProjectInfo projectInfo, PrintHeadInfo headInfo)
            : base(projectInfo, headInfo)
        {
            NozzleColumns = new NozzleColumn[]
            {
                new NozzleColumn(1,400,1,1), new NozzleColumn(2,400,1,1),
                new NozzleColumn(3,400,400,-1), new NozzleColumn(4,400,400,-1),
                new NozzleColumn(5,400,1,1), new NozzleColumn(6,400,1,1),
                new NozzleColumn(7,400,400,-1), new NozzleColumn(8,400,400,-1),
            };
            // 4个Chip，每个Chip由相邻两列喷嘴组成
            NozzleChips = new NozzleChip[4];
            // j advances by two, so chip i holds columns 2i and 2i+1. Chip 0 gets columns 1 and 2,
            // and chip 3 gets columns 7 and 8.
            for (int i = 0, j = 0; i < NozzleChips.Length; i++, j += 2)
            {
                NozzleChips[i] = new NozzleChip(new NozzleColumn[] { NozzleColumns[j], NozzleColumns[j + 1] });
            }

            // headInfo.Color and headInfo.ColorRGB must each have at least OneHeadColorNumber
            // entries.
            if (projectInfo.OneHeadColorNumber == 1)
            {
                NozzleChannelList = new NozzleChannel[] 
                {
                    new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[1], NozzleChips[2], NozzleChips[3] }),
                };
            }
            else if (projectInfo.OneHeadColorNumber == 2)
            {
                // With two colours the chips interleave: colour 0 uses chips 0 and 2, and colour 1
                // uses chips 1 and 3.
                NozzleChannelList = new NozzleChannel[] 
                {
                    new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0], NozzleChips[2]}),
                    new NozzleChannel(headInfo.Color[1], headInfo.ColorRGB[1], new NozzleChip[] { NozzleChips[1], NozzleChips[3]}),
                };
            }
            else if(projectInfo.OneHeadColorNumber == 4)
            {
                NozzleChannelList = new NozzleChannel[] 
                {
                    new NozzleChannel(headInfo.Color[0], headInfo.ColorRGB[0], new NozzleChip[] { NozzleChips[0]}),
                    new NozzleChannel(headInfo.Color[1], headInfo.ColorRGB[1], new NozzleChip[] { NozzleChips[1]}),
                    new NozzleChannel(headInfo.Color[2], headInfo.ColorRGB[2], new NozzleChip[] { NozzleChips[2]}),
                    new NozzleChannel(headInfo.Color[3], headInfo.ColorRGB[3], new NozzleChip[] { NozzleChips[3]}),
                };
            }
            else
            {
                // Any other colour count, such as 3, is rejected during construction.
                throw new Exception(string.Format("4720 have no NonHeadColorNumber={0}",projectInfo.OneHeadColorNumber));
            }
        }
    }
}
