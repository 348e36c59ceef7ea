/*
 * Holds one typed cell value: Value is an untyped object, and each change goes to
 * CallBack("Value") and then to the optional DataFresh action.
 */
using ObriRa.Common;
using System;

namespace ObriRa.NozzlePage.Models
{
    public class CalibrationDataModel : NotifyHelper
    {
        public CalibrationDataModel(DataType type, object value, Action action = null)
        {
            // Value is set before DataFresh is assigned, so the constructor never invokes the
            // action. Both operands of the comparison below are object, so it compares references,
            // and a newly boxed number equal to the old one still counts as a change.
            CurDataType = type;
            Value = value;
            DataFresh = action;
        }

        public DataType CurDataType { get; private set; }

        private object _value = 0;
        public object Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    CallBack("Value");
                    if (DataFresh != null)
                        DataFresh();
                }
            }
        }

        public Action DataFresh { get; set; }
    }
}
