/*
 * Wraps one settable name string, initialized from the constructor's argument.
 */
namespace CalsaRia
{
    public class CommonPickerListName
    {
        string _data;

        public CommonPickerListName(string inStr)
        {
            Name = inStr;
        }
        public string Name { get; set; }
    }
}
