// Replacement for the host application's library Inner_Common (not available here), written from
// the page's calls: the profile-backed view model base, the print project's JSON shapes, the nozzle
// layout types, wave package types, the waiting box and the error log.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using ObriRa.Common;
using ObriRa.Core;

namespace Inner_Common
{
    /// <summary>
    /// Loads and saves the properties marked [ConfigsKey(key)] through the board's profile. The
    /// value lives in the field named key on the property's declaring type.
    /// </summary>
    public class ConfigHelper : NotifyHelper
    {
        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }

        [Import(typeof(ILanguage))]
        public ILanguage LanguageService { get; set; }

        /// <summary>
        /// A missing profile entry leaves its field as it is and makes the result false.
        /// </summary>
        public virtual bool LoadConfigs()
        {
            bool bRet = true;
            StringBuilder data = new StringBuilder(1024);
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                var key = property.GetCustomAttribute<ConfigsKeyAttribute>();
                if (key == null)
                {
                    continue;
                }
                if (!SDKService.GetProfile_SDK(key.Key, data))
                {
                    bRet = false;
                    continue;
                }
                KeyField(property, key).SetValue(this, JsonConvert.DeserializeObject(data.ToString(), property.PropertyType));
                CallBack(property.Name);
            }
            return bRet;
        }

        /// <summary>
        /// Stores the value unless the field already holds it.
        /// </summary>
        public bool BaseTypeTrySetProfile<T>(T value, [CallerMemberName] string propertyName = null)
        {
            PropertyInfo property = GetType().GetProperty(propertyName);
            if (Equals(KeyField(property, property.GetCustomAttribute<ConfigsKeyAttribute>()).GetValue(this), value))
            {
                return false;
            }
            return BaseTypeTrySetProfile2(value, propertyName);
        }

        /// <summary>
        /// Stores the value even when it is the object already held, as for arrays edited in place.
        /// </summary>
        public bool BaseTypeTrySetProfile2<T>(T value, string propertyName)
        {
            PropertyInfo property = GetType().GetProperty(propertyName);
            var key = property.GetCustomAttribute<ConfigsKeyAttribute>();
            KeyField(property, key).SetValue(this, value);
            bool bRet = SDKService.SetProfile_SDK(key.Key, JsonConvert.SerializeObject(value));
            CallBack(propertyName);
            return bRet;
        }

        private static FieldInfo KeyField(PropertyInfo property, ConfigsKeyAttribute key)
        {
            return property.DeclaringType.GetField(key.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }

    public class PrintProjectInfo
    {
        public string PrintHeadType { get; set; }
        public int PrintHeadNumber { get; set; }
        public int NozzleLineNumber { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int OneHeadColorNumber { get; set; }
        public int VoltageNumber { get; set; }
        public int TemperatureNumber { get; set; }
        public int WaveformNumber { get; set; }
        public PrintHeadInfo[] HeadInfo { get; set; }
    }

    public class PrintHeadInfo
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public string[] Color { get; set; }
        public int[] ColorRGB { get; set; }
    }

    public enum NozzleColor
    {
        OFF,
        C,
        M,
        Y,
        K,
    }

    /// <summary>
    /// One nozzle column (number, nozzle count, first nozzle, step); the page reads nothing back.
    /// </summary>
    public class NozzleColumn
    {
        public NozzleColumn(int index, int nozzleCount, int firstNozzle, int step) { }
    }

    public class NozzleChip
    {
        public NozzleChip(NozzleColumn[] columns)
        {
            Columns = columns;
        }

        public NozzleColumn[] Columns { get; }
    }

    public class NozzleChannel
    {
        public NozzleChannel(string color, int colorRGB, NozzleChip[] chips)
        {
            Color = color;
            ColorRGB = string.Format("#{0:x6}", colorRGB);
            Chips = chips;
        }

        public string Color { get; set; }
        public string ColorRGB { get; set; }
        public NozzleChip[] Chips { get; }
    }

    /// <summary>
    /// The wave names of one head's waveform slot and the name chosen in it.
    /// </summary>
    public class WaveInfo
    {
        public WaveInfo(IList<string> waveName)
        {
            WaveName = waveName;
        }

        public IList<string> WaveName { get; }
        public int _selectedIndex;
    }

    /// <summary>
    /// A wave package file as read from disk.
    /// </summary>
    public class WaveInfoTemp
    {
        public List<string> WaveName { get; set; }

        public WaveInfoEdit ConvertToEdit()
        {
            return new WaveInfoEdit { WaveName = WaveName };
        }
    }

    /// <summary>
    /// A wave package in the form the board downloads.
    /// </summary>
    public class WaveInfoEdit
    {
        public List<string> WaveName { get; set; }
    }

    /// <summary>
    /// The host shows a waiting box while the action runs; here the action just runs.
    /// </summary>
    public static class VelroRiaWaitingBox
    {
        public static void ShowDialog(Action action, string text)
        {
            action();
        }
    }

    public class LogHelper
    {
        public static LogHelper Instance { get; } = new LogHelper();

        public void WriteErrorLog(string title, Exception exception)
        {
            Console.Error.WriteLine("{0}: {1}", title, exception);
        }
    }
}
