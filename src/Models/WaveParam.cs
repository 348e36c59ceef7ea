/*
 * Head holds WaveModel entries and starts null until it is assigned.
 */
namespace ObriRa.NozzlePage.Models
{    
    public class WaveParam
    {
        public WaveModel[] Head { get; set; }
    }
}
