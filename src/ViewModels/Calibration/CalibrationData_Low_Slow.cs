/*
 * Manages four calibration tables for one speed setting, each holding a row per head, and builds
 * labelled display grids from them. The getters expose the private arrays, and the setters forward
 * the value and property name to the base class's BaseTypeTrySetProfile without assigning the
 * field themselves. LoadConfigs calls the base loader and creates zeroed tables for any that
 * remain null. It then clears and refills the four DataSource grids and hands each one to its
 * matching _To_DataSource method.
 */
using ObriRa.Common;
using ObriRa.NozzlePage.Models;
using System.Collections.ObjectModel;


namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    /// <summary>
    /// Matches the fast-speed and medium-speed classes step for step; its field names and
    /// ConfigsKey strings end in DPI1_0.
    /// </summary>
    public class CalibrationData_Low_Slow : AbsCalibrationData
    {
        /// <summary>
        /// Leave line offsets, HeadNumber rows of HeadColumn values after LoadConfigs.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI1_0;

        /// <summary>
        /// Return line offsets, same shape as the Leave table.
        /// </summary>
        private int[][] m_HeadLineOffset_Return_DPI1_0;

        /// <summary>
        /// Leave head locations, two values per head for the coarse and fine columns.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Leave_DPI1_0;

        /// <summary>
        /// Return head locations, also two values per head.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Return_DPI1_0;

        /// <summary>
        /// Builds nothing itself; each table stays null until assigned or defaulted by LoadConfigs.
        /// </summary>
        public CalibrationData_Low_Slow(int headNumber, int headColumn)
          : base(headNumber, headColumn)
        {
        }

        /// <summary>
        /// The key equals the backing field name, which is what sets this class's tables apart from
        /// the other speed classes.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI1_0")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI1_0;
            }
            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI1_0")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI1_0;
            }
            set
            {
                // Each setter here forwards to BaseTypeTrySetProfile instead of assigning the
                // field, so the getter reflects a new array only once something stores it in the
                // field.
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI1_0")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI1_0;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI1_0")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI1_0;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Every call empties the grids first, so rows are rebuilt rather than added on top of
        /// earlier ones.
        /// </summary>
        public override bool LoadConfigs()
        {
            // The base load goes first, so defaults are created only for tables it leaves null.
            bool result = base.LoadConfigs();
            // Becomes HeadNumber rows of HeadColumn zeros; for example, 3 heads and 4 columns give
            // three rows of four. CallBack is then told the property name.
            if (m_HeadLineOffset_Leave_DPI1_0 == null)
            {
                m_HeadLineOffset_Leave_DPI1_0 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI1_0[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI1_0[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetLeaveDPI");
            }
            if (m_HeadLineOffset_Return_DPI1_0 == null)
            {
                m_HeadLineOffset_Return_DPI1_0 = new int[HeadNumber][];
                for (int k = 0; k < HeadNumber; k++)
                {
                    m_HeadLineOffset_Return_DPI1_0[k] = new int[HeadColumn];
                    for (int l = 0; l < HeadColumn; l++)
                    {
                        m_HeadLineOffset_Return_DPI1_0[k][l] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }
            // Two entries per head regardless of HeadColumn, lining up with the coarse and fine
            // header cells.
            if (m_PrintHeadLocation_X_Leave_DPI1_0 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI1_0 = new int[HeadNumber][];
                for (int m = 0; m < HeadNumber; m++)
                {
                    m_PrintHeadLocation_X_Leave_DPI1_0[m] = new int[2];
                    for (int n = 0; n < 2; n++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI1_0[m][n] = 0;
                    }
                }
            }
            if (m_PrintHeadLocation_X_Return_DPI1_0 == null)
            {
                m_PrintHeadLocation_X_Return_DPI1_0 = new int[HeadNumber][];
                for (int headIndex = 0; headIndex < HeadNumber; headIndex++)
                {
                    m_PrintHeadLocation_X_Return_DPI1_0[headIndex] = new int[2];
                    for (int columnIndex = 0; columnIndex < 2; columnIndex++)
                    {
                        m_PrintHeadLocation_X_Return_DPI1_0[headIndex][columnIndex] = 0;
                    }
                }
            }
            // Builds HeadNumber + 1 rows with the header at row 0 and the label Nozzle text plus r
            // at row r. With 1 head and 2 columns this gives row 0 as "", "1", "2" and row 1
            // holding the single label.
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
                    // The blank first header leaves room above the row labels so numbering starts
                    // at the second cell.
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}", column)));
                }
            }
            // Invoked only after the header row and all row labels have been added.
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
            // The location grids share the row labels but use a fixed three-cell header: corner,
            // coarse, fine.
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
                    // An empty string replaces a null language entry, so the header text is never
                    // null.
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
            // Returns the base load's result unchanged, whether or not defaults were created.
            return result;
        }


    }
}
