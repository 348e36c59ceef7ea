/*
 * Holds four jagged integer grids of per-head calibration values and turns them into
 * header-labelled tables of CalibrationDataModel cells. Reads through the overriding properties
 * return the private fields directly, while writes are routed to BaseTypeTrySetProfile with the
 * property name. Each ConfigsKey attribute names the property's own field. LoadConfigs must be
 * called before the tables are read. It runs the base loader, zero-fills whichever grids are still
 * null, then clears and rebuilds each of the four DataSource tables before calling its
 * _To_DataSource method.
 */
using ObriRa.Common;
using System.Collections.ObjectModel;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    /// <summary>
    /// The HeadLineOffset grids are HeadNumber rows of HeadColumn entries. The PrintHeadLocationX
    /// grids are HeadNumber rows of 2 entries, matching their two labelled header cells.
    /// </summary>
    public class CalibrationData_MediumHigh_MediunSpeed : AbsCalibrationData
    {
        /// <summary>
        /// Indexed [head][column]. These are null until assigned, and LoadConfigs fills any that
        /// are still null with zeros.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI3_1;
        private int[][] m_HeadLineOffset_Return_DPI3_1;
        private int[][] m_PrintHeadLocation_X_Leave_DPI3_1;
        private int[][] m_PrintHeadLocation_X_Return_DPI3_1;
        /// <summary>
        /// Forwards the head count and column count to the base without allocating any grid.
        /// </summary>
        public CalibrationData_MediumHigh_MediunSpeed(int headNumber, int headColumn)
          : base(headNumber, headColumn)
        {
        }
        /// <summary>
        /// The key matches the field name exactly, giving this class its own key for a property
        /// name it shares with the base.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI3_1")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return this.m_HeadLineOffset_Leave_DPI3_1;
            }
            // This setter does not touch the field. It hands the value and the property name to
            // BaseTypeTrySetProfile, which decides what happens next.
            set
            {
                this.BaseTypeTrySetProfile<int[][]>(value, "HeadLineOffsetLeaveDPI");
            }
        }
        [ConfigsKey("m_HeadLineOffset_Return_DPI3_1")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return this.m_HeadLineOffset_Return_DPI3_1;
            }
            set
            {
                this.BaseTypeTrySetProfile<int[][]>(value, "HeadLineOffsetReturnDPI");
            }
        }
        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI3_1")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return this.m_PrintHeadLocation_X_Leave_DPI3_1;
            }
            set
            {
                this.BaseTypeTrySetProfile<int[][]>(value, "PrintHeadLocationXLeaveDPI");
            }
        }
        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI3_1")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return this.m_PrintHeadLocation_X_Return_DPI3_1;
            }
            set
            {
                this.BaseTypeTrySetProfile<int[][]>(value, "PrintHeadLocationXReturnDPI");
            }
        }
        /// <summary>
        /// The base load runs first so that the null checks see its effect. Its return value is
        /// passed back unchanged.
        /// </summary>
        public override bool LoadConfigs()
        {
            bool result = base.LoadConfigs();
            // A grid already set is left as is; only a null one gets defaults. With HeadNumber 3
            // and HeadColumn 2 the result is three rows of two zeros. A HeadNumber of 0 gives an
            // empty outer array, and a negative size throws OverflowException.
            if (this.m_HeadLineOffset_Leave_DPI3_1 == null)
            {
                this.m_HeadLineOffset_Leave_DPI3_1 = new int[this.HeadNumber][];
                for (int i = 0; i < this.HeadNumber; i++)
                {
                    this.m_HeadLineOffset_Leave_DPI3_1[i] = new int[this.HeadColumn];
                    for (int j = 0; j < this.HeadColumn; j++)
                    {
                        this.m_HeadLineOffset_Leave_DPI3_1[i][j] = 0;
                    }
                }
                // CallBack is given the property name only when this grid had to be created here.
                base.CallBack("HeadLineOffsetLeaveDPI");
            }
            if (this.m_HeadLineOffset_Return_DPI3_1 == null)
            {
                this.m_HeadLineOffset_Return_DPI3_1 = new int[this.HeadNumber][];
                for (int k = 0; k < this.HeadNumber; k++)
                {
                    this.m_HeadLineOffset_Return_DPI3_1[k] = new int[this.HeadColumn];
                    for (int l = 0; l < this.HeadColumn; l++)
                    {
                        this.m_HeadLineOffset_Return_DPI3_1[k][l] = 0;
                    }
                }
                base.CallBack("HeadLineOffsetReturnDPI");
            }
            if (this.m_PrintHeadLocation_X_Leave_DPI3_1 == null)
            {
                this.m_PrintHeadLocation_X_Leave_DPI3_1 = new int[this.HeadNumber][];
                for (int m = 0; m < this.HeadNumber; m++)
                {
                    // Two entries per head, one under each of the two non-blank header cells built
                    // for this grid's table later.
                    this.m_PrintHeadLocation_X_Leave_DPI3_1[m] = new int[2];
                    for (int n = 0; n < 2; n++)
                    {
                        this.m_PrintHeadLocation_X_Leave_DPI3_1[m][n] = 0;
                    }
                }
            }
            if (this.m_PrintHeadLocation_X_Return_DPI3_1 == null)
            {
                this.m_PrintHeadLocation_X_Return_DPI3_1 = new int[this.HeadNumber][];
                for (int num = 0; num < this.HeadNumber; num++)
                {
                    this.m_PrintHeadLocation_X_Return_DPI3_1[num] = new int[2];
                    for (int num2 = 0; num2 < 2; num2++)
                    {
                        this.m_PrintHeadLocation_X_Return_DPI3_1[num][num2] = 0;
                    }
                }
            }
            // The table is cleared so that reloading never duplicates rows. Index 0 becomes the
            // header row, and index r (1 to HeadNumber) starts with a label cell made of the
            // Nozzle text and r.
            this.HeadLineOffsetLeaveDPI_DataSource.Clear();
            for (int num3 = 0; num3 <= this.HeadNumber; num3++)
            {
                this.HeadLineOffsetLeaveDPI_DataSource.Add(new ObservableCollection<ObriRa.NozzlePage.Models.CalibrationDataModel>());
                // Row 0 is skipped here since the following loop fills it with column headers.
                if (num3 != 0)
                {
                    this.HeadLineOffsetLeaveDPI_DataSource[num3].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}{1}", this.LanguageService.Nozzle, num3), null));
                }
            }
            // For HeadColumn 2 this adds a blank corner cell, then "1" and "2", so the header row
            // is always one cell longer than a grid row.
            for (int num4 = 0; num4 <= this.HeadColumn; num4++)
            {
                if (num4 == 0)
                {
                    this.HeadLineOffsetLeaveDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, "", null));
                }
                else
                {
                    this.HeadLineOffsetLeaveDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}", num4), null));
                }
            }
            // Runs only after the header and label cells exist.
            this.HeadLineOffsetLeaveDPI_To_DataSource();
            // The Return table is built with the identical layout from the same two sizes.
            this.HeadLineOffsetReturnDPI_DataSource.Clear();
            for (int num5 = 0; num5 <= this.HeadNumber; num5++)
            {
                this.HeadLineOffsetReturnDPI_DataSource.Add(new ObservableCollection<ObriRa.NozzlePage.Models.CalibrationDataModel>());
                if (num5 != 0)
                {
                    this.HeadLineOffsetReturnDPI_DataSource[num5].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}{1}", this.LanguageService.Nozzle, num5), null));
                }
            }
            for (int num6 = 0; num6 <= this.HeadColumn; num6++)
            {
                if (num6 == 0)
                {
                    this.HeadLineOffsetReturnDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, "", null));
                }
                else
                {
                    this.HeadLineOffsetReturnDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}", num6), null));
                }
            }
            this.HeadLineOffsetReturnDPI_To_DataSource();
            // These two tables keep the per-row labels, but their header row is always blank,
            // coarse label and fine label, whatever HeadColumn is.
            this.PrintHeadLocationXLeaveDPI_DataSource.Clear();
            for (int num7 = 0; num7 <= this.HeadNumber; num7++)
            {
                this.PrintHeadLocationXLeaveDPI_DataSource.Add(new ObservableCollection<ObriRa.NozzlePage.Models.CalibrationDataModel>());
                if (num7 != 0)
                {
                    this.PrintHeadLocationXLeaveDPI_DataSource[num7].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}{1}", this.LanguageService.Nozzle, num7), null));
                }
            }
            // The values 0, 1 and 2 select the blank corner, Nozzle_CoarseAdjustment and
            // Nozzle_FineTuning in that order.
            for (int num8 = 0; num8 <= 2; num8++)
            {
                if (num8 == 0)
                {
                    this.PrintHeadLocationXLeaveDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, "", null));
                }
                else if (num8 == 1)
                {
                    // The ?? "" fallback turns a null language string into an empty string for the
                    // cell.
                    this.PrintHeadLocationXLeaveDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, this.LanguageService.Nozzle_CoarseAdjustment ?? "", null));
                }
                else if (num8 == 2)
                {
                    this.PrintHeadLocationXLeaveDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, this.LanguageService.Nozzle_FineTuning ?? "", null));
                }
            }
            // Called after the Leave table's header and row labels are complete.
            this.PrintHeadLocationXLeaveDPI_To_DataSource();
            this.PrintHeadLocationXReturnDPI_DataSource.Clear();
            for (int num9 = 0; num9 <= this.HeadNumber; num9++)
            {
                this.PrintHeadLocationXReturnDPI_DataSource.Add(new ObservableCollection<ObriRa.NozzlePage.Models.CalibrationDataModel>());
                if (num9 != 0)
                {
                    this.PrintHeadLocationXReturnDPI_DataSource[num9].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, string.Format("{0}{1}", this.LanguageService.Nozzle, num9), null));
                }
            }
            // Same fixed three-cell header as the Leave table above.
            for (int num10 = 0; num10 <= 2; num10++)
            {
                if (num10 == 0)
                {
                    this.PrintHeadLocationXReturnDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, "", null));
                }
                else if (num10 == 1)
                {
                    this.PrintHeadLocationXReturnDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, this.LanguageService.Nozzle_CoarseAdjustment ?? "", null));
                }
                else if (num10 == 2)
                {
                    this.PrintHeadLocationXReturnDPI_DataSource[0].Add(new ObriRa.NozzlePage.Models.CalibrationDataModel(ObriRa.NozzlePage.Models.DataType.Header, this.LanguageService.Nozzle_FineTuning ?? "", null));
                }
            }
            this.PrintHeadLocationXReturnDPI_To_DataSource();
            // Defaulting a grid does not affect this value; it is the base loader's result.
            return result;
        }
    }
}
