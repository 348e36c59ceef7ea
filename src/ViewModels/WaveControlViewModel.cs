/*
 * Reads each head's waveform names from the device and sends every head's chosen wave group back
 * to it. ReadWaveInfo parses the device answer into WaveParamInfo, whose setter rebuilds every
 * head's WaveNumbers. LoadConfigs then applies the stored per-head waveform selections, so it must
 * run after that rebuild. WaveDataUpdate sends the per-head wave group indices only when they
 * differ from the last list it sent.
 */
using Inner_Common;
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.NozzlePage.ViewModels.Epson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace ObriRa.NozzlePage.ViewModels
{
    public class WaveControlViewModel : ConfigHelper
    {
        SprayCarViewModel sprayCar;
        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }
        private ObriRa.NozzlePage.Models.WaveParam _waveParamInfo = new ObriRa.NozzlePage.Models.WaveParam();
        public ObriRa.NozzlePage.Models.WaveParam WaveParamInfo
        {
            get { return _waveParamInfo; }
            set
            {
                if (_waveParamInfo != value)
                {
                    _waveParamInfo = value;
                    // A null value is stored, but each head's WaveNumbers stay as they were.
                    if (_waveParamInfo == null) return;
                    // 更新波形参数信息
                    for (int i = 0; i < sprayCar.ProjectInfo.Row; i++)
                    {
                        for(int j = 0; j < sprayCar.ProjectInfo.Column; j++)
                        {
                            sprayCar.HeadVector[i][j].WaveNumbers.Clear();
                            for (int k = 0; k < sprayCar.ProjectInfo.WaveformNumber; k++)
                            {
                                // Every waveform slot of a head gets an entry built from that
                                // head's WaveName, taken from the flat list at i * Column + j.
                                var waveInfo = new WaveInfo(WaveParamInfo.Head[i * sprayCar.ProjectInfo.Column + j].WaveName);
                                sprayCar.HeadVector[i][j].WaveNumbers.Add(waveInfo);
                            }
                        }
                    }
                }
            }
        }

        private int[][] m_WaveformSelect;
        public int[][] WaveformSelect{ get{ return m_WaveformSelect; } }

        public void ReadWaveInfo()
        {
            StringBuilder strRst = new StringBuilder(1024);
            // Failure throws before WaveParamInfo is touched, so the heads keep their previous
            // wave lists.
            if(!SDKService.GetWaveformInfo_SDK(strRst)) {throw new Exception("get wave info failue!");}
            WaveParamInfo = JsonConvert.DeserializeObject<ObriRa.NozzlePage.Models.WaveParam>(strRst.ToString());
        }

        /// <summary>
        /// Last per-head index list sent to the device; it is empty until the first send.
        /// </summary>
        private List<int> WaveGroupIndexTemp = new List<int>();
        public void WaveDataUpdate()
        {
            bool needUpdate = true;
            ObriRa.NozzlePage.Models.WaveSendData waveVM = new ObriRa.NozzlePage.Models.WaveSendData();
            var NewIndexList = sprayCar.HeadList.Select(
                (AbsHead header) => 
                { 
                    return header.WaveGroupIndex;  
                }
                ).ToList();
            // Skipping needs a non-empty list of the same length with every entry equal. If the
            // last list was [0, 1] and the new one is [0, 1], the loop reaches the last index with
            // no difference and clears needUpdate. A new list of [0, 2] or [0, 1, 0] is sent.
            if(NewIndexList.Count() > 0 && NewIndexList.Count() == WaveGroupIndexTemp.Count())
            {
                for(int i = 0; i < NewIndexList.Count(); i++)
                {
                    if (NewIndexList[i] != WaveGroupIndexTemp[i])
                    {
                        needUpdate = true;
                        break;
                    }
                    else if (i == NewIndexList.Count()-1)
                    {
                        needUpdate = false;
                    }
                }
            }

            if (needUpdate)
            {
                // The cache is replaced before the SDK call. Each head gets one entry whose
                // WaveSelect holds its group index, in HeadList order.
                WaveGroupIndexTemp = NewIndexList;
                for(int i = 0; i < NewIndexList.Count; i++)
                {
                    var headdataTemp = new ObriRa.NozzlePage.Models.WaveSingle();
                    headdataTemp.WaveSelect.Add(NewIndexList[i]);
                    waveVM.Head.Add(headdataTemp);
                }

                string strWaveSelect = JsonConvert.SerializeObject(waveVM);
                if (!SDKService.SetPrintHeadWaveform_SDK(strWaveSelect)) { throw new Exception("SetPrintHeadWaveform failue!"); }
            }
        }

        public override bool LoadConfigs()
        {
            base.LoadConfigs();
            if (m_WaveformSelect == null)
            {
                // With nothing loaded, every head starts with selection 0 for every waveform slot.
                m_WaveformSelect = new int[sprayCar.ProjectInfo.PrintHeadNumber][];
                for(int i = 0; i < sprayCar.ProjectInfo.PrintHeadNumber; i ++)
                {
                    m_WaveformSelect[i] = new int[sprayCar.ProjectInfo.WaveformNumber];
                    for(int j = 0; j < sprayCar.ProjectInfo.WaveformNumber; j ++)
                    {
                        m_WaveformSelect[i][j] = 0;
                    }
                }
            }

            ReadWaveInfo();

            // HeadList must hold PrintHeadNumber heads, each with WaveformNumber entries from the
            // rebuild above, or this loop throws.
            for (int i = 0; i < sprayCar.ProjectInfo.PrintHeadNumber; i++)
            {
                for (int j = 0; j < sprayCar.ProjectInfo.WaveformNumber; j++)
                {
                    sprayCar.HeadList[i].WaveNumbers[j]._selectedIndex = m_WaveformSelect[i][j];
                }
            }

            // Returns true whatever the base load reported.
            return true;
        }

        public WaveControlViewModel(SprayCarViewModel car)
        {
            this.sprayCar = car;
            this.Command_WaveLoad = new DelegateCommand(Command_WaveLoadExecuted, null);
        }

        public string test = "asdas";
        public string Test { get{ return test; } set{ test = value;CallBack("Test"); } }
        public DelegateCommand Command_WaveLoad { get; private set; }

        void Command_WaveLoadExecuted(object obj)
        {
            WaveDataUpdate();
            // The selection is sent to the device before the car model's own wave group list is
            // updated.
            sprayCar.SetWaveGroupIndexList();
        }
    }
}
