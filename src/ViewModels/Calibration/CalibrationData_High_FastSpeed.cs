/*
 * Holds one set of per-head calibration arrays (line offsets and X positions, each for a leave and
 * a return direction) and turns them into header-labelled grids for display. Each of the four
 * overridden properties reads a private jagged array and carries a ConfigsKey equal to that
 * field's name, while writes go through BaseTypeTrySetProfile. LoadConfigs runs the base loader
 * first and gives any array still null a zero-filled default. It then rebuilds all four data
 * sources from scratch and calls the matching _To_DataSource method for each.
 */
using System.Collections.ObjectModel;
using ObriRa.NozzlePage.Models;
using ObriRa.Common;

namespace ObriRa.NozzlePage.ViewModels.Calibration
{
    public class CalibrationData_High_FastSpeed : AbsCalibrationData
    {
        /// <summary>
        /// LoadConfigs creates the two offset arrays as HeadNumber rows of HeadColumn entries; it
        /// gives the two location arrays exactly two entries per head.
        /// </summary>
        private int[][] m_HeadLineOffset_Leave_DPI4_2;
        private int[][] m_HeadLineOffset_Return_DPI4_2;
        private int[][] m_PrintHeadLocation_X_Leave_DPI4_2;
        private int[][] m_PrintHeadLocation_X_Return_DPI4_2;
        /// <summary>
        /// The key string is the backing field's name, not the property's. The getter returns the
        /// stored array itself, so a caller writing into its elements changes this object's data.
        /// </summary>
        [ConfigsKey("m_HeadLineOffset_Leave_DPI4_2")]
        public override int[][] HeadLineOffsetLeaveDPI
        {
            get
            {
                return m_HeadLineOffset_Leave_DPI4_2;
            }

            set
            {
                // The setter never assigns the backing field here; it passes the incoming array
                // and the property's name to BaseTypeTrySetProfile, as do the other three setters.
                BaseTypeTrySetProfile(value, "HeadLineOffsetLeaveDPI");
            }
        }

        [ConfigsKey("m_HeadLineOffset_Return_DPI4_2")]
        public override int[][] HeadLineOffsetReturnDPI
        {
            get
            {
                return m_HeadLineOffset_Return_DPI4_2;
            }

            set
            {
                BaseTypeTrySetProfile(value, "HeadLineOffsetReturnDPI");
            }
        }


        [ConfigsKey("m_PrintHeadLocation_X_Leave_DPI4_2")]
        public override int[][] PrintHeadLocationXLeaveDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Leave_DPI4_2;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXLeaveDPI");
            }
        }

        [ConfigsKey("m_PrintHeadLocation_X_Return_DPI4_2")]
        public override int[][] PrintHeadLocationXReturnDPI
        {
            get
            {
                return m_PrintHeadLocation_X_Return_DPI4_2;
            }

            set
            {
                BaseTypeTrySetProfile(value, "PrintHeadLocationXReturnDPI");
            }
        }

        /// <summary>
        /// Only forwards the head and column counts to the base; none of the four arrays is
        /// allocated here, so they start out null.
        /// </summary>
        public CalibrationData_High_FastSpeed(int headNumber, int headColumn) : base(headNumber, headColumn)
        {
        }

        public override bool LoadConfigs()
        {
            // Base loading runs before the null checks below, so only arrays still null afterwards
            // get defaults; its result is kept for the return value.
            bool parentResult = base.LoadConfigs();

            // With HeadNumber 2 and HeadColumn 3 this builds {{0,0,0},{0,0,0}}. An array that is
            // already present is left untouched.
            if (m_HeadLineOffset_Leave_DPI4_2 == null)
            {
                m_HeadLineOffset_Leave_DPI4_2 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Leave_DPI4_2[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Leave_DPI4_2[i][j] = 0;
                    }
                }
                // Raised only when a default array was just created, naming the property that now
                // has one.
                CallBack("HeadLineOffsetLeaveDPI");
            }


            if (m_HeadLineOffset_Return_DPI4_2 == null)
            {
                m_HeadLineOffset_Return_DPI4_2 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_HeadLineOffset_Return_DPI4_2[i] = new int[HeadColumn];
                    for (int j = 0; j < HeadColumn; j++)
                    {
                        m_HeadLineOffset_Return_DPI4_2[i][j] = 0;
                    }
                }
                CallBack("HeadLineOffsetReturnDPI");
            }

            // Two entries per head, one for each of the coarse-adjustment and fine-tuning header
            // columns built further down.
            if (m_PrintHeadLocation_X_Leave_DPI4_2 == null)
            {
                m_PrintHeadLocation_X_Leave_DPI4_2 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Leave_DPI4_2[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Leave_DPI4_2[i][j] = 0;
                    }
                }
            }

            if (m_PrintHeadLocation_X_Return_DPI4_2 == null)
            {
                m_PrintHeadLocation_X_Return_DPI4_2 = new int[HeadNumber][];
                for (int i = 0; i < HeadNumber; i++)
                {
                    m_PrintHeadLocation_X_Return_DPI4_2[i] = new int[2];
                    for (int j = 0; j < 2; j++)
                    {
                        m_PrintHeadLocation_X_Return_DPI4_2[i][j] = 0;
                    }
                }
            }
            // Clearing first stops a repeated LoadConfigs call from appending a second copy of
            // every row.
            HeadLineOffsetLeaveDPI_DataSource.Clear();
            //Datasource表格为 喷头数量+1 行 与 喷头列数+1 列的大表格
            for (int i = 0; i <= HeadNumber; i++)
            {
                HeadLineOffsetLeaveDPI_DataSource.Add(new ObservableCollection<CalibrationDataModel>());
                // Row 0 stays empty here because the next loop turns it into the column-header
                // row; rows 1 to HeadNumber start with a label such as the Nozzle text followed by
                // "1".
                if (i != 0)
                {
                    HeadLineOffsetLeaveDPI_DataSource[i].Add(new CalibrationDataModel(DataType.Header, (string.Format("{0}{1}", LanguageService.Nozzle, i))));
                }
            }
            // Row 0 gets HeadColumn + 1 header cells: a blank corner above the row labels, then
            // "1" to HeadColumn. For HeadColumn 3 it reads "", "1", "2", "3", while each data row
            // holds only its label until the fill call below.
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



            // Built exactly like the leave grid, with its own collection and fill method.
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

            // Same row layout, but with three columns: a blank corner, then the coarse-adjustment
            // and fine-tuning headers.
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
                    // The ?? "" keeps a null localized text out of the header cell.
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_CoarseAdjustment ?? ""));
                }
                else if (i == 2)
                {
                    PrintHeadLocationXLeaveDPI_DataSource[0].Add(new CalibrationDataModel(DataType.Header, LanguageService.Nozzle_FineTuning ?? ""));
                }
            }
            PrintHeadLocationXLeaveDPI_To_DataSource();



            // Mirror of the leave location grid for the return direction.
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
            // Returns what the base loader reported; creating defaults or rebuilding the grids
            // never changes it.
            return parentResult;
        }
    }
}
