/*
 * Models the print carriage: the head list and its row-by-column grid, the calibration model, the
 * voltage/temperature monitor and the waveform control. After composition, ContainerLoaded
 * composes the child models and hooks the global delegate and project-loaded events. Loading a
 * project reads head-module JSON from the SDK and builds the heads on the UI thread. It then
 * applies channel colors from the profile, creates the waveform control and pushes voltages. The
 * temperature and voltage commands send each head's configured values to the SDK as nested JSON
 * arrays; failures are logged and reported as false.
 */
using Inner_Common;
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.NozzlePage.Models;
using ObriRa.NozzlePage.ViewModels.Epson;
using ObriRa.NozzlePage.Views;
using ObriRa.Service;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using System.Windows;

namespace ObriRa.NozzlePage.ViewModels
{
    /// <summary>
    /// MEF export; its imports are filled when NozzlePageViewModel composes this instance.
    /// </summary>
    [Export(typeof(SprayCarViewModel))]
    public class SprayCarViewModel: ConfigHelper
    {
        #region MyRegion
        [Import(typeof(CompositionContainer))]
        public CompositionContainer container { get; set; }
        [Import(typeof(IEventAggregator))]
        public IEventAggregator EventAggregator { get; set; }
        [Import]
        public ISDK SDKService { get; set; }
        [Import(typeof(IGlobalDelegate))]
        public IGlobalDelegate GlobalDelegate { get; set; }
        #endregion
        #region models
        public Vol_TemMonitorModel Vol_TemMonitorVm { get; set; } = new Vol_TemMonitorModel();
        /// <summary>
        /// Created eagerly; its imports are filled only when ContainerLoaded composes it.
        /// </summary>
        private CalibrationModel m_CalibrationMode = new CalibrationModel();
        private string _printHeadType;
        /// <summary>
        /// Jagged array of Row by Column heads; a cell stays null when no head is configured there.
        /// </summary>
        private AbsHead[][] _headVector;
        private AbsHead _CurSelectedHeader;
        ObservableCollection<AbsHead> _headList = new ObservableCollection<AbsHead>();
        public SprayCarViewModel()
        {
            CommandInit();
        }
        private PrintProjectInfo _ProjectInfo;
        public PrintProjectInfo ProjectInfo
        {
            get { return _ProjectInfo; }
            set {
                // Notification fires only when a different reference is assigned.
                if (_ProjectInfo != value)
                {
                    _ProjectInfo = value;
                    CallBack("ProjectInfo");
                }
            }
        }


        public string PrintHeadType
        {
            get { return _printHeadType; }
            // Assigned only by LoadProject, from the project info.
            private set
            {
                if (_printHeadType != value)
                {
                    _printHeadType = value;
                    CallBack("PrintHeadType");
                }
            }
        }
        public AbsHead[][] HeadVector
        {
            get { return _headVector; }
            set { _headVector = value;CallBack("HeadVector"); }
        }

        public AbsHead CurSelectedHeader
        {
            get { return _CurSelectedHeader; }
            // Also raises a change for WaveGroupIndex, so bindings using that name refresh along
            // with the selection.
            set { _CurSelectedHeader = value;CallBack("CurSelectedHeader");CallBack("WaveGroupIndex"); }
        }
        ObservableCollection<int> m_HeadWaveSelect = new ObservableCollection<int>();
        /// <summary>
        /// The ConfigsKey ties this to the profile key m_HeadWaveSelect. The setter hands the value
        /// to BaseTypeTrySetProfile instead of assigning the field.
        /// </summary>
        [ConfigsKey("m_HeadWaveSelect")]
        public ObservableCollection<int> WaveGroupIndexList
        {
            get { return m_HeadWaveSelect; }
            set { BaseTypeTrySetProfile(value); }
        }

        public CalibrationModel CalibrationModel
        {
            get { return m_CalibrationMode; }
            set { m_CalibrationMode = value; CallBack("CalibrationModel"); }
        }

        public WaveControlViewModel WaveControlVm { get; set; }

        public ObservableCollection<AbsHead> HeadList
        {
            get { return _headList; }
            set { _headList = value;CallBack("HeadList"); }
        }
        #endregion
        #region method
        /// <summary>
        /// Children are composed first so their imports exist before any event can reach them.
        /// SpeedSwitchChange goes straight to CalibrationModel; the other events route through the
        /// handlers below.
        /// </summary>
        public void ContainerLoaded()
        {
            container.ComposeParts(Vol_TemMonitorVm);
            container.ComposeParts(CalibrationModel);
            EventAggregator.GetEvent<ProjectLoadedEvent>().Subscribe(ProjectLoadedCallBack);
            GlobalDelegate.RealDirectionValueUpdataEvent += GlobalDelegate_RealDirectionValueUpdataEvent;
            GlobalDelegate.RealFeedPassValueUpdataEvent += GlobalDelegate_RealFeedPassValueUpdataEvent;
            GlobalDelegate.SpeedSwitchChange += CalibrationModel.GlobalDelegate_SpeedSwitchChange;
            GlobalDelegate.UpgradeProfileEvent += GlobalDelegate_UpgradeProfileEvent;
            GlobalDelegate.UpgradeChannelColorEvent += GlobalDelegate_UpgradeChannelColorEvent;
        }

