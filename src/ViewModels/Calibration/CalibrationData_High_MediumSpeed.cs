/*
 * Keeps the leave and return line offsets and X positions for every head in private jagged arrays
 * and exposes them as bindable grids. The four overridden properties read those arrays under
 * ConfigsKey names equal to the field names and send writes to BaseTypeTrySetProfile. LoadConfigs
 * calls the base loader, fills any array that is still null with zeros, and then, for each of the
 * four data sources, clears it, lays out header cells and hands it to its _To_DataSource method.
 */
using System.Collections.ObjectModel;
using ObriRa.NozzlePage.Models;
using ObriRa.Common;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    public class CalibrationData_High_MediumSpeed : AbsCalibrationData
    {
        /// <summary>
        /// Offset arrays are HeadNumber by HeadColumn once defaulted; the location arrays below are
        /// HeadNumber by 2.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI4_1;
        private int[][] m_HeadLineOffset_Return_DPI4_1;
        private int[][] m_PrintHeadLocation_X_Leave_DPI4_1;
        private int[][] m_PrintHeadLocation_X_Return_DPI4_1;
        /// <summary>
        /// The attribute names the private field, not the property. The getter gives out the live
        /// array rather than a copy.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI4_1")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI4_1;
            }

            set
            {
                // No direct assignment here: the value and the property's name both go to
                // BaseTypeTrySetProfile, the same pattern the other three setters follow.
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI4_1")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI4_1;
            }

            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }


        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI4_1")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI4_1;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI4_1")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI4_1;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Passes both counts straight to the base constructor and allocates nothing, so all four
        /// arrays are null at first.
        /// </summary>
        public CalibrationData_High_MediumSpeed(int headNumber, int headColumn) : base(headNumber, headColumn)
        {
        }

        public override bool LoadConfigs()
        {
            // Must run before the null checks so they only default what the base call left unset.
            bool parentResult = base.LoadConfigs();

            // For 3 heads and 2 columns the default is {{0,0},{0,0},{0,0}}; a non-null array keeps
            // its values.
            if (m_HeadLineOffset_Leave_DPI4_1 == null)
            {
                m_HeadLineOffset_Leave_DPI4_1 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI4_1[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI4_1[i][j] = 0;
                    }
                }
                // Fired only on this default path, with the property name of the array just
                // created.
                CallBack("HeadLineOffsetLeaveDPI");
            }


            if (m_HeadLineOffset_Return_DPI4_1 == null)
            {
                m_HeadLineOffset_Return_DPI4_1 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Return_DPI4_1[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Return_DPI4_1[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }

            // Width 2 per head, one entry per coarse and fine header column in the grid built
            // later.
            if (m_PrintHeadLocation_X_Leave_DPI4_1 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI4_1 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Leave_DPI4_1[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI4_1[i][j] = 0;
                    }
                }
            }

            if (m_PrintHeadLocation_X_Return_DPI4_1 == null)
            {
                m_PrintHeadLocation_X_Return_DPI4_1 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Return_DPI4_1[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Return_DPI4_1[i][j] = 0;
                    }
                }
            }
            // Without this Clear, each LoadConfigs call would append another full set of rows.
            HeadLineOffsetLeaveDPI_DataSource.Clear();
            //Datasource表格为 喷头数量+1 行 与 喷头列数+1 列的大表格
            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                // Row 0 gets no label here since it is filled with column headers next; row i gets
                // the Nozzle text followed by i, for example the Nozzle text plus "2" for i = 2.
                if (i != 0)
                {
                    HeadLineOffsetLeaveDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            // Index 0 becomes a blank corner cell and 1 to HeadColumn become "1" to "HeadColumn",
            // so with 2 columns the header row is "", "1", "2".
            for (int i = 0; i <= HeadColumn; i++)
            {
                if (i == 0)
                {
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}", i))));
                }
            }
            //写打开界面时 原本保存的数据 
            HeadLineOffsetLeaveDPI_To_DataSource();



            // Same layout as the leave grid, rebuilt from empty.
            HeadLineOffsetReturnDPI_DataSource.Clear();
            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetReturnDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (i != 0)
                {
                    HeadLineOffsetReturnDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            for (int i = 0; i <= HeadColumn; i++)
            {
                if (i == 0)
                {
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}", i))));
                }
            }
            HeadLineOffsetReturnDPI_To_DataSource();

            // Only three columns here: blank corner, coarse adjustment, fine tuning.
            PrintHeadLocationXLeaveDPI_DataSource.Clear();
            for (int i = 0; i <= HeadNumber; i++)
            {
                PrintHeadLocationXLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (i != 0)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            for (int i = 0; i <= 2; i++)
            {
                if (i == 0)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else if (i == 1)
                {
                    // Falls back to an empty header if the localized text is null.
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (i == 2)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXLeaveDPI_To_DataSource();



            // Return-direction copy of the leave location grid.
            PrintHeadLocationXReturnDPI_DataSource.Clear();
            for (int i = 0; i <= HeadNumber; i++)
            {
                PrintHeadLocationXReturnDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (i != 0)
                {
                    PrintHeadLocationXReturnDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            for (int i = 0; i <= 2; i++)
            {
                if (i == 0)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else if (i == 1)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (i == 2)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXReturnDPI_To_DataSource();
            // The base loader's result is passed on unchanged; the defaults and grids built above
            // never affect it.
            return parentResult;
        }
    }
}
