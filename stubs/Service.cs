// Stand-ins for the host application's services (ObriRa.Service, not available here) and for the
// printer control board behind the SDK: plain in-memory state, exported through MEF as the host does.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using Inner_Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObriRa.Core;

namespace ObriRa.Service
{
    /// <summary>
    /// Stand-in for the board: module info, profile (key -> JSON), wave names and the voltage and
    /// temperature readings, loaded from board.json beside the program or from a JSON string.
    /// Readings follow what was last set; print calls are recorded and accepted.
    /// </summary>
    [Export(typeof(ISDK))]
    public class BoardSDK : ISDK
    {
        private readonly string moduleInfo;

        public BoardSDK() : this(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "board.json"))) { }

        public BoardSDK(string json)
        {
            JObject board = JObject.Parse(json);
            moduleInfo = board["ModuleInfo"].ToString(Formatting.None);
            foreach (JProperty entry in ((JObject)board["Profile"]).Properties())
            {
                Profile[entry.Name] = entry.Value.ToString(Formatting.None);
            }
            WaveNames = board["WaveNames"].ToObject<List<string>>();
            Voltage = board["Voltage"].ToString(Formatting.None);
            Temperature = board["Temperature"].ToString(Formatting.None);
        }

        public Dictionary<string, string> Profile { get; } = new Dictionary<string, string>();
        public List<string> WaveNames { get; }
        public string Voltage { get; set; }
        public string Temperature { get; set; }
        public string WaveSelect { get; set; }
        public float YMotorRatio { get; private set; }
        /// <summary>
        /// One entry per print call: its name followed by its arguments.
        /// </summary>
        public List<object[]> Prints { get; } = new List<object[]>();

        private static bool Answer(StringBuilder data, string text)
        {
            data.Clear().Append(text);
            return true;
        }

        public bool GetPrintheadModuleInfo_SDK(StringBuilder data) => Answer(data, moduleInfo);

        public bool GetProfile_SDK(string key, StringBuilder data)
        {
            data.Clear();
            return Profile.TryGetValue(key, out string value) && Answer(data, value);
        }

        public bool SetProfile_SDK(string key, string value)
        {
            Profile[key] = value;
            return true;
        }

        public bool GetPrintHeadVoltage_SDK(StringBuilder data) => Answer(data, Voltage);

        public bool GetPrintHeadTemperature_SDK(StringBuilder data) => Answer(data, Temperature);

        public bool SetPrintHeadVoltage_SDK(string voltage)
        {
            Voltage = voltage;
            return true;
        }

        public bool SetPrintHeadTemperature_SDK(string temperature)
        {
            Temperature = temperature;
            return true;
        }

        /// <summary>
        /// Every head of the module offers the same wave names.
        /// </summary>
        public bool GetWaveformInfo_SDK(StringBuilder data)
        {
            int heads = JObject.Parse(moduleInfo)["PrintHeadNumber"].Value<int>();
            var head = new { WaveName = WaveNames };
            return Answer(data, JsonConvert.SerializeObject(new { Head = Enumerable.Repeat(head, heads) }));
        }

        public bool SetPrintHeadWaveform_SDK(string waveSelect)
        {
            WaveSelect = waveSelect;
            return true;
        }

        public bool DownloadPrintHeadWavePack_SDK(int icBoard, ref WaveInfoEdit info, StringBuilder result)
        {
            WaveNames.AddRange(info.WaveName);
            return Answer(result, "ok");
        }

        public bool RefCalculateYMotorRatio_SDK(float ratio)
        {
            YMotorRatio = ratio;
            return true;
        }

        public bool PrintHeadCalibration_SDK(PRINT_INFO info, int dpiIndex, int headFilter, int chartType = 0)
        {
            Prints.Add(new object[] { nameof(PrintHeadCalibration_SDK), info, dpiIndex, headFilter, chartType });
            return true;
        }

        public bool PrintBidirectionalCalibration_SDK(PRINT_INFO info, int dpiIndex)
        {
            Prints.Add(new object[] { nameof(PrintBidirectionalCalibration_SDK), info, dpiIndex });
            return true;
        }

        public bool PrintFeedpassCalibration_SDK(PRINT_INFO info, int dpiIndex)
        {
            Prints.Add(new object[] { nameof(PrintFeedpassCalibration_SDK), info, dpiIndex });
            return true;
        }
    }

    /// <summary>
    /// Stand-in for the host's global status.
    /// </summary>
    [Export(typeof(IGlobalStatus))]
    public class GlobalStatus : IGlobalStatus
    {
        public bool IsConnect { get; set; }
        public int PrintSpeedSelect { get; set; }
        public double TemperatureTip { get; set; }
    }

    /// <summary>
    /// Stand-in for the host's global delegate: the events the page listens to, a Raise method for
    /// each one that the example or the tests raise, and what the page reports back.
    /// </summary>
    [Export(typeof(IGlobalDelegate))]
    public class GlobalDelegate : IGlobalDelegate
    {
        public event Action ApplicationCloseEvent;
        public event Action<int> RealDirectionValueUpdataEvent;
        public event Action<float> RealFeedPassValueUpdataEvent;
        public event Action SpeedSwitchChange;
        public event Action SwitchTemperatureViewHandle;
        public event Action<int[]> UpgradeChannelColorEvent;
        public event Action UpgradeProfileEvent;

        public bool TempAlarm { get; private set; }
        public int ArmProfileUpdates { get; private set; }

        public void RaiseApplicationClose() => ApplicationCloseEvent?.Invoke();
        public void RaiseRealDirectionValueUpdata(int value) => RealDirectionValueUpdataEvent?.Invoke(value);
        public void RaiseRealFeedPassValueUpdata(float value) => RealFeedPassValueUpdataEvent?.Invoke(value);
        public void RaiseSpeedSwitchChange() => SpeedSwitchChange?.Invoke();
        public void RaiseUpgradeChannelColor(int[] colorArr) => UpgradeChannelColorEvent?.Invoke(colorArr);
        public void RaiseUpgradeProfile() => UpgradeProfileEvent?.Invoke();

        /// <summary>
        /// The host fills in its own print settings; the stand-in has none to add.
        /// </summary>
        public void GetPrintCalibration(ref PRINT_INFO info) { }

        /// <summary>
        /// The host lists the heads by these names; the stand-in has no list to fill.
        /// </summary>
        public void NozzleInfoUpdata(List<string> nozzleNames) { }

        public void SwitchTempAlarmFunc(bool isAlarm) => TempAlarm = isAlarm;

        public void ArmProfileUpdataFunc() => ArmProfileUpdates++;
    }

    /// <summary>
    /// Stand-in for the host's event aggregator: one event object per event type.
    /// </summary>
    [Export(typeof(IEventAggregator))]
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            if (!events.TryGetValue(typeof(TEvent), out object loadedEvent))
            {
                events[typeof(TEvent)] = loadedEvent = new TEvent();
            }
            return (TEvent)loadedEvent;
        }
    }

    /// <summary>
    /// Stand-in for the host's language service: plain Chinese strings.
    /// </summary>
    [Export(typeof(ILanguage))]
    public class Language : ILanguage
    {
        public string Nozzle => "喷头";
        public string Nozzle_CoarseAdjustment => "粗调";
        public string Nozzle_FineTuning => "微调";
        public string Nozzle_WavePathSelect => "选择波形文件";
        public string WaveFile => "波形文件";
        public string WaveLoading => "波形下载中...";
        public string DownloadSucceeded => "下载成功";
        public string WaveDownloadFailed => "波形下载失败";
        public string GearRatioAdjustment => "齿轮比校正";
    }
}
