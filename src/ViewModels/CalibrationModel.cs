/*
 * A view model for print calibration settings. It holds bidirectional offsets per speed step, step
 * corrections per pass count, four filter flags and a gear-ratio adjustment. Config-backed
 * properties carry ConfigsKey and are written through BaseTypeTrySetProfile or
 * BaseTypeTrySetProfile2. LoadConfigs builds the pass list, loads the base configs, selects DPI
 * index 2 to build CurCalibrationData for the current GlobalStatus.PrintSpeedSelect, and queues
 * the PrintPrecision list on the dispatcher. A speed change goes through
 * PrintSpeedDelegateCallBack, which forces that same DPI setter to rebuild. The imports must be
 * composed before LoadConfigs, because the DPI setter reads container and GlobalStatus.
 */
using ObriRa.Core;
using ObriRa.Common;
using Inner_Common;
using ObriRa.NozzlePage.ViewModels.Calibration;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;

namespace ObriRa.NozzlePage.ViewModels
{
    public class CalibrationModel : ConfigHelper
    {
        #region 全局导入属性

        //是否刷新
        private bool bFresh = false;

        //Head数量
        private int m_headNum = 0;

        //Head排列数量
        private int m_headColumn = 0;

        //打印实际DPI
        private int m_PrinterXDPI = 0;

        /// <summary>
        /// The CurSelectedPrintDPIIndex setter uses this container to compose each new
        /// calibration-data object.
        /// </summary>
        [Import(typeof(CompositionContainer))]
        public CompositionContainer container { get; set; }

        //全局配置
        [Import(typeof(IGlobalStatus))]
        public IGlobalStatus GlobalStatus { get; set; }

        //全局代理
        [Import(typeof(IGlobalDelegate))]
        public IGlobalDelegate GlobalDelegate { get; set; }

        //SDK服务属性
        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }

        #endregion 全局导入属性

        //打印精度
        public ObservableCollection<int> PrintPrecision { get; set; } = new ObservableCollection<int>();

        #region 配置参数

        //单双向校正
        private int[] m_BidirectionalCalibration = new int[3];

        //Step校正
        private float[] m_FeedpassCalibration = new float[20];

        //单双向校正[速度档]
        private int _BidirectionalCalibration_SpeedIndex = 0;

        #endregion 配置参数

        public CalibrationModel()
        {
            // Only the commands are created here. MEF sets the imported properties after
            // construction, so nothing in the constructor may use them.
            this.Command_SelectionChanged = new DelegateCommand(Command_SelectionChangedExecuted);
            this.Command_CalibrationRatio = new DelegateCommand(Command_CalibrationRatioExecuted);
        }

        #region 命令

        public DelegateCommand Command_SelectionChanged { get; private set; }

        public DelegateCommand Command_CalibrationRatio { get; private set; }

        #endregion 命令

        /// <summary>
        /// Replaced whenever the DPI selection is set to a new value or a rebuild is forced. Bound
        /// views learn of the new instance through the "CurCalibrationData" notification, which is
        /// raised after the instance has loaded its configs.
        /// </summary>
        public AbsCalibrationData CurCalibrationData { get; set; }

        /// <summary>
        /// Head总数量
        /// </summary>
        public int HeadNumber
        {
            get
            {
                return this.m_headNum;
            }

            set
            {
                // The head count and column count are passed to each calibration-data constructor.
                // Changing them does not rebuild the current object until the DPI setter runs
                // again.
                this.m_headNum = value;
                this.CallBack("HeadNumber");
            }
        }

        /// <summary>
        /// Head排列数量
        /// </summary>
        public int HeadColumn
        {
            get
            {
                return this.m_headColumn;
            }

            set
            {
                this.m_headColumn = value;
                this.CallBack("HeadColumn");
            }
        }

        /// <summary>
        /// X向最大DPI
        /// </summary>
        [ConfigsKey("m_PrinterXDPI")]
        public int PrintXDPI
        {
            get
            {
                return this.m_PrinterXDPI;
            }

            set
            {
                // No field is assigned here. The value goes through BaseTypeTrySetProfile, while
                // the getter returns only m_PrinterXDPI.
                this.BaseTypeTrySetProfile<int>(value, "PrintXDPI");
            }
        }

