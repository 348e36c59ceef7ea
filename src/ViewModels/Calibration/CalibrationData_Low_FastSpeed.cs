/*
 * Holds four calibration tables for one speed setting, each an array of per-head rows, and lays
 * them out as header-labelled grids for display. Getters return the private arrays directly, while
 * setters pass the value and property name to the base class's BaseTypeTrySetProfile instead of
 * writing the field. LoadConfigs calls the base loader first and gives any table still null a
 * zero-filled default. It then clears and rebuilds all four DataSource grids and passes each one
 * to its matching _To_DataSource method.
 */
using ObriRa.Common;
using ObriRa.NozzlePage.Models;
using System.Collections.ObjectModel;


namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    /// <summary>
    /// Differs from the medium-speed and slow classes only in its field names and ConfigsKey
    /// strings, which end in DPI1_2.
    /// </summary>
    public class CalibrationData_Low_FastSpeed : AbsCalibrationData
    {
        /// <summary>
        /// Leave line offsets: after LoadConfigs, HeadNumber rows of HeadColumn values each.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI1_2;

        /// <summary>
        /// Return counterpart of the Leave offset table, with the same shape.
        /// </summary>
        private int[][] m_HeadLineOffset_Return_DPI1_2;

        /// <summary>
        /// Leave head locations: two values per head, shown under the coarse and fine adjustment
        /// headers.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Leave_DPI1_2;

        /// <summary>
        /// Return counterpart of the Leave location table, also two values per head.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Return_DPI1_2;

        /// <summary>
        /// Creates no tables; the fields stay null until assigned, and LoadConfigs supplies
        /// defaults for any that are still null.
        /// </summary>
        public CalibrationData_Low_FastSpeed(int headNumber, int headColumn)
          : base(headNumber, headColumn)
        {
        }

        /// <summary>
        /// The ConfigsKey string is the backing field's name, so each speed class overrides the
        /// same property under its own key.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI1_2")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI1_2;
            }
            set
            {
                // The field is not written here; the getter returns a new array only if
                // BaseTypeTrySetProfile or other code stores it in the field.
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI1_2")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI1_2;
            }
            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI1_2")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI1_2;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI1_2")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI1_2;
            }
            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Rebuilds the grids from scratch on every call, so repeated calls replace rows rather
        /// than stacking them.
        /// </summary>
        public override bool LoadConfigs()
        {
            // Runs before the null checks, so only tables left null after the base load are given
            // defaults.
            bool result = base.LoadConfigs();
            // A missing table becomes HeadNumber rows of HeadColumn zeros; for example, 4 heads
            // and 3 columns give four rows of three. CallBack then receives the property name.
            if (m_HeadLineOffset_Leave_DPI1_2 == null)
            {
                m_HeadLineOffset_Leave_DPI1_2 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI1_2[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI1_2[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetLeaveDPI");
            }
            if (m_HeadLineOffset_Return_DPI1_2 == null)
            {
                m_HeadLineOffset_Return_DPI1_2 = new int[HeadNumber][];
                for (int k = 0; k < HeadNumber; k++)
                {
                    m_HeadLineOffset_Return_DPI1_2[k] = new int[HeadColumn];
                    for (int l = 0; l < HeadColumn; l++)
                    {
                        m_HeadLineOffset_Return_DPI1_2[k][l] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }
            // Fixed at two entries per head whatever HeadColumn is, matching the coarse and fine
            // header cells added below.
            if (m_PrintHeadLocation_X_Leave_DPI1_2 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI1_2 = new int[HeadNumber][];
                for (int m = 0; m < HeadNumber; m++)
                {
                    m_PrintHeadLocation_X_Leave_DPI1_2[m] = new int[2];
                    for (int n = 0; n < 2; n++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI1_2[m][n] = 0;
                    }
                }
            }
            if (m_PrintHeadLocation_X_Return_DPI1_2 == null)
            {
                m_PrintHeadLocation_X_Return_DPI1_2 = new int[HeadNumber][];
                for (int headIndex = 0; headIndex < HeadNumber; headIndex++)
                {
                    m_PrintHeadLocation_X_Return_DPI1_2[headIndex] = new int[2];
                    for (int columnIndex = 0; columnIndex < 2; columnIndex++)
                    {
                        m_PrintHeadLocation_X_Return_DPI1_2[headIndex][columnIndex] = 0;
                    }
                }
            }
            // Row 0 is the header row; each row r from 1 to HeadNumber starts with a label made of
            // the Nozzle text followed by r. With 2 heads and 3 columns the grid has three rows:
            // headers "", "1", "2", "3" and one labelled row per nozzle.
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
                    // The blank corner cell shifts the numbered headers one cell to the right,
                    // above the columns that follow each row label.
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, ""));
                }
                else
                {
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, string.Format("{0}", column)));
                }
            }
            // Called only once the header row and row labels are in place.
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
            // The location grids reuse the same row labels but get a three-cell header row:
            // corner, coarse, fine.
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
                    // The null fallback keeps the header text from being null when the language
                    // entry has no value.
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
            // The return value comes from the base load alone; creating defaults does not change
            // it.
            return result;
        }


    }
}
