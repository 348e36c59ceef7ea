/*
 * Keeps print-head calibration tables as jagged arrays and mirrors each one into a grid of
 * CalibrationDataModel rows for the view. LoadConfigs loads the stored values first. If no
 * Y-position table was loaded, it creates one with HeadNumber rows of two zeros. It then builds
 * that grid's header row and per-head label cells and fills in the value cells. The
 * *_To_DataSource methods turn an array into grid rows, and the SaveDataToArm_* methods go the
 * other way: they drop header cells, parse the remaining cell values back into the same array in
 * place and pass it to BaseTypeTrySetProfile2. The three commands pass the current arrays on as
 * they stand, without reading the grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.ObjectModel;
using Inner_Common;
using ObriRa.Common;
using ObriRa.NozzlePage.Models;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    /// <summary>
    /// Derived classes supply the four int[][] tables, while this base holds the Y-position table
    /// and the channel colors itself. Every grid follows one layout: row 0 is reserved for headers,
    /// and row i (1 to HeadNumber) holds the values of head i-1.
    /// </summary>
    public abstract class AbsCalibrationData : ConfigHelper
    {
        /// <summary>
        /// Y offsets per head, as HeadNumber rows of two values. LoadConfigs fills it with zeros if
        /// loading leaves it null, and SaveDataToArm_PrintHeadLocationY writes into it in place.
        /// </summary>
        protected float[][] m_PrintHeadLocation_Y;
        /// <summary>
        /// Per-channel color codes, read through ChannelColor. LoadConfigs gives this field no
        /// default of its own.
        /// </summary>
        protected int[] m_ChannelColor;
        /// <summary>
        /// 头错位数据 - 进退DPI
        /// </summary>
        public abstract int[][] HeadLineOffsetLeaveDPI { get; set; }
        /// <summary>
        /// 头错位数据 - 退进DPI
        /// </summary>
        public abstract int[][] HeadLineOffsetReturnDPI { get; set; }
        /// <summary>
        /// 头起始位置 - 错位校正 - 进退DPI
        /// </summary>
        public abstract int[][] PrintHeadLocationXLeaveDPI { get; set; }
        /// <summary>
        /// 头起始位置 - 错位校正退进DPI
        /// </summary>
        public abstract int[][] PrintHeadLocationXReturnDPI { get; set; }
        /// <summary>
        /// 其它接口实例对象,用于提供多语言支持
        /// </summary>
        [Import(typeof(ObriRa.Core.ILanguage))]
        public ObriRa.Core.ILanguage LanguageService { get; set; }
        /// <summary>
        ///  头错位数据 - 进退DPI - 界面数据源 用于刷新到界面
        /// </summary>
        public virtual ObservableCollection<ObservableCollection<CalibrationDataModel>> HeadLineOffsetLeaveDPI_DataSource { get; set; } = new ObservableCollection<ObservableCollection<CalibrationDataModel>>();
        /// <summary>
        ///  头错位数据 - 退进DPI - 界面数据源 用于刷新到界面
        /// </summary>
        public virtual ObservableCollection<ObservableCollection<CalibrationDataModel>> HeadLineOffsetReturnDPI_DataSource { get; set; } = new ObservableCollection<ObservableCollection<CalibrationDataModel>>();
        /// <summary>
        ///  头起始坐标校正 - 进退DPI - 界面数据源 用于刷新到界面
        /// </summary>
        public virtual ObservableCollection<ObservableCollection<CalibrationDataModel>> PrintHeadLocationXLeaveDPI_DataSource { get; set; } = new ObservableCollection<ObservableCollection<CalibrationDataModel>>();
        /// <summary>
        ///  头起始坐标校正 - 退进DPI - 界面数据源 用于刷新到界面
        /// </summary>
        public virtual ObservableCollection<ObservableCollection<CalibrationDataModel>> PrintHeadLocationXReturnDPI_DataSource { get; set; } = new ObservableCollection<ObservableCollection<CalibrationDataModel>>();
        /// <summary>
        ///  头起始坐标Y - 位置调节 - 界面数据源 用于刷新到界面
        /// </summary>
        public ObservableCollection<ObservableCollection<CalibrationDataModel>> PrintHeadLocationY_DataSource { get; set; } = new ObservableCollection<ObservableCollection<CalibrationDataModel>>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="headNum">头数</param>
        public AbsCalibrationData(int headNum, int headColumn)
        {
            // HeadNumber sets how many head rows each grid gets and how many outer entries the
            // fill methods read from each array. It must therefore not exceed the outer length of
            // those arrays.
            HeadNumber = headNum;
            HeadColumn = headColumn;
            // None of the three commands gets a CanExecute delegate. Each handler ignores its
            // parameter and forwards whole arrays as they currently are.
            Command_SendMinPrintHeadLocation_X = new DelegateCommand(Command_SendMinPrintHeadLocation_X_Executed, null);
            Command_SendPrintHeadLocation_X = new DelegateCommand(Command_SendPrintHeadLocation_X_Executed, null);
            Command_SendPrintHeadLocation_Y = new DelegateCommand(Command_SendPrintHeadLocation_Y_Executed, null);
        }
        /// <summary>
        /// 打印头数量
        /// </summary>
        public int HeadNumber { get; set; }
        /// <summary>
        /// 每个头列数
        /// </summary>
        public int HeadColumn { get; set; }
        /// <summary>
        /// 头起始坐标Y - 位置调节
        /// </summary>
        [ConfigsKeyAttribute("m_PrintHeadLocation_Y")]
        public float[][] PrintHeadLocationY
        {
            // Returns the backing array itself, so a caller writing into its elements, as
            // SaveDataToArm_PrintHeadLocationY does, changes the stored table directly.
            get { return m_PrintHeadLocation_Y; }
            // The setter never assigns m_PrintHeadLocation_Y itself; the value is handed to
            // BaseTypeTrySetProfile under the property name.
            set { BaseTypeTrySetProfile(value, "PrintHeadLocationY"); }
        }
        /// <summary>
        /// 头颜色
        /// </summary>
        public int[] ChannelColor
        {
            get { return m_ChannelColor; }
            // Same pattern as PrintHeadLocationY: reads come from the field, writes go through
            // BaseTypeTrySetProfile.
            set { BaseTypeTrySetProfile(value, "ChannelColor"); }
        }
        /// <summary>
        /// 加载config中的参数
        /// </summary>
        public override bool LoadConfigs()
        {
            // Base loading runs first so that m_PrintHeadLocation_Y can be filled from
            // configuration. Its result is returned unchanged, even when the default below has to
            // be built.
            bool ret = base.LoadConfigs();
            //m_PrintHeadLocation_Y
            if (m_PrintHeadLocation_Y == null)
            {
                // Default when nothing was loaded: HeadNumber heads with two values each, all
                // zero. For example, HeadNumber 3 gives {{0,0},{0,0},{0,0}}.
                m_PrintHeadLocation_Y = new float[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_Y[i] = new float[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_Y[i][j] = 0;
                    }
                }
            }
            // The grid is rebuilt on every load. PrintHeadLocationY_To_DataSource only appends, so
            // without this Clear a second load would add every value cell a second time.
            PrintHeadLocationY_DataSource.Clear();
            // The loop runs HeadNumber+1 times: row 0 is the header row and rows 1 to HeadNumber
            // belong to the heads. LanguageService must already be imported by this point, or the
            // label lookups throw.
            for (int i = 0; i <= HeadNumber; i++)
            {
                PrintHeadLocationY_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (i != 0)
                {
                    // Each head row starts with a Header label cell: the Nozzle text plus the
                    // 1-based head number. SaveDataToArm_PrintHeadLocationY filters out Header
                    // cells, so this label never shifts the value columns.
                    PrintHeadLocationY_DataSource[i].Add(new CalibrationDataModel(DataType.Header, $"{LanguageService.Nozzle}{i}", null));
                }
            }
            // Row 0 gets three header cells: a blank one above the head labels, then the coarse
            // and fine titles. Each head's value at index 0 therefore sits under coarse, and its
            // value at index 1 under fine.
            for (int i = 0; i <= 2; i++)
            {
                if (i == 0)
                {
                    PrintHeadLocationY_DataSource[0].Add(new CalibrationDataModel(DataType.Header, $"", null));
                }
                else if (i == 1)
                {
                    PrintHeadLocationY_DataSource[0].Add(new CalibrationDataModel(DataType.Header, $"{LanguageService.Nozzle_CoarseAdjustment}", null));
                }
                else if (i == 2)
                {
                    PrintHeadLocationY_DataSource[0].Add(new CalibrationDataModel(DataType.Header, $"{LanguageService.Nozzle_FineTuning}", null));
                }
            }
            // Value cells are appended only after the label cells exist, so they follow the label
            // in each row.
            PrintHeadLocationY_To_DataSource();
            return ret;
        }
        #region 命令
        /// <summary>
        /// 头起始坐标Y - 位置调节 - 下发命令
        /// </summary>
        public DelegateCommand Command_SendPrintHeadLocation_Y { get; private set; }
        /// <summary>
        /// 错位校正 - 下发命令
        /// </summary>
        public DelegateCommand Command_SendPrintHeadLocation_X { get; set; }
        /// <summary>
        /// 错位校正 - 下发命令
        /// </summary>
        public DelegateCommand Command_SendMinPrintHeadLocation_X { get; set; }
        /// <summary>
        /// Sends both head line offset tables as the arrays hold them now; edits that exist only in
        /// the grids are not read here.
        /// </summary>
        private void Command_SendMinPrintHeadLocation_X_Executed(object obj)
        {
            BaseTypeTrySetProfile2(HeadLineOffsetLeaveDPI, "HeadLineOffsetLeaveDPI");
            BaseTypeTrySetProfile2(HeadLineOffsetReturnDPI, "HeadLineOffsetReturnDPI");
        }
        /// <summary>
        /// Sends both X start-position tables as the arrays currently hold them.
        /// </summary>
        private void Command_SendPrintHeadLocation_X_Executed(object obj)
        {
            BaseTypeTrySetProfile2(PrintHeadLocationXLeaveDPI, "PrintHeadLocationXLeaveDPI");
            BaseTypeTrySetProfile2(PrintHeadLocationXReturnDPI, "PrintHeadLocationXReturnDPI");
        }
        /// <summary>
        /// 起始坐标 - Y 下发命令执行
        /// </summary>
        private void Command_SendPrintHeadLocation_Y_Executed(object obj)
        {
            // Passes the array returned by the getter, which is m_PrintHeadLocation_Y itself.
            BaseTypeTrySetProfile2(PrintHeadLocationY, "PrintHeadLocationY");
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 头错位数据 - 进退DPI - 源数据转为界面可显示结构
        /// </summary>
        protected void HeadLineOffsetLeaveDPI_To_DataSource()
        {
            // A null table leaves the grid untouched and raises no CallBack.
            if (HeadLineOffsetLeaveDPI == null)
            {
                return;
            }
            // Grid row i takes the values of head i-1, so rows 1 to HeadNumber must already exist
            // in HeadLineOffsetLeaveDPI_DataSource, or the indexer throws. Cells are appended,
            // never replaced.
            for (int i = 1; i <= HeadNumber; i++)
            {
                // The column count comes from each head's own inner array, so heads can have
                // different numbers of values.
                for (int j = 0; j < HeadLineOffsetLeaveDPI[i - 1].GetLength(0); j++)
                {
                    // Here the first value of every head is marked Base and the rest Content. For
                    // example, a head holding {4, 1, -2} gives the cells Base 4, Content 1,
                    // Content -2. The X and Y tables instead mark the whole first head row as
                    // Base.
                    if (j == 0)
                    {
                        // Each cell receives SaveDataToArm_HeadLineOffsetLeaveDPI as its third
                        // constructor argument, tying it to the method that writes the grid back
                        // into the array.
                        HeadLineOffsetLeaveDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Base,
                                HeadLineOffsetLeaveDPI[i - 1][j],
                                SaveDataToArm_HeadLineOffsetLeaveDPI));
                    }
                    else
                    {
                        HeadLineOffsetLeaveDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Content,
                                HeadLineOffsetLeaveDPI[i - 1][j],
                                SaveDataToArm_HeadLineOffsetLeaveDPI));
                    }
                }
            }
            // Reports the grid's property name through CallBack once all rows are filled.
            CallBack("HeadLineOffsetLeaveDPI_DataSource");
        }
        /// <summary>
        /// 头错位数据 - 退进DPI - 源数据转为界面可显示结构
        /// </summary>
        protected void HeadLineOffsetReturnDPI_To_DataSource()
        {
            // Works like HeadLineOffsetLeaveDPI_To_DataSource for the return-direction table, with
            // the same first-column Base marking and the same need for prebuilt rows.
            if (HeadLineOffsetReturnDPI == null)
            {
                return;
            }
            for (int i = 1; i <= HeadNumber; i++)
            {
                for (int j = 0; j < HeadLineOffsetReturnDPI[i - 1].GetLength(0); j++)
                {
                    if (j == 0)
                    {
                        HeadLineOffsetReturnDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Base,
                                HeadLineOffsetReturnDPI[i - 1][j],
                                SaveDataToArm_HeadLineOffsetReturnDPI));
                    }
                    else
                    {
                        HeadLineOffsetReturnDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Content,
                                HeadLineOffsetReturnDPI[i - 1][j],
                                SaveDataToArm_HeadLineOffsetReturnDPI));
                    }
                }
            }
            CallBack("HeadLineOffsetReturnDPI_DataSource");
        }
        /// <summary>
        /// 头起始位置 - 错位校正 - 进退DPI - 源数据转为界面可显示结构
        /// </summary>
        protected void PrintHeadLocationXLeaveDPI_To_DataSource()
        {
            if (PrintHeadLocationXLeaveDPI == null)
            {
                return;
            }
            // Reads exactly two values per head, so every inner array needs at least two entries.
            // Rows 1 to HeadNumber of the grid must already exist.
            for (int i = 1; i <= HeadNumber; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // The first head's row is all Base and later rows are all Content. For
                    // example, with HeadNumber 2, row 1 gets Base, Base and row 2 gets Content,
                    // Content.
                    if (i == 1)
                    {
                        PrintHeadLocationXLeaveDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Base,
                                PrintHeadLocationXLeaveDPI[i - 1][j],
                                SaveDataToArm_PrintHeadLocationXLeaveDPI));
                    }
                    else
                    {
                        PrintHeadLocationXLeaveDPI_DataSource[i].Add(
                           new CalibrationDataModel(
                               DataType.Content,
                               PrintHeadLocationXLeaveDPI[i - 1][j],
                               SaveDataToArm_PrintHeadLocationXLeaveDPI));
                    }
                }
            }
            CallBack("PrintHeadLocationXLeaveDPI_DataSource");
        }
        /// <summary>
        /// 头起始位置 - 错位校正 - 退进DPI - 源数据转为界面可显示结构
        /// </summary>
        protected void PrintHeadLocationXReturnDPI_To_DataSource()
        {
            if (PrintHeadLocationXReturnDPI == null)
            {
                return;
            }
            // Same layout as PrintHeadLocationXLeaveDPI_To_DataSource, two values per head, but
            // using the return-direction table and its own save method.
            for (int i = 1; i <= HeadNumber; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (i == 1)
                    {
                        PrintHeadLocationXReturnDPI_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Base,
                                PrintHeadLocationXReturnDPI[i - 1][j],
                                SaveDataToArm_PrintHeadLocationXReturnDPI));
                    }
                    else
                    {
                        PrintHeadLocationXReturnDPI_DataSource[i].Add(
                          new CalibrationDataModel(
                              DataType.Content,
                              PrintHeadLocationXReturnDPI[i - 1][j],
                              SaveDataToArm_PrintHeadLocationXReturnDPI));
                    }
                }
            }
            CallBack("PrintHeadLocationXReturnDPI_DataSource");
        }
        /// <summary>
        /// 控制位置调节数据解析成数据视图资源
        /// </summary>
        protected void PrintHeadLocationY_To_DataSource()
        {
            // When called from LoadConfigs the table cannot be null here, because a default is
            // built first; the check matters only for other callers.
            if (PrintHeadLocationY == null)
            {
                return;
            }
            // Row i receives head i-1's coarse value (index 0) and fine value (index 1), after the
            // label cell LoadConfigs has already added.
            for (int i = 1; i <= HeadNumber; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (i == 1)
                    {
                        PrintHeadLocationY_DataSource[i].Add(
                            new CalibrationDataModel(
                                DataType.Base,
                                PrintHeadLocationY[i - 1][j],
                                SaveDataToArm_PrintHeadLocationY));
                    }
                    else
                    {
                        PrintHeadLocationY_DataSource[i].Add(
                           new CalibrationDataModel(
                               DataType.Content,
                               PrintHeadLocationY[i - 1][j],
                               SaveDataToArm_PrintHeadLocationY));
                    }
                }
            }
            // Reports PrintHeadLocationY_DataSource through CallBack after all heads are filled.
            CallBack("PrintHeadLocationY_DataSource");
        }
        #endregion
        #region 从界面刷新到程序调取的参数中
        /// <summary>
        /// 头错位数据 - 进退DPI - 界面数据源 保存到 HeadLineOffsetLeaveDPI
        /// </summary>
        public void SaveDataToArm_HeadLineOffsetLeaveDPI()
        {
            //获取需更改的数据==========================================================
            List<IEnumerable<object>> objs = HeadLineOffsetLeaveDPI_DataSource.Select(
               obj => obj.Where(
                   data => data.CurDataType != DataType.Header))
               .Where(obj => obj != null && obj.Count() > 0)
               .Select(obj => obj.Select(data => data.Value)).ToList();
            // The query above removes Header cells from every row and then drops rows left empty.
            // Header row 0 and each head's label cell disappear, so the n-th remaining row maps to
            // array row n; for example, grid row 1 goes to HeadLineOffsetLeaveDPI[0]. m counts
            // rows and n counts columns within a row.
            int m = 0;
            int n = 0;
            foreach (IEnumerable<object> obj in objs)
            {
                n = 0;
                foreach (object data in obj)
                {
                    // Writes into the existing array in place, using int.Parse with the current
                    // culture. Non-integer text throws FormatException or OverflowException, and a
                    // null Value throws NullReferenceException. Cells processed before the failure
                    // stay overwritten, and the send below is skipped. A row with more cells than
                    // its inner array throws IndexOutOfRangeException.
                    HeadLineOffsetLeaveDPI[m][n] = int.Parse(data.ToString());
                    n++;
                }
                m++;
            }
            // The whole table is passed to BaseTypeTrySetProfile2 only after every cell has parsed
            // successfully.
            BaseTypeTrySetProfile2(HeadLineOffsetLeaveDPI, "HeadLineOffsetLeaveDPI");
        }
        /// <summary>
        /// 头错位数据 - 退进DPI - 界面数据源 保存到 HeadLineOffsetReturnDPI
        /// </summary>
        public void SaveDataToArm_HeadLineOffsetReturnDPI()
        {
            //获取需更改的数据==========================================================
            List<IEnumerable<object>> objs = HeadLineOffsetReturnDPI_DataSource.Select(
               obj => obj.Where(
                   data => data.CurDataType != DataType.Header))
               .Where(obj => obj != null && obj.Count() > 0)
               .Select(obj => obj.Select(data => data.Value)).ToList();
            // Same mapping as SaveDataToArm_HeadLineOffsetLeaveDPI: grid row i, once Header cells
            // are removed, becomes HeadLineOffsetReturnDPI[i-1].
            int m = 0;
            int n = 0;
            foreach (IEnumerable<object> obj in objs)
            {
                n = 0;
                foreach (object data in obj)
                {
                    // The same parse failures apply here and leave the array partly updated.
                    HeadLineOffsetReturnDPI[m][n] = int.Parse(data.ToString());
                    n++;
                }
                m++;
            }
            BaseTypeTrySetProfile2(HeadLineOffsetReturnDPI, "HeadLineOffsetReturnDPI");
        }
        /// <summary>
        /// 头起始位置 - 错位校正 - 进退DPI - 界面数据源 保存到 PrintHeadLocationXLeaveDPI
        /// </summary>
        public void SaveDataToArm_PrintHeadLocationXLeaveDPI()
        {
            //获取需更改的数据==========================================================
            List<IEnumerable<object>> objs = PrintHeadLocationXLeaveDPI_DataSource.Select(
               obj => obj.Where(
                   data => data.CurDataType != DataType.Header))
               .Where(obj => obj != null && obj.Count() > 0)
               .Select(obj => obj.Select(data => data.Value)).ToList();
            // Each head row holds exactly the two cells built by
            // PrintHeadLocationXLeaveDPI_To_DataSource, so inner arrays of length two take them
            // exactly.
            int m = 0;
            int n = 0;
            foreach (IEnumerable<object> obj in objs)
            {
                n = 0;
                foreach (object data in obj)
                {
                    // Integer text only; a failed parse stops the loop after earlier cells are
                    // already written.
                    PrintHeadLocationXLeaveDPI[m][n] = int.Parse(data.ToString());
                    n++;
                }
                m++;
            }
            BaseTypeTrySetProfile2(PrintHeadLocationXLeaveDPI, "PrintHeadLocationXLeaveDPI");
        }
        /// <summary>
        /// 头起始位置 - 错位校正 - 退进DPI - 界面数据源 保存到 PrintHeadLocationXReturnDPI
        /// </summary>
        public void SaveDataToArm_PrintHeadLocationXReturnDPI()
        {
            //获取需更改的数据==========================================================
            List<IEnumerable<object>> objs = PrintHeadLocationXReturnDPI_DataSource.Select(
               obj => obj.Where(
                   data => data.CurDataType != DataType.Header))
               .Where(obj => obj != null && obj.Count() > 0)
               .Select(obj => obj.Select(data => data.Value)).ToList();
            // Same two-cells-per-head mapping, applied to PrintHeadLocationXReturnDPI.
            int m = 0;
            int n = 0;
            foreach (IEnumerable<object> obj in objs)
            {
                n = 0;
                foreach (object data in obj)
                {
                    PrintHeadLocationXReturnDPI[m][n] = int.Parse(data.ToString());
                    n++;
                }
                m++;
            }
            BaseTypeTrySetProfile2(PrintHeadLocationXReturnDPI, "PrintHeadLocationXReturnDPI");
        }
        /// <summary>
        /// 控制位置调节  - 界面数据源 保存到 m_PrintHeadLocation_Y
        /// </summary>
        public void SaveDataToArm_PrintHeadLocationY()
        {
            //获取需更改的数据==========================================================
            List<IEnumerable<object>> objs = PrintHeadLocationY_DataSource.Select(
               obj => obj.Where(
                   data => data.CurDataType != DataType.Header))
               .Where(obj => obj != null && obj.Count() > 0)
               .Select(obj => obj.Select(data => data.Value)).ToList();
            // Example: the header cells of row 0 ("", coarse, fine) drop out completely. Row 1
            // (Nozzle1 label, 1.5, 0.2) becomes {1.5, 0.2} and lands in PrintHeadLocationY[0].
            int m = 0;
            int n = 0;
            foreach (IEnumerable<object> obj in objs)
            {
                n = 0;
                foreach (object data in obj)
                {
                    // float.Parse uses the current culture, so the decimal separator in the cell
                    // text must match it. Writes go straight into m_PrintHeadLocation_Y through
                    // the getter.
                    PrintHeadLocationY[m][n] = float.Parse(data.ToString());
                    n++;
                }
                m++;
            }
            // The edited array is sent with BaseTypeTrySetProfile2, whereas the PrintHeadLocationY
            // setter uses BaseTypeTrySetProfile.
            BaseTypeTrySetProfile2(PrintHeadLocationY, "PrintHeadLocationY");
        }
        #endregion
    }
}
