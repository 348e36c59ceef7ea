// Replacement for the host application's library ObriRa.Common (not available here), written from
// the page's calls: property change notices, commands, the profile key attribute and notices.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ObriRa.Common
{
    public class NotifyHelper : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void CallBack([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    /// <summary>
    /// Names the profile entry of a property; the entry's name is also the name of its backing field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConfigsKeyAttribute : Attribute
    {
        public ConfigsKeyAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }

    /// <summary>
    /// The host shows these as popups; here they are written to standard output.
    /// </summary>
    public static class NotificationHelper
    {
        public static void NotificationShowInfo(string title, string text)
        {
            Console.WriteLine("{0}: {1}", title, text);
        }

        public static void NotificationShowWarning(string title, string text)
        {
            Console.WriteLine("{0}: {1}", title, text);
        }
    }
}
