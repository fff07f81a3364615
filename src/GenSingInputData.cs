/*
 * Holds the text values, labels and units for single-input items.
 */
namespace TorsaRo
{
    public class GenSingInputData
    {
        public string[] txtItems;
        public string[] itemLabel;
        public string[] itemUnit;

        public GenSingInputData()
        {
        }
    }
}
