// SKELETON: to be implemented
namespace CalsaRia
{
    public class BelrenoCameraData
    {
        public bool isValid { get; set; }
        public string Name { get; set; }
        public string ActMode1 { get; set; }
        public string NetMode1 { get; set; }
        public string ActMode2 { get; set; }
        public string NetMode2 { get; set; }
        public bool HasSecondary { get; set; }
    }
}
