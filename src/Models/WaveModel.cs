/*
 * Plain settable data: SelectedIndex starts at -1 rather than 0, and the other properties start
 * null or zero.
 */
using System.Collections.ObjectModel;

namespace ObriRa.NozzlePage.Models
{ 
    public class WaveModel
    {
        public string WaveGroupVersion { get; set; }
        public int ICBoard { get; set; }
        public ObservableCollection<string> WaveName { get; set; }
        public string SelectedName { get; set; }
        public int SelectedIndex { get; set; } = -1;
    }
}
