/*
 * Keeps four calibration tables for one speed setting, each indexed first by head and then by
 * column, and presents them as labelled grids. Reads go straight to the private arrays, while
 * writes are routed to the base class's BaseTypeTrySetProfile together with the property name
 * rather than being stored here. LoadConfigs runs the base loader and fills any table that is
 * still null with zeros. It then empties and rebuilds each of the four DataSource grids and calls
 * the matching _To_DataSource method on each.
 */
using ObriRa.Common;
using ObriRa.NozzlePage.Models;
using System.Collections.ObjectModel;


namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    /// <summary>
    /// Same members and steps as the fast-speed and slow classes; only the field names and
    /// ConfigsKey strings, ending in DPI1_1, differ.
    /// </summary>
    public class CalibrationData_Low_MediumSpeed : AbsCalibrationData
    {
        /// <summary>
        /// Leave line offsets, sized HeadNumber by HeadColumn once LoadConfigs has run.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI1_1;

        /// <summary>
        /// Return line offsets, shaped like the Leave table above.
        /// </summary>
        private int[][] m_HeadLineOffset_Return_DPI1_1;

        /// <summary>
        /// Leave head locations: one pair per head, matching the coarse and fine header columns.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Leave_DPI1_1;

        /// <summary>
        /// Return head locations, likewise one pair per head.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Return_DPI1_1;

        /// <summary>
        /// No arrays are built here; they remain null until assigned, and LoadConfigs defaults any
        /// that are still missing.
        /// </summary>
        public CalibrationData_Low_MediumSpeed(int headNumber, int headColumn)
          : base(headNumber, headColumn)
        {
        }

        /// <summary>
        /// The key names the backing field, so this class and the other speed classes share the
        /// property name but use different keys.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI1_1")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI1_1;
            }
            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI1_1")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI1_1;
            }
            set
            {
                // Like each setter here, it leaves the field untouched; the value and property
                // name go to BaseTypeTrySetProfile.
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI1_1")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI1_1;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI1_1")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI1_1;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Clears all four grids before refilling them, so calling it again gives fresh grids
        /// instead of duplicated rows.
        /// </summary>
        public override bool LoadConfigs()
        {
            // Comes first so that the null checks only default tables that the base load left
            // unset.
            bool result = base.LoadConfigs();
            // Defaults to HeadNumber rows of HeadColumn zeros; for example, 2 heads and 5 columns
            // give two rows of five. CallBack is then given the property name.
            if (m_HeadLineOffset_Leave_DPI1_1 == null)
            {
                m_HeadLineOffset_Leave_DPI1_1 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI1_1[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI1_1[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetLeaveDPI");
            }
            if (m_HeadLineOffset_Return_DPI1_1 == null)
            {
                m_HeadLineOffset_Return_DPI1_1 = new int[HeadNumber][];
                for (int k = 0; k < HeadNumber; k++)
                {
                    m_HeadLineOffset_Return_DPI1_1[k] = new int[HeadColumn];
                    for (int l = 0; l < HeadColumn; l++)
                    {
                        m_HeadLineOffset_Return_DPI1_1[k][l] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }
            // Always two values per head, independent of HeadColumn, to match the two adjustment
            // headers built later.
            if (m_PrintHeadLocation_X_Leave_DPI1_1 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI1_1 = new int[HeadNumber][];
                for (int m = 0; m < HeadNumber; m++)
                {
                    m_PrintHeadLocation_X_Leave_DPI1_1[m] = new int[2];
                    for (int n = 0; n < 2; n++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI1_1[m][n] = 0;
                    }
                }
            }
            if (m_PrintHeadLocation_X_Return_DPI1_1 == null)
            {
                m_PrintHeadLocation_X_Return_DPI1_1 = new int[HeadNumber][];
                for (int headIndex = 0; headIndex < HeadNumber; headIndex++)
                {
                    m_PrintHeadLocation_X_Return_DPI1_1[headIndex] = new int[2];
                    for (int columnIndex = 0; columnIndex < 2; columnIndex++)
                    {
                        m_PrintHeadLocation_X_Return_DPI1_1[headIndex][columnIndex] = 0;
                    }
                }
            }
            // The grid has HeadNumber + 1 rows: row 0 holds column headers and row r holds the
            // label Nozzle text plus r. For 3 heads and 2 columns, row 0 is "", "1", "2" and rows
            // 1 to 3 each hold one label.
            HeadLineOffsetLeaveDPI_DataSource.Clear();
            for (int row = 0; row <= HeadNumber; row++)
            {
                HeadLineOffsetLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (row != 0)
                {
                    HeadLineOffsetLeaveDPI_DataSource[row].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, row)));
                }
            }
            for (int column = 0; column <= HeadColumn; column++)
            {
                if (column == 0)
                {
                    // An empty corner header sits above the row-label column, so header numbers
                    // start in the second cell.
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}", column)));
                }
            }
            // Runs after the labels exist, so the grid already has its header row and one labelled
            // row per head.
            HeadLineOffsetLeaveDPI_To_DataSource();
            HeadLineOffsetReturnDPI_DataSource.Clear();
            for (int row = 0; row <= HeadNumber; row++)
            {
                HeadLineOffsetReturnDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (row != 0)
                {
                    HeadLineOffsetReturnDPI_DataSource[row].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, row)));
                }
            }
            for (int column = 0; column <= HeadColumn; column++)
            {
                if (column == 0)
                {
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}", column)));
                }
            }
            HeadLineOffsetReturnDPI_To_DataSource();
            // Same row labels as the offset grids, but the header row is fixed at corner, coarse
            // and fine.
            PrintHeadLocationXLeaveDPI_DataSource.Clear();
            for (int row = 0; row <= HeadNumber; row++)
            {
                PrintHeadLocationXLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (row != 0)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[row].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, row)));
                }
            }
            for (int column = 0; column <= 2; column++)
            {
                if (column == 0)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else if (column == 1)
                {
                    // Falls back to an empty header when the language entry is null.
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (column == 2)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXLeaveDPI_To_DataSource();
            PrintHeadLocationXReturnDPI_DataSource.Clear();
            for (int row = 0; row <= HeadNumber; row++)
            {
                PrintHeadLocationXReturnDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                if (row != 0)
                {
                    PrintHeadLocationXReturnDPI_DataSource[row].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, row)));
                }
            }
            for (int column = 0; column <= 2; column++)
            {
                if (column == 0)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else if (column == 1)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (column == 2)
                {
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXReturnDPI_To_DataSource();
            // Passes on only what the base load returned; creating defaults has no effect on it.
            return result;
        }


    }
}