        private void GlobalDelegate_UpgradeChannelColorEvent(int[] colorArr)
        {
            UpdateChannelColor(colorArr);
        }

        /// <summary>
        /// Publishes ParamLoadedEvent before ProjectLoadedEvent, so parameter subscribers are
        /// notified before the heads are rebuilt.
        /// </summary>
        private void GlobalDelegate_UpgradeProfileEvent()
        {
            
            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<ParamLoadedEvent>().Publish(true);
                EventAggregator.GetEvent<ProjectLoadedEvent>().Publish(true);
            }
        }

        private void GlobalDelegate_RealDirectionValueUpdataEvent(int value)
        {
            CalibrationModel.RealDirectionValueUpdata(value);
        }

        private void GlobalDelegate_RealFeedPassValueUpdataEvent(float value)
        {
            CalibrationModel.RealFeedPassValueUpdata(value);
        }

        #region LOAD
        private bool ProjectLoadedCallBack(ref bool bRet)
        {
            // Overwrites bRet with the load result instead of combining it with any earlier value.
            bRet = LoadProject();
            return true;
        }
        /// <summary>
        /// Any exception from the SDK checks, JSON parsing or the dispatcher block is caught and
        /// logged, and false is returned. Dispatcher.Invoke passes exceptions from the delegate
        /// back to this thread.
        /// </summary>
        private bool LoadProject()
        {
            try
            {
                int[] channelColorArr=null;
                // 1024-character buffer for the SDK to write the head-module JSON into.
                StringBuilder data = new StringBuilder(1024);
                if(false==SDKService.GetPrintheadModuleInfo_SDK(data))
                {
                    throw new Exception("get print head info failue!");
                }
                ProjectInfo = JsonConvert.DeserializeObject<PrintProjectInfo>(data.ToString());
                if(null==ProjectInfo)
                {
                    throw new Exception("print project info convert failue!");
                }
                StringBuilder channelColor = new StringBuilder(1024);
                // Channel colors are read from the profile key m_ChannelColor as a JSON int array,
                // one entry per nozzle channel.
                SDKService.GetProfile_SDK("m_ChannelColor", channelColor);
                channelColorArr = JsonConvert.DeserializeObject<int[]>(channelColor.ToString());
                PrintHeadType = ProjectInfo.PrintHeadType;
                CalibrationModel.HeadNumber = ProjectInfo.PrintHeadNumber;
                CalibrationModel.HeadColumn = ProjectInfo.NozzleLineNumber;
                Vol_TemMonitorVm.LoadConfigs();
                // HeadList is an ObservableCollection, so it is cleared and refilled on the UI
                // dispatcher.
                Application.Current.Dispatcher.Invoke(()=>
                {
                    HeadList.Clear();
                    var headVector = new AbsHead[ProjectInfo.Row][];
                    for (int i = 0; i < ProjectInfo.Row; i++)
                    {
                        headVector[i] = new AbsHead[ProjectInfo.Column];
                    }
                    foreach (var item in ProjectInfo.HeadInfo)
                    {
                        // Row and Column are zero-based, and the message shows them plus one. A
                        // second head in the same cell aborts the whole load.
                        if (null != headVector[item.Row][item.Column])
                        {
                            throw new Exception(string.Format("{0}行{1}列配置了多个喷头！", item.Row + 1, item.Column + 1));
                        }
                        if(null==item.ColorRGB)
                        {
                            // A head with no RGB list gets a zero-filled array of
                            // OneHeadColorNumber entries.
                            item.ColorRGB = new int[ProjectInfo.OneHeadColorNumber];
                        }
                        var abHead = AbsHead.CreateHead(ProjectInfo, item);
                        abHead.SetSprayCarViewModel(this);
                        headVector[item.Row][item.Column] = abHead;
                        HeadList.Add(abHead);
                        CallBack("HeadList");
                        container.ComposeParts(abHead);
                    }
                    // Colors are applied only after every head exists, because the color index
                    // runs across all heads' channels.
                    UpdateChannelColor(channelColorArr);
                    HeadVector = headVector;
                    container.ComposeParts(HeadVector);
                    // A new waveform control replaces the old one on each load. It is composed and
                    // loaded, and then the voltages are pushed to the SDK.
                    WaveControlVm = new WaveControlViewModel(this);
                    CallBack("WaveControlVm");
                    container.ComposeParts(WaveControlVm);
                    List<string> nozzletargetname = HeadList.Select(p => p.HeadLabel).ToList();
                    GlobalDelegate.NozzleInfoUpdata(nozzletargetname);
                    WaveControlVm.LoadConfigs();
                    Command_SetVoltage.Execute(null);
                });
                return true;
            }
            catch(Exception exception)
            {
                LogHelper.Instance.WriteErrorLog("Error", exception);
                return false;
            }
        }

