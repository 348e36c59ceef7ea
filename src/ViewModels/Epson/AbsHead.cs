/*
 * Models one print head in a grid on the nozzle settings page. It holds the head's row and column,
 * per-head voltage and temperature value lists, waveform choices, and a command that downloads a
 * wave package file to the device. Concrete head types supply the nozzle layout, and CreateHead
 * picks one by name by scanning this assembly for a matching subclass. After construction,
 * SetSprayCarViewModel must be called to link the shared car view model. The offset and wave-group
 * members then read per-head entries from that model's flat lists at index RowIndex * Column +
 * ColumnIndex.
 */
using Inner_Common;
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.NozzlePage.Models;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ObriRa.NozzlePage.ViewModels.Epson
{
    public abstract class AbsHead : ConfigHelper
    {
        public int _netNumber;
        private int _waveformNumber;
        private bool _isDownLoadWave;
        private string _wavePath;

        protected abstract NozzleColumn[] NozzleColumns { get; }
        protected abstract NozzleChip[] NozzleChips { get; }
        public abstract NozzleChannel[] NozzleChannelList { get; }
        /// <summary>
        /// Backing list for the subclasses' ChannelModelList getters. They clear and refill it on
        /// each read, so bound views keep the same collection instance.
        /// </summary>
        protected ObservableCollection<ChannelModel> _ChannelModelList = new ObservableCollection<ChannelModel>();
        public abstract ObservableCollection<ChannelModel> ChannelModelList { get; }
        public ObservableCollection<WaveInfo> WaveNumbers { get; set; } = new ObservableCollection<WaveInfo>();

        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }
        private bool _IsSelected = true;
        public SprayCarViewModel SprayCarVm { get; set; }
        public DelegateCommand Command_SelectedWavePath { get; private set; }

        /// <summary>
        /// Sizes the voltage and temperature lists from the project counts and gives each entry its
        /// unit. It also fills WaveformNumberDic with one label per waveform index, keyed from 0.
        /// With a count of 0, the matching array or dictionary stays empty.
        /// </summary>
        public AbsHead(PrintProjectInfo projectInfo, PrintHeadInfo headInfor)
        {
            this.ProjectInfo = projectInfo;
            RowIndex = headInfor.Row;
            ColumnIndex = headInfor.Column;
            WaveformNumberDic = new Dictionary<int, string>();
            for (int i = 0; i < projectInfo.WaveformNumber; i++)
            {
                WaveformNumberDic[i] = string.Format("{0}号波形", i + 1);
            }

            VoltageList = new PairData[projectInfo.VoltageNumber];
            for (int i = 0; i < projectInfo.VoltageNumber; i++)
            {
                VoltageList[i] = new PairData("V");
            }
            TemperatureList = new PairData[projectInfo.TemperatureNumber];
            for (int i = 0; i < projectInfo.TemperatureNumber; i++)
            {
                TemperatureList[i] = new PairData("℃");
            }

            Command_SelectedWavePath = new DelegateCommand(Command_SelectedWavePathExecuted, null);
        }
        protected PrintProjectInfo ProjectInfo { get; private set; }
        public PairData[] VoltageList { get; set; }
        public PairData[] TemperatureList { get; set; }

        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }

        public string HeadLabel 
        { 
            get
            {
                // Labels are 1-based, so row 0, column 1 shows as "1-2".
                return String.Format("{0}-{1}", RowIndex + 1, ColumnIndex + 1);
            }
        }
        public int NetIndex { get; private set; }
        public ObservableCollection<float> TemperatureOffsetData
        {
            get 
            {
                if(SprayCarVm != null)
                {
                    // The head position is flattened row-major: with 4 columns, row 1, column 2
                    // reads entry 1 * 4 + 2 = 6. Returns null until SetSprayCarViewModel has run.
                    return SprayCarVm.Vol_TemMonitorVm.TemperatureOffset[RowIndex * SprayCarVm.ProjectInfo.Column + ColumnIndex];
                }
                return null;
            }
        }
        public ObservableCollection<float> VoltageOffsetData 
        { 
            get
            {
                if (SprayCarVm != null)
                {
                    return SprayCarVm.Vol_TemMonitorVm.VoltageOffset[RowIndex * SprayCarVm.ProjectInfo.Column + ColumnIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Reads and writes this head's wave group index in SprayCarVm's shared list, so SprayCarVm
        /// must be set first. Negative values are ignored and leave the stored index unchanged.
        /// </summary>
        public int WaveGroupIndex {
            get
            {
                return SprayCarVm.WaveGroupIndexList[RowIndex * SprayCarVm.ProjectInfo.Column + ColumnIndex];
            }
            set 
            {
                if (value < 0) { return;  }
                SprayCarVm.WaveGroupIndexList[RowIndex * SprayCarVm.ProjectInfo.Column + ColumnIndex] = value; 
            }
        }

        public int WaveformNumber
        {
            get { return _waveformNumber; }
            set
            {
                if (_waveformNumber != value)
                {
                    _waveformNumber = value;
                    this.CallBack("WaveformNumber");
                }
            }
        }
        public Dictionary<int, string> WaveformNumberDic { get; }
        public bool IsDownLoadWave { get { return _isDownLoadWave; } set { _isDownLoadWave = value; this.CallBack("IsDownLoadWave"); } }
        public string WavePath { get { return _wavePath; } set { _wavePath = value; this.CallBack("WavePath"); } }
        // 是否选中打印页面喷头行列设置
        public bool IsSelected { get { return _IsSelected; }  set { _IsSelected = value; this.CallBack("IsSelected"); }  }
        /// <summary>
        /// Copies saved offsets into each value's configured field, but only when the offset row
        /// has exactly as many entries as the project defines. Otherwise the current values are
        /// kept.
        /// </summary>
        private void  UpdateTem_VolData()
        {
            // 电压
            if(VoltageOffsetData != null && VoltageOffsetData.Count == ProjectInfo.VoltageNumber)
            {
                for(int i = 0; i < ProjectInfo.VoltageNumber; i ++)
                {
                    VoltageList[i]._configValue = VoltageOffsetData[i];
                }
            }
            // 温度
            if(TemperatureOffsetData != null && TemperatureOffsetData.Count == ProjectInfo.TemperatureNumber)
            {
                for (int i = 0; i < ProjectInfo.TemperatureNumber; i++)
                {
                    TemperatureList[i]._configValue = TemperatureOffsetData[i];
                }
            }
        }
        public void SetSprayCarViewModel(SprayCarViewModel mSprayCarVm) 
        {
            this.SprayCarVm = mSprayCarVm;

            // Must run after the link is set, because both offset properties return null without
            // it.
            UpdateTem_VolData();
        }

        /// <summary>
        /// Cached subclass type shared by all heads. It is looked up again only when the requested
        /// type name differs from the cached one.
        /// </summary>
        private static Type HeadType = null;
        public static AbsHead CreateHead(PrintProjectInfo projectInfo, PrintHeadInfo headInfo)
        {
            if (HeadType == null || HeadType.Name != projectInfo.PrintHeadType)
            {
                HeadType = null;
                Type baseType = typeof(AbsHead);
                // Only subclasses of AbsHead in the assembly that defines it are candidates,
                // matched by simple class name.
                foreach (var tp in baseType.Assembly.GetTypes().Where((tp) => { return tp.IsSubclassOf(baseType); }))
                {
                    if (tp.Name == projectInfo.PrintHeadType)
                    {
                        HeadType = tp;
                        break;
                    }
                }
            }
            // An unknown name leaves the cache null and fails here, before any instance is
            // created.
            if (HeadType == null) { throw new Exception(projectInfo.PrintHeadType + " not exist!"); }
            
            // The subclass needs a public constructor taking (PrintProjectInfo, PrintHeadInfo);
            // Activator.CreateInstance throws otherwise.
            return Activator.CreateInstance(HeadType, projectInfo, headInfo) as AbsHead;
        }

        // 加载文件
        private void Command_SelectedWavePathExecuted(object obj)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = this.LanguageService.Nozzle_WavePathSelect ?? "";
            openFileDialog.Filter = this.LanguageService.WaveFile+"|*.package";
            bool? dialogRst = openFileDialog.ShowDialog();
            if (dialogRst == true)
            {
                this.WavePath = openFileDialog.FileName;

                StringBuilder sbRst = new StringBuilder(1024);

                // The chosen file is read as JSON into WaveInfoTemp and converted to the edit form
                // passed to the SDK.
                var waveInfoTemp = JsonConvert.DeserializeObject<WaveInfoTemp>(File.ReadAllText(WavePath));
                WaveInfoEdit info = waveInfoTemp.ConvertToEdit();
                // The SDK call runs under a waiting box and reports its outcome as text in sbRst.
                // Only the exact text "ok" counts as success.
                VelroRiaWaitingBox.ShowDialog(() => { SDKService.DownloadPrintHeadWavePack_SDK(1, ref info, sbRst); }, this.LanguageService.WaveLoading);
                if (sbRst.ToString() == "ok")
                {
                    // On success, the wave info is reread from the device, which rebuilds every
                    // head's WaveNumbers, and the wave group binding is refreshed.
                    SprayCarVm.WaveControlVm.ReadWaveInfo();
                    this.CallBack("WaveGroupIndex");
                    NotificationHelper.NotificationShowInfo("info", this.LanguageService.DownloadSucceeded+sbRst.ToString());
                }
                else
                {
                    NotificationHelper.NotificationShowWarning("Warning", this.LanguageService.WaveDownloadFailed+sbRst.ToString());
                }

            }
        }
    }
}
