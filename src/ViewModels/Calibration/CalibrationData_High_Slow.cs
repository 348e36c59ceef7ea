/*
 * Stores per-head line offsets and X positions, for the leave and the return direction, and lays
 * them out as labelled tables for the view. The four overridden properties return private jagged
 * arrays tagged with ConfigsKey names matching the field names, and send incoming values to
 * BaseTypeTrySetProfile. LoadConfigs calls the base loader, then zero-fills any array still null.
 * Finally it rebuilds each table: it clears the collection, adds row and column headers, and calls
 * the matching _To_DataSource method.
 */
using System.Collections.ObjectModel;
using ObriRa.NozzlePage.Models;
using ObriRa.Common;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    public class CalibrationData_High_Slow : AbsCalibrationData
    {
        /// <summary>
        /// The offset fields become HeadNumber rows of HeadColumn ints when defaulted; the location
        /// fields get two ints per head.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI4_0;
        private int[][] m_HeadLineOffset_Return_DPI4_0;
        private int[][] m_PrintHeadLocation_X_Leave_DPI4_0;
        private int[][] m_PrintHeadLocation_X_Return_DPI4_0;
        /// <summary>
        /// The ConfigsKey value is the field name. Reading the property returns the same array
        /// instance the object holds.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI4_0")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI4_0;
            }

            set
            {
                // The field is not written here; BaseTypeTrySetProfile receives the value together
                // with the property's name. The other setters work the same way.
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI4_0")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI4_0;
            }

            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }


        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI4_0")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI4_0;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI4_0")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI4_0;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Only forwards the head count and column count; the four arrays remain null after
        /// construction.
        /// </summary>
        public CalibrationData_High_Slow(int headNumber, int headColumn) : base(headNumber, headColumn)
        {
        }

        public override bool LoadConfigs()
        {
            // Called first so that the checks below only fill arrays the base load left null.
            bool parentResult = base.LoadConfigs();

            // For example, 2 heads with 4 columns produce {{0,0,0,0},{0,0,0,0}}; arrays already
            // present are kept as they are.
            if (m_HeadLineOffset_Leave_DPI4_0 == null)
            {
                m_HeadLineOffset_Leave_DPI4_0 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI4_0[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI4_0[i][j] = 0;
                    }
                }
                // Only on this default path is the change announced, using the property's name.
                CallBack("HeadLineOffsetLeaveDPI");
            }


            if (m_HeadLineOffset_Return_DPI4_0 == null)
            {
                m_HeadLineOffset_Return_DPI4_0 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Return_DPI4_0[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Return_DPI4_0[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }

            // Two slots per head, matching the coarse and fine header columns added later.
            if (m_PrintHeadLocation_X_Leave_DPI4_0 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI4_0 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Leave_DPI4_0[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI4_0[i][j] = 0;
                    }
                }
            }

            if (m_PrintHeadLocation_X_Return_DPI4_0 == null)
            {
                m_PrintHeadLocation_X_Return_DPI4_0 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Return_DPI4_0[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Return_DPI4_0[i][j] = 0;
                    }
                }
            }
            // Rebuilding from empty means repeated LoadConfigs calls never duplicate rows.
            HeadLineOffsetLeaveDPI_DataSource.Clear();
            //Datasource表格为 喷头数量+1 行 与 喷头列数+1 列的大表格
            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                // Row 0 is skipped because the next loop fills it with column headers; other rows
                // begin with the Nozzle text followed by their index.
                if (i != 0)
                {
                    HeadLineOffsetLeaveDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            // The header row gets a blank corner cell, then "1" up to HeadColumn; with 4 columns
            // it reads "", "1", "2", "3", "4".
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



            // Rebuilt with the same row and column layout as the leave grid.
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

            // Three header columns here: a blank corner, coarse adjustment and fine tuning.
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
                    // A null localized string becomes an empty header.
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (i == 2)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXLeaveDPI_To_DataSource();



            // Same layout as the leave location grid, for the return direction.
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
            // Reports only the base loader's outcome; the work above never changes it.
            return parentResult;
        }
    }
}