        /// <summary>
        /// 单双向校正[速度档]：[0]：低速 [1]：中速 [2]：高速
        /// </summary>
        [ConfigsKey("m_BidirectionalCalibration")]
        public int[] BidirectionalCalibration
        {
            get
            {
                return this.m_BidirectionalCalibration;
            }

            set
            {
                this.BaseTypeTrySetProfile<int[]>(value, "BidirectionalCalibration");
            }
        }

        /// <summary>
        /// Step校正
        /// </summary>
        [ConfigsKey("m_FeedpassCalibration")]
        public float[] FeedpassCalibration
        {
            get
            {
                return this.m_FeedpassCalibration;
            }

            set
            {
                this.BaseTypeTrySetProfile<float[]>(value, "FeedpassCalibration");
            }
        }

        /// <summary>
        /// All four filter flags default to on, so GetPrnFilter returns 15 until one of them is
        /// cleared.
        /// </summary>
        private bool _is_ADJUST_FILTER_LINE = true;

        /// <summary>
        /// 修正开启
        /// </summary>
        public bool Is_ADJUST_FILTER_LINE
        {
            get
            {
                return this._is_ADJUST_FILTER_LINE;
            }

            set
            {
                this._is_ADJUST_FILTER_LINE = value;
                this.CallBack("Is_ADJUST_FILTER_LINE");
            }
        }

        private bool _is_ADJUST_FILTER_HORZ = true;

        /// <summary>
        /// 均匀横纹开启
        /// </summary>
        public bool Is_ADJUST_FILTER_HORZ
        {
            get
            {
                return this._is_ADJUST_FILTER_HORZ;
            }

            set
            {
                this._is_ADJUST_FILTER_HORZ = value;
                this.CallBack("Is_ADJUST_FILTER_HORZ");
            }
        }

        private bool _is_ADJUST_FILTER_VERT = true;

        /// <summary>
        /// 均匀纵纹开启
        /// </summary>
        public bool Is_ADJUST_FILTER_VERT
        {
            get
            {
                return this._is_ADJUST_FILTER_VERT;
            }

            set
            {
                this._is_ADJUST_FILTER_VERT = value;
                this.CallBack("Is_ADJUST_FILTER_VERT");
            }
        }

        private bool _is_ADJUST_FILTER_POSTURE = true;

        /// <summary>
        /// 姿态纠正
        /// </summary>
        public bool Is_ADJUST_FILTER_POSTURE
        {
            get
            {
                return this._is_ADJUST_FILTER_POSTURE;
            }

            set
            {
                this._is_ADJUST_FILTER_POSTURE = value;
                this.CallBack("Is_ADJUST_FILTER_POSTURE");
            }
        }

        /// <summary>
        /// The default of 1 matches the "1" entry at position 1 of FeedpassList, so StepingValue
        /// starts on FeedpassCalibration[0].
        /// </summary>
        private int m_FeedpassSelect = 1;

        [ConfigsKey("m_FeedpassSelect")]
        public int FeedpassSelect
        {
            get
            {
                return this.m_FeedpassSelect;
            }

            set
            {
                this.BaseTypeTrySetProfile<int>(value, "FeedpassSelect");
            }
        }

        /// <summary>
        /// Stays null until LoadConfigs builds it, and StepingValue's getter returns 0 until then.
        /// </summary>
        public ObservableCollection<string> FeedpassList { get; set; }

        /// <summary>
        /// 当前选中的选项
        /// </summary>
        private int m_CurSelectedPrintDPIIndex = -1;

