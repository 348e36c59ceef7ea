/*
 * Holds the four jagged int tables keyed with the DPI2_0 suffix and builds header rows for their
 * grids. Each getter hands back its backing field, and each setter sends the value and property
 * name on to BaseTypeTrySetProfile. In LoadConfigs the base load comes first, any table still null
 * is then created full of zeros, and after that every DataSource is cleared and given fresh header
 * cells before its _To_DataSource method runs. The return value is simply the base load's result.
 */
using ObriRa.Common;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    public class CalibrationData_Medium_Slow : AbsCalibrationData
    {
        /// <summary>
        /// HeadNumber and HeadColumn, read from the base, size the tables and grids that
        /// LoadConfigs creates.
        /// </summary>
        public CalibrationData_Medium_Slow(int headNumber, int headColumn)
            : base(headNumber, headColumn)
        { }

        /// <summary>
        /// Shaped [head][column] when LoadConfigs creates it; otherwise it is whatever was set.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI2_0;
        [ConfigsKey("m_HeadLineOffset_Leave_DPI2_0")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get { return m_HeadLineOffset_Leave_DPI2_0; }
            // The field is not assigned here; BaseTypeTrySetProfile receives the value together
            // with the property name.
            set { BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI"); }
        }

        private int[][] m_HeadLineOffset_Return_DPI2_0;
        [ConfigsKey("m_HeadLineOffset_Return_DPI2_0")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get { return m_HeadLineOffset_Return_DPI2_0; }
            set { BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI"); }
        }

        private int[][] m_PrintHeadLocation_X_Leave_DPI2_0;
        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI2_0")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get { return m_PrintHeadLocation_X_Leave_DPI2_0; }
            set { BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI"); }
        }

        /// <summary>
        /// Created as HeadNumber rows of two zeros if it is still null when LoadConfigs runs.
        /// </summary>
        private int[][] m_PrintHeadLocation_X_Return_DPI2_0;
        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI2_0")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get { return m_PrintHeadLocation_X_Return_DPI2_0; }
            set { BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI"); }
        }

        /// <summary>
        /// The base goes first so that any table it has set is not overwritten by the zero-fill
        /// below.
        /// </summary>
        public override bool LoadConfigs()
        {
            var flag = base.LoadConfigs();

            #region 基础数据

            // The zero-fill happens only when the table is null; a set table of any shape stays.
            // HeadNumber 2 and HeadColumn 2 yield {{0,0},{0,0}}.
            if (m_HeadLineOffset_Leave_DPI2_0 == null)
            {
                this.m_HeadLineOffset_Leave_DPI2_0 = new int[HeadNumber][];

                for (int i = 0; i < HeadNumber; i++)
                {
                    this.m_HeadLineOffset_Leave_DPI2_0[i] = new int[HeadColumn];
                    for (int p = 0; p < HeadColumn; p++)
                    {
                        m_HeadLineOffset_Leave_DPI2_0[i][p] = 0;
                    }
                }
                // CallBack runs for the two offset tables only; the location tables are created
                // silently.
                CallBack("HeadLineOffsetLeaveDPI");
            }

            if (m_HeadLineOffset_Return_DPI2_0 == null)
            {
                this.m_HeadLineOffset_Return_DPI2_0 = new int[HeadNumber][];

                // Length here is HeadNumber, so this matches the other loops.
                for (int i = 0; i < this.m_HeadLineOffset_Return_DPI2_0.Length; i++)
                {
                    this.m_HeadLineOffset_Return_DPI2_0[i] = new int[HeadColumn];
                    for (int p = 0; p < HeadColumn; p++)
                    {
                        m_HeadLineOffset_Return_DPI2_0[i][p] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }

            if (m_PrintHeadLocation_X_Leave_DPI2_0 == null)
            {
                this.m_PrintHeadLocation_X_Leave_DPI2_0 = new int[HeadNumber][];

                for (int i = 0; i < HeadNumber; i++)
                {
                    this.m_PrintHeadLocation_X_Leave_DPI2_0[i] = new int[2];
                    for (int p = 0; p < 2; p++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI2_0[i][p] = 0;
                    }
                }
            }

            if (m_PrintHeadLocation_X_Return_DPI2_0 == null)
            {
                this.m_PrintHeadLocation_X_Return_DPI2_0 = new int[HeadNumber][];

                for (int i = 0; i < HeadNumber; i++)
                {
                    // Fixed two-wide rows: HeadNumber 2 yields {{0,0},{0,0}} whatever HeadColumn
                    // is.
                    this.m_PrintHeadLocation_X_Return_DPI2_0[i] = new int[2];
                    for (int p = 0; p < 2; p++)
                    {
                        m_PrintHeadLocation_X_Return_DPI2_0[i][p] = 0;
                    }
                }
            }
            #endregion

            #region HeadLineOffsetLeaveDPI           

            // Removing the old rows first keeps a second LoadConfigs call from appending
            // duplicates.
            HeadLineOffsetLeaveDPI_DataSource.Clear();

            // Builds HeadNumber + 1 rows; row 0 stays empty for column headers and each later row
            // starts with the Nozzle text plus its index. HeadNumber 1 gives an empty row and one
            // labelled row ending in "1".
            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetLeaveDPI_DataSource.Add(new System.Collections.ObjectModel.ObservableCollection<Models.CalibrationDataModel>());

                if (i != 0) HeadLineOffsetLeaveDPI_DataSource[i].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, i)));
            }

            // Row 0 ends up with HeadColumn + 1 cells, a blank first cell and then "1" to
            // HeadColumn; HeadColumn 1 gives "", "1".
            for (int i = 0; i <= HeadColumn; i++)
            {
                if (i == 0)
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, ""));
                else
                    HeadLineOffsetLeaveDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}", i)));
            }

            // The header cells are all in place by now, so this works on the finished rows.
            HeadLineOffsetLeaveDPI_To_DataSource();

            #endregion

            #region HeadLineOffsetReturnDPI

            HeadLineOffsetReturnDPI_DataSource.Clear();

            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetReturnDPI_DataSource.Add(new System.Collections.ObjectModel.ObservableCollection<Models.CalibrationDataModel>());

                if (i != 0) HeadLineOffsetReturnDPI_DataSource[i].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, i)));
            }

            for (int i = 0; i <= HeadColumn; i++)
            {
                if (i == 0)
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, ""));
                else
                    HeadLineOffsetReturnDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}", i)));
            }

            HeadLineOffsetReturnDPI_To_DataSource();

            #endregion

            #region PrintHeadLocationXLeaveDPI

            // Same layout as the offset grids, except that the header row has three fixed cells
            // instead of HeadColumn + 1.
            PrintHeadLocationXLeaveDPI_DataSource.Clear();

            for (int i = 0; i <= HeadNumber; i++)
            {
                PrintHeadLocationXLeaveDPI_DataSource.Add(new System.Collections.ObjectModel.ObservableCollection<Models.CalibrationDataModel>());

                if (i != 0)
                    PrintHeadLocationXLeaveDPI_DataSource[i].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, i)));
            }

            // Blank corner, coarse text, fine text; each localized text falls back to empty if it
            // is null.
            for (int i = 0; i <= 2; i++)
            {
                if (i == 0)
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, ""));
                else if (i == 1)
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                else if (i == 2)
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
            }

            PrintHeadLocationXLeaveDPI_To_DataSource();

            #endregion

            #region PrintHeadLocationXReturnDPI

            PrintHeadLocationXReturnDPI_DataSource.Clear();

            for (int i = 0; i <= HeadNumber; i++)
            {
                PrintHeadLocationXReturnDPI_DataSource.Add(new System.Collections.ObjectModel.ObservableCollection<Models.CalibrationDataModel>());

                if (i != 0)
                    PrintHeadLocationXReturnDPI_DataSource[i].Add(new Models.CalibrationDataModel(Models.DataType.Header, string.Format("{0}{1}", LanguageService.Nozzle, i)));
            }

            for (int i = 0; i <= 2; i++)
            {
                if (i == 0)
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, ""));
                else if (i == 1)
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                else if (i == 2)
                    PrintHeadLocationXReturnDPI_DataSource[0].Add(new Models.CalibrationDataModel(Models.DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
            }

            // This is the last grid rebuilt, after all four tables are guaranteed non-null.
            PrintHeadLocationXReturnDPI_To_DataSource();

            #endregion

            // Only the base load decides this value.
            return flag;
        }
    }
}