        /// <summary>
        /// The color array is flat, and index keeps counting across heads. Example: with two heads
        /// of four channels each, head 2 channel 0 uses element 4. Each entry is turned into a
        /// NozzleColor name and then into an RGB string. The array needs at least as many entries
        /// as there are channels in total.
        /// </summary>
        private void UpdateChannelColor(int[] channelColorArr)
        {
            int index = 0;
            foreach (var item in HeadList)
            {
                foreach (var val in item.NozzleChannelList)
                {
                    val.Color = Enum.GetName(typeof(NozzleColor), channelColorArr[index]);
                    val.ColorRGB = GetRGBStrFromProfile(val.Color);
                    index++;
                }
                item.CallBack("ChannelModelList");
            }
        }

        /// <summary>
        /// "OFF" maps to white. Otherwise it finds the first HeadInfo whose Color array holds the
        /// name and uses the same position in ColorRGB. The value is formatted as six lowercase hex
        /// digits, so 255 gives "#0000ff". If no HeadInfo matches, the miss is logged and white is
        /// returned.
        /// </summary>
        private string GetRGBStrFromProfile(string colorStr)
        {
            if(colorStr == "OFF")
            {
                return "#FFFFFF";
            }
            var headInfo = ProjectInfo.HeadInfo.FirstOrDefault((r) => r.Color.FirstOrDefault((i) => i == colorStr) == colorStr);
            if (null == headInfo)
            {
                LogHelper.Instance.WriteErrorLog("ERROR", new Exception("方案中未找到对应的颜色！字符=" + colorStr));
                return "#FFFFFF";
            }
            int id = Array.IndexOf(headInfo.Color, colorStr);

            return string.Format("#{0:x6}", headInfo.ColorRGB[id]);
        }

        /// <summary>
        /// Returns only the base config result; the outcome of the waveform load is not included.
        /// </summary>
        public override bool LoadConfigs()
        {
            bool bRet = base.LoadConfigs();
            WaveControlVm.Command_WaveLoad.Execute(null);
            
            return bRet;
        }
        #endregion



        private bool SetTemperature()
        {
            try
            {
                // Deferred nested query with one inner sequence per head, in HeadList order.
                // Serialization evaluates it into JSON shaped like [[t1,t2],[t3,t4]].
                var temperatures = from head in _headList select from val in head.TemperatureList select val.ConfigValue;
                string temperature = JsonConvert.SerializeObject(temperatures);
                if(!SDKService.SetPrintHeadTemperature_SDK(temperature))
                {
                    throw new Exception("temperature set failue!");
                }
                return true;
            }
            catch(Exception exception)
            {
                LogHelper.Instance.WriteErrorLog("Error", exception);
                return false;
            }
        }

        private bool SetVoltage()
        {
            try
            {
                // Same shape as the temperature payload, built from each head's VoltageList.
                var voltages = from head in _headList select from val in head.VoltageList select val.ConfigValue;
                string voltage = JsonConvert.SerializeObject(voltages);
                if (!SDKService.SetPrintHeadVoltage_SDK(voltage))
                {
                    throw new Exception("Voltage set failue!");
                }
                return true;
            }
            catch (Exception exception)
            {
                LogHelper.Instance.WriteErrorLog("Error", exception);
                return false;
            }
        }

        /// <summary>
        /// 设置喷头波形组
        /// </summary>
        public void SetWaveGroupIndexList()
        {
            // Copies each head's WaveGroupIndex, in HeadList order, into the existing collection
            // rather than replacing it. The collection and its property name are then passed to
            // BaseTypeTrySetProfile2.
            List<int> tempValList = HeadList.Select((p) => p.WaveGroupIndex).ToList();
            WaveGroupIndexList.Clear();
            for (int i = 0; i < tempValList.Count(); i++)
            {
                WaveGroupIndexList.Add(tempValList[i]);
            }
            BaseTypeTrySetProfile2(WaveGroupIndexList, "WaveGroupIndexList");
        }
        #endregion
        #region Command

        public DelegateCommand Command_SetTemperature { get; private set; }
        public DelegateCommand Command_SetVoltage { get; private set; }

        /// <summary>
        /// Runs from the constructor; LoadProject executes Command_SetVoltage, so that command must
        /// already exist.
        /// </summary>
        public void CommandInit()
        {
            Command_SetTemperature = new DelegateCommand(Command_SetTemperatureExecuted);
            Command_SetVoltage = new DelegateCommand(Command_SetVoltageExecuted);
        }
        /// <summary>
        /// The boolean result is discarded; a failure shows only in the error log.
        /// </summary>
        private void Command_SetTemperatureExecuted(object obj)
        {
            SetTemperature();
        }
        private void Command_SetVoltageExecuted(object obj)
        {
            SetVoltage();
        }
        #endregion
    }
}
