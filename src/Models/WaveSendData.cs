/*
 * Nests lists of integer wave selections, one WaveSingle per Head entry; both lists start empty
 * rather than null.
 */
using System.Collections.Generic;

namespace ObriRa.NozzlePage.Models
{
    public class WaveSendData
    {
        public List<WaveSingle> Head { get; set; } = new List<WaveSingle>();
    }

    public class WaveSingle
    {
        public List<int> WaveSelect { get; set; } = new List<int>();
    }
}