        /// <summary>
        /// 当前打印精度选中项
        /// </summary>
        public int CurSelectedPrintDPIIndex
        {
            get
            {
                return m_CurSelectedPrintDPIIndex;
            }

            set
            {
                // The setter skips all work when the index is unchanged, unless
                // PrintSpeedDelegateCallBack has set bFresh. The flag is cleared at once, so each
                // set of the flag forces exactly one rebuild.
                if (m_CurSelectedPrintDPIIndex != value || bFresh)
                {
                    bFresh = false;
                    m_CurSelectedPrintDPIIndex = value;
                    this.CallBack("CurSelectedPrintDPIIndex");
                    // Chooses one of twelve calibration-data types from the DPI index (0 to 3) and
                    // GlobalStatus.PrintSpeedSelect (0 to 2). For example, index 2 with speed 1
                    // builds CalibrationData_MediumHigh_MediunSpeed. Any other pair throws, and by
                    // then the new index has already been stored and announced.
                    if (this.m_CurSelectedPrintDPIIndex == 0 && GlobalStatus.PrintSpeedSelect ==0)
                    {
                        CurCalibrationData = new CalibrationData_Low_Slow(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 0 && GlobalStatus.PrintSpeedSelect == 1)
                    {
                        CurCalibrationData = new CalibrationData_Low_MediumSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 0 && GlobalStatus.PrintSpeedSelect == 2)
                    {
                        CurCalibrationData = new CalibrationData_Low_FastSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 1 && GlobalStatus.PrintSpeedSelect == 0)
                    {
                        CurCalibrationData = new CalibrationData_Medium_Slow(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 1 && GlobalStatus.PrintSpeedSelect == 1)
                    {
                        CurCalibrationData = new CalibrationData_Medium_MediumSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 1 && GlobalStatus.PrintSpeedSelect == 2)
                    {
                        CurCalibrationData = new CalibrationData_Medium_FastSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 2 && GlobalStatus.PrintSpeedSelect == 0)
                    {
                        CurCalibrationData = new CalibrationData_MediumHigh_Slow(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 2 && GlobalStatus.PrintSpeedSelect == 1)
                    {
                        CurCalibrationData = new CalibrationData_MediumHigh_MediunSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 2 && GlobalStatus.PrintSpeedSelect == 2)
                    { 
                        CurCalibrationData = new CalibrationData_MediumHigh_FastSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 3 && GlobalStatus.PrintSpeedSelect == 0)
                    {
                        CurCalibrationData = new CalibrationData_High_Slow(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 3 && GlobalStatus.PrintSpeedSelect == 1)
                    {
                        CurCalibrationData = new CalibrationData_High_MediumSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else if (this.m_CurSelectedPrintDPIIndex == 3 && GlobalStatus.PrintSpeedSelect == 2)
                    {
                        CurCalibrationData = new CalibrationData_High_FastSpeed(this.HeadNumber, this.HeadColumn);
                    }
                    else
                    {
                        throw new Exception("m_CurSelectedPrintDPIIndex 参数异常!");
                    }
                    // The new object gets its imports before its LoadConfigs call. The speed index
                    // is then aligned with the global speed, so BidirectionalCalibrationSpeed
                    // reads the matching slot.
                    AttributedModelServices.ComposeParts(container, CurCalibrationData);
                    CurCalibrationData.LoadConfigs();
                    this.BidirectionalCalibration_SpeedIndex = GlobalStatus.PrintSpeedSelect;
                    this.CallBack("CurCalibrationData");
                }
            }
        }

        /// <summary>
        /// 单双向校正[速度档]：
        /// </summary>
        public int BidirectionalCalibration_SpeedIndex
        {
            get
            {
                return this._BidirectionalCalibration_SpeedIndex;
            }

            set
            {
                this._BidirectionalCalibration_SpeedIndex = value;
                // BidirectionalCalibrationSpeed is announced as well, because its value is read
                // through this index.
                this.CallBack("BidirectionalCalibration_SpeedIndex");
                this.CallBack("BidirectionalCalibrationSpeed");
            }
        }

        /// <summary>
        /// 单双向校正
        /// </summary>
        public int BidirectionalCalibrationSpeed
        {
            get
            {
                // Reads slot 0, 1 or 2 of the three-element array for the current speed index.
                return BidirectionalCalibration[BidirectionalCalibration_SpeedIndex];
            }

            set
            {
                // The slot is written in place and the whole array is then saved. For example,
                // speed index 1 with value 5 sets BidirectionalCalibration[1] to 5 before
                // BaseTypeTrySetProfile2 runs.
                BidirectionalCalibration[BidirectionalCalibration_SpeedIndex] = value;
                this.BaseTypeTrySetProfile2<int[]>(BidirectionalCalibration, "BidirectionalCalibration");
            }
        }

        /// <summary>
        /// 最小调整值校正
        /// </summary>
        private bool _IsPassMinCalibration = false;

        public bool IsPassMinCalibration
        {
            get
            {
                return _IsPassMinCalibration;
            }

            set
            {
                _IsPassMinCalibration = value;
                this.CallBack("IsPassMinCalibration");
            }
        }

        private int m_CalibrationDirection = 0;

        /// <summary>
        /// 退纸方向
        /// </summary>
        public int CalibrationDirection
        {
            get
            {
                return this.m_CalibrationDirection;
            }

            set
            {
                this.m_CalibrationDirection = value;
                this.CallBack("CalibrationDirection");
            }
        }

        private float minGearRatio = 0f;

        /// <summary>
        /// 最小齿轮比
        /// </summary>
        public float MinGearRatio
        {
            get
            {
                return this.minGearRatio;
            }

            set
            {
                this.minGearRatio = value;
                this.CallBack("MinGearRatio");
            }
        }

        /// <summary>
        /// Maps the selected pass count to a slot in FeedpassCalibration, one less than its
        /// position in FeedpassList. For example, FeedpassSelect 6 sits at position 5, so it uses
        /// FeedpassCalibration[4].
        /// </summary>
        public float StepingValue
        {
            get
            {
                if (FeedpassList == null)//没有获取到序列前，无法进行相关赋值
                {
                    return 0.0f;
                }
                var index = FeedpassList.IndexOf(this.FeedpassSelect.ToString().Trim());
                if (index <= 0)//0 为 `齿轮比校正` 不予处理 超限 也不用处理
                {
                    return 0.0f;
                }
                // Rounds to one decimal by formatting with "0.0" and parsing the text back in the
                // current culture. For example, a stored 1.26 reads as 1.3.
                var value = float.Parse(this.FeedpassCalibration[index - 1].ToString("0.0"));
                return value;
            }

            set
            {
                var index = FeedpassList.IndexOf(this.FeedpassSelect.ToString().Trim());
                if (index <= 0)//0 为 `齿轮比校正` 不予处理 超限 也不用处理
                {
                    return;
                }
                // The setter stores the value unrounded; only the getter rounds.
                this.FeedpassCalibration[index - 1] = value;
                this.BaseTypeTrySetProfile2<float[]>(FeedpassCalibration, "FeedpassCalibration");
            }
        }

        public override bool LoadConfigs()
        {
            // Position 0 holds the localized gear-ratio label, and positions 1 to 7 hold pass
            // counts 1, 2, 3, 4, 6, 8 and 12. This is the order StepingValue relies on.
            FeedpassList = new ObservableCollection<string>();
            FeedpassList.Add(LanguageService.GearRatioAdjustment ?? "");
            FeedpassList.Add("1");
            FeedpassList.Add("2");
            FeedpassList.Add("3");
            FeedpassList.Add("4");
            FeedpassList.Add("6");
            FeedpassList.Add("8");
            FeedpassList.Add("12");
            base.LoadConfigs();

            // On the first load the index moves from -1 to 2, so CurCalibrationData is built for
            // the current speed. A later call finds the index still at 2 with bFresh clear, and
            // does not rebuild.
            this.CurSelectedPrintDPIIndex = 2;

            this.CallBack("BidirectionalCalibrationSpeed");
            this.CallBack("FeedpassCalibrationValue");
            this.CallBack("FeedpassList");
            this.CallBack("FeedpassSelect");
            this.CallBack("StepingValue");
            // PrintPrecision is filled later on the UI dispatcher, and only when m_PrinterXDPI is
            // positive. Its entries are PrintXDPI times 4, divided by 4, 3, 2 and 1 in integer
            // math. For example, 600 gives 600, 800, 1200 and 2400.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.m_PrinterXDPI > 0)
                {
                    PrintPrecision.Clear();
                    PrintPrecision.Add(PrintXDPI * 4 / 4);
                    PrintPrecision.Add(PrintXDPI * 4 / 3);
                    PrintPrecision.Add(PrintXDPI * 4 / 2);
                    PrintPrecision.Add(PrintXDPI * 4 / 1);
                }
            }));
            return true;
        }

        public void GlobalDelegate_SpeedSwitchChange()
        {
            // Rebuilds the calibration data for the new speed, then raises a notification under
            // this method's own name.
            this.PrintSpeedDelegateCallBack();
            this.CallBack("GlobalDelegate_SpeedSwitchChange");
        }

        public void DataUpdate()
        {
            // Reloads the stored configs without rebuilding FeedpassList or CurCalibrationData.
            base.LoadConfigs();
            this.CallBack("BidirectionalCalibrationSpeed");
            this.CallBack("FeedpassCalibrationValue");
        }

        public int GetPrnFilter()
        {
            // Packs the flags as bits: 1 for line, 2 for horizontal, 4 for vertical and 8 for
            // posture. For example, only horizontal and posture on gives 10.
            return 0 | (Is_ADJUST_FILTER_LINE ? 1 : 0) |
                (Is_ADJUST_FILTER_HORZ ? 2 : 0) |
                (Is_ADJUST_FILTER_VERT ? 4 : 0) |
                (Is_ADJUST_FILTER_POSTURE ? 8 : 0);
        }

        /// <summary>
        /// 打印速度变更时的切换
        /// </summary>
        public void PrintSpeedDelegateCallBack()
        {
            this.bFresh = true;
            // Assigning the index to itself while bFresh is set pushes the setter past its
            // unchanged check. The calibration data is then rebuilt for the current
            // GlobalStatus.PrintSpeedSelect.
            this.CurSelectedPrintDPIIndex = this.CurSelectedPrintDPIIndex;
        }

        #region 计算校正值
        /// <summary>
        /// 双向校正，计算单次调整结果
        /// </summary>
        public void RealDirectionValueUpdata(int value)
        {
            // Adds the delta through the property, so the slot for the current speed is both
            // updated and saved. For example, a slot holding 3 with a delta of -2 becomes 1.
            BidirectionalCalibrationSpeed += value;
            this.CallBack("BidirectionalCalibrationSpeed");
        }
        /// <summary>
        /// Step校正，计算结果
        /// </summary>
        /// <param name="value"></param>
        public void RealFeedPassValueUpdata(float value)
        {
            // The rounded value is read, the delta is added and the result stored. For example, a
            // stored 1.26 reads as 1.3, and adding 0.5 stores about 1.8. When the gear-ratio entry
            // is selected, the setter drops the change.
            StepingValue += value;
            this.CallBack("StepingValue");
        }
        #endregion
        #region DelegateCommand
        private void Command_SelectionChangedExecuted(object obj)
        {
            // Selection index 0, the gear-ratio entry, turns minimum-value calibration on, and any
            // other index turns it off. obj must be a boxed int for the cast to succeed.
            if ((int)obj == 0)
                IsPassMinCalibration = true;
            else
                IsPassMinCalibration = false;
            this.CallBack("StepingValue");
        }

        private void Command_CalibrationRatioExecuted(object obj)
        {//调整系数
            // Sends MinGearRatio to the SDK before it is reset. Setting StepingValue to 0 clears
            // only the selected slot, and the loop below then zeroes every slot before the array
            // is saved once.
            this.SDKService.RefCalculateYMotorRatio_SDK(MinGearRatio);
            MinGearRatio = 0f;
            StepingValue = 0f;
            this.CallBack("MinGearRatio");
            this.CallBack("StepingValue");
            if (FeedpassCalibration.Count() > 0)
            {
                for (int i = 0; i < FeedpassCalibration.Count(); i++)
                {
                    FeedpassCalibration[i] = 0f;
                }
            }
            this.BaseTypeTrySetProfile2<float[]>(FeedpassCalibration, "FeedpassCalibration");
            this.GlobalDelegate.ArmProfileUpdataFunc();//发送命令更新arm端配置
        }
        #endregion
    }
}
